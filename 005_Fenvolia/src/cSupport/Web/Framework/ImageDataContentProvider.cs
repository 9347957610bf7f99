namespace Fenvolia.cSupport.Web.Framework
{
	using System;
	using System.Collections.Specialized;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.IO;
	using System.Web;
	using Fenvolia.cSupport.Data.Proxy;
	using Fenvolia.cSupport.Data.Proxy.Config;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Services;
	using Telerik.Web.UI;
	using Telerik.Web.UI.Widgets;

	/// <summary>
	/// Provides a custom content provider for used for returning and storing images in the database.
	/// </summary>
	public class ImageDataContentProvider : FileBrowserContentProvider
	{
		private const string HandlerPath = "Handlers/ImageHandler.ashx";
		private static string ImageHandlerPath
		{
			// No separator is added here, so the configured client URL needs its own trailing
			// slash.
			get { return SysConfig.Global.TechClientURL + HandlerPath; }
		}

		/// <summary>
		/// Every item is given the same Delete, Read and Upload rights regardless of its path.
		/// </summary>
		private PathPermissions fullPermissions = PathPermissions.Delete | PathPermissions.Read | PathPermissions.Upload;

		/// <summary>
		/// Initializes a new instance of the <see cref="ImageDataContentProvider"/> class.
		/// </summary>
		/// <param name="context">Current application context.</param>
		/// <param name="searchPatterns">Search patterns (e.g. *.jpg, *.png) to be applied when populating FileBrowser TreeView, LitView and upload file type validation.</param>
		/// <param name="viewPaths">Paths (e.g. /Documents/Images, /Files) that will be available for the end user.</param>
		/// <param name="uploadPaths">Upload directories available to the end user.</param>
		/// <param name="deletePaths">Delete directories available to the end user.</param>
		/// <param name="selectedUrl">The URL of the selected file or folder.</param>
		/// <param name="selectedItemTag">The tag of the selected item.</param>
		public ImageDataContentProvider(HttpContext context, string[] searchPatterns, string[] viewPaths, string[] uploadPaths, string[] deletePaths, string selectedUrl, string selectedItemTag)
			: base(context, searchPatterns, viewPaths, uploadPaths, deletePaths, selectedUrl, selectedItemTag)
		{
		}

		/// <summary>
		/// Returns DirectoryItem object that represents the root directory and it's descendant items.
		/// </summary>
		/// <param name="path">The root directory path extracted from URL considering the VirtualPath property provided by this instance.</param>
		/// <returns>
		/// A <see cref="DirectoryItem"/> object representing the root directory.
		/// </returns>
		public override DirectoryItem ResolveRootDirectoryAsTree(string path)
		{
			// Unlike ResolveDirectory, the root's directory path is not forced to end with a
			// slash.
			return new DirectoryItem(GetName(path), GetDirectoryPath(path), path, string.Empty, fullPermissions, GetChildFiles(path), GetChildDirectories(path));
		}

		/// <summary>
		/// This member overrides FileBrowserProviderBase.ResolveRootDirectoryAsList.
		/// </summary>
		/// <exception cref="NotSupportedException">Always thrown as only Tree display mode is supported.</exception>
		[Obsolete("This method is no longer used. Only Tree display mode is supported.")]
		public override DirectoryItem[] ResolveRootDirectoryAsList(string path)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Returns a DirectoryItem object representing the directory item with it's descendant items.
		/// </summary>
		/// <param name="path">The directory path extracted from URL considering the VirtualPath property provided by this instance. </param>
		/// <returns>
		/// A <see cref="DirectoryItem"/> object representing the directory with it's descendant items.
		/// </returns>
		public override DirectoryItem ResolveDirectory(string path)
		{
			return new DirectoryItem(GetName(path), EndWithSlash(GetDirectoryPath(path)), path, string.Empty, fullPermissions, GetChildFiles(path), GetChildDirectories(path));
		}

		/// <summary>
		/// Returns the file name of the file item.
		/// </summary>
		/// <param name="url">File path.</param>
		/// <returns>
		/// The file name of the file item.
		/// </returns>
		public override string GetFileName(string url)
		{
			return GetName(url);
		}

		/// <summary>
		/// Returns the path of the specified item.
		/// </summary>
		/// <param name="url">The item URL extracted from URL considering the VirtualPath property provided by this instance.</param>
		/// <returns>
		/// The path of the item.
		/// </returns>
		public override string GetPath(string url)
		{
			return GetDirectoryPath(url);
		}

		/// <summary>
		/// Returns a Stream object representing the specified file.
		/// </summary>
		/// <param name="url">The file path extracted from URL considering the VirtualPath property provided by this instance.</param>
		/// <returns>
		/// A <see cref="Stream"/> object.
		/// </returns>
		public override Stream GetFile(string url)
		{
			// Get bytes from database.
			byte[] imageData = GetContent(FileBrowserContentProvider.RemoveProtocolNameAndServerName(url));
			// GetContent returns null when the path does not resolve, and null is passed on as no
			// stream.
			if (imageData != null)
			{
				return new MemoryStream(imageData);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Called when a bitmap is edited using the ImageEditor object and the record is stored or directly via the bitmap object property.
		/// </summary>
		/// <param name="bitmap">A <see cref="Bitmap"/> object representing the image to be stored.</param>
		/// <param name="url">The URL of the image (used to store it at the same location).</param>
		/// <param name="format">The format which the image to be stored.</param>
		/// <returns>
		/// An empty string if succeeded or an error message if failed.
		/// </returns>
		public override string StoreBitmap(Bitmap bitmap, string url, ImageFormat format)
		{
			string imageUrl = url;
			string imageName = GetName(imageUrl);
			string imagePath = GetPath(imageUrl);

			// Image is stored on a temporary location first.
			string tempFileName = Path.GetTempFileName();
			bitmap.Save(tempFileName, format);

			byte[] imageData = null;

			// Read the bitmap back from the temporary location on the server.
			using (FileStream stream = File.OpenRead(tempFileName))
			{
				long wholeFileLength = stream.Length;
				imageData = new byte[wholeFileLength];
				stream.Read(imageData, 0, Convert.ToInt32(wholeFileLength));
			}

			if (File.Exists(tempFileName))
			{
				File.Delete(tempFileName);
			}

			// Replace the image if it already exists; otherwise create it.
			if (!GetItem(imageUrl).IsNew)
			{
				ReplaceItemContent(imageUrl, GetMimeType(format), imageData.Length, imageData);
			}
			else
			{
				CreateItem(imageName, imagePath, GetMimeType(format), false, imageData.Length, imageData);
			}
			// An empty string signals success to the file browser.
			return string.Empty;
		}

		private static string GetMimeType(ImageFormat format)
		{
			foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageEncoders())
			{
				if (codec.FormatID == format.Guid)
				{
					return codec.MimeType;
				}
			}

			// Formats without an encoder are saved as PNG.
			return "image/png";
		}

		/// <summary>
		/// Returns an empty value if path can be moved in the ‘path’ directory with new value ‘newPath’, error message else.
		/// </summary>
		/// <param name="path">The original file or directory URL.</param>
		/// <param name="newPath">The new file or directory URL.</param>
		/// <returns>
		/// An empty value if path can be moved in the ‘path’ directory with new value ‘newPath’, error message else.
		/// </returns>
		public override string MoveFile(string path, string newPath)
		{
			try
			{
				string newName = GetName(newPath);
				// Example: newPath "Images/Icons/a.png" gives newName "a.png" and parent
				// "Images/Icons/". If newPath holds only a name, as in a rename, the parent
				// becomes the source path up to its last slash. For example, "Images/Icons/b.png"
				// gives "Images/Icons".
				string newparentPath = newPath.Substring(0, newPath.Length - newName.Length);
				if (newparentPath.Length == 0)
				{
					newparentPath = path.Substring(0, path.LastIndexOf("/"));
				}

				// GetItemId returns -1 when the new parent path does not resolve.
				UpdateItemPath(path, newName, GetItemId(newparentPath));
			}
			catch (Exception e)
			{
				return e.Message;
			}

			return string.Empty;
		}

		/// <summary>
		/// Returns an empty value if path can be moved in the ‘path’ directory with new value ‘newPath’, error message else.
		/// </summary>
		/// <param name="path">The original file or directory URL.</param>
		/// <param name="newPath">The new file or directory URL.</param>
		/// <returns>
		/// An empty value if path can be moved in the ‘path’ directory with new value ‘newPath’, error message else.
		/// </returns>
		public override string MoveDirectory(string path, string newPath)
		{
			// The trailing slash is removed so that the name length matches the path tail. With
			// "Images/New/", the name is "New", and subtracting its 3 characters from the 11 would
			// leave "Images/N" instead of "Images/New/".
			if (newPath.EndsWith("/"))
			{
				newPath = newPath.Remove(newPath.Length - 1, 1);
			}

			return MoveFile(path, newPath);
		}

		/// <summary>
		/// Returns an empty value if path can be copied in the ‘path’ directory with new value ‘newPath’, error message else.
		/// </summary>
		/// <param name="path">The original file URL.</param>
		/// <param name="newPath">The new file URL.</param>
		/// <returns>
		/// An empty value if path can be copied in the ‘path’ directory with new value ‘newPath’, error message else.
		/// </returns>
		public override string CopyFile(string path, string newPath)
		{
			try
			{
				string newName = GetName(newPath);
				string newparentPath = newPath.Substring(0, newPath.Length - newName.Length);
				if (newparentPath.Length == 0)
				{
					newparentPath = path.Substring(0, path.LastIndexOf("/"));
				}

				ImageData item = GetItem(path);

				// copies the node
				CreateItem(newName, newparentPath, item.MimeType, item.IsDirectory, item.Size, GetContent(path));

				// if the node was directory, all its items should be copied recursively
				if (item.IsDirectory)
				{
					// first, copy the items in the directory
					FileItem[] items = GetChildFiles(path);

					// Children are copied by their Tag, which holds each child's full path. Files
					// are copied first, then subdirectories, each recursing through CopyFile.
					foreach (FileItem fileItem in items)
					{
						CopyFile(fileItem.Tag, CombinePath(newPath, fileItem.Name));
					}

					// second, copy the directory items in the directory
					DirectoryItem[] subDirectories = GetChildDirectories(path);
					foreach (DirectoryItem directory in subDirectories)
					{
						CopyFile(directory.Tag, CombinePath(newPath, directory.Name));
					}
				}
			}
			catch (Exception e)
			{
				return e.Message;
			}

			return string.Empty;
		}

		/// <summary>
		/// Returns an empty value if path can be copied in the ‘path’ directory with new value ‘newPath’, error message else.
		/// </summary>
		/// <param name="path">The original file URL.</param>
		/// <param name="newPath">The new file URL.</param>
		/// <returns>
		/// An empty value if path can be copied in the ‘path’ directory with new value ‘newPath’, error message else.
		/// </returns>
		public override string CopyDirectory(string path, string newPath)
		{
			string[] parts = path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length > 0)
			{
				// The last segment of the source is appended to the destination. For example,
				// "Images/Icons/" copied into "Images/Archive" targets "Images/Archive/Icons".
				return CopyFile(path, CombinePath(newPath, parts[parts.Length - 1]));
			}

			return "Old path is invalid";
		}

		/// <summary>
		/// Has to return an empty string if the file can be stored on the ‘path’ to the ‘name’ file.
		/// </summary>
		/// <param name="file">An UploadedFile object that represents the file to be stored.</param>
		/// <param name="path">The directory where the file will be stored.</param>
		/// <param name="name">The file name.</param>
		/// <param name="arguments">Optional runtime arguments defined on client side.</param>
		/// <returns>
		/// An empty string if succeeded or an error message if failed.
		/// </returns>
		public override string StoreFile(UploadedFile file, string path, string name, params string[] arguments)
		{
			// Get bytes of file.
			int wholeFileLength = Convert.ToInt32(file.InputStream.Length);
			byte[] fileData = new byte[wholeFileLength];
			file.InputStream.Read(fileData, 0, wholeFileLength);

			string url = CombinePath(path, name);
			ImageData imageData = GetItem(url);

			// Check if file with the same name exists, replace it.
			if (!imageData.IsNew)
			{
				ReplaceItemContent(url, file.ContentType, wholeFileLength, fileData);
			}
			else
			{
				CreateItem(name, path, file.ContentType, false, wholeFileLength, fileData);
			}

			return string.Empty;
		}

		/// <summary>
		/// Has to return empty value if file can be deleted of the specified ‘path’, error message otherwise.
		/// </summary>
		/// <param name="path">The file URL.</param>
		/// <returns>
		/// An empty value if file can be deleted of the specified ‘path’, error message otherwise.
		/// </returns>
		public override string DeleteFile(string path)
		{
			DeleteItem(path);
			return string.Empty;
		}

		/// <summary>
		/// Has to return empty value if directory can be deleted of the specified ‘path’, error message otherwise.
		/// </summary>
		/// <param name="path">The directory URL.</param>
		/// <returns>
		/// An empty value if directory can be deleted of the specified ‘path’, error message otherwise.
		/// </returns>
		public override string DeleteDirectory(string path)
		{
			DeleteItem(path);
			return string.Empty;
		}

		/// <summary>
		/// Has to return empty value if directory can be created inside the specified ‘path’, error message otherwise.
		/// </summary>
		/// <param name="path">The current directory URL.</param>
		/// <param name="name">The name of the directory to be created.</param>
		/// <returns>
		/// An empty value if directory can be created inside the specified ‘path’, error message otherwise.
		/// </returns>
		public override string CreateDirectory(string path, string name)
		{
			// A directory is stored as an item with no MIME type, zero size and empty content.
			CreateItem(name, path, string.Empty, true, 0, new byte[] { });
			return string.Empty;
		}

		/// <summary>
		/// Gets a value indicating whether to provide possibility for directory creation.
		/// </summary>
		/// <value>
		/// true to provide possibility for directory creation; otherwise, false.
		/// </value>
		public override bool CanCreateDirectory
		{
			get { return true; }
		}

		/// <summary>
		/// Gets the name of item from its path.
		/// </summary>
		/// <param name="path">Path of the item.</param>
		/// <returns>Image name.</returns>
		private string GetName(string path)
		{
			// Trailing slashes are ignored, so "Images/Icons/" gives "Icons". An empty path or "/"
			// gives an empty name.
			if (string.IsNullOrEmpty(path) || path == "/")
			{
				return string.Empty;
			}
			else
			{
				path = path.TrimEnd('/');
				return path.Substring(path.LastIndexOf('/') + 1);
			}
		}

		/// <summary>
		/// Gets the directory path from item path.
		/// </summary>
		/// <param name="path">Image path.</param>
		/// <returns>Directory path.</returns>
		private string GetDirectoryPath(string path)
		{
			// "Images/Icons/a.png" gives "Images/Icons/". A path without a slash gives an empty
			// string, because LastIndexOf returns -1.
			return path.Substring(0, path.LastIndexOf('/') + 1);
		}

		/// <summary>
		/// Gets the absolute URL for the image with the given identifier.
		/// </summary>
		/// <param name="id">Image identifier.</param>
		/// <returns>Absolute image URL.</returns>
		public static string GetImageUrl(int id)
		{
			// For example, identifier 42 gives the handler path followed by "?id=42".
			return string.Format("{0}?id={1}", ImageHandlerPath, id);
		}

		/// <summary>
		/// Returns true when parentPath begins with childPath. Callers pass the SelectedUrl as
		/// childPath, so only paths under the selected URL are expanded.
		/// </summary>
		private bool IsChildOf(string parentPath, string childPath)
		{
			return parentPath.StartsWith(childPath);
		}

		private string EndWithSlash(string path)
		{
			if (!path.EndsWith("/"))
			{
				return path + "/";
			}

			return path;
		}

		private string CombinePath(string path1, string path2)
		{
			// A trailing "/" is kept as it is. A trailing backslash is replaced by "/", so both
			// "Images\" and "Images" joined with "a.png" give "Images/a.png".
			if (path1.EndsWith("/"))
			{
				return string.Format("{0}{1}", path1, path2);
			}
			else if (path1.EndsWith("\\"))
			{
				path1 = path1.Substring(0, path1.Length - 1);
			}

			return string.Format("{0}/{1}", path1, path2);
		}

		private DirectoryItem[] GetChildDirectories(string path)
		{
			// Child directories are only allowed in selected directories.
			if (IsChildOf(path, this.SelectedUrl))
			{
				ImageDataCollection directories = GetImageDataItems(path, true);

				DirectoryItem[] childDirectories = new DirectoryItem[directories.Count];

				for (int index = 0; index < directories.Count; index++)
				{
					ImageData directory = directories[index];

					string directoryName = directory.Name;
					string directoryPath = EndWithSlash(CombinePath(path, directoryName));
					childDirectories[index] = new DirectoryItem(directoryName, string.Empty, directoryPath, directoryPath, fullPermissions, GetChildFiles(directoryPath), GetChildDirectories(directoryPath));
				}

				return childDirectories;
			}
			else
			{
				return new DirectoryItem[] { };
			}
		}

		private FileItem[] GetChildFiles(string _path)
		{
			// Files are located in selected directory only.
			if (IsChildOf(_path, this.SelectedUrl))
			{
				ImageDataCollection images = GetImageDataItems(_path, false);

				FileItem[] files = new FileItem[images.Count];
				for (int index = 0; index < images.Count; index++)
				{
					string imageName = images[index].Name;

					if (IsExtensionAllowed(System.IO.Path.GetExtension(imageName)))
					{
						string imageUrl = CombinePath(_path, imageName);
						files[index] = new FileItem(imageName, System.IO.Path.GetExtension(imageName), images[index].Size, string.Empty, GetImageUrl(images[index].Identifier), imageUrl, this.fullPermissions);
					}
				}

				return Array.FindAll(files, delegate(FileItem file) { return file != null; });
			}
			else
			{
				return new FileItem[] { };
			}
		}

		private bool IsExtensionAllowed(string extension)
		{
			// A pattern of "*.*" allows every extension. Otherwise the extension is lowercased and
			// matched exactly, so ".PNG" is matched against "*.png".
			return Array.IndexOf(this.SearchPatterns, "*.*") >= 0 || Array.IndexOf(this.SearchPatterns, "*" + extension.ToLower()) >= 0;
		}

		/// <summary>
		/// Gets an image with the specified identifier if it exists and the current user has access rights to it.
		/// </summary>
		/// <param name="identifier">The unique identifier for the image to obtain.</param>
		/// <returns>
		/// An image if provided identifier corresponds to an existing image and the current user has necessary permissions to view the image;
		/// otherwise, nothing or an image specifying that the user has no privileges to see the requested image.
		/// </returns>
		public ImageData GetImage(int identifier)
		{
			// Load only necessary members of an ImageData object.
			ImageDataLoadSpan imageDataLoadSpan = new ImageDataLoadSpan();

			imageDataLoadSpan.IsDirectory.Load = true;
			imageDataLoadSpan.Parent.Load = true;

			imageDataLoadSpan.MimeType.Load = true;
			imageDataLoadSpan.Content.Load = true;

			imageDataLoadSpan.Name.Load = true;

			ImageData image = null;

			// Attempt to obtain the requested image.
			try
			{
				image = ImageDataService.Get(identifier, imageDataLoadSpan);
			}
			catch (Fenvolia.Exceptions.EntryNotFoundException)
			{
				// Log that there was an attempt to get an image using an invalid identifier (because one does not exist in the database).
				NameValueCollection context = new NameValueCollection();
				context.Add("Identifier", identifier.ToString());
				Fenvolia.LoggingManagement.LoggingManager.Publish("An image for the specified identifier could not be found.", context, Fenvolia.LoggingManagement.LogEntryLevel.Warning);

				// An unknown identifier is logged as a warning and gives an empty ImageData rather
				// than null or an exception.
				return new ImageData();
			}

			// Throw an exception if the image is a directory.
			if (image.IsDirectory)
			{
				throw new ArgumentException("The ImageData for the specified identifier is a directory, not an image.", "identifier");
			}

			// Make sure the current rep is not new and has administrator access. If so,
			// then the requested image should be displayed; otherwise, check parent directories to verify that the
			// current user has sufficient privileges to view the current image.
			if (!CurrentRepProxyService.SupportRepresentative.IsNew && CurrentRepProxyService.SupportRepresentative.IsAdministrator)
			{
				return image;
			}

			// Load only necessary members of an ImageData object.
			ImageDataLoadSpan parentImageLoadSpan = new ImageDataLoadSpan();

			parentImageLoadSpan.GroupsWithAccess.Load = true;
			parentImageLoadSpan.IsAvailableToEud.Load = true;
			parentImageLoadSpan.Parent.Load = true;

			// Determine if all parent directories have valid access rights for the current rep.
			int parentID = image.Parent.Identifier;
			// Climbs from the image's parent to the root, where the identifier is 0. Every
			// ancestor must grant access, so one restricted directory anywhere on the chain
			// returns the unauthorized image.
			while (parentID != 0)
			{
				ImageData parentDirectory = ImageDataService.Get(parentID, parentImageLoadSpan);

				// A rep is allowed through a restricted ancestor if it belongs to any one of that
				// ancestor's access groups. A new rep, meaning an end user, is judged only by
				// IsAvailableToEud.
				if (!CurrentRepProxyService.SupportRepresentative.IsNew)
				{
					// See if the parent directory has any restrictions.
					if (parentDirectory.GroupsWithAccess.Count == 0)
					{
						// If the parent directory is available to all reps, continue checking access rights.
						parentID = parentDirectory.Parent.Identifier;
						continue;
					}

					// See if they support rep has access to the parent directory.
					bool hasAccess = false;

					foreach (Group accessGroup in parentDirectory.GroupsWithAccess)
					{
						if (CurrentRepProxyService.SupportRepresentative.Groups.Contains(accessGroup))
						{
							hasAccess = true;

							// Since the rep has access to the current parent directory, check access rights further up the chain.
							parentID = parentDirectory.Parent.Identifier;

							break;
						}
					}

					// See if the support rep has access to any of the groups listed in the parent directories group list.
					if (!hasAccess)
					{
						return SysConfig.Global.UnauthorizedImage;
					}
				}
				else
				{
					// If the parent directory is available to end users, continue checking access rights.
					if (parentDirectory.IsAvailableToEud)
					{
						parentID = parentDirectory.Parent.Identifier;
					}
					else
					{
						return SysConfig.Global.UnauthorizedImage;
					}
				}
			}

			return image;
		}

		/// <summary>
		/// Saves a new directory.
		/// </summary>
		/// <param name="name">The new directory's name.</param>
		/// <param name="parent">The new directory's parent.</param>
		/// <returns>The new directory.</returns>
		public static ImageData SaveNewDirectory(string name, ImageData parent)
		{
			ImageData directory = new ImageData();

			directory.Name = name;
			directory.Parent = parent;
			directory.IsDirectory = true;

			ImageDataService.Save(directory);

			return directory;
		}

		/// <summary>
		/// Saves a new or edited image.
		/// </summary>
		/// <param name="imageFile">The image file.</param>
		/// <param name="parent">The new image's parent.</param>
		/// <param name="overwrite">Indicating whether the image should overwrite existing image with the same name.</param>
		/// <returns>The resulting image.</returns>
		public static ImageData SaveImage(UploadedFile imageFile, ImageData parent, bool overwrite)
		{
			// Get bytes of file.
			int wholeFileLength = Convert.ToInt32(imageFile.InputStream.Length);
			byte[] imageData = new byte[wholeFileLength];
			imageFile.InputStream.Read(imageData, 0, wholeFileLength);

			// Save image.
			ImageData image = new ImageData();

			image.Name = imageFile.GetName();
			image.IsDirectory = false;
			// The parent is referenced by identifier only, through a fresh ImageData.
			image.Parent = new ImageData(parent.Identifier);
			image.MimeType = imageFile.ContentType;
			image.Size = wholeFileLength;
			image.Content = imageData;

			try
			{
				ImageDataService.Save(image);
			}
			catch (Fenvolia.Exceptions.DuplicateEntryException e)
			{
				// At this point it is not possible to determine whether the file is new or edited. Therefore,
				// in case of duplicate value exception, the check is done to ensure underlying image is overwritten.
				if (overwrite)
				{
					image = new ImageData(e.DuplicateIdentifier);
					image.MimeType = imageFile.ContentType;
					image.Size = wholeFileLength;
					image.Content = imageData;

					ImageDataService.Save(image);
				}
				else
				{
					throw;
				}
			}

			return image;
		}

		/// <summary>
		/// Gets an item Id by given path.
		/// </summary>
		/// <param name="path">Item path.</param>
		/// <returns>Item Id.</returns>
		private int GetItemId(string path)
		{
			ImageData item = GetItem(path);
			// -1 marks a path that did not resolve, since 0 stands for the root's parent.
			if (item.IsNew)
			{
				return -1;
			}

			return item.Identifier;
		}

		/// <summary>
		/// Gets image data items by specified type and path.
		/// </summary>
		/// <param name="path">Directory path.</param>
		/// <param name="isDirectory">Indicator specifying whether the parent directory is child directories' parent.</param>
		/// <returns>Image data collection.</returns>
		public ImageDataCollection GetImageDataItems(string path, bool isDirectory)
		{
			ImageData imageData = GetItem(path);

			// A path that does not resolve yields an empty collection rather than null.
			if (imageData.IsNew)
			{
				return new ImageDataCollection();
			}

			return GetImageDataItems(imageData.Identifier, isDirectory);
		}

		/// <summary>
		/// Gets image data items by specified type and path.
		/// </summary>
		/// <param name="parentID">Parent identifier.</param>
		/// <param name="isDirectory">Indicator specifying whether the parent directory is child directories' parent.</param>
		/// <returns>Image data collection.</returns>
		public ImageDataCollection GetImageDataItems(int parentID, bool isDirectory)
		{
			ImageDataCollection allowedimages = new ImageDataCollection();

			// Setup the necessary conditions for the new query.
			EntityQuery.SearchFilterCondition filterCondition = (isDirectory ? EntityQuery.SearchFilterCondition.IsTrue : EntityQuery.SearchFilterCondition.IsFalse);

			EntityQuery query = new EntityQuery();
			query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(true, "Parent.Identifier", EntityQuery.SearchFilterCondition.Is, parentID));
			query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(true, "IsDirectory", filterCondition, null));

			// Setup the necessary members to load in the image objects.
			ImageDataLoadSpan loadSpan = new ImageDataLoadSpan(true);
			loadSpan.GroupsWithAccess.LoadAllProperties();

			ImageDataCollection allimages = ImageDataCollectionService.Get(query, loadSpan);

			// Obtain only the images that the current rep has access to.
			allowedimages = ImageDataCollectionService.GetAllowedImageDataItems(allimages, CurrentRepProxyService.SupportRepresentative.Groups, GroupTypes.SupportRepresentative);

			return allowedimages;
		}

		/// <summary>
		/// Gets an image data item by given path.
		/// </summary>
		/// <param name="path">Item path.</param>
		/// <returns>Image data item.</returns>
		public ImageData GetItem(string path)
		{
			// A single trailing slash is dropped so that "Images/Icons/" and "Images/Icons"
			// resolve to the same item.
			if (path.EndsWith("/"))
			{
				path = path.Substring(0, path.Length - 1);
			}

			string[] parts = path.Split(new char[] { '/' });
			int parentId = 0;
			ImageDataLoadSpan loadSpan = new ImageDataLoadSpan(true);

			loadSpan.IsDirectory.Load = true;
			loadSpan.IsAvailableToEud.Load = true;
			loadSpan.GroupsWithAccess.Load = true;
			loadSpan.GroupsWithAccess.GroupType.Load = true;

			ImageData parentImage = new ImageData();

			// Find the item starting form the root folder (Images).
			for (int partIndex = 0; partIndex < parts.Length; partIndex++)
			{
				string itemName = parts[partIndex];
				EntityQuery query = new EntityQuery();

				// Make sure the item exists and the current rep has access to it.
				if (parentId == 0 && itemName == "Images")
				{
					query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(true, "Identifier", EntityQuery.SearchFilterCondition.Is, 1));
				}
				else
				{
					// Single quotes in the name are doubled before the value goes into the query
					// filter.
					query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(true, "Name", EntityQuery.SearchFilterCondition.Is, itemName.Replace("'", "''")));
					query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(true, "Parent.Identifier", EntityQuery.SearchFilterCondition.Is, parentId));

					// Check isDirectory for any part of the path except last one.
					if ((partIndex + 1) < parts.Length)
					{
						query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(true, "IsDirectory", EntityQuery.SearchFilterCondition.IsTrue, null));
					}
				}

				ImageDataCollection images = ImageDataCollectionService.Get(query, loadSpan);

				// If nothing was found return an empty ImageData object.
				if (images.Count == 0)
				{
					return new ImageData();
				}

				foreach (ImageData image in images)
				{
					if (image.IsDirectory)
					{
						// A rep that is not new passes a directory that has no access groups, or
						// passes any directory if the rep is an administrator. Otherwise at least
						// one of the rep's groups must be able to access the directory. A new rep,
						// meaning an end user, needs IsAvailableToEud on every directory along the
						// path.
						if (!CurrentRepProxyService.SupportRepresentative.IsNew)
						{
							// See if the parent directory has any restrictions.
							if (image.GroupsWithAccess.Count == 0 || CurrentRepProxyService.SupportRepresentative.IsAdministrator)
							{
								// If the parent directory is available to all reps, continue checking access rights.
								parentImage = image;
								parentId = image.Identifier;
								break;
							}
							else
							{
								// See if they support rep has access to the parent directory.
								bool hasAccess = false;

								foreach (Group accessGroup in CurrentRepProxyService.SupportRepresentative.Groups)
								{
									if (ImageDataCollectionService.CanGroupAccessImageData(image, accessGroup))
									{
										hasAccess = true;
										parentImage = image;
										parentId = image.Identifier;
										break;
									}
								}

								// See if the support rep has access to any of the groups listed in the parent directories group list.
								if (hasAccess)
								{
									continue;
								}
								else
								{
									return SysConfig.Global.UnauthorizedImage;
								}
							}
						}
						else
						{
							// If the parent directory is available to end users, continue checking access rights.
							if (image.IsAvailableToEud)
							{
								parentImage = image;
								parentId = image.Identifier;
								break;
							}
							else
							{
								return SysConfig.Global.UnauthorizedImage;
							}
						}
					}

					// A file match, or a directory match that passed its access check, becomes the
					// current item and the next segment searches beneath it.
					parentImage = image;
					parentId = image.Identifier;
					break;
				}
			}

			return parentImage;
		}

		/// <summary>
		/// Gets binary content for specified item path (file).
		/// </summary>
		/// <param name="path">File path.</param>
		/// <returns>Binary file content.</returns>
		public byte[] GetContent(string path)
		{
			ImageData item = GetItem(path);

			if (item.IsNew)
			{
				return null;
			}

			return item.Content;
		}

		/// <summary>
		/// Creates a new item.
		/// </summary>
		/// <param name="name">Item name.</param>
		/// <param name="path">Parent directory path.</param>
		/// <param name="mimeType">Mime type.</param>
		/// <param name="isDirectory">Indicator specifying whether the item is a directory or a file.</param>
		/// <param name="size">File size.</param>
		/// <param name="content">Binary file content.</param>
		public void CreateItem(string name, string path, string mimeType, bool isDirectory, long size, byte[] content)
		{
			// Obtain Item's parent.
			ImageData parentItem = GetItem(path);

			// When the parent path does not resolve, the method returns silently and nothing is
			// saved.
			if (parentItem.IsNew)
			{
				return;
			}

			// Create item.
			ImageData newItem = new ImageData();

			newItem.Name = name;
			newItem.Parent = new ImageData(parentItem.Identifier);
			newItem.MimeType = mimeType;
			newItem.IsDirectory = isDirectory;
			// Every item created here is visible to end users. Size is narrowed to int.
			newItem.IsAvailableToEud = true;
			newItem.Size = (int)size;
			newItem.Content = content;

			ImageDataService.Save(newItem);
		}

		/// <summary>
		/// Deletes the item located at the specified path.
		/// </summary>
		/// <param name="path">The path to the item.</param>
		public void DeleteItem(string path)
		{
			ImageData item = GetItem(path);

			if (item.IsNew)
			{
				return;
			}

			ImageDataService.Delete(item);
		}

		/// <summary>
		/// Reads all directories from specified path.
		/// </summary>
		/// <param name="path">Directory path.</param>
		/// <returns>Image data collection containing all directories in hierarchy.</returns>
		public ImageDataCollection GetAllDirectories(string path)
		{
			ImageDataCollection childDirectories = new ImageDataCollection();
			ImageData item = GetItem(path);

			// An unresolved start path gives an empty collection. Otherwise the start directory is
			// added first, ahead of its descendants.
			if (item.IsNew)
			{
				return childDirectories;
			}
			else
			{
				childDirectories.Add(item);
			}

			FillChildDirectories(item.Identifier, ref childDirectories);

			return childDirectories;
		}

		/// <summary>
		/// Helper function for filling parent directory with all child directories.
		/// </summary>
		/// <param name="parentId">Parent directory ID</param>
		/// <param name="childDirectories">Child directories' collection that will be filled.</param>
		private void FillChildDirectories(int parentId, ref ImageDataCollection childDirectories)
		{
			ImageDataCollection directories = GetImageDataItems(parentId, true);

			// Depth-first order: each directory's descendants are added before the directory
			// itself, and the starting directory is added first by the caller.
			foreach (ImageData directory in directories)
			{
				FillChildDirectories(directory.Identifier, ref childDirectories);
				childDirectories.Add(directory);
			}
		}

		/// <summary>
		/// Gets the image ID.
		/// </summary>
		/// <param name="item">Image.</param>
		/// <returns>Image ID.</returns>
		public int GetItemID(ImageData item)
		{
			return item.Identifier;
		}

		/// <summary>
		/// Gets the path for specified item.
		/// </summary>
		/// <param name="item">Image.</param>
		/// <returns>The path of the image.</returns>
		public string GetItemPath(ImageData item)
		{
			if (item.Parent.IsNew)
			{
				// If image does not have parent, then its root.
				return string.Format("{0}/", item.Name);
			}

			ImageDataLoadSpan imageDataLoadSpan = new ImageDataLoadSpan();

			imageDataLoadSpan.Name.Load = true;
			imageDataLoadSpan.Parent.Load = true;

			ImageData parentImage = ImageDataService.Get(item.Parent.Identifier, imageDataLoadSpan);

			if (parentImage.IsNew)
			{
				// If image has incorrect parent, then make it root.
				return string.Format("/{0}", item.Name);
			}

			// Return normal path.
			return GetItemPath(parentImage) + string.Format("{0}/", item.Name);
		}

		/// <summary>
		/// Replaces item content.
		/// </summary>
		/// <param name="path">Item path.</param>
		/// <param name="mimeType">New mime type.</param>
		/// <param name="size">New file size.</param>
		/// <param name="content">New binary file content.</param>
		public void ReplaceItemContent(string path, string mimeType, long size, byte[] content)
		{
			ImageData item = GetItem(path);
			// A path that does not resolve is ignored, and the name and parent are left unchanged.
			if (item.IsNew)
			{
				return;
			}

			item.MimeType = mimeType;
			item.Size = (int)size;
			item.Content = content;

			ImageDataService.Save(item);
		}

		/// <summary>
		/// Updates the item path.
		/// </summary>
		/// <param name="path">The current path to the item.</param>
		/// <param name="newName">The item's new name.</param>
		/// <param name="newParentId">The item's new parent's unique identifier.</param>
		private void UpdateItemPath(string path, string newName, int newParentId)
		{
			ImageData item = GetItem(path);
			if (item.IsNew)
			{
				return;
			}

			// The target path is rebuilt from the new parent's stored chain, so the check below
			// runs against the location as it is held in the database.
			string newParentPath = GetItemPath(ImageDataService.Get(newParentId, new ImageDataLoadSpan(true)));

			newParentPath = CombinePath(newParentPath, newName);

			ImageData checkItem = GetItem(newParentPath);
			// If an item already exists at the target path, the method returns without writing
			// anything.
			if (!checkItem.IsNew)
			{
				return;
			}

			item.Name = newName;
			item.Parent = new ImageData(newParentId);

			ImageDataService.Save(item);
		}
	}
}
