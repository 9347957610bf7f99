namespace Fenvolia.cSupport.Services
{
	using System;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Providers;
	using Fenvolia.Exceptions;

	/// <summary>
	/// Provides a mechanism for working with the Data object.
	/// </summary>
	public class ImageDataService : ServiceBase
	{	
		/// <summary>
		/// Prevents a new instance of the <see cref="ImageDataService"/> class from being created.
		/// </summary>
		private ImageDataService() {}

		#region Service Methods

		/// <summary>
		/// Gets the specified instance of a Data by its primary key identifier.
		/// </summary>
		/// <param name="identifier">The primary key identifier of the Data to get.</param>
		/// <param name="loadSpan">The strategy to use for loading the Data.</param>
		/// <remarks>
		/// The performance of this method can be tuned by passing in load span objects that
		/// load only those properties that are actually needed during execution.
		/// </remarks>
		/// <exception cref="ArgumentOutOfRangeException">The identifier is equal to or less than zero.</exception>
		/// <exception cref="ArgumentNullException">The load span parameter is a null reference.</exception>
		/// <returns>An initialized instance of the Data class.</returns>
		public static ImageData Get(int identifier, ImageDataLoadSpan loadSpan)
		{ 
			// validate parameters
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			ImageData imageData = null;
			using(ImageDataProvider provider = new ImageDataProvider())
			{
				// load the data
				imageData = provider.Get(identifier, loadSpan);
			}

			// load parent
			if ((imageData.LoadSpan.Parent.State == LoadSpanState.Loaded) && (!imageData.Parent.IsNew) && (imageData.LoadSpan.Parent.LoadProperties))
			{
				// The parent is filled by this class's Fill, which can load its groups with access
				// but never loads its parent. Only one level above the image is filled.
				Fill(imageData.Parent);
			}
		
			// determine if groups with access should be loaded
			if (imageData.LoadSpan.GroupsWithAccess.Load)
			{
				// load the groups with access to the image
				imageData.SetLoadingStatus(true);// to avoid a self-save below
				// The loading status is set around the assignment so that setting GroupsWithAccess
				// is not recorded as a change needing a save.
				imageData.GroupsWithAccess = GroupCollectionService.GetGroupsWithAccessForMember(imageData, imageData.LoadSpan.GroupsWithAccess);
				imageData.SetLoadingStatus(false);
			}

			return imageData;
		}

		/// <summary>
		/// Fills the specified instance of a data.
		/// </summary>
		/// <param name="imageData">The entity to fill.</param>
		/// <exception cref="ArgumentNullException">The image data parameter is a null reference.</exception>
		internal static void Fill(ImageData imageData)
		{
			// validate the parameters
			ValidateEntity(imageData, "imageData");
			
			// do not proceed if we are not directed to load properties
			if (imageData.LoadSpan.LoadProperties)
			{
				// Groups with access load only inside the LoadProperties branch. Get loads them
				// whenever its span asks.
				using (ImageDataProvider provider = new ImageDataProvider())
				{
					// load the image data
					provider.Fill(imageData);
				}

				// determine if groups with access should be loaded
				if (imageData.LoadSpan.GroupsWithAccess.Load && (imageData.LoadSpan.GroupsWithAccess.State != LoadSpanState.Dirty))
				{
					// load the groups with access to the image
					imageData.SetLoadingStatus(true);// to avoid a self-save below
					// This is skipped when the access list is Dirty, so group changes not yet
					// saved are not replaced by the stored list.
					imageData.GroupsWithAccess = GroupCollectionService.GetGroupsWithAccessForMember(imageData, imageData.LoadSpan.GroupsWithAccess);
					imageData.SetLoadingStatus(false);
				}
			}
		}

		/// <summary>
		/// Saves the specified data to the database.
		/// </summary>
		/// <param name="imageData">The image data to save.</param>
		/// <exception cref="ArgumentNullException">The image data parameter is a null reference.</exception>
		/// <exception cref="ArgumentException">A required value is missing; the 
		/// primary key provided does not match the foreign key.</exception>
		/// <exception cref="ArgumentOutOfRangeException">A parameter value is invalid.</exception>
		/// <exception cref="DuplicateEntryException">The image already exists.</exception>
		public static void Save(ImageData imageData)
		{
			// validate the parameters
			ValidateEntity(imageData, "imageData", false);

			// if there are no dirty properties, then do not save the entity
			if (!imageData.LoadSpan.IsDirty)
				return;

			// initializations
			bool checkDuplication = imageData.IsNew;
			ImageData duplicateEntity = null;
			
			/*************************************************
			 * BEGIN entity-specific validation
			 *************************************************/
			// validate Name
			if (imageData.LoadSpan.Name.State == LoadSpanState.Dirty)
			{
				// Name, IsDirectory and Parent together make up the duplicate key. A change to any
				// of them, or a new image, triggers the check.
				checkDuplication = true;
			}

			// validate IsDirectory
			if (imageData.LoadSpan.IsDirectory.State == LoadSpanState.Dirty)
			{
				checkDuplication = true;
			}

			// validate Parent
			if (imageData.LoadSpan.Parent.State == LoadSpanState.Dirty)
			{
				checkDuplication = true;
			}

			// The duplicate check and the write share one provider. Group access is saved only
			// after the row itself has been written.
			using (ImageDataProvider provider = new ImageDataProvider())
			{
				// verify that data does not already exists
				if (checkDuplication)
				{
					// ensure that the appropriate properties are "dirty" to force a re-load
					imageData.LoadSpan.Name.Load = true;
					// All three key properties are marked for loading so the provider has every
					// key value when it looks for a match.
					imageData.LoadSpan.IsDirectory.Load = true;
					imageData.LoadSpan.Parent.Load = true;

					// get the non-dirty values for comparison
					ImageDataLoadSpan loadFilter = new ImageDataLoadSpan(false);
					// Only the duplicate's Identifier is read below, so the duplicate is fetched
					// with a fresh, separate load span.
					duplicateEntity = provider.GetDuplicateEntity(imageData, loadFilter);
				}

				
				// if a duplicate segment was found and it is not the current segment, then throw an error
				if (duplicateEntity != null)
				{
					// The exception carries the duplicate's identifier plus the key values of the
					// image being saved, not those of the duplicate.
					DuplicateEntryException exception = new DuplicateEntryException("Duplicate entry found.", duplicateEntity.Identifier);
					exception.Parameters.Add("Name", imageData.Name.ToString());
					exception.Parameters.Add("IsDirectory", imageData.IsDirectory.ToString());
					exception.Parameters.Add("Parent", imageData.Parent.ToString());
					throw exception;
				}
			
				// determine if this is a new entity or not
				if (imageData.IsNew)
				{
					// insert the Data
					provider.Insert(imageData);
				}
				else
				{ 
					// update the Data
					provider.Update(imageData);
				}
			}

			// save group access
			if (imageData.LoadSpan.GroupsWithAccess.State == LoadSpanState.Dirty)
			{
				// update the specified image's group access
				GroupService.SaveGroupsWithAccessForMember(imageData);
			}
		
			// update the dirty property load span statuses
			UpdateDirtyLoadSpanStatuses(imageData.LoadSpan);
		}

		/// <summary>
		/// Deletes the specified image data from the database. Child images will also be deleted.
		/// </summary>
		/// <param name="imageData">The image data to delete.</param>
		/// <exception cref="ArgumentOutOfRangeException">The image identifier is less than zero.</exception>
		/// <exception cref="ArgumentNullException">The image data parameter is a null reference.</exception>
		public static void Delete(ImageData imageData)
		{
			// validate the parameters
			ValidateEntity(imageData, "imageData");

			// determine if we are dealing with a directory
			imageData.LoadSpan.IsDirectory.Load = true;
			// For a directory, children are deleted before the directory row. The recursion
			// removes nested folders depth-first.
			if (imageData.IsDirectory)
			{
				// initializations
				ImageDataLoadSpan loadSpan = new ImageDataLoadSpan();
				// Children are loaded with IsDirectory so the recursive call can tell subfolders
				// from files.
				loadSpan.IsDirectory.Load = true;
				EntityQuery query = new EntityQuery();
				// Only direct children match this filter; deeper levels are reached through the
				// recursion.
				query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "Parent.Identifier", EntityQuery.SearchFilterCondition.Is, imageData.Identifier));

				// get all of the child images
				ImageDataCollection childImages = ImageDataCollectionService.Get(query, loadSpan);

				// loop through all child images
				foreach (ImageData childImage in childImages)
				{
					// delete the image
					Delete(childImage);
				}
			}

			// This runs after all children are gone. If a child delete throws, the children
			// deleted earlier stay deleted and this row remains.
			using (ImageDataProvider provider = new ImageDataProvider())
			{
				// delete the image
				provider.Delete(imageData);
			}
		}

		/// <summary>
		/// Retrieves the identifier based on the path provided.
		/// </summary>
		/// <param name="path">The path to use to retrieve the identifier.</param>
		/// <returns>The identifier of first image found that contains the specified path; otherwise, zero.</returns>
		public static int GetIdentifierByPath(string path)
		{
			// initializations
			int identifier = 0;
			ImageDataLoadSpan loadSpan = new ImageDataLoadSpan();
			loadSpan.IsDirectory.Load = true;
			loadSpan.Name.Load = true;

			// trim off the trailing /
			if (path.EndsWith("/"))
			{
				// Only one trailing slash is removed: "Images/Docs/" becomes "Images/Docs", but
				// "Images/Docs//" leaves an empty last segment. A null path throws at EndsWith.
				path = path.Substring(0, (path.Length - 1));
			}

			// segment the path
			string[] segments = path.Split('/');
			// Zero stands for "no parent yet", so a first segment other than "Images" is searched
			// among items whose parent identifier is 0.
			int parentIdentifier = 0;

			// loop through all of the segments and retrieve the identifier
			for (int i = 0; i < segments.Length; ++i)
			{
				// initializations
				string segment = segments[i];
				ImageDataCollection images = new ImageDataCollection();
				EntityQuery query = new EntityQuery();

				// determine if we are working on the root
				if (parentIdentifier == 0 && segment == "Images")
				{
					// A leading "Images" segment is not matched by name. It resolves to the record
					// with identifier 1.
					query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(true, "Identifier", EntityQuery.SearchFilterCondition.Is, 1));
				}
				else
				{
					// build the query
					query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(true, "Name", EntityQuery.SearchFilterCondition.Is, segment.Replace("'", "''")));
					// Apostrophes are doubled before the name goes into the query filter.
					query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(true, "Parent.Identifier", EntityQuery.SearchFilterCondition.Is, parentIdentifier));

					// Every segment except the last must be a directory; the last may be a file or
					// a directory.
					if (i + 1 < segments.Length)
					{
						query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(true, "IsDirectory", EntityQuery.SearchFilterCondition.IsTrue, null));
					}
				}

				// query the image
				images = ImageDataCollectionService.Get(query, loadSpan);

				// ensure that the image can be found
				if (images.Count == 0)
				{
					// Any segment that cannot be found makes the whole path resolve to 0.
					return 0;
				}

				// re-set the parent identifier and the image identifier
				foreach (ImageData image in images)
				{
					// re-set the parent or identifier
					if (image.IsDirectory)
					{
						// When several images match, the last one in the collection wins.
						parentIdentifier = image.Identifier;
					}
					else
					{
						// When the final segment is a directory, only parentIdentifier changes. A
						// folder path such as "Images/Docs" therefore returns 0.
						identifier = image.Identifier;
					}
				}
			}

			return identifier;
		}

		#endregion
	}
}
