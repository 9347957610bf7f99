/*===============================================================*\
  DO NOT MODIFY THIS FILE!!! ANY MODIFICATIONS MADE TO THIS FILE WILL BE OVERWRITTEN!!!
  
  For Entity Attribute Settings and Information, see project documentation
  * This file was generated on 7/9/2013 11:27:05 AM.
\*===============================================================*/
using System;
using Logic = Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	/// This is the LoadSpan base class for the which provides read-only access properties
	/// and is the base for the LoadSpan class, which is returned from AssetCustomNotification queries.
	/// </summary>
	public abstract class AssetCustomNotificationLoadSpanBase : LoadSpanBase
	{
		#region Member Variables

		// Private Member Variables - One for each property defined by this entity
		//	These are being instantiated in private properties below
		private LoadSpanProperty subject;
		private LoadSpanProperty message;
		private LoadSpanProperty includeAttachments;
		private LoadSpanProperty guid;
		private LoadSpanProperty deliveryPriority;

		#endregion

		#region Constructors

		/// <summary>
		/// This is the copy constructor, which returns a new instance of this LoadSpan class
		/// with all properties matching the values set from an AssetCustomNotificationLoadSpan instance.
		/// </summary>
		/// <param name="loadSpan">The AssetCustomNotificationLoadSpan instance to retrieve values from for the new instance.</param>
		protected AssetCustomNotificationLoadSpanBase(AssetCustomNotificationLoadSpanBase loadSpan) : this(false, null)
		{
			// The base constructor has already run with loadAllProperties false and no
			// instantiating span. Only Load flags are copied, and the source's State values are
			// not read. A null loadSpan throws NullReferenceException on this line.
			this.Load = loadSpan.Load;
			// The getters create new property objects owned by this instance, so the copy never
			// shares a LoadSpanProperty with the source. Later changes to either span stay
			// separate.
			this.Subject.Load = loadSpan.Subject.Load;
			this.Message.Load = loadSpan.Message.Load;
			this.IncludeAttachments.Load = loadSpan.IncludeAttachments.Load;
			this.Guid.Load = loadSpan.Guid.Load;
			this.DeliveryPriority.Load = loadSpan.DeliveryPriority.Load;
		}
				
		/// <summary>
		/// This is the default value constructor, which can set all properties or no properties to Load.
		/// </summary>
		/// <param name="loadAllProperties">Whether or not to set all properties to Load or not.</param>
		protected AssetCustomNotificationLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		#endregion

		#region Access Properties

		/// <summary>
		/// This property provides the column name [database field name] mapping to property name [entity attribute name] for this LoadSpan.
		/// The column name is 'Subject' and the data type is 'varchar'.
		/// </summary>
		public LoadSpanProperty Subject
		{
			get
			{
				// The field stays null until first read. Every member here goes through the
				// getter, so none of them ever sees null. The new property is given this span as
				// its owner.
				if (this.subject == null)
					this.subject = new LoadSpanProperty(this);
				return this.subject;
			}
		}
		
		/// <summary>
		/// This property provides the column name [database field name] mapping to property name [entity attribute name] for this LoadSpan.
		/// The column name is 'Message' and the data type is 'longvarchar'.
		/// </summary>
		public LoadSpanProperty Message
		{
			get
			{
				if (this.message == null)
					this.message = new LoadSpanProperty(this);
				return this.message;
			}
		}
		
		/// <summary>
		/// This property provides the column name [database field name] mapping to property name [entity attribute name] for this LoadSpan.
		/// The column name is 'Include_Attachments' and the data type is 'bit'.
		/// </summary>
		public LoadSpanProperty IncludeAttachments
		{
			get
			{
				if (this.includeAttachments == null)
					this.includeAttachments = new LoadSpanProperty(this);
				return this.includeAttachments;
			}
		}
		
		/// <summary>
		/// This property provides the column name [database field name] mapping to property name [entity attribute name] for this LoadSpan.
		/// The column name is 'GUID' and the data type is 'uniqueidentifier'.
		/// </summary>
		public LoadSpanProperty Guid
		{
			get
			{
				if (this.guid == null)
					this.guid = new LoadSpanProperty(this);
				return this.guid;
			}
		}
		
		/// <summary>
		/// This property provides the column name [database field name] mapping to property name [entity attribute name] for this LoadSpan.
		/// The column name is 'Delivery_Priority' and the data type is 'varchar'.
		/// </summary>
		public LoadSpanProperty DeliveryPriority
		{
			get
			{
				if (this.deliveryPriority == null)
					this.deliveryPriority = new LoadSpanProperty(this);
				return this.deliveryPriority;
			}
		}
		

		#endregion
		
		#region Internal and Private Properties

		/// <summary>
		/// This internal property is used to determine whether to include properties or not in the select statement.
		/// If true, at least one property is set to Load.
		/// If false, none of the properties are set to Load.
		/// </summary>
		internal virtual bool LoadProperties
		{
			// False only when all five Load flags are false. Reading it creates any property that
			// has not been created yet.
			get { return this.Subject.Load || this.Message.Load || this.IncludeAttachments.Load || this.Guid.Load || this.DeliveryPriority.Load; }
		}
		
		/// <summary>
		/// This internal property is used to determine whether this LoadSpan has had values set for the properties of the instance.
		/// If false, no values in the properties have been set. If true, then one or more properties has been set with a value.
		/// </summary>
		internal bool IsBaseDirty
		{
			// Only LoadSpanState.Dirty counts. If all five properties are in any other state, the
			// result is false. Reading it creates any property not yet created.
			get { return 
				this.Subject.State.Equals(LoadSpanState.Dirty) ||
				this.Message.State.Equals(LoadSpanState.Dirty) ||
				this.IncludeAttachments.State.Equals(LoadSpanState.Dirty) ||
				this.Guid.State.Equals(LoadSpanState.Dirty) ||
				this.DeliveryPriority.State.Equals(LoadSpanState.Dirty);
			}
		}

		#endregion

		#region Merge Method

		/// <summary>
		/// The Merge method allows entity LoadSpans to be merged for loading select data more efficiently.
		/// This method merges the data load settings from the incoming LoadSpan with the current LoadSpan, keeping all of the settings where Load = true.
		/// If neither the incoming LoadSpan nor the current LoadSpan are set to Load, the property remains untouched.
		/// This ensures that the incoming LoadSpan will not override the values that the current LoadSpan sets for loading.
		/// </summary>
		/// <param name="loadSpan">The new LoadSpan to merge settings with.</param>
		internal virtual void Merge(Logic.AssetCustomNotificationLoadSpan loadSpan)
		{
			// Flags are combined by OR, so a flag can turn on but never off. Current Message false
			// and incoming Message true gives true; current Subject true with incoming false stays
			// true. The span-level Load flag is not merged. A null loadSpan throws
			// NullReferenceException here.
			this.Subject.Load = this.Subject.Load || loadSpan.Subject.Load;
			this.Message.Load = this.Message.Load || loadSpan.Message.Load;
			this.IncludeAttachments.Load = this.IncludeAttachments.Load || loadSpan.IncludeAttachments.Load;
			this.Guid.Load = this.Guid.Load || loadSpan.Guid.Load;
			this.DeliveryPriority.Load = this.DeliveryPriority.Load || loadSpan.DeliveryPriority.Load;

			// States are applied after the Load flags are combined. SetState with the incoming
			// state therefore runs after any effect the Load assignments above may have on State.
			this.Subject.SetState(loadSpan.Subject.State);
			this.Message.SetState(loadSpan.Message.State);
			this.IncludeAttachments.SetState(loadSpan.IncludeAttachments.State);
			this.Guid.SetState(loadSpan.Guid.State);
			this.DeliveryPriority.SetState(loadSpan.DeliveryPriority.State);
		}

		/// <summary>
		/// The LoadAllProperties() method sets all properties on the LoadSpan to Load.
		/// This is the equivalent of doing Select * for SQL Queries.
		/// </summary>
		public override void LoadAllProperties()
		{
			// This only turns flags on and never clears one. The span-level Load flag is left as
			// it was.
			this.Subject.Load = true;
			this.Message.Load = true;
			this.IncludeAttachments.Load = true;
			this.Guid.Load = true;
			this.DeliveryPriority.Load = true;
		}

		#endregion
	}
}
