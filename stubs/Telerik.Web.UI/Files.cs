// Stand-in for the outside library Telerik.Web.UI, written for this build on Linux.
// File upload fields (RadUpload, RadAsyncUpload) with their UploadedFile, and the base of a
// file-browser content provider (Telerik.Web.UI.Widgets).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using Telerik.Web.UI.Widgets;

namespace Telerik.Web.UI
{
	/// <summary>A file sent with the form.</summary>
	public class UploadedFile
	{
		private readonly HttpPostedFile posted;

		protected UploadedFile(HttpPostedFile posted) { this.posted = posted; }

		public static UploadedFile FromHttpPostedFile(HttpPostedFile file) { return new UploadedFile(file); }

		public virtual string FileName { get { return posted.FileName; } }
		public virtual string ContentType { get { return posted.ContentType; } }
		public virtual int ContentLength { get { return posted.ContentLength; } }
		public virtual Stream InputStream { get { return posted.InputStream; } }

		/// <summary>The name without any folder the browser sent with it.</summary>
		public string GetName() { return Path.GetFileName(FileName.Replace('\\', '/')); }
		public string GetNameWithoutExtension() { return Path.GetFileNameWithoutExtension(GetName()); }
		public string GetExtension() { return Path.GetExtension(GetName()); }

		public void SaveAs(string fileName) { SaveAs(fileName, true); }

		public void SaveAs(string fileName, bool overwrite)
		{
			if (!overwrite && File.Exists(fileName)) throw new IOException("The file " + fileName + " already exists.");
			posted.SaveAs(fileName);
		}
	}

	public class UploadedFileCollection : List<UploadedFile> { }

	/// <summary>A file field; the files it sent are in UploadedFiles, those with a wrong extension or size left out.</summary>
	public class RadUpload : RadWebControl
	{
		public RadUpload() : base(HtmlTextWriterTag.Input) { }

		public bool OverwriteExistingFiles { get { return (bool?)ViewState["OverwriteExistingFiles"] ?? false; } set { ViewState["OverwriteExistingFiles"] = value; } }
		public string TargetFolder { get { return (string)ViewState["TargetFolder"] ?? ""; } set { ViewState["TargetFolder"] = value; } }
		public string[] AllowedFileExtensions { get { return (string[])ViewState["AllowedFileExtensions"] ?? new string[0]; } set { ViewState["AllowedFileExtensions"] = value; } }
		public int MaxFileSize { get { return (int?)ViewState["MaxFileSize"] ?? 0; } set { ViewState["MaxFileSize"] = value; } }
		public bool MultipleFileSelection { get { return (bool?)ViewState["MultipleFileSelection"] ?? false; } set { ViewState["MultipleFileSelection"] = value; } }

		private UploadedFileCollection files;

		public UploadedFileCollection UploadedFiles
		{
			get
			{
				if (files != null) return files;
				files = new UploadedFileCollection();
				if (Context == null) return files;
				HttpFileCollection posted = Context.Request.Files;
				foreach (HttpPostedFile f in Enumerable.Range(0, posted.Count).Where(i => posted.GetKey(i) == UniqueID).Select(i => posted[i]).Where(f => f.ContentLength > 0 && f.FileName.Length > 0))
				{
					UploadedFile file = UploadedFile.FromHttpPostedFile(f);
					// A file with a wrong extension or size is simply dropped here, unlike
					// RadUpload, which keeps such files in its InvalidFiles collection.
					if (AllowedFileExtensions.Length > 0 && !AllowedFileExtensions.Any(x => string.Equals(x, file.GetExtension(), StringComparison.OrdinalIgnoreCase))) continue;
					if (MaxFileSize > 0 && file.ContentLength > MaxFileSize) continue;
					files.Add(file);
				}
				return files;
			}
		}

		/// <summary>Saves the sent files in TargetFolder, if one is set.</summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (Page == null || !Page.IsPostBack || TargetFolder.Length == 0) return;
			string folder = MapPathSecure(TargetFolder);
			foreach (UploadedFile f in UploadedFiles)
			{
				string target = Path.Combine(folder, f.GetName());
				if (OverwriteExistingFiles || !File.Exists(target)) f.SaveAs(target);
			}
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			if (Page != null && Page.Form != null) Page.Form.Enctype = "multipart/form-data";
		}

