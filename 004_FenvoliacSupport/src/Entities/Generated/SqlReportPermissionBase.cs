using System;
using System.Data.SqlClient;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.LoadSpans;
namespace Fenvolia.cSupport.Entities.Generated
{
	///<summary>
	///	The generated base class for the <see cref="Fenvolia.cSupport.Entities.SqlReportPermission"/> entity type.
	///</summary>
	public abstract class SqlReportPermissionBase : EntityBase
	{
		#region Class Members
		protected System.Guid sqlReportGuid = System.Guid.Empty;
		protected Fenvolia.cSupport.Entities.Group repGroup;
		#endregion

		#region Load Span
		private Fenvolia.cSupport.Entities.LoadSpans.SqlReportPermissionLoadSpan loadSpan;

		///<summary>
		/// Initializes a new empty instance of the <see cref="SqlReportPermissionBase"/> class.
		///</summary>
		public SqlReportPermissionBase() : this(0)
		{
		}

		///<summary>
		/// Initializes a new instance of the <see cref="SqlReportPermissionBase"/> class with the specified identifier.
		///</summary>
		///<param name="identifier">The id for the new, empty <see cref="SqlReportPermission"/> object. Defaults to 0.</param>
		public SqlReportPermissionBase(int identifier) : this(identifier, null)
		{
		}

		///<summary>
		/// Initializes a new instance of the <see cref="SqlReportPermissionBase"/> class with the specified identifier and load span.
		///</summary>
		///<param name="identifier">The id for the new, empty <see cref="SqlReportPermission"/> object. Defaults to 0.</param>
		///<param name="sqlReportPermissionLoadSpan">The child load span to be followed by this instance.</param>
		public SqlReportPermissionBase(int identifier, SqlReportPermissionLoadSpan sqlReportPermissionLoadSpan) : base(identifier)
		{
			// A null span gives a fresh span built with false. Otherwise a new span object is
			// built from the given one, so this instance does not hold the caller's span object.
			// Only SetLoadSpan makes entities share one span.
			this.loadSpan = sqlReportPermissionLoadSpan == null ? new SqlReportPermissionLoadSpan(false) : new SqlReportPermissionLoadSpan(sqlReportPermissionLoadSpan);
		}

		///<summary>
		///	Defines the parts of the <see cref="Generated::Fenvolia.cSupport.Entities.SqlReportPermission">SqlReportPermission</see> object that will be loaded.
		///</summary>
		public Fenvolia.cSupport.Entities.LoadSpans.SqlReportPermissionLoadSpan LoadSpan
		{
			get
			{
				// Recreates a missing span so that this getter never returns null, including for
				// the property getters below.
				if (this.loadSpan == null)
				{
					this.loadSpan = new SqlReportPermissionLoadSpan(false);
				}

				return this.loadSpan;
			}
		}
		#endregion

		#region Public Properties
		///<summary>
		///	This property maps to the SqlReportGuid property on the <see cref="Fenvolia.cSupport.Entities.SqlReportPermission">SqlReportPermission</see> entity.
		///</summary>
		public virtual System.Guid SqlReportGuid
		{
			get
			{
				// There is no database read while a load is running or for a new entity. A new
				// entity returns the field default, here Guid.Empty.
				if(!IsLoading && !IsNew && this.LoadSpan.SqlReportGuid.State == LoadSpanState.NotLoaded)
				{
					// Marks the field as wanted and logs the unplanned read, so the Fill that
					// follows includes it.
					if(!this.LoadSpan.SqlReportGuid.Load)
					{
						LogLazyLoad();
						this.loadSpan.SqlReportGuid.Load = true;
					}
					SqlReportPermissionService.Fill(this as SqlReportPermission);
				}
				return sqlReportGuid;
			}
			set
			{
				VerifyIsEditable();
				// oldValue holds the value being assigned. sqlReportGuid still holds the previous
				// value until the last line.
				System.Guid oldValue = value;
				// Values set during a load come from the database, so they count as Loaded, not
				// Dirty. Otherwise the field becomes Dirty when it was never loaded, because there
				// is nothing to compare, or when the value differs. An equal value leaves the
				// state unchanged.
				if(IsLoading)
				{
					this.LoadSpan.SqlReportGuid.SetState(LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.SqlReportGuid.State == LoadSpanState.NotLoaded || sqlReportGuid != oldValue)
				{
					this.LoadSpan.SqlReportGuid.SetState(LoadSpanState.Dirty);
				}
				this.sqlReportGuid = oldValue;
			}
		}

		///<summary>
		///	This property maps to the RepGroup property on the <see cref="Fenvolia.cSupport.Entities.SqlReportPermission">SqlReportPermission</see> entity.
		///</summary>
		public virtual Group RepGroup
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.RepGroup.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.RepGroup.Load)
					{
						LogLazyLoad();
						this.LoadSpan.RepGroup.Load = true;
					}
					SqlReportPermissionService.Fill(this as SqlReportPermission);
				}
				// After Fill there may still be no group. An empty read-only Group is then
				// created, so this getter never returns null.
				if(this.repGroup == null)
				{
					this.repGroup = new Fenvolia.cSupport.Entities.Group();
					// The placeholder's own span is merged into the RepGroup span first, then the
					// placeholder adopts that span, so both track one span.
					LoadSpan.RepGroup.Merge(this.repGroup.LoadSpan);
					repGroup.SetLoadSpan(LoadSpan.RepGroup);
					repGroup.SetReadOnly();
				}
				return repGroup;
			}
			set
			{
				VerifyIsEditable();
				Group oldValue = value;
				if(IsLoading)
				{
					this.LoadSpan.RepGroup.SetState(LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.RepGroup.State == LoadSpanState.NotLoaded || repGroup != oldValue)
				{
					this.LoadSpan.RepGroup.SetState(LoadSpanState.Dirty);
				}
				this.repGroup = oldValue;
				// A null assignment is stored as null, and the next read replaces it with a
				// placeholder.
				if(this.repGroup != null)
				{
					// Skips the merge when the group already follows this span, so a span is never
					// merged into itself.
					if(!ReferenceEquals(this.repGroup.LoadSpan, this.LoadSpan.RepGroup))
					{
						LoadSpan.RepGroup.Merge(this.repGroup.LoadSpan);
						this.repGroup.SetLoadSpan(LoadSpan.RepGroup);
					}
					this.repGroup.SetReadOnly();
				}
			}
		}
		#endregion

		#region SetLoadSpan
		/// <summary>
		/// Sets the load span for this instance.
		/// </summary>
		/// <param name="loadSpan">The <see cref="SqlReportPermissionLoadSpan"/> to follow for this instance.</param>
		internal void SetLoadSpan(SqlReportPermissionLoadSpan loadSpan)
		{
			if(loadSpan ==  null)
			{
				// The span is stored as given, not copied, so the caller and this entity share it.
				throw new ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}
		#endregion

		#region SetReadOnly
		/// <summary>
		/// Sets this entity to read only mode.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
			// Only a group already read or assigned is cascaded. A null field is skipped and not
			// filled here.
			if(this.repGroup != null)
			{
				this.repGroup.SetReadOnly();
			}
		}
		#endregion
	}
}
