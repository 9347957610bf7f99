namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    #region ServiceCatalogEntryLoadSpanBase
    
    /// <summary>
    /// Represents the generated portion of the ServiceCatalogEntryLoadSpan object.  
    /// Contains a load property for each database field as well as all load spans to other objects.  
    /// Extends from a LoadSpanBase object to reference database rows.
    /// </summary>
    public abstract class ServiceCatalogEntryLoadSpanBase : LoadSpanBase
    {
        /// <summary>
        /// Each field stays null until first read through its property. Code inside this class
        /// should use the properties, not these fields.
        /// </summary>
        private LoadSpanProperty name;
        private LoadSpanProperty required;
        private LoadSpanProperty isRadioButton;
        private LoadSpanProperty description;
        private LoadSpanProperty headerTitle;
        private LoadSpanProperty header;
        private LoadSpanProperty footerTitle;
        private LoadSpanProperty footer;
        private LoadSpanProperty associatedCost;
        private LoadSpanProperty link;
        private LoadSpanProperty position;
        
        /// <summary>
        /// Link fields stay null until read through their property or filled by the copy
        /// constructor.
        /// </summary>
        private ChangeTemplateLoadSpan changeTemplate;
        private PurchaseTemplateLoadSpan purchaseTemplate;
        private ServiceCatalogLoadSpan serviceCatalog;
        private ServiceCatalogEntryLoadSpan parent;
        private ConfigurationItemLoadSpan configurationItem;
        private ServiceCatalogEntryImageLoadSpan serviceCatalogEntryImage;
        private ServiceCatalogEntryImageLoadSpan serviceCatalogEntryThumbnail;

        #region Copy Constructring
        /// <summary>
        /// Constructor for ServiceCatalogEntryLoadSpanBase objects for copying purpos.
        /// </summary>
        protected ServiceCatalogEntryLoadSpanBase(ServiceCatalogEntryLoadSpanBase loadSpan): this(false, null)
        {
            // The copy starts from this(false, null), so it has no instantiating load span. Only
            // Load flags are carried over. Field and link states stay as a freshly built span has
            // them.
            Load = loadSpan.Load; 
            Name.Load = loadSpan.Name.Load;
            Required.Load = loadSpan.Required.Load;
            IsRadioButton.Load = loadSpan.IsRadioButton.Load;
            Description.Load = loadSpan.Description.Load;
            HeaderTitle.Load = loadSpan.HeaderTitle.Load;
            Header.Load = loadSpan.Header.Load;
            FooterTitle.Load = loadSpan.FooterTitle.Load;
            Footer.Load = loadSpan.Footer.Load;
            AssociatedCost.Load = loadSpan.AssociatedCost.Load;
            Link.Load = loadSpan.Link.Load;
            Position.Load = loadSpan.Position.Load;
            // A link is deep-copied only when the source loads it. Otherwise the field stays null
            // here, and the getter later builds a fresh, unloaded link owned by this copy. Reading
            // loadSpan.ChangeTemplate also creates that link on the source if it had none yet.
            if (loadSpan.ChangeTemplate.Load) { changeTemplate = new ChangeTemplateLoadSpan(loadSpan.ChangeTemplate); }
            if (loadSpan.PurchaseTemplate.Load) { purchaseTemplate = new PurchaseTemplateLoadSpan(loadSpan.PurchaseTemplate); }
            if (loadSpan.ServiceCatalog.Load) { serviceCatalog = new ServiceCatalogLoadSpan(loadSpan.ServiceCatalog); }
            // Parent is of this same entry type, so the copy recurses through each Parent whose
            // Load is set and stops at the first one that is not.
            if (loadSpan.Parent.Load) { parent = new ServiceCatalogEntryLoadSpan(loadSpan.Parent); }
            if (loadSpan.ConfigurationItem.Load) { configurationItem = new ConfigurationItemLoadSpan(loadSpan.ConfigurationItem); }
            if (loadSpan.ServiceCatalogEntryImage.Load) { serviceCatalogEntryImage = new ServiceCatalogEntryImageLoadSpan(loadSpan.ServiceCatalogEntryImage); }
            if (loadSpan.ServiceCatalogEntryThumbnail.Load) { serviceCatalogEntryThumbnail = new ServiceCatalogEntryImageLoadSpan(loadSpan.ServiceCatalogEntryThumbnail); }
        }
        #endregion
        
        #region Default Constructor
        /// <summary>
        /// Default constructor for the ServiceCatalogEntryLoadSpanBase object.
        /// </summary>
        protected ServiceCatalogEntryLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan): base(loadAllProperties, instantiatingLoadSpan)
        {
                
        }
        #endregion
        
        #region LoadSpan Properties
        /// <summary>
        /// Gets a LoadSpanProperty object to define the load behavior of the Name iVar.
        /// </summary>
        public LoadSpanProperty Name 
        { 
            get 
            { 
                // Created on first read with this span as owner, so the property never returns
                // null.
                if(name == null) { name = new LoadSpanProperty(this); }
                return name; 
            } 
        }
        
        /// <summary>
        /// Gets a LoadSpanProperty object to define the load behavior of the Required iVar.
        /// </summary>
        public LoadSpanProperty Required 
        { 
            get 
            { 
                if(required == null) { required = new LoadSpanProperty(this); }
                return required; 
            } 
        }
        
        /// <summary>
        /// Gets a LoadSpanProperty object to define the load behavior of the IsRadioButton iVar.
        /// </summary>
        public LoadSpanProperty IsRadioButton 
        { 
            get 
            { 
                if(isRadioButton == null) { isRadioButton = new LoadSpanProperty(this); }
                return isRadioButton; 
            } 
        }
        
        /// <summary>
        /// Gets a LoadSpanProperty object to define the load behavior of the Description iVar.
        /// </summary>
        public LoadSpanProperty Description 
        { 
            get 
            { 
                if(description == null) { description = new LoadSpanProperty(this); }
                return description; 
            } 
        }
        
        /// <summary>
        /// Gets a LoadSpanProperty object to define the load behavior of the HeaderTitle iVar.
        /// </summary>
        public LoadSpanProperty HeaderTitle 
        { 
            get 
            { 
                if(headerTitle == null) { headerTitle = new LoadSpanProperty(this); }
                return headerTitle; 
            } 
        }
        
        /// <summary>
        /// Gets a LoadSpanProperty object to define the load behavior of the Header iVar.
        /// </summary>
        public LoadSpanProperty Header 
        { 
            get 
            { 
                if(header == null) { header = new LoadSpanProperty(this); }
                return header; 
            } 
        }
        
        /// <summary>
        /// Gets a LoadSpanProperty object to define the load behavior of the FooterTitle iVar.
        /// </summary>
        public LoadSpanProperty FooterTitle 
        { 
            get 
            { 
                if(footerTitle == null) { footerTitle = new LoadSpanProperty(this); }
                return footerTitle; 
            } 
        }
        
        /// <summary>
        /// Gets a LoadSpanProperty object to define the load behavior of the Footer iVar.
        /// </summary>
        public LoadSpanProperty Footer 
        { 
            get 
            { 
                if(footer == null) { footer = new LoadSpanProperty(this); }
                return footer; 
            } 
        }
        
        /// <summary>
        /// Gets a LoadSpanProperty object to define the load behavior of the AssociatedCost iVar.
        /// </summary>
        public LoadSpanProperty AssociatedCost 
        { 
            get 
            { 
                if(associatedCost == null) { associatedCost = new LoadSpanProperty(this); }
                return associatedCost; 
            } 
        }
        
        /// <summary>
        /// Gets a LoadSpanProperty object to define the load behavior of the Link iVar.
        /// </summary>
        public LoadSpanProperty Link 
        { 
            get 
            { 
                if(link == null) { link = new LoadSpanProperty(this); }
                return link; 
            } 
        }
        
        /// <summary>
        /// Gets a LoadSpanProperty object to define the load behavior of the Position iVar.
        /// </summary>
        public LoadSpanProperty Position 
        { 
            get 
            { 
                if(position == null) { position = new LoadSpanProperty(this); }
                return position; 
            } 
        }
        

        /// <summary>
        /// Gets a ChangeTemplateLoadSpan object to define the load behavior of the ChangeTemplate object.
        /// </summary>
        public ChangeTemplateLoadSpan ChangeTemplate 
        { 
            get 
            { 
                // A link built on first read starts unloaded and records this span as the one that
                // instantiated it.
                if (changeTemplate == null) { changeTemplate = new ChangeTemplateLoadSpan(false, this); }
                return changeTemplate; 
            } 
        }
        

        /// <summary>
        /// Gets a PurchaseTemplateLoadSpan object to define the load behavior of the PurchaseTemplate object.
        /// </summary>
        public PurchaseTemplateLoadSpan PurchaseTemplate 
        { 
            get 
            { 
                if (purchaseTemplate == null) { purchaseTemplate = new PurchaseTemplateLoadSpan(false, this); }
                return purchaseTemplate; 
            } 
        }
        

        /// <summary>
        /// Gets a ServiceCatalogLoadSpan object to define the load behavior of the ServiceCatalog object.
        /// </summary>
        public ServiceCatalogLoadSpan ServiceCatalog 
        { 
            get 
            { 
                if (serviceCatalog == null) { serviceCatalog = new ServiceCatalogLoadSpan(false, this); }
                return serviceCatalog; 
            } 
        }
        

        /// <summary>
        /// Gets a ServiceCatalogEntryLoadSpan object to define the load behavior of the Parent object.
        /// </summary>
        public ServiceCatalogEntryLoadSpan Parent 
        { 
            get 
            { 
                if (parent == null) { parent = new ServiceCatalogEntryLoadSpan(false, this); }
                return parent; 
            } 
        }
        

        /// <summary>
        /// Gets a ConfigurationItemLoadSpan object to define the load behavior of the ConfigurationItem object.
        /// </summary>
        public ConfigurationItemLoadSpan ConfigurationItem 
        { 
            get 
            { 
                if (configurationItem == null) { configurationItem = new ConfigurationItemLoadSpan(false, this); }
                return configurationItem; 
            } 
        }
        

        /// <summary>
        /// Gets a ServiceCatalogEntryImageLoadSpan object to define the load behavior of the ServiceCatalogEntryImage object.
        /// </summary>
        public ServiceCatalogEntryImageLoadSpan ServiceCatalogEntryImage 
        { 
            get 
            { 
                // Image and thumbnail share a type but are separate spans, so each can load a
                // different set of fields.
                if (serviceCatalogEntryImage == null) { serviceCatalogEntryImage = new ServiceCatalogEntryImageLoadSpan(false, this); }
                return serviceCatalogEntryImage; 
            } 
        }
        

        /// <summary>
        /// Gets a ServiceCatalogEntryImageLoadSpan object to define the load behavior of the ServiceCatalogEntryThumbnail object.
        /// </summary>
        public ServiceCatalogEntryImageLoadSpan ServiceCatalogEntryThumbnail 
        { 
            get 
            { 
                // Kept apart from ServiceCatalogEntryImage. Setting one never changes the other.
                if (serviceCatalogEntryThumbnail == null) { serviceCatalogEntryThumbnail = new ServiceCatalogEntryImageLoadSpan(false, this); }
                return serviceCatalogEntryThumbnail; 
            } 
        }
        #endregion
		
		#region Overridden LoadSpan Methods
        
        internal virtual bool LoadProperties
        {
           // Only a link's own Load flag counts here, not the fields inside it. Parent.Name.Load
           // true with Parent.Load false still adds nothing. Every getter read here creates its
           // field or link if missing, so checking this fills in all of them.
           get
           {  return (Name.Load || Required.Load || IsRadioButton.Load || Description.Load || HeaderTitle.Load || Header.Load || FooterTitle.Load || Footer.Load || AssociatedCost.Load || Link.Load || Position.Load || ChangeTemplate.Load || PurchaseTemplate.Load || ServiceCatalog.Load || Parent.Load || ConfigurationItem.Load || ServiceCatalogEntryImage.Load || ServiceCatalogEntryThumbnail.Load);}
        }
        
        internal bool IsBaseDirty
        {
           // Dirtiness is checked one level deep. A link counts only by its own State, and the
           // states of fields inside ChangeTemplate or the other links are not read. Like
           // LoadProperties, this creates any field or link still missing.
           get
           {  return (Name.State.Equals(LoadSpanState.Dirty) || Required.State.Equals(LoadSpanState.Dirty) || IsRadioButton.State.Equals(LoadSpanState.Dirty) || Description.State.Equals(LoadSpanState.Dirty) || HeaderTitle.State.Equals(LoadSpanState.Dirty) || Header.State.Equals(LoadSpanState.Dirty) || FooterTitle.State.Equals(LoadSpanState.Dirty) || Footer.State.Equals(LoadSpanState.Dirty) || AssociatedCost.State.Equals(LoadSpanState.Dirty) || Link.State.Equals(LoadSpanState.Dirty) || Position.State.Equals(LoadSpanState.Dirty) || ChangeTemplate.State.Equals(LoadSpanState.Dirty) || PurchaseTemplate.State.Equals(LoadSpanState.Dirty) || ServiceCatalog.State.Equals(LoadSpanState.Dirty) || Parent.State.Equals(LoadSpanState.Dirty) || ConfigurationItem.State.Equals(LoadSpanState.Dirty) || ServiceCatalogEntryImage.State.Equals(LoadSpanState.Dirty) || ServiceCatalogEntryThumbnail.State.Equals(LoadSpanState.Dirty));}
        }
        
        /// <summary>
        /// Merging only widens the plan. Each field is loaded afterwards if either side loads it,
        /// so a merge never switches a load off. For example, Name false here and true in loadSpan
        /// gives true, and Name true here and false there stays true.
        /// </summary>
        internal virtual void Merge(ServiceCatalogEntryLoadSpan loadSpan)
        {
            Name.Load = (Name.Load || loadSpan.Name.Load);
            Required.Load = (Required.Load || loadSpan.Required.Load);
            IsRadioButton.Load = (IsRadioButton.Load || loadSpan.IsRadioButton.Load);
            Description.Load = (Description.Load || loadSpan.Description.Load);
            HeaderTitle.Load = (HeaderTitle.Load || loadSpan.HeaderTitle.Load);
            Header.Load = (Header.Load || loadSpan.Header.Load);
            FooterTitle.Load = (FooterTitle.Load || loadSpan.FooterTitle.Load);
            Footer.Load = (Footer.Load || loadSpan.Footer.Load);
            AssociatedCost.Load = (AssociatedCost.Load || loadSpan.AssociatedCost.Load);
            Link.Load = (Link.Load || loadSpan.Link.Load);
            Position.Load = (Position.Load || loadSpan.Position.Load);
            // A link is merged only when loadSpan loads it. If loadSpan leaves ChangeTemplate off,
            // the link here keeps its own settings, including the fields inside it.
            if (loadSpan.ChangeTemplate.Load) { ChangeTemplate.Merge(loadSpan.ChangeTemplate); }
            if (loadSpan.PurchaseTemplate.Load) { PurchaseTemplate.Merge(loadSpan.PurchaseTemplate); }
            if (loadSpan.ServiceCatalog.Load) { ServiceCatalog.Merge(loadSpan.ServiceCatalog); }
            if (loadSpan.Parent.Load) { Parent.Merge(loadSpan.Parent); }
            if (loadSpan.ConfigurationItem.Load) { ConfigurationItem.Merge(loadSpan.ConfigurationItem); }
            if (loadSpan.ServiceCatalogEntryImage.Load) { ServiceCatalogEntryImage.Merge(loadSpan.ServiceCatalogEntryImage); }
            if (loadSpan.ServiceCatalogEntryThumbnail.Load) { ServiceCatalogEntryThumbnail.Merge(loadSpan.ServiceCatalogEntryThumbnail); }
            // States are applied only after every load flag and linked merge above is done. Each
            // field and link gets loadSpan's state through SetState, including links that were
            // skipped above because loadSpan did not load them.
            Name.SetState(loadSpan.Name.State);
            Required.SetState(loadSpan.Required.State);
            IsRadioButton.SetState(loadSpan.IsRadioButton.State);
            Description.SetState(loadSpan.Description.State);
            HeaderTitle.SetState(loadSpan.HeaderTitle.State);
            Header.SetState(loadSpan.Header.State);
            FooterTitle.SetState(loadSpan.FooterTitle.State);
            Footer.SetState(loadSpan.Footer.State);
            AssociatedCost.SetState(loadSpan.AssociatedCost.State);
            Link.SetState(loadSpan.Link.State);
            Position.SetState(loadSpan.Position.State);
            ChangeTemplate.SetState(loadSpan.ChangeTemplate.State);
            PurchaseTemplate.SetState(loadSpan.PurchaseTemplate.State);
            ServiceCatalog.SetState(loadSpan.ServiceCatalog.State);
            Parent.SetState(loadSpan.Parent.State);
            ConfigurationItem.SetState(loadSpan.ConfigurationItem.State);
            ServiceCatalogEntryImage.SetState(loadSpan.ServiceCatalogEntryImage.State);
            ServiceCatalogEntryThumbnail.SetState(loadSpan.ServiceCatalogEntryThumbnail.State);
        }
        
        /// <summary>
        /// Directs the load span to load all load properties and load spans.
        /// </summary>
        public override void LoadAllProperties()
        {
            // Links are only switched on, not filled. ChangeTemplate.Load becomes true, but none
            // of the fields inside it are set here. Those are set through the link itself.
            Name.Load = true;
            Required.Load = true;
            IsRadioButton.Load = true;
            Description.Load = true;
            HeaderTitle.Load = true;
            Header.Load = true;
            FooterTitle.Load = true;
            Footer.Load = true;
            AssociatedCost.Load = true;
            Link.Load = true;
            Position.Load = true;
            ChangeTemplate.Load = true;
            PurchaseTemplate.Load = true;
            ServiceCatalog.Load = true;
            Parent.Load = true;
            ConfigurationItem.Load = true;
            ServiceCatalogEntryImage.Load = true;
            ServiceCatalogEntryThumbnail.Load = true;
        }
        #endregion
    }
    
    #endregion
    
    #region ServiceCatalogLoadSpanBase
    
    /// <summary>
    /// Represents the generated portion of the ServiceCatalogLoadSpan object.  
    /// Contains a load property for each database field as well as all load spans to other objects.  
    /// Extends from a LoadSpanBase object to reference database rows.
    /// </summary>
    public abstract class ServiceCatalogLoadSpanBase : LoadSpanBase
    {
        private LoadSpanProperty name;
        private LoadSpanProperty position;
        

        #region Copy Constructring
        /// <summary>
        /// Constructor for ServiceCatalogLoadSpanBase objects for copying purpos.
        /// </summary>
        protected ServiceCatalogLoadSpanBase(ServiceCatalogLoadSpanBase loadSpan): this(false, null)
        {
            // This type has no links, so the copy is just the span's own Load flag and the two
            // field flags. States are not copied.
            Load = loadSpan.Load; 
            Name.Load = loadSpan.Name.Load;
            Position.Load = loadSpan.Position.Load;
        }
        #endregion
        
        #region Default Constructor
        /// <summary>
        /// Default constructor for the ServiceCatalogLoadSpanBase object.
        /// </summary>
        protected ServiceCatalogLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan): base(loadAllProperties, instantiatingLoadSpan)
        {
        }
        #endregion
        
        #region LoadSpan Properties
        /// <summary>
        /// Gets a LoadSpanProperty object to define the load behavior of the Name iVar.
        /// </summary>
        public LoadSpanProperty Name 
        { 
            get 
            { 
                if(name == null) { name = new LoadSpanProperty(this); }
                return name; 
            } 
        }
        
        /// <summary>
        /// Gets a LoadSpanProperty object to define the load behavior of the Position iVar.
        /// </summary>
        public LoadSpanProperty Position 
        { 
            get 
            { 
                if(position == null) { position = new LoadSpanProperty(this); }
                return position; 
            } 
        }
        #endregion
		
		#region Overridden LoadSpan Methods
        
        /// <summary>
        /// True when either field is to be loaded. The span's own Load flag is not part of this.
        /// </summary>
        internal virtual bool LoadProperties
        {
           get
           {  return (Name.Load || Position.Load);}
        }
        
        /// <summary>
        /// Reading this creates Name and Position if they were not yet built.
        /// </summary>
        internal bool IsBaseDirty
        {
           get
           {  return (Name.State.Equals(LoadSpanState.Dirty) || Position.State.Equals(LoadSpanState.Dirty));}
        }
        
        internal virtual void Merge(ServiceCatalogLoadSpan loadSpan)
        {
            // Same widening rule as the other merges. With no links, this is two ORs followed by
            // two state copies taken from loadSpan.
            Name.Load = (Name.Load || loadSpan.Name.Load);
            Position.Load = (Position.Load || loadSpan.Position.Load);
            Name.SetState(loadSpan.Name.State);
            Position.SetState(loadSpan.Position.State);
        }
        
        /// <summary>
        /// Directs the load span to load all load properties and load spans.
        /// </summary>
        public override void LoadAllProperties()
        {
            // Nothing here touches the span's own Load flag, only its two fields.
            Name.Load = true;
            Position.Load = true;
        }
        #endregion
    }
    
    #endregion
    
    #region ServiceContractAttachmentLoadSpanBase
    
    /// <summary>
    /// Represents the generated portion of the ServiceContractAttachmentLoadSpan object.  
    /// Contains a load property for each database field as well as all load spans to other objects.  
    /// Extends from a LoadSpanBase object to reference database rows.
    /// </summary>
    public abstract class ServiceContractAttachmentLoadSpanBase : LoadSpanBase
    {
        private LoadSpanProperty fileName;
        private LoadSpanProperty fileType;
        private LoadSpanProperty fileSize;
        private LoadSpanProperty fileData;
        private LoadSpanProperty createdDate;
        private LoadSpanProperty guid;
        
        #region Copy Constructring
        /// <summary>
        /// Constructor for ServiceContractAttachmentLoadSpanBase objects for copying purpos.
        /// </summary>
        protected ServiceContractAttachmentLoadSpanBase(ServiceContractAttachmentLoadSpanBase loadSpan): this(false, null)
        {
            // The span flag and all six field flags are copied. States are not copied.
            Load = loadSpan.Load; 
            FileName.Load = loadSpan.FileName.Load;
            FileType.Load = loadSpan.FileType.Load;
            FileSize.Load = loadSpan.FileSize.Load;
            FileData.Load = loadSpan.FileData.Load;
            CreatedDate.Load = loadSpan.CreatedDate.Load;
            // Inside this class the simple name Guid resolves to this property rather than to the
            // System.Guid type.
            Guid.Load = loadSpan.Guid.Load;
        }
        #endregion
        
        #region Default Constructor
        /// <summary>
        /// Default constructor for the ServiceContractAttachmentLoadSpanBase object.
        /// </summary>
        protected ServiceContractAttachmentLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan): base(loadAllProperties, instantiatingLoadSpan)
        {
        }
        #endregion
        
        #region LoadSpan Properties
        /// <summary>
        /// Gets a LoadSpanProperty object to define the load behavior of the FileName iVar.
        /// </summary>
        public LoadSpanProperty FileName 
        { 
            get 
            { 
                if(fileName == null) { fileName = new LoadSpanProperty(this); }
                return fileName; 
            } 
        }
        
        /// <summary>
        /// Gets a LoadSpanProperty object to define the load behavior of the FileType iVar.
        /// </summary>
        public LoadSpanProperty FileType 
        { 
            get 
            { 
                if(fileType == null) { fileType = new LoadSpanProperty(this); }
                return fileType; 
            } 
        }
        
        /// <summary>
        /// Gets a LoadSpanProperty object to define the load behavior of the FileSize iVar.
        /// </summary>
        public LoadSpanProperty FileSize 
        { 
            get 
            { 
                if(fileSize == null) { fileSize = new LoadSpanProperty(this); }
                return fileSize; 
            } 
        }
        
        /// <summary>
        /// Gets a LoadSpanProperty object to define the load behavior of the FileData iVar.
        /// </summary>
        public LoadSpanProperty FileData 
        { 
            get 
            { 
                if(fileData == null) { fileData = new LoadSpanProperty(this); }
                return fileData; 
            } 
        }
        
        /// <summary>
        /// Gets a LoadSpanProperty object to define the load behavior of the CreatedDate iVar.
        /// </summary>
        public LoadSpanProperty CreatedDate 
        { 
            get 
            { 
                if(createdDate == null) { createdDate = new LoadSpanProperty(this); }
                return createdDate; 
            } 
        }
        
        /// <summary>
        /// Gets a LoadSpanProperty object to define the load behavior of the Guid iVar.
        /// </summary>
        public LoadSpanProperty Guid 
        { 
            get 
            { 
                // Same lazy rule as the other fields. This one is also reached by the name Guid,
                // which hides the framework type within this class.
                if(guid == null) { guid = new LoadSpanProperty(this); }
                return guid; 
            } 
        }
        #endregion
		
		#region Overridden LoadSpan Methods
        
        internal virtual bool LoadProperties
        {
           // FileData counts like any other field, so a plan that loads only FileData still
           // reports true.
           get
           {  return (FileName.Load || FileType.Load || FileSize.Load || FileData.Load || CreatedDate.Load || Guid.Load);}
        }
        
        internal bool IsBaseDirty
        {
           get
           {  return (FileName.State.Equals(LoadSpanState.Dirty) || FileType.State.Equals(LoadSpanState.Dirty) || FileSize.State.Equals(LoadSpanState.Dirty) || FileData.State.Equals(LoadSpanState.Dirty) || CreatedDate.State.Equals(LoadSpanState.Dirty) || Guid.State.Equals(LoadSpanState.Dirty));}
        }
        
        internal virtual void Merge(ServiceContractAttachmentLoadSpan loadSpan)
        {
            // Each flag is ORed, so a merge never drops a field that either side loads.
            FileName.Load = (FileName.Load || loadSpan.FileName.Load);
            FileType.Load = (FileType.Load || loadSpan.FileType.Load);
            FileSize.Load = (FileSize.Load || loadSpan.FileSize.Load);
            FileData.Load = (FileData.Load || loadSpan.FileData.Load);
            CreatedDate.Load = (CreatedDate.Load || loadSpan.CreatedDate.Load);
            Guid.Load = (Guid.Load || loadSpan.Guid.Load);
            // States come from loadSpan and are applied after all load flags are combined.
            FileName.SetState(loadSpan.FileName.State);
            FileType.SetState(loadSpan.FileType.State);
            FileSize.SetState(loadSpan.FileSize.State);
            FileData.SetState(loadSpan.FileData.State);
            CreatedDate.SetState(loadSpan.CreatedDate.State);
            Guid.SetState(loadSpan.Guid.State);
        }
        
        /// <summary>
        /// Directs the load span to load all load properties and load spans.
        /// </summary>
        public override void LoadAllProperties()
        {
            // FileData is included, so a load-all plan fetches the file contents along with the
            // file details.
            FileName.Load = true;
            FileType.Load = true;
            FileSize.Load = true;
            FileData.Load = true;
            CreatedDate.Load = true;
            Guid.Load = true;
        }
        #endregion
    }
    
    #endregion
    
    #region ServiceContractAuditHistoryLoadSpanBase
    
    /// <summary>
    /// Represents the generated portion of the ServiceContractAuditHistoryLoadSpan object.  
    /// Contains a load property for each database field as well as all load spans to other objects.  
    /// Extends from a LoadSpanBase object to reference database rows.
    /// </summary>
    public abstract class ServiceContractAuditHistoryLoadSpanBase : LoadSpanBase
    {
        private LoadSpanProperty createdDate;
        private LoadSpanProperty entry;
        
        private SupportRepresentativeLoadSpan owner;
        private ServiceContractLoadSpan serviceContract;

        #region Copy Constructring
        /// <summary>
        /// Constructor for ServiceContractAuditHistoryLoadSpanBase objects for copying purpos.
        /// </summary>
        protected ServiceContractAuditHistoryLoadSpanBase(ServiceContractAuditHistoryLoadSpanBase loadSpan): this(false, null)
        {
            // Only Load flags are copied. The copy has no instantiating span and keeps the states
            // a new span has.
            Load = loadSpan.Load; 
            CreatedDate.Load = loadSpan.CreatedDate.Load;
            Entry.Load = loadSpan.Entry.Load;
            // Owner and ServiceContract are deep-copied only when the source loads them. Otherwise
            // they stay null until read, then start unloaded.
            if (loadSpan.Owner.Load) { owner = new SupportRepresentativeLoadSpan(loadSpan.Owner); }
            if (loadSpan.ServiceContract.Load) { serviceContract = new ServiceContractLoadSpan(loadSpan.ServiceContract); }
        }
        #endregion
        
        #region Default Constructor
        /// <summary>
        /// Default constructor for the ServiceContractAuditHistoryLoadSpanBase object.
        /// </summary>
        protected ServiceContractAuditHistoryLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan): base(loadAllProperties, instantiatingLoadSpan)
        {
                
        }
        #endregion
        
        #region LoadSpan Properties
        /// <summary>
        /// Gets a LoadSpanProperty object to define the load behavior of the CreatedDate iVar.
        /// </summary>
        public LoadSpanProperty CreatedDate 
        { 
            get 
            { 
                if(createdDate == null) { createdDate = new LoadSpanProperty(this); }
                return createdDate; 
            } 
        }
        
        /// <summary>
        /// Gets a LoadSpanProperty object to define the load behavior of the Entry iVar.
        /// </summary>
        public LoadSpanProperty Entry 
        { 
            get 
            { 
                if(entry == null) { entry = new LoadSpanProperty(this); }
                return entry; 
            } 
        }
        

        /// <summary>
        /// Gets a SupportRepresentativeLoadSpan object to define the load behavior of the Owner object.
        /// </summary>
        public SupportRepresentativeLoadSpan Owner 
        { 
            get 
            { 
                if (owner == null) { owner = new SupportRepresentativeLoadSpan(false, this); }
                return owner; 
            } 
        }
        

        /// <summary>
        /// Gets a ServiceContractLoadSpan object to define the load behavior of the ServiceContract object.
        /// </summary>
        public ServiceContractLoadSpan ServiceContract 
        { 
            get 
            { 
                if (serviceContract == null) { serviceContract = new ServiceContractLoadSpan(false, this); }
                return serviceContract; 
            } 
        }
        #endregion
		
		#region Overridden LoadSpan Methods
        
        internal virtual bool LoadProperties
        {
           // Owner and ServiceContract count by their own Load flag only. Fields set inside them
           // do not make this true.
           get
           {  return (CreatedDate.Load || Entry.Load || Owner.Load || ServiceContract.Load);}
        }
        
        internal bool IsBaseDirty
        {
           // A link is dirty here only by its own State. Fields inside Owner or ServiceContract
           // are not examined.
           get
           {  return (CreatedDate.State.Equals(LoadSpanState.Dirty) || Entry.State.Equals(LoadSpanState.Dirty) || Owner.State.Equals(LoadSpanState.Dirty) || ServiceContract.State.Equals(LoadSpanState.Dirty));}
        }
        
        internal virtual void Merge(ServiceContractAuditHistoryLoadSpan loadSpan)
        {
            CreatedDate.Load = (CreatedDate.Load || loadSpan.CreatedDate.Load);
            Entry.Load = (Entry.Load || loadSpan.Entry.Load);
            // A link is merged only when loadSpan loads it. A link loaded here but not there is
            // left untouched.
            if (loadSpan.Owner.Load) { Owner.Merge(loadSpan.Owner); }
            if (loadSpan.ServiceContract.Load) { ServiceContract.Merge(loadSpan.ServiceContract); }
            // States are applied after the loads and link merges. Owner and ServiceContract take
            // loadSpan's state even when their merge was skipped.
            CreatedDate.SetState(loadSpan.CreatedDate.State);
            Entry.SetState(loadSpan.Entry.State);
            Owner.SetState(loadSpan.Owner.State);
            ServiceContract.SetState(loadSpan.ServiceContract.State);
        }
        
        /// <summary>
        /// Directs the load span to load all load properties and load spans.
        /// </summary>
        public override void LoadAllProperties()
        {
            // Owner and ServiceContract are switched on, but none of their own fields are set
            // here.
            CreatedDate.Load = true;
            Entry.Load = true;
            Owner.Load = true;
            ServiceContract.Load = true;
        }
        #endregion
    }
    
    #endregion
    
}
