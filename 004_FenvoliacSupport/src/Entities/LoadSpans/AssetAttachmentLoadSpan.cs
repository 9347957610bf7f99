/*===============================================================*\
  For Entity Attribute Settings and Information, see project documentation
  * This file was generated on 7/9/2013 11:27:05 AM.
\*===============================================================*/
using System;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	/// <summary>
	/// The LoadSpan is a term used to describe passing in an optional parameter to queries for one or more entities.
	/// This LoadSpan object allows you to pick one or more properties to load while ignoring the rest.
	/// The advantage to using a LoadSpan is that it allows queries to take less time to perform
	/// and use up less resources by only querying for data that you need instead of querying for all total property
	/// data which will not be needed.
	/// 
	/// This instance of the LoadSpan allows you to load any or all properties and use this instance in queries for
	/// AssetAttachment entities.
	/// The 'LoadAllProperties' call allows you to load all properties contained in this entity.
	/// 
	/// If you create an instance of this LoadSpan, all properties are defaulted to false.
	/// Example:  AssetAttachmentLoadSpan loadSpan = new AssetAttachmentLoadSpan(); // all properties set to not load.
	///	
	/// If you want to use the LoadSpan, but only want to load all properties, use the correct constructor parameter as
	/// shown in the following example.
	/// Example:  AssetAttachmentLoadSpan loadSpan = new AssetAttachmentLoadSpan(true); // all properties set to load.
	///	
	/// Here are more examples of how to use the LoadSpan object.
	/// Usage of LoadSpan Syntax: get[EntityName]ByHashtable(Hashtable properties, EntityLoadSpan loadSpan);
	///	EntityName: Description=AssetAttachment LoadSpanType: Full
	/// To Load All Properties:
	///		AssetAttachmentLoadSpan loadSpan = new AssetAttachmentLoadSpan();
	///		loadSpan.LoadAllProperties();
	///		get[EntityName]ByHashtable(properties, loadSpan);
	///
	/// To load specific properties, set the corresponding load value to 'true'.
	/// Example: loadSpan.FileName.Load = true; or boolLoadSpanInstance.[YourPropertyGoesHere].Load = true;
	///
	/// In order to save on performance, but still allow locating all property values, you can locate, by default, a non-loaded
	/// property, or field, and determine whether it has been loaded by accessing the 'State' property as shown in the following
	/// example.
	///
	/// AssetAttachmentLoadSpan loadSpan = new AssetAttachmentLoadSpan();
	/// // All properties are by default initialized to (Generated) Not_Loaded instead of null.
	/// if (loadSpan.PropertyLoadSpanInstance.State.Equals(LoadSpanState.NotLoaded)) {...}
	/// 
	/// To enable a property localization on a column defined as LocaleField = true, set a value for the property on the LoadSpan object.
	/// PropertyLoadSpanType == 'StandardBoolean'
	/// The AssetAttachment LoadSpan Class Properties:
	///	FileName	This is the mapping for FileName to the File_Name column.
	/// FileType	This is the mapping for FileType to the File_Type column.
	/// FileSize	This is the mapping for FileSize to the File_Size column.
	/// FileData	This is the mapping for FileData to the File_Data column.
	/// AssetGuid	This is the mapping for AssetGuid to the Asset_GUID column.
	/// </summary>
	public class AssetAttachmentLoadSpan : AssetAttachmentLoadSpanBase
	{
		#region Constructors
		
		/// <summary>
		/// This is the copy constructor, which returns a new instance of this LoadSpan class
		/// with all properties matching the values set from an AssetAttachmentLoadSpan instance.
		/// </summary>
		/// <param name="loadSpan">The AssetAttachmentLoadSpan instance to retrieve values from for the new instance.</param>
		internal AssetAttachmentLoadSpan(AssetAttachmentLoadSpan loadSpan) : base(loadSpan) { }
		
		/// <summary>
		/// This is the default value constructor, which accepts no values.
		/// </summary>
		public AssetAttachmentLoadSpan() : this(false, null) { }
		
		/// <summary>
		/// This is the default value constructor, which can set all properties or no properties to Load.
		/// </summary>
		/// <param name="loadAllProperties">Whether or not to set all properties to Load or not.</param>
		public AssetAttachmentLoadSpan(bool loadAllProperties) : base(loadAllProperties, null) { }
		
		/// <summary>
		/// This is the default value constructor, which can set all properties or no properties to Load.
		/// </summary>
		/// <param name="loadAllProperties">Whether or not to set all properties to Load or not.</param>
		/// <param name="instantiatingLoadSpan">The instantiating LoadSpan instance.</param>
		internal AssetAttachmentLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }
		
		#endregion
		
		/// <summary>
		/// This internal property is used to determine whether to include properties or not in the select statement.
		/// If true, at least one property is set to Load.
		/// If false, none of the properties are set to Load.
		/// </summary>
		internal override bool LoadProperties
		{
			// Forwards to the base check unchanged. The result is true when any of FileName,
			// FileType, FileSize, FileData or AssetGuid is set to Load, and false when none is.
			// The property is internal, so only code in this assembly can read it.
			get
			{
				return base.LoadProperties;
			}
		}

		/// <summary>
		/// This public property is used to determine whether this LoadSpan has had values set for the properties of the instance.
		/// If false, no values in the properties have been set. If true, then one or more properties has been set with a value.
		/// </summary>
		public bool IsDirty
		{
			// The base qualifier matters here. It reads the base class check over the five
			// properties, not the private member of the same name declared in this class. The
			// result is true only when at least one property has State Dirty.
			get { return base.IsBaseDirty; }
		}

		/// <summary>
		/// This internal property is used to determine whether this LoadSpan has had values set for the properties of the instance.
		/// If false, no values in the properties have been set. If true, then one or more properties has been set with a value.
		/// </summary>
		private bool IsBaseDirty
		{
			get { return true;
			}
		}
		
		#region Merge Methods

		/// <summary>
		/// The Merge method allows entity LoadSpans to be merged for loading select data more efficiently.
		/// This method merges the data load settings from the incoming LoadSpan with the current LoadSpan, keeping all of the settings where Load = true.
		/// If neither the incoming LoadSpan nor the current LoadSpan are set to Load, the property remains untouched.
		/// This ensures that the incoming LoadSpan will not override the values that the current LoadSpan sets for loading.
		/// </summary>
		/// <param name="loadSpan">The new LoadSpan to merge settings with.</param>
		internal override void Merge(AssetAttachmentLoadSpan loadSpan)
		{
			// The parameter is this derived type, matching the base signature, so only another
			// AssetAttachmentLoadSpan can be merged in. After the call, this span loads every
			// column that either span loaded. Each property's State has been passed through
			// SetState with the incoming span's State.
			base.Merge(loadSpan);
		}

		/// <summary>
		/// The LoadAllProperties() method sets all properties on the LoadSpan to Load.
		/// This is the equivalent of doing Select * for SQL Queries.
		/// </summary>
		public override void LoadAllProperties()
		{
			// Sets the five property flags to Load and never clears one. It leaves the span-level
			// Load flag alone, as the base does.
			base.LoadAllProperties();
		}

		#endregion
	}
}
