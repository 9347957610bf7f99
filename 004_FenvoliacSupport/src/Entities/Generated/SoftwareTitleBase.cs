/*
 * Defines the abstract base for a software title entity with three trimmed text values and a
 * reference to a SoftwareLicense, each tracked by a slot in a SoftwareTitleLoadSpan. Reads on an
 * entity that is neither new nor loading call SoftwareTitleService.Fill while the member's slot is
 * Empty. Writes call VerifyIsEditable and mark the slot Loaded or Dirty. The License property
 * hands the attached license this entity's License slot through SetLoadSpan and makes it
 * read-only, and SetReadOnly cascades to that license.
 */
using System;
using System.Data.SqlClient;
using Fenvolia;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport;

namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// Base class for the SoftwareTitle entity.
	/// </summary>
	public abstract class SoftwareTitleBase : EntityBase
	{
				
		/// <summary>
		/// Backing field for License. It may stay null until the getter puts a placeholder in its
		/// place or a setter assigns a value.
		/// </summary>
		protected SoftwareLicense license;
		
		private SoftwareTitleLoadSpan loadSpan;
		
		public SoftwareTitleBase(): this(0)
		{
		}
		
		public SoftwareTitleBase(int identifier): this(identifier, null)
		{
		}
			
		protected string title = string.Empty;
		protected string publisher = string.Empty;
		protected string version = string.Empty;
		public SoftwareTitleBase(int identifier, SoftwareTitleLoadSpan softwareTitleLoadSpan) : base(identifier)
		{	
			if (softwareTitleLoadSpan == null)
			{
				this.loadSpan = new SoftwareTitleLoadSpan(false);
			}
			else
			{
				// Builds a new span from the given one instead of keeping it, whereas SetLoadSpan
				// keeps the instance passed in.
				this.loadSpan = new SoftwareTitleLoadSpan(softwareTitleLoadSpan);
			}
		
		}
		
		/// <summary>
        /// The LoadSpan property structure.
        /// </summary>

		public SoftwareTitleLoadSpan LoadSpan
		{
			get
			{
				if (this.loadSpan == null)
				{
					this.loadSpan = new SoftwareTitleLoadSpan(false);
				}
				return this.loadSpan;
			}
		}
		
		
		public virtual string Title
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Title.State == LoadSpanState.Empty)
				{
					if (!this.LoadSpan.Title.Load) 
					{
						LogLazyLoad();
						this.loadSpan.Title.Load = true;
					}
					SoftwareTitleService.Fill((SoftwareTitle)this);
				}	
				
				return this.title;
			}
			set
			{
				VerifyIsEditable();
				
				
				// Example: " 2.0 " is stored as "2.0" and null as empty, so a Loaded "2.0" stays
				// Loaded after that assignment.
				string value2 = value == null ? string.Empty : value.Trim();
				
				if (this.IsLoading)
					this.LoadSpan.Title.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.Title.State == LoadSpanState.Empty || this.title != value2)
					this.LoadSpan.Title.SetState(LoadSpanState.Dirty);
				
				this.title = value2;
			}
		}
		
		
		public virtual string Publisher
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Publisher.State == LoadSpanState.Empty)
				{
					if (!this.LoadSpan.Publisher.Load) 
					{
						LogLazyLoad();
						this.loadSpan.Publisher.Load = true;
					}
					SoftwareTitleService.Fill((SoftwareTitle)this);
				}	
				
				return this.publisher;
			}
			set
			{
				VerifyIsEditable();
				
				
				string value2 = value == null ? string.Empty : value.Trim();
				
				if (this.IsLoading)
					this.LoadSpan.Publisher.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.Publisher.State == LoadSpanState.Empty || this.publisher != value2)
					this.LoadSpan.Publisher.SetState(LoadSpanState.Dirty);
				
				this.publisher = value2;
			}
		}
		
		
		public virtual string Version
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Version.State == LoadSpanState.Empty)
				{
					if (!this.LoadSpan.Version.Load) 
					{
						LogLazyLoad();
						this.loadSpan.Version.Load = true;
					}
					SoftwareTitleService.Fill((SoftwareTitle)this);
				}	
				
				return this.version;
			}
			set
			{
				VerifyIsEditable();
				
				
				string value2 = value == null ? string.Empty : value.Trim();
				
				if (this.IsLoading)
					this.LoadSpan.Version.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.Version.State == LoadSpanState.Empty || this.version != value2)
					this.LoadSpan.Version.SetState(LoadSpanState.Dirty);
				
				this.version = value2;
			}
		}
		
		public virtual SoftwareLicense License
		{
			get
			{
				// Fill is called on each read while the License slot is Empty. The log and the
				// Load flag are set only while the flag is unset.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.License.State == LoadSpanState.Empty)
				{
					if (!this.LoadSpan.License.Load) 
					{
						this.LogLazyLoad();
						this.LoadSpan.License.Load = true;
					}
					SoftwareTitleService.Fill((SoftwareTitle)this);
				}
				
				// A null license after loading is replaced by a new read-only SoftwareLicense.
				// Because SoftwareLicense.SetLoadSpan stores the instance it is given, that
				// license shares this entity's License slot, and the getter never returns null.
				if (this.license == null)
				{
					this.license = new SoftwareLicense();
					// Merge must come before SetLoadSpan, because after the swap the new license
					// no longer references its own original span.
					this.LoadSpan.License.Merge(this.license.LoadSpan);
					this.license.SetLoadSpan(this.LoadSpan.License);
					this.license.SetReadOnly();
				}

				return this.license;

			}
			set
			{
				VerifyIsEditable();
				
				SoftwareLicense value2 = value;
				
				// A reference assignment marks the slot Dirty when it is Empty or when a different
				// object is assigned, as judged by !=. Assigning the same instance over a Loaded
				// slot leaves it Loaded.
				if (this.IsLoading)
					this.LoadSpan.License.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.License.State == LoadSpanState.Empty || this.license != value2)
					this.LoadSpan.License.SetState(LoadSpanState.Dirty);
				
				this.license = value2;
				
				if (this.license != null)
				{
					// Skips the merge when the license already uses this slot, as with the
					// getter's placeholder or a license assigned here before.
					if (this.license.LoadSpan != LoadSpan.License)
					{
						this.LoadSpan.License.Merge(this.license.LoadSpan);
						this.license.SetLoadSpan(LoadSpan.License);
					}
					this.license.SetReadOnly();
				}

			}
		}
		

        /// <summary>
        /// Sets the LoadSpan property structure to the given value.
        /// </summary>
        /// <param name="loadSpan">The new load span.</param>
        /// <exception cref="ArgumentNullException">Thrown when load span value is NULL.</exception>

		internal void SetLoadSpan(SoftwareTitleLoadSpan loadSpan)
		{
			// Null is refused, so LoadSpan afterwards returns exactly the span given here.
			if (loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}

		internal override void SetReadOnly()
		{
			base.SetReadOnly();

			// Uses the field, not License, so making the title read-only does not trigger a lazy
			// load or create a placeholder.
			if (this.license != null)
			{
				this.license.SetReadOnly();
			}
		}
	}
}
