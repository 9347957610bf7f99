/*
 * Records which of 27 scalar fields and 6 related entities of an email server account should be
 * loaded, and tracks a state for each of them. Each member is created lazily by its property
 * getter, so callers read members through the properties rather than the fields. Nested spans made
 * by a getter get this span as their instantiating parent. The copy constructor duplicates load
 * flags, Merge folds another span's flags and states into this one, and LoadAllProperties switches
 * every flag on. LoadProperties and IsBaseDirty summarize the flags and states for the derived
 * class.
 */
using System;
using Fenvolia.cSupport.Entities.LoadSpans;
using Microsoft.SqlServer.Server;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
  public abstract class EmailServerAccountLoadSpanBase : LoadSpanBase
  {    
    /// <summary>
    /// One flag holder per scalar column. Each stays null until its property getter first runs, so
    /// read it only through the matching property, never directly.
    /// </summary>
    private LoadSpanProperty name;
    private LoadSpanProperty active;
    private LoadSpanProperty useSSL;
    private LoadSpanProperty serverName;
    private LoadSpanProperty username;
    private LoadSpanProperty password;
    private LoadSpanProperty portNumber;
    private LoadSpanProperty connectionTimeout;
    private LoadSpanProperty attachAlternateVersion;
    private LoadSpanProperty includeSubject;
    private LoadSpanProperty includeBody;
    private LoadSpanProperty enableEUDAccess;
    private LoadSpanProperty updateHistoryOnExistingWorkItem;
    private LoadSpanProperty sendIncidentUpdateNotificationToAssignee;
    private LoadSpanProperty sendIncidentUpdateNotificationToSender;
    private LoadSpanProperty outboundReplyToAddress;
    private LoadSpanProperty outboundUseLocalSMTP;
    private LoadSpanProperty outboundMailServer;
    private LoadSpanProperty outboundUsername;
    private LoadSpanProperty outboundPassword;
    private LoadSpanProperty outboundUseSMTPAuthentication;
    private LoadSpanProperty outboundPortNumber;
    private LoadSpanProperty appendAdditionalAddressesToOTN;
    private LoadSpanProperty accessProtocol;
    private LoadSpanProperty routeMethod;
    private LoadSpanProperty defaultPriority;
    private LoadSpanProperty outboundMailConnectionEncryptionType;
    /// <summary>
    /// Nested spans for related entities, each with its own set of flags. Each is reached through a
    /// getter that creates it on first use with this span as its parent, unless the copy
    /// constructor has already assigned it.
    /// </summary>
    private GroupLoadSpan defaultOwnerGroup;
    private GroupLoadSpan routeGroup;
    private LocationLoadSpan routeLocation;
    private IncidentStatusLoadSpan defaultStatus;
    private UrgencyImpactMappingLoadSpan defaultMapping;
    private SupportRepresentativeLoadSpan defaultOwner;

    /// <summary>
    /// Copy constructor. It chains to (false, null), so the copy starts with no instantiating span,
    /// then copies the span-level Load and every scalar Load flag from the source. States are not
    /// copied, so the copy's properties keep whatever state a new LoadSpanProperty starts with.
    /// </summary>
    protected EmailServerAccountLoadSpanBase(EmailServerAccountLoadSpanBase loadSpan) : this(false, null)
    {
      // This is the span's own flag from LoadSpanBase. It is separate from the per-field flags and
      // is not one of the terms LoadProperties tests.
      Load = loadSpan.Load;
      // Reading loadSpan.Name creates the source's flag holder if it was never touched, so copying
      // can add members to the source span.
      Name.Load = loadSpan.Name.Load;
      Active.Load = loadSpan.Active.Load;
      UseSSL.Load = loadSpan.UseSSL.Load;
      ServerName.Load = loadSpan.ServerName.Load;
      Username.Load = loadSpan.Username.Load;
      Password.Load = loadSpan.Password.Load;
      PortNumber.Load = loadSpan.PortNumber.Load;
      ConnectionTimeout.Load = loadSpan.ConnectionTimeout.Load;
      AttachAlternateVersion.Load = loadSpan.AttachAlternateVersion.Load;
      IncludeSubject.Load = loadSpan.IncludeSubject.Load;
      IncludeBody.Load = loadSpan.IncludeBody.Load;
      EnableEUDAccess.Load = loadSpan.EnableEUDAccess.Load;
      UpdateHistoryOnExistingWorkItem.Load = loadSpan.UpdateHistoryOnExistingWorkItem.Load;
      SendIncidentUpdateNotificationToAssignee.Load = loadSpan.SendIncidentUpdateNotificationToAssignee.Load;
      SendIncidentUpdateNotificationToSender.Load = loadSpan.SendIncidentUpdateNotificationToSender.Load;
      OutboundReplyToAddress.Load = loadSpan.OutboundReplyToAddress.Load;
      OutboundUseLocalSMTP.Load = loadSpan.OutboundUseLocalSMTP.Load;
      OutboundMailServer.Load = loadSpan.OutboundMailServer.Load;
      OutboundUsername.Load = loadSpan.OutboundUsername.Load;
      OutboundPassword.Load = loadSpan.OutboundPassword.Load;
      OutboundUseSMTPAuthentication.Load = loadSpan.OutboundUseSMTPAuthentication.Load;
      OutboundPortNumber.Load = loadSpan.OutboundPortNumber.Load;
      AppendAdditionalAddressesToOTN.Load = loadSpan.AppendAdditionalAddressesToOTN.Load;
      AccessProtocol.Load = loadSpan.AccessProtocol.Load;
      RouteMethod.Load = loadSpan.RouteMethod.Load;
      DefaultPriority.Load = loadSpan.DefaultPriority.Load;
      OutboundMailConnectionEncryptionType.Load = loadSpan.OutboundMailConnectionEncryptionType.Load;

      // A nested span is deep-copied only when the source marks it for loading. Otherwise the
      // field stays null and the getter later creates a fresh span with this as its parent. For
      // example, a source whose RouteGroup.Load is false yields a copy whose RouteGroup is new
      // rather than copied.
      if (loadSpan.DefaultOwnerGroup.Load)
      {
        // The field is assigned directly, bypassing the getter. The copy is built from the source
        // span alone and is not passed this span, unlike the getter's new GroupLoadSpan(false,
        // this).
        defaultOwnerGroup = new GroupLoadSpan(loadSpan.DefaultOwnerGroup);
      }

      if (loadSpan.RouteGroup.Load)
      {
        routeGroup = new GroupLoadSpan(loadSpan.RouteGroup);
      }

      if (loadSpan.RouteLocation.Load)
      {
        routeLocation = new LocationLoadSpan(loadSpan.RouteLocation);
      }

      if (loadSpan.DefaultStatus.Load)
      {
        defaultStatus = new IncidentStatusLoadSpan(loadSpan.DefaultStatus);
      }

      if (loadSpan.DefaultMapping.Load)
      {
        defaultMapping = new UrgencyImpactMappingLoadSpan(loadSpan.DefaultMapping);
      }

      // This is the last nested span copied. A source with none of its six nested spans marked
      // leaves all six fields null.
      if (loadSpan.DefaultOwner.Load)
      {
        defaultOwner = new SupportRepresentativeLoadSpan(loadSpan.DefaultOwner);
      }
    }

    /// <summary>
    /// Main constructor. It passes both arguments to LoadSpanBase and creates no members; each
    /// field is built on demand by its getter or by the copy constructor.
    /// </summary>
    protected EmailServerAccountLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
    { }

    /// <summary>
    /// Lazy getter. The first read creates a LoadSpanProperty owned by this span, and later reads
    /// return the same instance, so flags set through it persist. The other scalar getters below
    /// follow the same pattern.
    /// </summary>
    public LoadSpanProperty Name
    {
      get
      {
        if (name == null)
        {
          name = new LoadSpanProperty(this);
        }

        return name;
      }
    }

    public LoadSpanProperty Active
    {
      get
      {
        if (active == null)
        {
          active = new LoadSpanProperty(this);
        }

        return active;
      }
    }

    public LoadSpanProperty UseSSL
    {
      get
      {
        if (useSSL == null)
        {
          useSSL = new LoadSpanProperty(this);
        }

        return useSSL;
      }
    }

    public LoadSpanProperty ServerName
    {
      get
      {
        if (serverName == null)
        {
          serverName = new LoadSpanProperty(this);
        }

        return serverName;
      }
    }

    public LoadSpanProperty Username
    {
      get
      {
        if (username == null)
        {
          username = new LoadSpanProperty(this);
        }

        return username;
      }
    }

    public LoadSpanProperty Password
    {
      get
      {
        if (password == null)
        {
          password = new LoadSpanProperty(this);
        }

        return password;
      }
    }

    public LoadSpanProperty PortNumber
    {
      get
      {
        if (portNumber == null)
        {
          portNumber = new LoadSpanProperty(this);
        }

        return portNumber;
      }
    }

    public LoadSpanProperty ConnectionTimeout
    {
      get
      {
        if (connectionTimeout == null)
        {
          connectionTimeout = new LoadSpanProperty(this);
        }

        return connectionTimeout;
      }
    }

    public LoadSpanProperty AttachAlternateVersion
    {
      get
      {
        if (attachAlternateVersion == null)
        {
          attachAlternateVersion = new LoadSpanProperty(this);
        }

        return attachAlternateVersion;
      }
    }

    public LoadSpanProperty IncludeSubject
    {
      get
      {
        if (includeSubject == null)
        {
          includeSubject = new LoadSpanProperty(this);
        }

        return includeSubject;
      }
    }

    public LoadSpanProperty IncludeBody
    {
      get
      {
        if (includeBody == null)
        {
          includeBody = new LoadSpanProperty(this);
        }

        return includeBody;
      }
    }

    public LoadSpanProperty EnableEUDAccess
    {
      get
      {
        if (enableEUDAccess == null)
        {
          enableEUDAccess = new LoadSpanProperty(this);
        }

        return enableEUDAccess;
      }
    }

    public LoadSpanProperty UpdateHistoryOnExistingWorkItem
    {
      get
      {
        if (updateHistoryOnExistingWorkItem == null)
        {
          updateHistoryOnExistingWorkItem = new LoadSpanProperty(this);
        }

        return updateHistoryOnExistingWorkItem;
      }
    }

    public LoadSpanProperty SendIncidentUpdateNotificationToAssignee
    {
      get
      {
        if (sendIncidentUpdateNotificationToAssignee == null)
        {
          sendIncidentUpdateNotificationToAssignee = new LoadSpanProperty(this);
        }

        return sendIncidentUpdateNotificationToAssignee;
      }
    }

    public LoadSpanProperty SendIncidentUpdateNotificationToSender
    {
      get
      {
        if (sendIncidentUpdateNotificationToSender == null)
        {
          sendIncidentUpdateNotificationToSender = new LoadSpanProperty(this);
        }

        return sendIncidentUpdateNotificationToSender;
      }
    }

    public LoadSpanProperty OutboundReplyToAddress
    {
      get
      {
        if (outboundReplyToAddress == null)
        {
          outboundReplyToAddress = new LoadSpanProperty(this);
        }

        return outboundReplyToAddress;
      }
    }

    public LoadSpanProperty OutboundUseLocalSMTP
    {
      get
      {
        if (outboundUseLocalSMTP == null)
        {
          outboundUseLocalSMTP = new LoadSpanProperty(this);
        }

        return outboundUseLocalSMTP;
      }
    }

    public LoadSpanProperty OutboundMailServer
    {
      get
      {
        if (outboundMailServer == null)
        {
          outboundMailServer = new LoadSpanProperty(this);
        }

        return outboundMailServer;
      }
    }

    public LoadSpanProperty OutboundUsername
    {
      get
      {
        if (outboundUsername == null)
        {
          outboundUsername = new LoadSpanProperty(this);
        }

        return outboundUsername;
      }
    }

    public LoadSpanProperty OutboundPassword
    {
      get
      {
        if (outboundPassword == null)
        {
          outboundPassword = new LoadSpanProperty(this);
        }

        return outboundPassword;
      }
    }

    public LoadSpanProperty OutboundUseSMTPAuthentication
    {
      get
      {
        if (outboundUseSMTPAuthentication == null)
        {
          outboundUseSMTPAuthentication = new LoadSpanProperty(this);
        }

        return outboundUseSMTPAuthentication;
      }
    }

    public LoadSpanProperty OutboundPortNumber
    {
      get
      {
        if (outboundPortNumber == null)
        {
          outboundPortNumber = new LoadSpanProperty(this);
        }

        return outboundPortNumber;
      }
    }

    public LoadSpanProperty AppendAdditionalAddressesToOTN
    {
      get
      {
        if (appendAdditionalAddressesToOTN == null)
        {
          appendAdditionalAddressesToOTN = new LoadSpanProperty(this);
        }

        return appendAdditionalAddressesToOTN;
      }
    }

    public LoadSpanProperty AccessProtocol
    {
      get
      {
        if (accessProtocol == null)
        {
          accessProtocol = new LoadSpanProperty(this);
        }

        return accessProtocol;
      }
    }

    public LoadSpanProperty RouteMethod
    {
      get
      {
        if (routeMethod == null)
        {
          routeMethod = new LoadSpanProperty(this);
        }

        return routeMethod;
      }
    }

    public LoadSpanProperty DefaultPriority
    {
      get
      {
        if (defaultPriority == null)
        {
          defaultPriority = new LoadSpanProperty(this);
        }

        return defaultPriority;
      }
    }

    public LoadSpanProperty OutboundMailConnectionEncryptionType
    {
      get
      {
        if (outboundMailConnectionEncryptionType == null)
        {
          outboundMailConnectionEncryptionType = new LoadSpanProperty(this);
        }

        return outboundMailConnectionEncryptionType;
      }
    }

    /// <summary>
    /// Nested getter. The span is created with loadAllProperties false and this as its
    /// instantiating span. Setting its Load marks the related group for loading, and that flag is
    /// what LoadProperties, Merge and the copy constructor test.
    /// </summary>
    public GroupLoadSpan DefaultOwnerGroup
    {
      get
      {
        if (defaultOwnerGroup == null)
        {
          defaultOwnerGroup = new GroupLoadSpan(false, this);
        }

        return defaultOwnerGroup;
      }
    }

    public GroupLoadSpan RouteGroup
    {
      get
      {
        if (routeGroup == null)
        {
          routeGroup = new GroupLoadSpan(false, this);
        }

        return routeGroup;
      }
    }

    public LocationLoadSpan RouteLocation
    {
      get
      {
        if (routeLocation == null)
        {
          routeLocation = new LocationLoadSpan(false, this);
        }

        return routeLocation;
      }
    }

    public IncidentStatusLoadSpan DefaultStatus
    {
      get
      {
        if (defaultStatus == null)
        {
          defaultStatus = new IncidentStatusLoadSpan(false, this);
        }

        return defaultStatus;
      }
    }

    public UrgencyImpactMappingLoadSpan DefaultMapping
    {
      get
      {
        if (defaultMapping == null)
        {
          defaultMapping = new UrgencyImpactMappingLoadSpan(false, this);
        }

        return defaultMapping;
      }
    }

    public SupportRepresentativeLoadSpan DefaultOwner
    {
      get
      {
        if (defaultOwner == null)
        {
          defaultOwner = new SupportRepresentativeLoadSpan(false, this);
        }

        return defaultOwner;
      }
    }

    /// <summary>
    /// True when at least one scalar flag or nested span Load is set. For example, with only
    /// Password.Load set the result is true, and with nothing set it is false. The || chain stops
    /// at the first true term, so only the members it reaches are created. It is virtual so the
    /// derived class can override it; the shown override only returns this value.
    /// </summary>
    internal virtual bool LoadProperties
    {
      get { return (Name.Load || Active.Load || UseSSL.Load || ServerName.Load || Username.Load || Password.Load || PortNumber.Load || ConnectionTimeout.Load || AttachAlternateVersion.Load || IncludeSubject.Load || IncludeBody.Load || EnableEUDAccess.Load || UpdateHistoryOnExistingWorkItem.Load || SendIncidentUpdateNotificationToAssignee.Load || SendIncidentUpdateNotificationToSender.Load || OutboundReplyToAddress.Load || OutboundUseLocalSMTP.Load || OutboundMailServer.Load || OutboundUsername.Load || OutboundPassword.Load || OutboundUseSMTPAuthentication.Load || OutboundPortNumber.Load || AppendAdditionalAddressesToOTN.Load || AccessProtocol.Load || RouteMethod.Load || DefaultPriority.Load || OutboundMailConnectionEncryptionType.Load || DefaultOwnerGroup.Load || RouteGroup.Load || RouteLocation.Load || DefaultStatus.Load || DefaultMapping.Load || DefaultOwner.Load); }
    }

    /// <summary>
    /// True when any of the 33 members reports LoadSpanState.Dirty. Nested spans are judged by
    /// their own State value, the same value Merge passes on. Like LoadProperties, it stops at the
    /// first match and creates members as it reads them. The derived class's IsDirty returns this
    /// result.
    /// </summary>
    internal bool IsBaseDirty
    {
      get { return (Name.State.Equals(LoadSpanState.Dirty) || Active.State.Equals(LoadSpanState.Dirty) || UseSSL.State.Equals(LoadSpanState.Dirty) || ServerName.State.Equals(LoadSpanState.Dirty) || Username.State.Equals(LoadSpanState.Dirty) || Password.State.Equals(LoadSpanState.Dirty) || PortNumber.State.Equals(LoadSpanState.Dirty) || ConnectionTimeout.State.Equals(LoadSpanState.Dirty) || AttachAlternateVersion.State.Equals(LoadSpanState.Dirty) || IncludeSubject.State.Equals(LoadSpanState.Dirty) || IncludeBody.State.Equals(LoadSpanState.Dirty) || EnableEUDAccess.State.Equals(LoadSpanState.Dirty) || UpdateHistoryOnExistingWorkItem.State.Equals(LoadSpanState.Dirty) || SendIncidentUpdateNotificationToAssignee.State.Equals(LoadSpanState.Dirty) || SendIncidentUpdateNotificationToSender.State.Equals(LoadSpanState.Dirty) || OutboundReplyToAddress.State.Equals(LoadSpanState.Dirty) || OutboundUseLocalSMTP.State.Equals(LoadSpanState.Dirty) || OutboundMailServer.State.Equals(LoadSpanState.Dirty) || OutboundUsername.State.Equals(LoadSpanState.Dirty) || OutboundPassword.State.Equals(LoadSpanState.Dirty) || OutboundUseSMTPAuthentication.State.Equals(LoadSpanState.Dirty) || OutboundPortNumber.State.Equals(LoadSpanState.Dirty) || AppendAdditionalAddressesToOTN.State.Equals(LoadSpanState.Dirty) || AccessProtocol.State.Equals(LoadSpanState.Dirty) || RouteMethod.State.Equals(LoadSpanState.Dirty) || DefaultPriority.State.Equals(LoadSpanState.Dirty) || OutboundMailConnectionEncryptionType.State.Equals(LoadSpanState.Dirty) || DefaultOwnerGroup.State.Equals(LoadSpanState.Dirty) || RouteGroup.State.Equals(LoadSpanState.Dirty) || RouteLocation.State.Equals(LoadSpanState.Dirty) || DefaultStatus.State.Equals(LoadSpanState.Dirty) || DefaultMapping.State.Equals(LoadSpanState.Dirty) || DefaultOwner.State.Equals(LoadSpanState.Dirty)); }
    }

    /// <summary>
    /// Combines another account span into this one. Each Load flag becomes the OR of both sides, so
    /// merging can switch flags on but never off. For example, this Name.Load false and
    /// loadSpan.Name.Load true gives true, while both false stays false. The span-level Load is
    /// left unchanged, and a null argument fails at the first member access.
    /// </summary>
    internal virtual void Merge(EmailServerAccountLoadSpan loadSpan)
    {
      // The incoming span's getters are lazy too, so reading them here can create members on
      // loadSpan as well.
      Name.Load = (Name.Load || loadSpan.Name.Load);
      Active.Load = (Active.Load || loadSpan.Active.Load);
      UseSSL.Load = (UseSSL.Load || loadSpan.UseSSL.Load);
      ServerName.Load = (ServerName.Load || loadSpan.ServerName.Load);
      Username.Load = (Username.Load || loadSpan.Username.Load);
      Password.Load = (Password.Load || loadSpan.Password.Load);
      PortNumber.Load = (PortNumber.Load || loadSpan.PortNumber.Load);
      ConnectionTimeout.Load = (ConnectionTimeout.Load || loadSpan.ConnectionTimeout.Load);
      AttachAlternateVersion.Load = (AttachAlternateVersion.Load || loadSpan.AttachAlternateVersion.Load);
      IncludeSubject.Load = (IncludeSubject.Load || loadSpan.IncludeSubject.Load);
      IncludeBody.Load = (IncludeBody.Load || loadSpan.IncludeBody.Load);
      EnableEUDAccess.Load = (EnableEUDAccess.Load || loadSpan.EnableEUDAccess.Load);
      UpdateHistoryOnExistingWorkItem.Load = (UpdateHistoryOnExistingWorkItem.Load || loadSpan.UpdateHistoryOnExistingWorkItem.Load);
      SendIncidentUpdateNotificationToAssignee.Load = (SendIncidentUpdateNotificationToAssignee.Load || loadSpan.SendIncidentUpdateNotificationToAssignee.Load);
      SendIncidentUpdateNotificationToSender.Load = (SendIncidentUpdateNotificationToSender.Load || loadSpan.SendIncidentUpdateNotificationToSender.Load);
      OutboundReplyToAddress.Load = (OutboundReplyToAddress.Load || loadSpan.OutboundReplyToAddress.Load);
      OutboundUseLocalSMTP.Load = (OutboundUseLocalSMTP.Load || loadSpan.OutboundUseLocalSMTP.Load);
      OutboundMailServer.Load = (OutboundMailServer.Load || loadSpan.OutboundMailServer.Load);
      OutboundUsername.Load = (OutboundUsername.Load || loadSpan.OutboundUsername.Load);
      OutboundPassword.Load = (OutboundPassword.Load || loadSpan.OutboundPassword.Load);
      OutboundUseSMTPAuthentication.Load = (OutboundUseSMTPAuthentication.Load || loadSpan.OutboundUseSMTPAuthentication.Load);
      OutboundPortNumber.Load = (OutboundPortNumber.Load || loadSpan.OutboundPortNumber.Load);
      AppendAdditionalAddressesToOTN.Load = (AppendAdditionalAddressesToOTN.Load || loadSpan.AppendAdditionalAddressesToOTN.Load);
      AccessProtocol.Load = (AccessProtocol.Load || loadSpan.AccessProtocol.Load);
      RouteMethod.Load = (RouteMethod.Load || loadSpan.RouteMethod.Load);
      DefaultPriority.Load = (DefaultPriority.Load || loadSpan.DefaultPriority.Load);
      OutboundMailConnectionEncryptionType.Load = (OutboundMailConnectionEncryptionType.Load || loadSpan.OutboundMailConnectionEncryptionType.Load);

      // A nested span is merged only when the incoming one is marked for loading. The call goes
      // through the getter, so this span's nested span is created first if needed and then takes
      // in the incoming flags through its own Merge.
      if (loadSpan.DefaultOwnerGroup.Load)
      {
        DefaultOwnerGroup.Merge(loadSpan.DefaultOwnerGroup);
      }

      if (loadSpan.RouteGroup.Load)
      {
        RouteGroup.Merge(loadSpan.RouteGroup);
      }

      if (loadSpan.RouteLocation.Load)
      {
        RouteLocation.Merge(loadSpan.RouteLocation);
      }

      if (loadSpan.DefaultStatus.Load)
      {
        DefaultStatus.Merge(loadSpan.DefaultStatus);
      }

      if (loadSpan.DefaultMapping.Load)
      {
        DefaultMapping.Merge(loadSpan.DefaultMapping);
      }

      if (loadSpan.DefaultOwner.Load)
      {
        DefaultOwner.Merge(loadSpan.DefaultOwner);
      }

      // merge this state last so that
      // the instantiation of new sub LoadSpans can safely be assumed "clean"
      Name.SetState(loadSpan.Name.State);
      Active.SetState(loadSpan.Active.State);
      UseSSL.SetState(loadSpan.UseSSL.State);
      ServerName.SetState(loadSpan.ServerName.State);
      Username.SetState(loadSpan.Username.State);
      Password.SetState(loadSpan.Password.State);
      PortNumber.SetState(loadSpan.PortNumber.State);
      ConnectionTimeout.SetState(loadSpan.ConnectionTimeout.State);
      AttachAlternateVersion.SetState(loadSpan.AttachAlternateVersion.State);
      IncludeSubject.SetState(loadSpan.IncludeSubject.State);
      IncludeBody.SetState(loadSpan.IncludeBody.State);
      EnableEUDAccess.SetState(loadSpan.EnableEUDAccess.State);
      UpdateHistoryOnExistingWorkItem.SetState(loadSpan.UpdateHistoryOnExistingWorkItem.State);
      SendIncidentUpdateNotificationToAssignee.SetState(loadSpan.SendIncidentUpdateNotificationToAssignee.State);
      SendIncidentUpdateNotificationToSender.SetState(loadSpan.SendIncidentUpdateNotificationToSender.State);
      OutboundReplyToAddress.SetState(loadSpan.OutboundReplyToAddress.State);
      OutboundUseLocalSMTP.SetState(loadSpan.OutboundUseLocalSMTP.State);
      OutboundMailServer.SetState(loadSpan.OutboundMailServer.State);
      OutboundUsername.SetState(loadSpan.OutboundUsername.State);
      OutboundPassword.SetState(loadSpan.OutboundPassword.State);
      OutboundUseSMTPAuthentication.SetState(loadSpan.OutboundUseSMTPAuthentication.State);
      OutboundPortNumber.SetState(loadSpan.OutboundPortNumber.State);
      AppendAdditionalAddressesToOTN.SetState(loadSpan.AppendAdditionalAddressesToOTN.State);
      AccessProtocol.SetState(loadSpan.AccessProtocol.State);
      RouteMethod.SetState(loadSpan.RouteMethod.State);
      DefaultPriority.SetState(loadSpan.DefaultPriority.State);
      OutboundMailConnectionEncryptionType.SetState(loadSpan.OutboundMailConnectionEncryptionType.State);
      // Nested spans receive the incoming State even when their contents were skipped above
      // because the incoming Load was false.
      DefaultOwnerGroup.SetState(loadSpan.DefaultOwnerGroup.State);
      RouteGroup.SetState(loadSpan.RouteGroup.State);
      RouteLocation.SetState(loadSpan.RouteLocation.State);
      DefaultStatus.SetState(loadSpan.DefaultStatus.State);
      DefaultMapping.SetState(loadSpan.DefaultMapping.State);
      DefaultOwner.SetState(loadSpan.DefaultOwner.State);
    }

    /// <summary>
    /// Turns on every scalar flag and the Load flag of each nested span, after which LoadProperties
    /// returns true. It does not change the span-level Load.
    /// </summary>
    public override void LoadAllProperties()
    {
      Name.Load = true;
      Active.Load = true;
      UseSSL.Load = true;
      ServerName.Load = true;
      Username.Load = true;
      Password.Load = true;
      PortNumber.Load = true;
      ConnectionTimeout.Load = true;
      AttachAlternateVersion.Load = true;
      IncludeSubject.Load = true;
      IncludeBody.Load = true;
      EnableEUDAccess.Load = true;
      UpdateHistoryOnExistingWorkItem.Load = true;
      SendIncidentUpdateNotificationToAssignee.Load = true;
      SendIncidentUpdateNotificationToSender.Load = true;
      OutboundReplyToAddress.Load = true;
      OutboundUseLocalSMTP.Load = true;
      OutboundMailServer.Load = true;
      OutboundUsername.Load = true;
      OutboundPassword.Load = true;
      OutboundUseSMTPAuthentication.Load = true;
      OutboundPortNumber.Load = true;
      AppendAdditionalAddressesToOTN.Load = true;
      AccessProtocol.Load = true;
      RouteMethod.Load = true;
      DefaultPriority.Load = true;
      OutboundMailConnectionEncryptionType.Load = true;
      // Only the nested span's own Load is set here; the flags inside it keep their current
      // values, since its LoadAllProperties is not called.
      DefaultOwnerGroup.Load = true;
      RouteGroup.Load = true;
      RouteLocation.Load = true;
      DefaultStatus.Load = true;
      DefaultMapping.Load = true;
      DefaultOwner.Load = true;
    }
  }
}
