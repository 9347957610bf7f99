using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Utilities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia;

namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// Base class for EmailServerAccount entities.
	/// </summary>
	public abstract class EmailServerAccountBase : EntityBase
	{
		#region Fields

		/// <summary>
		/// Cached value for Name.
		/// </summary>
		protected string name = string.Empty;

		/// <summary>
		/// Cached value for Active.
		/// </summary>
		protected bool active;

		/// <summary>
		/// Cached value for UseSSL.
		/// </summary>
		protected bool useSSL;

		/// <summary>
		/// Cached value for ServerName.
		/// </summary>
		protected string serverName = string.Empty;

		/// <summary>
		/// Cached value for Username.
		/// </summary>
		protected string username = string.Empty;

		/// <summary>
		/// Cached value for Password.
		/// </summary>
		protected string password = string.Empty;

		/// <summary>
		/// Cached value for PortNumber.
		/// </summary>
		protected int portNumber;

		/// <summary>
		/// Cached value for ConnectionTimeout.
		/// </summary>
		protected int connectionTimeout;

		/// <summary>
		/// Cached value for AttachAlternateVersion.
		/// </summary>
		protected bool attachAlternateVersion;

		/// <summary>
		/// Cached value for IncludeSubject.
		/// </summary>
		protected bool includeSubject;

		/// <summary>
		/// Cached value for IncludeBody.
		/// </summary>
		protected bool includeBody;

		/// <summary>
		/// Cached value for EnableEUDAccess.
		/// </summary>
		protected bool enableEUDAccess;

		/// <summary>
		/// Cached value for UpdateHistoryOnExistingWorkItem.
		/// </summary>
		protected bool updateHistoryOnExistingWorkItem;

		/// <summary>
		/// Cached value for SendIncidentUpdateNotificationToAssignee.
		/// </summary>
		protected bool sendIncidentUpdateNotificationToAssignee;

		/// <summary>
		/// Cached value for SendIncidentUpdateNotificationToSender.
		/// </summary>
		protected bool sendIncidentUpdateNotificationToSender;

		/// <summary>
		/// Cached value for OutboundReplyToAddress.
		/// </summary>
		protected string outboundReplyToAddress = string.Empty;

		/// <summary>
		/// Cached value for OutboundUseLocalSMTP.
		/// </summary>
		protected bool outboundUseLocalSMTP;

		/// <summary>
		/// Cached value for OutboundMailServer.
		/// </summary>
		protected string outboundMailServer = string.Empty;

		/// <summary>
		/// Cached value for OutboundUsername.
		/// </summary>
		protected string outboundUsername = string.Empty;

		/// <summary>
		/// Cached value for OutboundPassword.
		/// </summary>
		protected string outboundPassword = string.Empty;

		/// <summary>
		/// Cached value for OutboundUseSMTPAuthentication.
		/// </summary>
		protected bool outboundUseSMTPAuthentication;

		/// <summary>
		/// Cached value for OutboundPortNumber.
		/// </summary>
		protected int outboundPortNumber;

		/// <summary>
		/// Cached value for AppendAdditionalAddressesToOTN.
		/// </summary>
		protected bool appendAdditionalAddressesToOTN;

		/// <summary>
		/// Backing field for AccessProtocol.
		/// </summary>
		protected EmailAccessProtocol accessProtocol = (EmailAccessProtocol)(-1);

		/// <summary>
		/// Backing field for RouteMethod.
		/// </summary>
		protected IncidentRouteMethod routeMethod = (IncidentRouteMethod)(-1);

		/// <summary>
		/// Backing field for DefaultPriority.
		/// </summary>
		protected IncidentPriority defaultPriority = (IncidentPriority)(-1);

		/// <summary>
		/// Backing field for OutboundMailConnectionEncryptionType.
		/// </summary>
		protected OutboundEmailConnectionEncryptionTypes outboundMailConnectionEncryptionType = (OutboundEmailConnectionEncryptionTypes)(-1);

		/// <summary>
		/// Cached value for DefaultOwnerGroup.
		/// </summary>
		protected Fenvolia.cSupport.Entities.Group defaultOwnerGroup = null;

		/// <summary>
		/// Cached value for RouteGroup.
		/// </summary>
		protected Fenvolia.cSupport.Entities.Group routeGroup = null;

		/// <summary>
		/// Cached value for RouteLocation.
		/// </summary>
		protected Fenvolia.cSupport.Entities.Location routeLocation = null;

		/// <summary>
		/// Cached value for DefaultStatus.
		/// </summary>
		protected Fenvolia.cSupport.Entities.IncidentStatus defaultStatus = null;

		/// <summary>
		/// Cached value for DefaultMapping.
		/// </summary>
		protected Fenvolia.cSupport.Entities.UrgencyImpactMapping defaultMapping = null;

		/// <summary>
		/// Cached value for DefaultOwner.
		/// </summary>
		protected Fenvolia.cSupport.Entities.SupportRepresentative defaultOwner = null;

		#endregion Fields

		#region TraceSpan

		/// <summary>
		/// Load span cannot be initialized inline.
		/// </summary>
		private Fenvolia.cSupport.Entities.LoadSpans.EmailServerAccountLoadSpan loadSpan;

		#endregion TraceSpan

		#region Constructors

		/// <summary>
		/// Constructor for EmailServerAccount.
		/// </summary>
		public EmailServerAccountBase()
			: this(0)
		{
		}

		/// <summary>
		/// Constructor for EmailServerAccount.
		/// </summary>
		/// <param name="identifier"></param>
		public EmailServerAccountBase(int identifier)
			: this(identifier, null)
		{
		}

		/// <summary>
		/// Constructor for EmailServerAccount.
		/// </summary>
		/// <param name="identifier"></param>
		/// <param name="emailServerAccountLoadSpan"/>
		public EmailServerAccountBase(int identifier, Fenvolia.cSupport.Entities.LoadSpans.EmailServerAccountLoadSpan emailServerAccountLoadSpan)
			: base(identifier)
		{
			// Without a span, the account starts with a fresh one built from false. A given span
			// is not kept either: a new span object is built from it below, so this account never
			// holds the caller's span object itself.
			if (null == emailServerAccountLoadSpan)
			{
				this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.EmailServerAccountLoadSpan(false);
				// Returning here skips building from the given span, which is null on this path.
				return;
			}

			//
			// Clone the load span specification.
			//
			this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.EmailServerAccountLoadSpan(emailServerAccountLoadSpan);
		}

		#endregion

		#region Load Span

		/// <summary>
		/// Gets the load span specification for EmailServerAccount.
		/// </summary>
		public Fenvolia.cSupport.Entities.LoadSpans.EmailServerAccountLoadSpan LoadSpan
		{
			get
			{
				// The constructors and SetLoadSpan always leave a span in place. This fallback
				// only rebuilds the default span, built from false, if the field is somehow still
				// null.
				if (null == loadSpan)
				{
					loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.EmailServerAccountLoadSpan(false);
				}

				return loadSpan;
			}
		}

		#endregion Load Span

		#region Properties

		/// <summary>
		/// Gets/sets the Name.
		/// </summary>
		public virtual string Name
		{
			get
			{
				// Lazy loading happens only for a persisted entity, outside population, whose
				// field is still NotLoaded. A new entity never loads and returns its field
				// defaults: an empty string here, false for the bool properties, 0 for the int
				// ones, and the value cast from -1 for the enum ones. While IsLoading is set, a
				// read returns the field as it stands instead of starting another Fill inside the
				// one that is populating it. A field made Dirty by a write is skipped as well, so
				// a value set before its first read is not overwritten by a later load.
				if(!IsLoading && !IsNew && this.LoadSpan.Name.State == LoadSpanState.NotLoaded)
				{
					// The Load flag marks the field as requested by the span. A field the span
					// left out is logged as a lazy load once and then added to the span. The flag
					// stays set, so a later read that still finds the field NotLoaded calls Fill
					// again without logging.
					if (!this.LoadSpan.Name.Load)
					{
						LogLazyLoad();
						// The field is used directly here. It cannot be null, because reading the
						// LoadSpan property just above creates it when it is missing.
						loadSpan.Name.Load = true;
					}

					// Fill is handed the whole entity. The cast throws InvalidCastException when
					// this instance is not an EmailServerAccount, so only that type or types
					// derived from it can lazy-load. One Fill call serves every property of this
					// class.
					EmailServerAccountService.Fill((EmailServerAccount)this);
				}
				return name;
			}

			set
			{
				// The editability check comes before the value is normalised and before any change
				// to the field or its span state.
				VerifyIsEditable();
				// Null is stored as an empty string, and surrounding whitespace is trimmed, during
				// loading too. Example: "  Support Inbox " is kept as "Support Inbox". Because the
				// field is never null, the != comparison below always compares two strings.
				string newValue = (value == null) ? string.Empty : value.Trim();

				if (IsLoading)
				{
					/* When the entity gets populated with the data, the lazy loader sets the property to the raw
					 * value from the database.  Since this is the raw value from the database, we don't want to 
					 * convert it.  We want to leave it alone.  Similar to an insert or update in the merge tool, 
					 * it passes the raw value to it. */
					this.LoadSpan.Name.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Name.State == LoadSpanState.NotLoaded || this.name != newValue)
				{
					// Outside loading, a field never loaded counts as changed whatever the value,
					// since there is nothing to compare against. A loaded field becomes Dirty only
					// when the trimmed value differs. Example: with "Inbox" loaded, assigning "
					// Inbox" leaves the state unchanged, while assigning "Inbox" to an unloaded
					// field marks it Dirty. A Dirty field stays Dirty even when set back to its
					// loaded value, because only loading sets Loaded.
					this.LoadSpan.Name.SetState(LoadSpanState.Dirty);
				}

				// The value is stored in every branch, loading included, so population and edits
				// write through the same path and differ only in the state they leave.
				this.name = newValue;
			}
		}
		
		/// <summary>
		/// Gets/sets the Active.
		/// </summary>
		public virtual bool Active
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.Active.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.Active.Load)
					{
						LogLazyLoad();
						loadSpan.Active.Load = true;
					}

					EmailServerAccountService.Fill((EmailServerAccount)this);
				}
				return active;
			}

			set
			{
				VerifyIsEditable();
				bool newValue = value;

				if (IsLoading)
				{
					/* When the entity gets populated with the data, the lazy loader sets the property to the raw
					 * value from the database.  Since this is the raw value from the database, we don't want to 
					 * convert it.  We want to leave it alone.  Similar to an insert or update in the merge tool, 
					 * it passes the raw value to it. */
					this.LoadSpan.Active.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Active.State == LoadSpanState.NotLoaded || this.active != newValue)
				{
					// Booleans are compared directly. Setting a loaded flag to the value it
					// already has leaves its state unchanged, while any write to an unloaded flag
					// marks it Dirty.
					this.LoadSpan.Active.SetState(LoadSpanState.Dirty);
				}

				this.active = newValue;
			}
		}
		
		/// <summary>
		/// Gets/sets the UseSSL.
		/// </summary>
		public virtual bool UseSSL
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.UseSSL.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.UseSSL.Load)
					{
						LogLazyLoad();
						loadSpan.UseSSL.Load = true;
					}

					EmailServerAccountService.Fill((EmailServerAccount)this);
				}
				return useSSL;
			}

			set
			{
				VerifyIsEditable();
				bool newValue = value;

				if (IsLoading)
				{
					/* When the entity gets populated with the data, the lazy loader sets the property to the raw
					 * value from the database.  Since this is the raw value from the database, we don't want to 
					 * convert it.  We want to leave it alone.  Similar to an insert or update in the merge tool, 
					 * it passes the raw value to it. */
					this.LoadSpan.UseSSL.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.UseSSL.State == LoadSpanState.NotLoaded || this.useSSL != newValue)
				{
					this.LoadSpan.UseSSL.SetState(LoadSpanState.Dirty);
				}

				this.useSSL = newValue;
			}
		}
		
		/// <summary>
		/// Gets/sets the ServerName.
		/// </summary>
		public virtual string ServerName
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.ServerName.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.ServerName.Load)
					{
						LogLazyLoad();
						loadSpan.ServerName.Load = true;
					}

					EmailServerAccountService.Fill((EmailServerAccount)this);
				}
				return serverName;
			}

			set
			{
				VerifyIsEditable();
				// The server name is trimmed, so a name pasted with trailing spaces compares equal
				// to the loaded one and does not mark the field Dirty.
				string newValue = (value == null) ? string.Empty : value.Trim();

				if (IsLoading)
				{
					/* When the entity gets populated with the data, the lazy loader sets the property to the raw
					 * value from the database.  Since this is the raw value from the database, we don't want to 
					 * convert it.  We want to leave it alone.  Similar to an insert or update in the merge tool, 
					 * it passes the raw value to it. */
					this.LoadSpan.ServerName.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ServerName.State == LoadSpanState.NotLoaded || this.serverName != newValue)
				{
					this.LoadSpan.ServerName.SetState(LoadSpanState.Dirty);
				}

				this.serverName = newValue;
			}
		}
		
		/// <summary>
		/// Gets/sets the Username.
		/// </summary>
		public virtual string Username
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.Username.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.Username.Load)
					{
						LogLazyLoad();
						loadSpan.Username.Load = true;
					}

					EmailServerAccountService.Fill((EmailServerAccount)this);
				}
				return username;
			}

			set
			{
				VerifyIsEditable();
				string newValue = (value == null) ? string.Empty : value.Trim();

				if (IsLoading)
				{
					/* When the entity gets populated with the data, the lazy loader sets the property to the raw
					 * value from the database.  Since this is the raw value from the database, we don't want to 
					 * convert it.  We want to leave it alone.  Similar to an insert or update in the merge tool, 
					 * it passes the raw value to it. */
					this.LoadSpan.Username.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Username.State == LoadSpanState.NotLoaded || this.username != newValue)
				{
					this.LoadSpan.Username.SetState(LoadSpanState.Dirty);
				}

				this.username = newValue;
			}
		}
		
		/// <summary>
		/// Gets/sets the Password.
		/// </summary>
		public virtual string Password
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.Password.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.Password.Load)
					{
						LogLazyLoad();
						loadSpan.Password.Load = true;
					}

					EmailServerAccountService.Fill((EmailServerAccount)this);
				}
				return password;
			}

			set
			{
				VerifyIsEditable();
				// The password is trimmed like the other strings, so " pass1 " is stored as
				// "pass1", and null is stored as an empty string.
				string newValue = (value == null) ? string.Empty : value.Trim();

				if (IsLoading)
				{
					/* When the entity gets populated with the data, the lazy loader sets the property to the raw
					 * value from the database.  Since this is the raw value from the database, we don't want to 
					 * convert it.  We want to leave it alone.  Similar to an insert or update in the merge tool, 
					 * it passes the raw value to it. */
					this.LoadSpan.Password.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Password.State == LoadSpanState.NotLoaded || this.password != newValue)
				{
					this.LoadSpan.Password.SetState(LoadSpanState.Dirty);
				}

				this.password = newValue;
			}
		}
		
		/// <summary>
		/// Gets/sets the PortNumber.
		/// </summary>
		public virtual int PortNumber
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.PortNumber.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.PortNumber.Load)
					{
						LogLazyLoad();
						loadSpan.PortNumber.Load = true;
					}

					EmailServerAccountService.Fill((EmailServerAccount)this);
				}
				return portNumber;
			}

			set
			{
				VerifyIsEditable();
				int newValue = value;

				if (IsLoading)
				{
					/* When the entity gets populated with the data, the lazy loader sets the property to the raw
					 * value from the database.  Since this is the raw value from the database, we don't want to 
					 * convert it.  We want to leave it alone.  Similar to an insert or update in the merge tool, 
					 * it passes the raw value to it. */
					this.LoadSpan.PortNumber.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.PortNumber.State == LoadSpanState.NotLoaded || this.portNumber != newValue)
				{
					// Example: on a saved account whose port was never loaded, assigning 0 still
					// marks PortNumber Dirty, even though 0 equals the field default, because the
					// stored port is unknown.
					this.LoadSpan.PortNumber.SetState(LoadSpanState.Dirty);
				}

				this.portNumber = newValue;
			}
		}
		
		/// <summary>
		/// Gets/sets the ConnectionTimeout.
		/// </summary>
		public virtual int ConnectionTimeout
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.ConnectionTimeout.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.ConnectionTimeout.Load)
					{
						LogLazyLoad();
						loadSpan.ConnectionTimeout.Load = true;
					}

					EmailServerAccountService.Fill((EmailServerAccount)this);
				}
				return connectionTimeout;
			}

			set
			{
				VerifyIsEditable();
				int newValue = value;

				if (IsLoading)
				{
					/* When the entity gets populated with the data, the lazy loader sets the property to the raw
					 * value from the database.  Since this is the raw value from the database, we don't want to 
					 * convert it.  We want to leave it alone.  Similar to an insert or update in the merge tool, 
					 * it passes the raw value to it. */
					this.LoadSpan.ConnectionTimeout.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ConnectionTimeout.State == LoadSpanState.NotLoaded || this.connectionTimeout != newValue)
				{
					this.LoadSpan.ConnectionTimeout.SetState(LoadSpanState.Dirty);
				}

				this.connectionTimeout = newValue;
			}
		}
		
		/// <summary>
		/// Gets/sets the AccessProtocol.
		/// </summary>
		public virtual EmailAccessProtocol AccessProtocol
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.AccessProtocol.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.AccessProtocol.Load)
					{
						LogLazyLoad();
						loadSpan.AccessProtocol.Load = true;
					}

					EmailServerAccountService.Fill((EmailServerAccount)this);
				}
				// On a new account this returns the value cast from -1 that the field starts with,
				// until something is assigned.
				return accessProtocol;
			}

			set
			{
				VerifyIsEditable();
				EmailAccessProtocol newValue = value;

				if (IsLoading)
				{
					/* When the entity gets populated with the data, the lazy loader sets the property to the raw
					 * value from the database.  Since this is the raw value from the database, we don't want to 
					 * convert it.  We want to leave it alone.  Similar to an insert or update in the merge tool, 
					 * it passes the raw value to it. */
					this.LoadSpan.AccessProtocol.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.AccessProtocol.State == LoadSpanState.NotLoaded || this.accessProtocol != newValue)
				{
					this.LoadSpan.AccessProtocol.SetState(LoadSpanState.Dirty);
				}

				this.accessProtocol = newValue;
			}
		}

		/// <summary>
		/// Gets/sets the AttachAlternateVersion.
		/// </summary>
		public virtual bool AttachAlternateVersion
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.AttachAlternateVersion.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.AttachAlternateVersion.Load)
					{
						LogLazyLoad();
						loadSpan.AttachAlternateVersion.Load = true;
					}

					EmailServerAccountService.Fill((EmailServerAccount)this);
				}
				return attachAlternateVersion;
			}

			set
			{
				VerifyIsEditable();
				bool newValue = value;

				if (IsLoading)
				{
					/* When the entity gets populated with the data, the lazy loader sets the property to the raw
					 * value from the database.  Since this is the raw value from the database, we don't want to 
					 * convert it.  We want to leave it alone.  Similar to an insert or update in the merge tool, 
					 * it passes the raw value to it. */
					this.LoadSpan.AttachAlternateVersion.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.AttachAlternateVersion.State == LoadSpanState.NotLoaded || this.attachAlternateVersion != newValue)
				{
					this.LoadSpan.AttachAlternateVersion.SetState(LoadSpanState.Dirty);
				}

				this.attachAlternateVersion = newValue;
			}
		}
		
		/// <summary>
		/// Gets/sets the IncludeSubject.
		/// </summary>
		public virtual bool IncludeSubject
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.IncludeSubject.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.IncludeSubject.Load)
					{
						LogLazyLoad();
						loadSpan.IncludeSubject.Load = true;
					}

					EmailServerAccountService.Fill((EmailServerAccount)this);
				}
				return includeSubject;
			}

			set
			{
				VerifyIsEditable();
				bool newValue = value;

				if (IsLoading)
				{
					/* When the entity gets populated with the data, the lazy loader sets the property to the raw
					 * value from the database.  Since this is the raw value from the database, we don't want to 
					 * convert it.  We want to leave it alone.  Similar to an insert or update in the merge tool, 
					 * it passes the raw value to it. */
					this.LoadSpan.IncludeSubject.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.IncludeSubject.State == LoadSpanState.NotLoaded || this.includeSubject != newValue)
				{
					this.LoadSpan.IncludeSubject.SetState(LoadSpanState.Dirty);
				}

				this.includeSubject = newValue;
			}
		}
		
		/// <summary>
		/// Gets/sets the IncludeBody.
		/// </summary>
		public virtual bool IncludeBody
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.IncludeBody.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.IncludeBody.Load)
					{
						LogLazyLoad();
						loadSpan.IncludeBody.Load = true;
					}

					EmailServerAccountService.Fill((EmailServerAccount)this);
				}
				return includeBody;
			}

			set
			{
				VerifyIsEditable();
				bool newValue = value;

				if (IsLoading)
				{
					/* When the entity gets populated with the data, the lazy loader sets the property to the raw
					 * value from the database.  Since this is the raw value from the database, we don't want to 
					 * convert it.  We want to leave it alone.  Similar to an insert or update in the merge tool, 
					 * it passes the raw value to it. */
					this.LoadSpan.IncludeBody.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.IncludeBody.State == LoadSpanState.NotLoaded || this.includeBody != newValue)
				{
					this.LoadSpan.IncludeBody.SetState(LoadSpanState.Dirty);
				}

				this.includeBody = newValue;
			}
		}
		
		/// <summary>
		/// Gets/sets the EnableEUDAccess.
		/// </summary>
		public virtual bool EnableEUDAccess
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.EnableEUDAccess.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.EnableEUDAccess.Load)
					{
						LogLazyLoad();
						loadSpan.EnableEUDAccess.Load = true;
					}

					EmailServerAccountService.Fill((EmailServerAccount)this);
				}
				return enableEUDAccess;
			}

			set
			{
				VerifyIsEditable();
				bool newValue = value;

				if (IsLoading)
				{
					/* When the entity gets populated with the data, the lazy loader sets the property to the raw
					 * value from the database.  Since this is the raw value from the database, we don't want to 
					 * convert it.  We want to leave it alone.  Similar to an insert or update in the merge tool, 
					 * it passes the raw value to it. */
					this.LoadSpan.EnableEUDAccess.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.EnableEUDAccess.State == LoadSpanState.NotLoaded || this.enableEUDAccess != newValue)
				{
					this.LoadSpan.EnableEUDAccess.SetState(LoadSpanState.Dirty);
				}

				this.enableEUDAccess = newValue;
			}
		}

		/// <summary>
		/// Gets/sets the UpdateHistoryOnExistingWorkItem.
		/// </summary>
		public virtual bool UpdateHistoryOnExistingWorkItem
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.UpdateHistoryOnExistingWorkItem.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.UpdateHistoryOnExistingWorkItem.Load)
					{
						LogLazyLoad();
						loadSpan.UpdateHistoryOnExistingWorkItem.Load = true;
					}

					EmailServerAccountService.Fill((EmailServerAccount)this);
				}
				return updateHistoryOnExistingWorkItem;
			}

			set
			{
				VerifyIsEditable();
				bool newValue = value;

				if (IsLoading)
				{
					/* When the entity gets populated with the data, the lazy loader sets the property to the raw
					 * value from the database.  Since this is the raw value from the database, we don't want to 
					 * convert it.  We want to leave it alone.  Similar to an insert or update in the merge tool, 
					 * it passes the raw value to it. */
					this.LoadSpan.UpdateHistoryOnExistingWorkItem.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.UpdateHistoryOnExistingWorkItem.State == LoadSpanState.NotLoaded || this.updateHistoryOnExistingWorkItem != newValue)
				{
					this.LoadSpan.UpdateHistoryOnExistingWorkItem.SetState(LoadSpanState.Dirty);
				}

				this.updateHistoryOnExistingWorkItem = newValue;
			}
		}
		
		/// <summary>
		/// Gets/sets the SendIncidentUpdateNotificationToAssignee.
		/// </summary>
		public virtual bool SendIncidentUpdateNotificationToAssignee
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.SendIncidentUpdateNotificationToAssignee.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.SendIncidentUpdateNotificationToAssignee.Load)
					{
						LogLazyLoad();
						loadSpan.SendIncidentUpdateNotificationToAssignee.Load = true;
					}

					EmailServerAccountService.Fill((EmailServerAccount)this);
				}
				return sendIncidentUpdateNotificationToAssignee;
			}

			set
			{
				VerifyIsEditable();
				bool newValue = value;

				if (IsLoading)
				{
					/* When the entity gets populated with the data, the lazy loader sets the property to the raw
					 * value from the database.  Since this is the raw value from the database, we don't want to 
					 * convert it.  We want to leave it alone.  Similar to an insert or update in the merge tool, 
					 * it passes the raw value to it. */
					this.LoadSpan.SendIncidentUpdateNotificationToAssignee.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.SendIncidentUpdateNotificationToAssignee.State == LoadSpanState.NotLoaded || this.sendIncidentUpdateNotificationToAssignee != newValue)
				{
					this.LoadSpan.SendIncidentUpdateNotificationToAssignee.SetState(LoadSpanState.Dirty);
				}

				this.sendIncidentUpdateNotificationToAssignee = newValue;
			}
		}
		
		/// <summary>
		/// Gets/sets the SendIncidentUpdateNotificationToSender.
		/// </summary>
		public virtual bool SendIncidentUpdateNotificationToSender
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.SendIncidentUpdateNotificationToSender.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.SendIncidentUpdateNotificationToSender.Load)
					{
						LogLazyLoad();
						loadSpan.SendIncidentUpdateNotificationToSender.Load = true;
					}

					EmailServerAccountService.Fill((EmailServerAccount)this);
				}
				return sendIncidentUpdateNotificationToSender;
			}

			set
			{
				VerifyIsEditable();
				bool newValue = value;

				if (IsLoading)
				{
					/* When the entity gets populated with the data, the lazy loader sets the property to the raw
					 * value from the database.  Since this is the raw value from the database, we don't want to 
					 * convert it.  We want to leave it alone.  Similar to an insert or update in the merge tool, 
					 * it passes the raw value to it. */
					this.LoadSpan.SendIncidentUpdateNotificationToSender.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.SendIncidentUpdateNotificationToSender.State == LoadSpanState.NotLoaded || this.sendIncidentUpdateNotificationToSender != newValue)
				{
					this.LoadSpan.SendIncidentUpdateNotificationToSender.SetState(LoadSpanState.Dirty);
				}

				this.sendIncidentUpdateNotificationToSender = newValue;
			}
		}

		/// <summary>
		/// Gets/sets the OutboundReplyToAddress.
		/// </summary>
		public virtual string OutboundReplyToAddress
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.OutboundReplyToAddress.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.OutboundReplyToAddress.Load)
					{
						LogLazyLoad();
						loadSpan.OutboundReplyToAddress.Load = true;
					}

					EmailServerAccountService.Fill((EmailServerAccount)this);
				}
				return outboundReplyToAddress;
			}

			set
			{
				VerifyIsEditable();
				// The reply-to address is trimmed and null becomes empty, so an unset address
				// reads as an empty string, not null.
				string newValue = (value == null) ? string.Empty : value.Trim();

				if (IsLoading)
				{
					/* When the entity gets populated with the data, the lazy loader sets the property to the raw
					 * value from the database.  Since this is the raw value from the database, we don't want to 
					 * convert it.  We want to leave it alone.  Similar to an insert or update in the merge tool, 
					 * it passes the raw value to it. */
					this.LoadSpan.OutboundReplyToAddress.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.OutboundReplyToAddress.State == LoadSpanState.NotLoaded || this.outboundReplyToAddress != newValue)
				{
					this.LoadSpan.OutboundReplyToAddress.SetState(LoadSpanState.Dirty);
				}

				this.outboundReplyToAddress = newValue;
			}
		}

		/// <summary>
		/// Gets/sets the OutboundUseLocalSMTP.
		/// </summary>
		public virtual bool OutboundUseLocalSMTP
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.OutboundUseLocalSMTP.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.OutboundUseLocalSMTP.Load)
					{
						LogLazyLoad();
						loadSpan.OutboundUseLocalSMTP.Load = true;
					}

					EmailServerAccountService.Fill((EmailServerAccount)this);
				}
				return outboundUseLocalSMTP;
			}

			set
			{
				VerifyIsEditable();
				bool newValue = value;

				if (IsLoading)
				{
					/* When the entity gets populated with the data, the lazy loader sets the property to the raw
					 * value from the database.  Since this is the raw value from the database, we don't want to 
					 * convert it.  We want to leave it alone.  Similar to an insert or update in the merge tool, 
					 * it passes the raw value to it. */
					this.LoadSpan.OutboundUseLocalSMTP.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.OutboundUseLocalSMTP.State == LoadSpanState.NotLoaded || this.outboundUseLocalSMTP != newValue)
				{
					this.LoadSpan.OutboundUseLocalSMTP.SetState(LoadSpanState.Dirty);
				}

				this.outboundUseLocalSMTP = newValue;
			}
		}
		
		/// <summary>
		/// Gets/sets the OutboundMailServer.
		/// </summary>
		public virtual string OutboundMailServer
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.OutboundMailServer.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.OutboundMailServer.Load)
					{
						LogLazyLoad();
						loadSpan.OutboundMailServer.Load = true;
					}

					EmailServerAccountService.Fill((EmailServerAccount)this);
				}
				return outboundMailServer;
			}

			set
			{
				VerifyIsEditable();
				// The outbound server name is trimmed and null becomes empty, as with the inbound
				// server name.
				string newValue = (value == null) ? string.Empty : value.Trim();

				if (IsLoading)
				{
					/* When the entity gets populated with the data, the lazy loader sets the property to the raw
					 * value from the database.  Since this is the raw value from the database, we don't want to 
					 * convert it.  We want to leave it alone.  Similar to an insert or update in the merge tool, 
					 * it passes the raw value to it. */
					this.LoadSpan.OutboundMailServer.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.OutboundMailServer.State == LoadSpanState.NotLoaded || this.outboundMailServer != newValue)
				{
					this.LoadSpan.OutboundMailServer.SetState(LoadSpanState.Dirty);
				}

				this.outboundMailServer = newValue;
			}
		}
		
		/// <summary>
		/// Gets/sets the OutboundUsername.
		/// </summary>
		public virtual string OutboundUsername
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.OutboundUsername.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.OutboundUsername.Load)
					{
						LogLazyLoad();
						loadSpan.OutboundUsername.Load = true;
					}

					EmailServerAccountService.Fill((EmailServerAccount)this);
				}
				return outboundUsername;
			}

			set
			{
				VerifyIsEditable();
				string newValue = (value == null) ? string.Empty : value.Trim();

				if (IsLoading)
				{
					/* When the entity gets populated with the data, the lazy loader sets the property to the raw
					 * value from the database.  Since this is the raw value from the database, we don't want to 
					 * convert it.  We want to leave it alone.  Similar to an insert or update in the merge tool, 
					 * it passes the raw value to it. */
					this.LoadSpan.OutboundUsername.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.OutboundUsername.State == LoadSpanState.NotLoaded || this.outboundUsername != newValue)
				{
					this.LoadSpan.OutboundUsername.SetState(LoadSpanState.Dirty);
				}

				this.outboundUsername = newValue;
			}
		}
		
		/// <summary>
		/// Gets/sets the OutboundPassword.
		/// </summary>
		public virtual string OutboundPassword
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.OutboundPassword.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.OutboundPassword.Load)
					{
						LogLazyLoad();
						loadSpan.OutboundPassword.Load = true;
					}

					EmailServerAccountService.Fill((EmailServerAccount)this);
				}
				return outboundPassword;
			}

			set
			{
				VerifyIsEditable();
				// The same trimming applies to the outbound password: leading and trailing spaces
				// are not kept.
				string newValue = (value == null) ? string.Empty : value.Trim();

				if (IsLoading)
				{
					/* When the entity gets populated with the data, the lazy loader sets the property to the raw
					 * value from the database.  Since this is the raw value from the database, we don't want to 
					 * convert it.  We want to leave it alone.  Similar to an insert or update in the merge tool, 
					 * it passes the raw value to it. */
					this.LoadSpan.OutboundPassword.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.OutboundPassword.State == LoadSpanState.NotLoaded || this.outboundPassword != newValue)
				{
					this.LoadSpan.OutboundPassword.SetState(LoadSpanState.Dirty);
				}

				this.outboundPassword = newValue;
			}
		}
		
		/// <summary>
		/// Gets/sets the OutboundUseSMTPAuthentication.
		/// </summary>
		public virtual bool OutboundUseSMTPAuthentication
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.OutboundUseSMTPAuthentication.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.OutboundUseSMTPAuthentication.Load)
					{
						LogLazyLoad();
						loadSpan.OutboundUseSMTPAuthentication.Load = true;
					}

					EmailServerAccountService.Fill((EmailServerAccount)this);
				}
				return outboundUseSMTPAuthentication;
			}

			set
			{
				VerifyIsEditable();
				bool newValue = value;

				if (IsLoading)
				{
					/* When the entity gets populated with the data, the lazy loader sets the property to the raw
					 * value from the database.  Since this is the raw value from the database, we don't want to 
					 * convert it.  We want to leave it alone.  Similar to an insert or update in the merge tool, 
					 * it passes the raw value to it. */
					this.LoadSpan.OutboundUseSMTPAuthentication.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.OutboundUseSMTPAuthentication.State == LoadSpanState.NotLoaded || this.outboundUseSMTPAuthentication != newValue)
				{
					this.LoadSpan.OutboundUseSMTPAuthentication.SetState(LoadSpanState.Dirty);
				}

				this.outboundUseSMTPAuthentication = newValue;
			}
		}
		
		/// <summary>
		/// Gets/sets the OutboundPortNumber.
		/// </summary>
		public virtual int OutboundPortNumber
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.OutboundPortNumber.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.OutboundPortNumber.Load)
					{
						LogLazyLoad();
						loadSpan.OutboundPortNumber.Load = true;
					}

					EmailServerAccountService.Fill((EmailServerAccount)this);
				}
				return outboundPortNumber;
			}

			set
			{
				VerifyIsEditable();
				int newValue = value;

				if (IsLoading)
				{
					/* When the entity gets populated with the data, the lazy loader sets the property to the raw
					 * value from the database.  Since this is the raw value from the database, we don't want to 
					 * convert it.  We want to leave it alone.  Similar to an insert or update in the merge tool, 
					 * it passes the raw value to it. */
					this.LoadSpan.OutboundPortNumber.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.OutboundPortNumber.State == LoadSpanState.NotLoaded || this.outboundPortNumber != newValue)
				{
					this.LoadSpan.OutboundPortNumber.SetState(LoadSpanState.Dirty);
				}

				this.outboundPortNumber = newValue;
			}
		}

		/// <summary>
		/// Gets/sets the AppendAdditionalAddressesToOTN.
		/// </summary>
		public virtual bool AppendAdditionalAddressesToOTN
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.AppendAdditionalAddressesToOTN.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.AppendAdditionalAddressesToOTN.Load)
					{
						LogLazyLoad();
						loadSpan.AppendAdditionalAddressesToOTN.Load = true;
					}

					EmailServerAccountService.Fill((EmailServerAccount)this);
				}
				return appendAdditionalAddressesToOTN;
			}

			set
			{
				VerifyIsEditable();
				bool newValue = value;

				if (IsLoading)
				{
					/* When the entity gets populated with the data, the lazy loader sets the property to the raw
					 * value from the database.  Since this is the raw value from the database, we don't want to 
					 * convert it.  We want to leave it alone.  Similar to an insert or update in the merge tool, 
					 * it passes the raw value to it. */
					this.LoadSpan.AppendAdditionalAddressesToOTN.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.AppendAdditionalAddressesToOTN.State == LoadSpanState.NotLoaded || this.appendAdditionalAddressesToOTN != newValue)
				{
					this.LoadSpan.AppendAdditionalAddressesToOTN.SetState(LoadSpanState.Dirty);
				}

				this.appendAdditionalAddressesToOTN = newValue;
			}
		}

		/// <summary>
		/// Gets/sets the RouteMethod.
		/// </summary>
		public virtual IncidentRouteMethod RouteMethod
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.RouteMethod.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.RouteMethod.Load)
					{
						LogLazyLoad();
						loadSpan.RouteMethod.Load = true;
					}

					EmailServerAccountService.Fill((EmailServerAccount)this);
				}
				return routeMethod;
			}

			set
			{
				VerifyIsEditable();
				IncidentRouteMethod newValue = value;

				if (IsLoading)
				{
					/* When the entity gets populated with the data, the lazy loader sets the property to the raw
					 * value from the database.  Since this is the raw value from the database, we don't want to 
					 * convert it.  We want to leave it alone.  Similar to an insert or update in the merge tool, 
					 * it passes the raw value to it. */
					this.LoadSpan.RouteMethod.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.RouteMethod.State == LoadSpanState.NotLoaded || this.routeMethod != newValue)
				{
					// Enum values are compared as stored. Assigning the value cast from -1 to an
					// unloaded field still marks it Dirty.
					this.LoadSpan.RouteMethod.SetState(LoadSpanState.Dirty);
				}

				this.routeMethod = newValue;
			}
		}
		
		/// <summary>
		/// Gets/sets the DefaultPriority.
		/// </summary>
		public virtual IncidentPriority DefaultPriority
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.DefaultPriority.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.DefaultPriority.Load)
					{
						LogLazyLoad();
						loadSpan.DefaultPriority.Load = true;
					}

					EmailServerAccountService.Fill((EmailServerAccount)this);
				}
				// A new account reports the priority cast from -1 until one is assigned.
				return defaultPriority;
			}

			set
			{
				VerifyIsEditable();
				IncidentPriority newValue = value;

				if (IsLoading)
				{
					/* When the entity gets populated with the data, the lazy loader sets the property to the raw
					 * value from the database.  Since this is the raw value from the database, we don't want to 
					 * convert it.  We want to leave it alone.  Similar to an insert or update in the merge tool, 
					 * it passes the raw value to it. */
					this.LoadSpan.DefaultPriority.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.DefaultPriority.State == LoadSpanState.NotLoaded || this.defaultPriority != newValue)
				{
					this.LoadSpan.DefaultPriority.SetState(LoadSpanState.Dirty);
				}

				this.defaultPriority = newValue;
			}
		}
		
		/// <summary>
		/// Gets/sets the OutboundMailConnectionEncryptionType.
		/// </summary>
		public virtual OutboundEmailConnectionEncryptionTypes OutboundMailConnectionEncryptionType
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.OutboundMailConnectionEncryptionType.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.OutboundMailConnectionEncryptionType.Load)
					{
						LogLazyLoad();
						loadSpan.OutboundMailConnectionEncryptionType.Load = true;
					}

					EmailServerAccountService.Fill((EmailServerAccount)this);
				}
				// As with the other enum properties, a new account reports the value cast from -1
				// until one is assigned.
				return outboundMailConnectionEncryptionType;
			}

			set
			{
				VerifyIsEditable();
				OutboundEmailConnectionEncryptionTypes newValue = value;

				if (IsLoading)
				{
					/* When the entity gets populated with the data, the lazy loader sets the property to the raw
					 * value from the database.  Since this is the raw value from the database, we don't want to 
					 * convert it.  We want to leave it alone.  Similar to an insert or update in the merge tool, 
					 * it passes the raw value to it. */
					this.LoadSpan.OutboundMailConnectionEncryptionType.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.OutboundMailConnectionEncryptionType.State == LoadSpanState.NotLoaded || this.outboundMailConnectionEncryptionType != newValue)
				{
					this.LoadSpan.OutboundMailConnectionEncryptionType.SetState(LoadSpanState.Dirty);
				}

				this.outboundMailConnectionEncryptionType = newValue;
			}
		}
		
		/// <summary>
		/// Gets/sets the auto-load child property DefaultOwnerGroup.
		/// </summary>
		public virtual Fenvolia.cSupport.Entities.Group DefaultOwnerGroup
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.DefaultOwnerGroup.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.DefaultOwnerGroup.Load)
					{
						LogLazyLoad();
						this.LoadSpan.DefaultOwnerGroup.Load = true;
					}

					// The relation is filled by the same Fill call as the plain fields. The
					// placeholder step below covers the case where that leaves the group null.
					EmailServerAccountService.Fill((EmailServerAccount)this);
				}

				// This is reached even when the Fill above left the field null, and for new
				// accounts that never fill. The getter therefore never returns null. It hands out
				// an empty, read-only Group that shares this account's span for the relation, and
				// keeps it in the field so later reads return the same instance.
				if (null == defaultOwnerGroup)
				{
					defaultOwnerGroup = new Fenvolia.cSupport.Entities.Group();
					// The placeholder's own span is merged into this account's DefaultOwnerGroup
					// span before the child is switched onto it. After SetLoadSpan the child's
					// LoadSpan is that same shared object, so swapping these two steps would merge
					// the span with itself instead of with the placeholder's span.
					this.LoadSpan.DefaultOwnerGroup.Merge(defaultOwnerGroup.LoadSpan);
					defaultOwnerGroup.SetLoadSpan(this.LoadSpan.DefaultOwnerGroup);
					// The placeholder is frozen like any assigned group. A different group has to
					// be set through the setter, not filled in on the object returned here.
					defaultOwnerGroup.SetReadOnly();
				}

				return defaultOwnerGroup;
			}

			set
			{
				VerifyIsEditable();
				Fenvolia.cSupport.Entities.Group newValue = value;

				if (IsLoading)
				{
					/* When the entity gets populated with the data, the lazy loader sets the property to the raw
					 * value from the database.  Since this is the raw value from the database, we don't want to 
					 * convert it.  We want to leave it alone.  Similar to an insert or update in the merge tool, 
					 * it passes the raw value to it. */
					this.LoadSpan.DefaultOwnerGroup.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.DefaultOwnerGroup.State == LoadSpanState.NotLoaded || this.defaultOwnerGroup != newValue)
				{
					// The relation becomes Dirty when it was never loaded, or when the !=
					// comparison finds a different object. Assigning back the instance the getter
					// returned leaves a loaded relation as it was. Assigning null over a loaded
					// group marks it Dirty.
					this.LoadSpan.DefaultOwnerGroup.SetState(LoadSpanState.Dirty);
				}

				this.defaultOwnerGroup = newValue;

				// Null is accepted and stored. The next read of the property then builds an empty
				// placeholder instead of returning null.
				if (null != defaultOwnerGroup)
				{
					// The merge is skipped when the group already runs on this account's span, as
					// when a value read from this property is assigned back. Merging then would
					// merge the span with itself.
					if (defaultOwnerGroup.LoadSpan != this.LoadSpan.DefaultOwnerGroup )
					{
						this.LoadSpan.DefaultOwnerGroup.Merge(defaultOwnerGroup.LoadSpan);
						defaultOwnerGroup.SetLoadSpan(LoadSpan.DefaultOwnerGroup);
					}
					// This runs on every non-null assignment, so the Group passed in is made
					// read-only for every holder of that reference, not only for this account.
					defaultOwnerGroup.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Gets/sets the auto-load child property RouteGroup.
		/// </summary>
		public virtual Fenvolia.cSupport.Entities.Group RouteGroup
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.RouteGroup.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.RouteGroup.Load)
					{
						LogLazyLoad();
						this.LoadSpan.RouteGroup.Load = true;
					}

					EmailServerAccountService.Fill((EmailServerAccount)this);
				}

				// This follows the same placeholder rule as DefaultOwnerGroup: merge the fresh
				// span first, then attach the child to this account's RouteGroup span, then freeze
				// it.
				if (null == routeGroup)
				{
					routeGroup = new Fenvolia.cSupport.Entities.Group();
					this.LoadSpan.RouteGroup.Merge(routeGroup.LoadSpan);
					routeGroup.SetLoadSpan(this.LoadSpan.RouteGroup);
					routeGroup.SetReadOnly();
				}

				return routeGroup;
			}

			set
			{
				VerifyIsEditable();
				Fenvolia.cSupport.Entities.Group newValue = value;

				if (IsLoading)
				{
					/* When the entity gets populated with the data, the lazy loader sets the property to the raw
					 * value from the database.  Since this is the raw value from the database, we don't want to 
					 * convert it.  We want to leave it alone.  Similar to an insert or update in the merge tool, 
					 * it passes the raw value to it. */
					this.LoadSpan.RouteGroup.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.RouteGroup.State == LoadSpanState.NotLoaded || this.routeGroup != newValue)
				{
					this.LoadSpan.RouteGroup.SetState(LoadSpanState.Dirty);
				}

				this.routeGroup = newValue;

				if (null != routeGroup)
				{
					// Reassigning the group this account already handed out skips the merge, for
					// the same reason as in DefaultOwnerGroup.
					if (routeGroup.LoadSpan != this.LoadSpan.RouteGroup )
					{
						this.LoadSpan.RouteGroup.Merge(routeGroup.LoadSpan);
						routeGroup.SetLoadSpan(LoadSpan.RouteGroup);
					}
					routeGroup.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Gets/sets the auto-load child property RouteLocation.
		/// </summary>
		public virtual Fenvolia.cSupport.Entities.Location RouteLocation
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.RouteLocation.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.RouteLocation.Load)
					{
						LogLazyLoad();
						this.LoadSpan.RouteLocation.Load = true;
					}

					EmailServerAccountService.Fill((EmailServerAccount)this);
				}

				// The location gets the same non-null, read-only placeholder when nothing was
				// filled.
				if (null == routeLocation)
				{
					routeLocation = new Fenvolia.cSupport.Entities.Location();
					this.LoadSpan.RouteLocation.Merge(routeLocation.LoadSpan);
					routeLocation.SetLoadSpan(this.LoadSpan.RouteLocation);
					routeLocation.SetReadOnly();
				}

				return routeLocation;
			}

			set
			{
				VerifyIsEditable();
				Fenvolia.cSupport.Entities.Location newValue = value;

				if (IsLoading)
				{
					/* When the entity gets populated with the data, the lazy loader sets the property to the raw
					 * value from the database.  Since this is the raw value from the database, we don't want to 
					 * convert it.  We want to leave it alone.  Similar to an insert or update in the merge tool, 
					 * it passes the raw value to it. */
					this.LoadSpan.RouteLocation.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.RouteLocation.State == LoadSpanState.NotLoaded || this.routeLocation != newValue)
				{
					this.LoadSpan.RouteLocation.SetState(LoadSpanState.Dirty);
				}

				this.routeLocation = newValue;

				if (null != routeLocation)
				{
					if (routeLocation.LoadSpan != this.LoadSpan.RouteLocation )
					{
						this.LoadSpan.RouteLocation.Merge(routeLocation.LoadSpan);
						routeLocation.SetLoadSpan(LoadSpan.RouteLocation);
					}
					routeLocation.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Gets/sets the auto-load child property DefaultStatus.
		/// </summary>
		public virtual Fenvolia.cSupport.Entities.IncidentStatus DefaultStatus
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.DefaultStatus.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.DefaultStatus.Load)
					{
						LogLazyLoad();
						this.LoadSpan.DefaultStatus.Load = true;
					}

					EmailServerAccountService.Fill((EmailServerAccount)this);
				}

				// The status gets the same non-null, read-only placeholder when nothing was
				// filled.
				if (null == defaultStatus)
				{
					defaultStatus = new Fenvolia.cSupport.Entities.IncidentStatus();
					this.LoadSpan.DefaultStatus.Merge(defaultStatus.LoadSpan);
					defaultStatus.SetLoadSpan(this.LoadSpan.DefaultStatus);
					defaultStatus.SetReadOnly();
				}

				return defaultStatus;
			}

			set
			{
				VerifyIsEditable();
				Fenvolia.cSupport.Entities.IncidentStatus newValue = value;

				if (IsLoading)
				{
					/* When the entity gets populated with the data, the lazy loader sets the property to the raw
					 * value from the database.  Since this is the raw value from the database, we don't want to 
					 * convert it.  We want to leave it alone.  Similar to an insert or update in the merge tool, 
					 * it passes the raw value to it. */
					this.LoadSpan.DefaultStatus.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.DefaultStatus.State == LoadSpanState.NotLoaded || this.defaultStatus != newValue)
				{
					this.LoadSpan.DefaultStatus.SetState(LoadSpanState.Dirty);
				}

				this.defaultStatus = newValue;

				if (null != defaultStatus)
				{
					if (defaultStatus.LoadSpan != this.LoadSpan.DefaultStatus )
					{
						this.LoadSpan.DefaultStatus.Merge(defaultStatus.LoadSpan);
						defaultStatus.SetLoadSpan(LoadSpan.DefaultStatus);
					}
					defaultStatus.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Gets/sets the auto-load child property DefaultMapping.
		/// </summary>
		public virtual Fenvolia.cSupport.Entities.UrgencyImpactMapping DefaultMapping
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.DefaultMapping.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.DefaultMapping.Load)
					{
						LogLazyLoad();
						this.LoadSpan.DefaultMapping.Load = true;
					}

					EmailServerAccountService.Fill((EmailServerAccount)this);
				}

				// The mapping gets the same non-null, read-only placeholder when nothing was
				// filled.
				if (null == defaultMapping)
				{
					defaultMapping = new Fenvolia.cSupport.Entities.UrgencyImpactMapping();
					this.LoadSpan.DefaultMapping.Merge(defaultMapping.LoadSpan);
					defaultMapping.SetLoadSpan(this.LoadSpan.DefaultMapping);
					defaultMapping.SetReadOnly();
				}

				return defaultMapping;
			}

			set
			{
				VerifyIsEditable();
				Fenvolia.cSupport.Entities.UrgencyImpactMapping newValue = value;

				if (IsLoading)
				{
					/* When the entity gets populated with the data, the lazy loader sets the property to the raw
					 * value from the database.  Since this is the raw value from the database, we don't want to 
					 * convert it.  We want to leave it alone.  Similar to an insert or update in the merge tool, 
					 * it passes the raw value to it. */
					this.LoadSpan.DefaultMapping.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.DefaultMapping.State == LoadSpanState.NotLoaded || this.defaultMapping != newValue)
				{
					this.LoadSpan.DefaultMapping.SetState(LoadSpanState.Dirty);
				}

				this.defaultMapping = newValue;

				if (null != defaultMapping)
				{
					if (defaultMapping.LoadSpan != this.LoadSpan.DefaultMapping )
					{
						this.LoadSpan.DefaultMapping.Merge(defaultMapping.LoadSpan);
						defaultMapping.SetLoadSpan(LoadSpan.DefaultMapping);
					}
					defaultMapping.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Gets/sets the auto-load child property DefaultOwner.
		/// </summary>
		public virtual Fenvolia.cSupport.Entities.SupportRepresentative DefaultOwner
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.DefaultOwner.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.DefaultOwner.Load)
					{
						LogLazyLoad();
						this.LoadSpan.DefaultOwner.Load = true;
					}

					EmailServerAccountService.Fill((EmailServerAccount)this);
				}

				// The representative gets the same non-null, read-only placeholder when nothing
				// was filled.
				if (null == defaultOwner)
				{
					defaultOwner = new Fenvolia.cSupport.Entities.SupportRepresentative();
					this.LoadSpan.DefaultOwner.Merge(defaultOwner.LoadSpan);
					defaultOwner.SetLoadSpan(this.LoadSpan.DefaultOwner);
					defaultOwner.SetReadOnly();
				}

				return defaultOwner;
			}

			set
			{
				VerifyIsEditable();
				Fenvolia.cSupport.Entities.SupportRepresentative newValue = value;

				if (IsLoading)
				{
					/* When the entity gets populated with the data, the lazy loader sets the property to the raw
					 * value from the database.  Since this is the raw value from the database, we don't want to 
					 * convert it.  We want to leave it alone.  Similar to an insert or update in the merge tool, 
					 * it passes the raw value to it. */
					this.LoadSpan.DefaultOwner.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.DefaultOwner.State == LoadSpanState.NotLoaded || this.defaultOwner != newValue)
				{
					this.LoadSpan.DefaultOwner.SetState(LoadSpanState.Dirty);
				}

				this.defaultOwner = newValue;

				if (null != defaultOwner)
				{
					// The merge is skipped only when the representative already uses this
					// account's DefaultOwner span. Any other instance is first merged in and then
					// attached.
					if (defaultOwner.LoadSpan != this.LoadSpan.DefaultOwner )
					{
						this.LoadSpan.DefaultOwner.Merge(defaultOwner.LoadSpan);
						defaultOwner.SetLoadSpan(LoadSpan.DefaultOwner);
					}
					// The representative is frozen on every non-null assignment, whoever else
					// holds it.
					defaultOwner.SetReadOnly();
				}
			}
		}
		#endregion

		#region EntityBase Overridden Methods

		/// <summary>
		/// An internal method used by the core infrastructure.
		/// </summary>
		/// <param name="loadSpan"></param>
		internal void SetLoadSpan(EmailServerAccountLoadSpan loadSpan)
		{
			// Null is refused with ArgumentNullException before anything is replaced, so the
			// account keeps its current span on that path.
			if (null == loadSpan)
			{
				throw new System.ArgumentNullException("loadSpan");
			}

			// The span is replaced wholesale. From here on, all Loaded and Dirty states and Load
			// flags are read from the new span, and whatever the old span recorded no longer
			// counts. Children already held keep the child spans of the old span until they are
			// assigned again through their setters.
			this.loadSpan = loadSpan;
		}

		/// <summary>
		/// Freezes the EmailServerAccount object graph so that
		/// properties can not be changed.
		/// </summary>
		internal override void SetReadOnly()
		{
			// The base freeze runs first, then the children. Only children already created are
			// frozen here. A child made later by its getter is frozen there, and one assigned
			// through its setter is frozen on assignment, so the auto-loaded children end up
			// read-only either way.
			base.SetReadOnly();

			/* Child entities that are auto-loaded are set to read-only */
			if (null != defaultOwnerGroup)
			{
				defaultOwnerGroup.SetReadOnly();
			}
			if (null != routeGroup)
			{
				routeGroup.SetReadOnly();
			}
			if (null != routeLocation)
			{
				routeLocation.SetReadOnly();
			}
			if (null != defaultStatus)
			{
				defaultStatus.SetReadOnly();
			}
			if (null != defaultMapping)
			{
				defaultMapping.SetReadOnly();
			}
			if (null != defaultOwner)
			{
				defaultOwner.SetReadOnly();
			}
		}

		#endregion
	}
}