		protected override void AddAttributesToRender(HtmlTextWriter w)
		{
			w.AddAttribute(HtmlTextWriterAttribute.Type, "file");
			w.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
			if (MultipleFileSelection) w.AddAttribute("multiple", "multiple");
			if (AllowedFileExtensions.Length > 0) w.AddAttribute("accept", string.Join(",", AllowedFileExtensions));
			base.AddAttributesToRender(w);
		}
	}

	/// <summary>The same field; the files come with the form rather than ahead of it.</summary>
	public class RadAsyncUpload : RadUpload
	{
		/// <summary>
		/// Only stored in this stub: nothing is written to this folder. RadAsyncUpload keeps the
		/// uploaded files there until the postback.
		/// </summary>
		public string TemporaryFolder { get { return (string)ViewState["TemporaryFolder"] ?? Path.GetTempPath(); } set { ViewState["TemporaryFolder"] = value; } }
	}
}

namespace Telerik.Web.UI.Widgets
{
	[Flags]
	public enum PathPermissions { Read = 1, Upload = 2, Delete = 4 }

	public abstract class FileBrowserItem
	{
		public string Name { get; protected set; }
		public string Location { get; protected set; }
		public string Tag { get; protected set; }
		public PathPermissions Permissions { get; protected set; }
	}

	public class FileItem : FileBrowserItem
	{
		public FileItem(string name, string extension, long length, string location, string url, string tag, PathPermissions permissions)
		{
			Name = name; Extension = extension; Length = length; Location = location; Url = url; Tag = tag; Permissions = permissions;
		}
		public string Extension { get; private set; }
		public long Length { get; private set; }
		public string Url { get; private set; }
	}

	public class DirectoryItem : FileBrowserItem
	{
		public DirectoryItem(string name, string location, string fullPath, string tag, PathPermissions permissions, FileItem[] files, DirectoryItem[] directories)
		{
			Name = name; Location = location; FullPath = fullPath; Tag = tag; Permissions = permissions; Files = files; Directories = directories;
		}
		public string FullPath { get; private set; }
		public FileItem[] Files { get; private set; }
		public DirectoryItem[] Directories { get; private set; }
	}

	/// <summary>Where a file browser reads and writes its files; the subclass says how.</summary>
	public abstract class FileBrowserContentProvider
	{
		protected FileBrowserContentProvider(HttpContext context, string[] searchPatterns, string[] viewPaths, string[] uploadPaths, string[] deletePaths, string selectedUrl, string selectedItemTag)
		{
			Context = context; SearchPatterns = searchPatterns ?? new string[0]; ViewPaths = viewPaths ?? new string[0]; UploadPaths = uploadPaths ?? new string[0];
			DeletePaths = deletePaths ?? new string[0]; SelectedUrl = selectedUrl ?? ""; SelectedItemTag = selectedItemTag ?? "";
		}

		public HttpContext Context { get; private set; }
		public string[] SearchPatterns { get; private set; }
		public string[] ViewPaths { get; private set; }
		public string[] UploadPaths { get; private set; }
		public string[] DeletePaths { get; private set; }
		public string SelectedUrl { get; private set; }
		public string SelectedItemTag { get; private set; }
		public virtual bool CanCreateDirectory { get { return false; } }

		public abstract DirectoryItem ResolveRootDirectoryAsTree(string path);
		public abstract DirectoryItem[] ResolveRootDirectoryAsList(string path);
		public abstract DirectoryItem ResolveDirectory(string path);
		public abstract string GetFileName(string url);
		public abstract string GetPath(string url);
		public abstract Stream GetFile(string url);
		public abstract string StoreBitmap(Bitmap bitmap, string url, ImageFormat format);
		public abstract string StoreFile(UploadedFile file, string path, string name, params string[] arguments);
		public abstract string DeleteFile(string path);
		public abstract string DeleteDirectory(string path);
		public abstract string CreateDirectory(string path, string name);
		public virtual string MoveFile(string path, string newPath) { return "Moving files is not supported."; }
		public virtual string MoveDirectory(string path, string newPath) { return "Moving folders is not supported."; }
		public virtual string CopyFile(string path, string newPath) { return "Copying files is not supported."; }
		public virtual string CopyDirectory(string path, string newPath) { return "Copying folders is not supported."; }

		/// <summary>"http://host:port/a/b.png" gives "/a/b.png"; a path without a scheme is returned as it is.</summary>
		public static string RemoveProtocolNameAndServerName(string url)
		{
			if (string.IsNullOrEmpty(url)) return url;
			int scheme = url.IndexOf("://", StringComparison.Ordinal);
			if (scheme < 0) return url;
			int slash = url.IndexOf('/', scheme + 3);
			return slash < 0 ? "/" : url.Substring(slash);
		}
	}
}
