/*
 * Holds one asset profile record whose fields load on demand and track their own edit state in an
 * AssetProfileLoadSpan. Each getter checks three things: the entity is not loading, it is not new,
 * and the field's span entry is still NotLoaded. When all three hold, it flags that entry for
 * loading and hands the whole entity to AssetProfileService.Fill before returning the backing
 * field. Each setter first calls VerifyIsEditable, then marks the entry Loaded while loading, or
 * Dirty when the field was never loaded or the value changed. The Type and Owner references share
 * sub-spans of this entity's span and are made read-only whenever they are attached or created.
 */
using System;

namespace Fenvolia.cSupport.Entities.Generated {

  /// <summary>
  /// Every lazy getter casts this to AssetProfile before calling Fill, so a concrete subclass must
  /// be AssetProfile or derive from it. Any other subclass would throw InvalidCastException on its
  /// first lazy read.
  /// </summary>
  public abstract class AssetProfileBase : EntityBase {

    #region Instance Constructors
    /// <summary>
    /// Chains to identifier 0 and then to a null span, so a default-constructed profile ends up
    /// with a fresh AssetProfileLoadSpan built with false.
    /// </summary>
    public AssetProfileBase( ) : this( 0 )
    {
    }

    /// <summary>
    /// Passes null as the span, so the three-argument constructor builds a fresh span rather than
    /// using a caller's one.
    /// </summary>
    public AssetProfileBase( int identifier ) : this( identifier, null )
    {
    }
    #endregion

    #region LoadSpan, SetReadOnly
    /// <summary>
    /// The base constructor receives the identifier before the span is chosen. A null argument
    /// gives a fresh span built with false. A non-null one is passed to the span's constructor, so
    /// the object stored is a new instance and not the caller's.
    /// </summary>
    public AssetProfileBase( int identifier, Fenvolia.cSupport.Entities.LoadSpans.AssetProfileLoadSpan assetProfileLoadSpan ) : base( identifier ) {
      if ( assetProfileLoadSpan == null ) {
        this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.AssetProfileLoadSpan( false );
      } else {
        this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.AssetProfileLoadSpan( assetProfileLoadSpan );
      }
    }

    /// <summary>
    /// Recreates the span if the field is null, so reading LoadSpan never returns null. Every
    /// property getter reads LoadSpan in its condition first, which is why the later direct uses of
    /// the loadSpan field in those getters cannot hit a null.
    /// </summary>
    public Fenvolia.cSupport.Entities.LoadSpans.AssetProfileLoadSpan LoadSpan {
      get {
        if ( this.loadSpan == null ) {
          this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.AssetProfileLoadSpan( false );
        }

        return this.loadSpan;
      }
    }

    /// <summary>
    /// Unlike the constructor, this stores the given instance itself, so the caller and this entity
    /// share one span and see each other's state changes. A null span throws ArgumentNullException
    /// instead of falling back to a fresh span.
    /// </summary>
    internal void SetLoadSpan( Fenvolia.cSupport.Entities.LoadSpans.AssetProfileLoadSpan loadSpan ) {
      if ( loadSpan == null ) {
        throw new ArgumentNullException( "loadSpan" );
      }
      this.loadSpan = loadSpan;
    }

    /// <summary>
    /// Runs the base behaviour first, then passes the read-only state on to the referenced type and
    /// owner if they are already set. A null reference is skipped; the placeholders the Type and
    /// Owner getters create later call SetReadOnly on themselves.
    /// </summary>
    internal override void SetReadOnly( ) {
      base.SetReadOnly( );
      if ( this.type != null ) {
        this.type.SetReadOnly( );
      }
      if ( this.owner != null ) {
        this.owner.SetReadOnly( );
      }
    }
    #endregion
    #region Properties

    #region ProfileName
    /// <summary>
    /// Pattern shared by every scalar property: a getter reads the backing field, loading it first
    /// when needed, and a setter normalises the value, updates the span entry, then stores it.
    /// </summary>
    public virtual string ProfileName {
      get {
        // IsLoading keeps a read made during loading from starting Fill again. IsNew skips loading
        // for an entity that has no stored row. With either true, or with the entry past
        // NotLoaded, the field is returned as it stands, which is the empty-string default for an
        // untouched new profile.
        if ( !this.IsLoading && !this.IsNew && LoadSpan.ProfileName.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) {
          // LogLazyLoad runs only while the entry's Load flag is false. The flag is then set, so
          // if Fill leaves the entry NotLoaded, later reads call Fill again without logging again.
          if ( !LoadSpan.ProfileName.Load ) {
            LogLazyLoad( );
            this.loadSpan.ProfileName.Load = true;
          }

          // Fill receives the whole entity rather than a single field, and it runs on every read
          // for as long as this entry remains NotLoaded.
          Fenvolia.cSupport.Services.AssetProfileService.Fill( (AssetProfile)this );
        }
        return this.profileName;
      }
      set {
        // This check comes before normalisation and any state change. If it throws, both the field
        // and its span entry stay as they were.
        VerifyIsEditable( );
        // Null becomes an empty string, and other values lose leading and trailing white space.
        // For example, "  Laptop pool " is stored as "Laptop pool", with the inner space kept.
        string newValue = value == null ? string.Empty : value.Trim( );
        if ( this.IsLoading ) {
          // Values set by the loading path are recorded as Loaded whether or not they differ from
          // the field, so loading never counts as an edit.
          LoadSpan.ProfileName.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
        }
        else if ( LoadSpan.ProfileName.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.profileName != newValue ) {
          // Dirty is set when the entry was never loaded, even if the value equals the default, or
          // when the trimmed value differs. For example, with "Laptop" loaded, setting " Laptop "
          // leaves the state alone, but "laptop" marks it Dirty because string != is
          // case-sensitive.
          LoadSpan.ProfileName.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
        }
        // The field is assigned on every path, including when the state stays unchanged because
        // the value is equal.
        this.profileName = newValue;
      }
    }
    #endregion

    #region ProfileDescription
    /// <summary>
    /// Follows the same lazy-read and dirty-tracking pattern as ProfileName, with its own span
    /// entry.
    /// </summary>
    public virtual string ProfileDescription {
      get {
        if ( !this.IsLoading && !this.IsNew && LoadSpan.ProfileDescription.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) {
          // The Load flag is per field. Reading ProfileName first does not stop this getter from
          // logging its own lazy load the first time it runs.
          if ( !LoadSpan.ProfileDescription.Load ) {
            LogLazyLoad( );
            this.loadSpan.ProfileDescription.Load = true;
          }

          Fenvolia.cSupport.Services.AssetProfileService.Fill( (AssetProfile)this );
        }
        return this.profileDescription;
      }
      set {
        VerifyIsEditable( );
        // Trim only affects the ends, so "\tSecond floor rack\n" is stored as "Second floor rack".
        // A value of only white space becomes the empty string.
        string newValue = value == null ? string.Empty : value.Trim( );
        if ( this.IsLoading ) {
          LoadSpan.ProfileDescription.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
        }
        else if ( LoadSpan.ProfileDescription.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.profileDescription != newValue ) {
          LoadSpan.ProfileDescription.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
        }
        this.profileDescription = newValue;
      }
    }
    #endregion

    #region AssetName
    /// <summary>
    /// Same lazy-read and dirty-tracking pattern, kept in the AssetName span entry.
    /// </summary>
    public virtual string AssetName {
      get {
        if ( !this.IsLoading && !this.IsNew && LoadSpan.AssetName.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) {
          if ( !LoadSpan.AssetName.Load ) {
            LogLazyLoad( );
            this.loadSpan.AssetName.Load = true;
          }

          // For a new profile this call never runs, and the getter returns the empty-string
          // default until a value is set.
          Fenvolia.cSupport.Services.AssetProfileService.Fill( (AssetProfile)this );
        }
        return this.assetName;
      }
      set {
        VerifyIsEditable();
        // The same null-to-empty and trimming rule applies, so reading AssetName back never gives
        // null unless a derived class writes the field directly.
        string newValue = value == null ? string.Empty : value.Trim();
        if ( this.IsLoading ) {
          LoadSpan.AssetName.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
        }
        else if ( LoadSpan.AssetName.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.assetName != newValue ) {
          LoadSpan.AssetName.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
        }
        this.assetName = newValue;
      }
    }
    #endregion

    #region AssetNamePrompt
    /// <summary>
    /// Boolean flag with the same lazy-read and dirty-tracking pattern. It is false until loaded or
    /// set.
    /// </summary>
    public virtual bool AssetNamePrompt {
      get {
        if ( !this.IsLoading && !this.IsNew && LoadSpan.AssetNamePrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) {
          if ( !LoadSpan.AssetNamePrompt.Load ) {
            LogLazyLoad( );
            this.loadSpan.AssetNamePrompt.Load = true;
          }

          Fenvolia.cSupport.Services.AssetProfileService.Fill( (AssetProfile)this );
        }
        // A new profile, or one read while loading, returns the field's default of false.
        return this.assetNamePrompt;
      }
      set {
        VerifyIsEditable();
        bool newValue = value;
        if ( this.IsLoading ) {
          LoadSpan.AssetNamePrompt.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
        }
        else if ( LoadSpan.AssetNamePrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || !this.assetNamePrompt.Equals( newValue ) ) {
          // Booleans are compared with Equals. Setting false on an entry already loaded as false
          // leaves its state unchanged, while the same assignment on a NotLoaded entry marks it
          // Dirty.
          LoadSpan.AssetNamePrompt.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
        }
        this.assetNamePrompt = newValue;
      }
    }
    #endregion

    #region Type
    /// <summary>
    /// Reference property. Unlike the scalar properties, its getter never returns null, because it
    /// builds a placeholder when no type is set.
    /// </summary>
    public virtual Fenvolia.cSupport.Entities.AssetType Type {
      get {
        if ( !this.IsLoading && !this.IsNew && LoadSpan.Type.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) {
          if ( !LoadSpan.Type.Load ) {
            LogLazyLoad( );
            this.LoadSpan.Type.Load = true;
          }
          // Fill is reached only for a persisted profile whose Type entry is still NotLoaded. A
          // new profile goes straight to the placeholder check below.
          Fenvolia.cSupport.Services.AssetProfileService.Fill( (AssetProfile)this );
        }
        // A null type after the optional Fill, or on a new profile, is replaced by a blank
        // AssetType that callers can read without a null check.
        if ( type == null ) {
          type = new AssetType( );
          // The placeholder's own span is merged into this profile's Type sub-span before it is
          // replaced. After SetLoadSpan the child no longer references its original span, so
          // swapping these two steps would leave nothing of that span to merge.
          LoadSpan.Type.Merge( type.LoadSpan );
          // The placeholder now shares the Type sub-span with this profile, so state recorded
          // through either object is visible to both.
          type.SetLoadSpan( LoadSpan.Type );
          // The placeholder is made read-only in the same way as a type assigned through the
          // setter.
          type.SetReadOnly( );
        }
        return this.type;
      }
      set {
        // The editability check applies to this profile, not to the assigned AssetType.
        VerifyIsEditable( );
        Fenvolia.cSupport.Entities.AssetType newValue = value;
        if ( this.IsLoading ) {
          LoadSpan.Type.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
        }
        else if ( LoadSpan.Type.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.type != newValue ) {
          LoadSpan.Type.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
        }
        // Null is accepted and stored. The next read then creates a fresh placeholder instead of
        // returning null.
        this.type = newValue;
        if ( this.type != null ) {
          // Skips the merge when the child already holds this sub-span, for example when the same
          // instance is assigned twice. Without the check, the sub-span would be merged with
          // itself.
          if ( this.type.LoadSpan != LoadSpan.Type ) {
            LoadSpan.Type.Merge( this.type.LoadSpan );
            // After this, the assigned type's span and the profile's Type entry are one object.
            this.type.SetLoadSpan( LoadSpan.Type );
          }
          // Every type attached through the setter is made read-only, whether or not its span
          // needed replacing.
          this.type.SetReadOnly( );
        }
      }
    }
    #endregion

    #region OwnerPrompt
    /// <summary>
    /// Boolean flag with the same lazy-read and dirty-tracking pattern, stored separately from the
    /// Owner reference it sits beside.
    /// </summary>
    public virtual bool OwnerPrompt {
      get {
        if ( !this.IsLoading && !this.IsNew && LoadSpan.OwnerPrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) {
          if ( !LoadSpan.OwnerPrompt.Load ) {
            LogLazyLoad( );
            this.loadSpan.OwnerPrompt.Load = true;
          }

          Fenvolia.cSupport.Services.AssetProfileService.Fill( (AssetProfile)this );
        }
        // Returns false for a new profile or while the entry has not been loaded.
        return this.ownerPrompt;
      }
      set {
        VerifyIsEditable();
        bool newValue = value;
        if ( this.IsLoading ) {
          LoadSpan.OwnerPrompt.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
        }
        else if ( LoadSpan.OwnerPrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || !this.ownerPrompt.Equals( newValue ) ) {
          LoadSpan.OwnerPrompt.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
        }
        this.ownerPrompt = newValue;
      }
    }
    #endregion

    #region Owner
    /// <summary>
    /// Customer reference handled like Type. The getter gives a read-only blank Customer when no
    /// owner is set.
    /// </summary>
    public virtual Fenvolia.cSupport.Entities.Customer Owner {
      get {
        if ( !this.IsLoading && !this.IsNew && LoadSpan.Owner.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) {
          if ( !LoadSpan.Owner.Load ) {
            LogLazyLoad( );
            this.LoadSpan.Owner.Load = true;
          }
          // Fill runs only for a persisted profile whose Owner entry is still NotLoaded.
          Fenvolia.cSupport.Services.AssetProfileService.Fill( (AssetProfile)this );
        }
        // The placeholder is created on a read, so just inspecting Owner on a profile without an
        // owner leaves a blank Customer in the field.
        if ( owner == null ) {
          owner = new Customer( );
          // The merge comes before SetLoadSpan for the same reason as in Type: the Customer's
          // original span can only be merged while the Customer still holds it.
          LoadSpan.Owner.Merge( owner.LoadSpan );
          owner.SetLoadSpan( LoadSpan.Owner );
          // The blank Customer is read-only just like an owner assigned through the setter.
          owner.SetReadOnly( );
        }
        return this.owner;
      }
      set {
        VerifyIsEditable( );
        Fenvolia.cSupport.Entities.Customer newValue = value;
        if ( this.IsLoading ) {
          LoadSpan.Owner.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
        }
        else if ( LoadSpan.Owner.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.owner != newValue ) {
          LoadSpan.Owner.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
        }
        // A null owner is stored as given, and the getter replaces it with a placeholder on the
        // next read.
        this.owner = newValue;
        if ( this.owner != null ) {
          // Only a Customer whose span is not already this profile's Owner sub-span goes through
          // the merge and replacement.
          if ( this.owner.LoadSpan != LoadSpan.Owner ) {
            LoadSpan.Owner.Merge( this.owner.LoadSpan );
            this.owner.SetLoadSpan( LoadSpan.Owner );
          }
          // Any attached Customer ends up read-only, including one that was already sharing the
          // sub-span.
          this.owner.SetReadOnly( );
        }
      }
    }
    #endregion

    #region Manufacturer
    /// <summary>
    /// String property with the same normalisation and dirty tracking as ProfileName.
    /// </summary>
    public virtual string Manufacturer {
      get {
        if ( !this.IsLoading && !this.IsNew && LoadSpan.Manufacturer.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) {
          if ( !LoadSpan.Manufacturer.Load ) {
            LogLazyLoad( );
            this.loadSpan.Manufacturer.Load = true;
          }

          Fenvolia.cSupport.Services.AssetProfileService.Fill( (AssetProfile)this );
        }
        return this.manufacturer;
      }
      set {
        VerifyIsEditable();
        // Null and white-space-only inputs both store the empty string, so they cannot be told
        // apart once set.
        string newValue = value == null ? string.Empty : value.Trim();
        if ( this.IsLoading ) {
          LoadSpan.Manufacturer.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
        }
        else if ( LoadSpan.Manufacturer.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.manufacturer != newValue ) {
          LoadSpan.Manufacturer.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
        }
        this.manufacturer = newValue;
      }
    }
    #endregion

    #region ManufacturerPrompt
    /// <summary>
    /// Boolean flag kept in its own ManufacturerPrompt span entry, separate from the Manufacturer
    /// text.
    /// </summary>
    public virtual bool ManufacturerPrompt {
      get {
        if ( !this.IsLoading && !this.IsNew && LoadSpan.ManufacturerPrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) {
          if ( !LoadSpan.ManufacturerPrompt.Load ) {
            LogLazyLoad( );
            this.loadSpan.ManufacturerPrompt.Load = true;
          }

          Fenvolia.cSupport.Services.AssetProfileService.Fill( (AssetProfile)this );
        }
        return this.manufacturerPrompt;
      }
      set {
        VerifyIsEditable();
        bool newValue = value;
        if ( this.IsLoading ) {
          LoadSpan.ManufacturerPrompt.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
        }
        else if ( LoadSpan.ManufacturerPrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || !this.manufacturerPrompt.Equals( newValue ) ) {
          LoadSpan.ManufacturerPrompt.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
        }
        this.manufacturerPrompt = newValue;
      }
    }
    #endregion

    #region Model
    /// <summary>
    /// String property using the shared lazy-read and trimming pattern.
    /// </summary>
    public virtual string Model {
      get {
        if ( !this.IsLoading && !this.IsNew && LoadSpan.Model.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) {
          if ( !LoadSpan.Model.Load ) {
            LogLazyLoad( );
            this.loadSpan.Model.Load = true;
          }

          Fenvolia.cSupport.Services.AssetProfileService.Fill( (AssetProfile)this );
        }
        return this.model;
      }
      set {
        VerifyIsEditable();
        string newValue = value == null ? string.Empty : value.Trim();
        if ( this.IsLoading ) {
          LoadSpan.Model.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
        }
        else if ( LoadSpan.Model.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.model != newValue ) {
          LoadSpan.Model.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
        }
        this.model = newValue;
      }
    }
    #endregion

    #region ModelPrompt
    /// <summary>
    /// Boolean flag with its own span entry. It is false until loaded or set.
    /// </summary>
    public virtual bool ModelPrompt {
      get {
        if ( !this.IsLoading && !this.IsNew && LoadSpan.ModelPrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) {
          if ( !LoadSpan.ModelPrompt.Load ) {
            LogLazyLoad( );
            this.loadSpan.ModelPrompt.Load = true;
          }

          Fenvolia.cSupport.Services.AssetProfileService.Fill( (AssetProfile)this );
        }
        return this.modelPrompt;
      }
      set {
        VerifyIsEditable();
        bool newValue = value;
        if ( this.IsLoading ) {
          LoadSpan.ModelPrompt.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
        }
        else if ( LoadSpan.ModelPrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || !this.modelPrompt.Equals( newValue ) ) {
          LoadSpan.ModelPrompt.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
        }
        this.modelPrompt = newValue;
      }
    }
    #endregion

    #region Location
    /// <summary>
    /// String property using the shared lazy-read and trimming pattern.
    /// </summary>
    public virtual string Location {
      get {
        if ( !this.IsLoading && !this.IsNew && LoadSpan.Location.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) {
          if ( !LoadSpan.Location.Load ) {
            LogLazyLoad( );
            this.loadSpan.Location.Load = true;
          }

          Fenvolia.cSupport.Services.AssetProfileService.Fill( (AssetProfile)this );
        }
        return this.location;
      }
      set {
        VerifyIsEditable();
        // Nothing limits the length or content here apart from trimming, so any non-null text is
        // stored as trimmed.
        string newValue = value == null ? string.Empty : value.Trim();
        if ( this.IsLoading ) {
          LoadSpan.Location.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
        }
        else if ( LoadSpan.Location.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.location != newValue ) {
          LoadSpan.Location.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
        }
        this.location = newValue;
      }
    }
    #endregion

    #region LocationPrompt
    /// <summary>
    /// Boolean flag kept in the LocationPrompt span entry.
    /// </summary>
    public virtual bool LocationPrompt {
      get {
        if ( !this.IsLoading && !this.IsNew && LoadSpan.LocationPrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) {
          if ( !LoadSpan.LocationPrompt.Load ) {
            LogLazyLoad( );
            this.loadSpan.LocationPrompt.Load = true;
          }

          Fenvolia.cSupport.Services.AssetProfileService.Fill( (AssetProfile)this );
        }
        return this.locationPrompt;
      }
      set {
        VerifyIsEditable();
        bool newValue = value;
        if ( this.IsLoading ) {
          LoadSpan.LocationPrompt.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
        }
        else if ( LoadSpan.LocationPrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || !this.locationPrompt.Equals( newValue ) ) {
          LoadSpan.LocationPrompt.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
        }
        this.locationPrompt = newValue;
      }
    }
    #endregion

    #region TagNumber
    /// <summary>
    /// String property using the shared lazy-read and trimming pattern, with no format check on the
    /// text.
    /// </summary>
    public virtual string TagNumber {
      get {
        if ( !this.IsLoading && !this.IsNew && LoadSpan.TagNumber.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) {
          if ( !LoadSpan.TagNumber.Load ) {
            LogLazyLoad( );
            this.loadSpan.TagNumber.Load = true;
          }

          Fenvolia.cSupport.Services.AssetProfileService.Fill( (AssetProfile)this );
        }
        return this.tagNumber;
      }
      set {
        VerifyIsEditable();
        // " A-1024 " is stored as "A-1024". Setting "A-1024" again afterwards is equal and leaves
        // a loaded entry's state unchanged.
        string newValue = value == null ? string.Empty : value.Trim();
        if ( this.IsLoading ) {
          LoadSpan.TagNumber.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
        }
        else if ( LoadSpan.TagNumber.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.tagNumber != newValue ) {
          LoadSpan.TagNumber.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
        }
        this.tagNumber = newValue;
      }
    }
    #endregion

    #region TagNumberPrompt
    /// <summary>
    /// Boolean flag kept in the TagNumberPrompt span entry.
    /// </summary>
    public virtual bool TagNumberPrompt {
      get {
        if ( !this.IsLoading && !this.IsNew && LoadSpan.TagNumberPrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) {
          if ( !LoadSpan.TagNumberPrompt.Load ) {
            LogLazyLoad( );
            this.loadSpan.TagNumberPrompt.Load = true;
          }

          Fenvolia.cSupport.Services.AssetProfileService.Fill( (AssetProfile)this );
        }
        return this.tagNumberPrompt;
      }
      set {
        VerifyIsEditable();
        bool newValue = value;
        if ( this.IsLoading ) {
          LoadSpan.TagNumberPrompt.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
        }
        else if ( LoadSpan.TagNumberPrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || !this.tagNumberPrompt.Equals( newValue ) ) {
          LoadSpan.TagNumberPrompt.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
        }
        this.tagNumberPrompt = newValue;
      }
    }
    #endregion

    #region SerialNumber
    /// <summary>
    /// String property using the shared lazy-read and trimming pattern.
    /// </summary>
    public virtual string SerialNumber {
      get {
        if ( !this.IsLoading && !this.IsNew && LoadSpan.SerialNumber.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) {
          if ( !LoadSpan.SerialNumber.Load ) {
            LogLazyLoad( );
            this.loadSpan.SerialNumber.Load = true;
          }

          Fenvolia.cSupport.Services.AssetProfileService.Fill( (AssetProfile)this );
        }
        return this.serialNumber;
      }
      set {
        VerifyIsEditable();
        // Trimming happens before the comparison, so padding alone never makes a loaded serial
        // number Dirty.
        string newValue = value == null ? string.Empty : value.Trim();
        if ( this.IsLoading ) {
          LoadSpan.SerialNumber.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
        }
        else if ( LoadSpan.SerialNumber.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.serialNumber != newValue ) {
          LoadSpan.SerialNumber.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
        }
        this.serialNumber = newValue;
      }
    }
    #endregion

    #region SerialNumberPrompt
    /// <summary>
    /// Boolean flag kept in the SerialNumberPrompt span entry.
    /// </summary>
    public virtual bool SerialNumberPrompt {
      get {
        if ( !this.IsLoading && !this.IsNew && LoadSpan.SerialNumberPrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) {
          if ( !LoadSpan.SerialNumberPrompt.Load ) {
            LogLazyLoad( );
            this.loadSpan.SerialNumberPrompt.Load = true;
          }

          Fenvolia.cSupport.Services.AssetProfileService.Fill( (AssetProfile)this );
        }
        return this.serialNumberPrompt;
      }
      set {
        VerifyIsEditable();
        bool newValue = value;
        if ( this.IsLoading ) {
          LoadSpan.SerialNumberPrompt.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
        }
        else if ( LoadSpan.SerialNumberPrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || !this.serialNumberPrompt.Equals( newValue ) ) {
          LoadSpan.SerialNumberPrompt.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
        }
        this.serialNumberPrompt = newValue;
      }
    }
    #endregion

    #region PurchaseDate
    /// <summary>
    /// Date property using the same lazy-read pattern. It has no normalisation step, so the value
    /// is stored exactly as given.
    /// </summary>
    public virtual System.DateTime PurchaseDate {
      get {
        if ( !this.IsLoading && !this.IsNew && LoadSpan.PurchaseDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) {
          if ( !LoadSpan.PurchaseDate.Load ) {
            LogLazyLoad( );
            this.loadSpan.PurchaseDate.Load = true;
          }

          Fenvolia.cSupport.Services.AssetProfileService.Fill( (AssetProfile)this );
        }
        // A new profile, or an entry not yet loaded, returns DateTime.MinValue, the field's
        // default.
        return this.purchaseDate;
      }
      set {
        VerifyIsEditable();
        System.DateTime newValue = value;
        if ( this.IsLoading ) {
          LoadSpan.PurchaseDate.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
        }
        else if ( LoadSpan.PurchaseDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || !this.purchaseDate.Equals( newValue ) ) {
          // DateTime.Equals compares ticks only and ignores Kind. A value naming the same instant
          // with a different Kind is therefore treated as unchanged, and is still stored below.
          LoadSpan.PurchaseDate.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
        }
        this.purchaseDate = newValue;
      }
    }
    #endregion

    #region PurchaseDatePrompt
    /// <summary>
    /// Boolean flag kept in the PurchaseDatePrompt span entry.
    /// </summary>
    public virtual bool PurchaseDatePrompt {
      get {
        if ( !this.IsLoading && !this.IsNew && LoadSpan.PurchaseDatePrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) {
          if ( !LoadSpan.PurchaseDatePrompt.Load ) {
            LogLazyLoad( );
            this.loadSpan.PurchaseDatePrompt.Load = true;
          }

          Fenvolia.cSupport.Services.AssetProfileService.Fill( (AssetProfile)this );
        }
        return this.purchaseDatePrompt;
      }
      set {
        VerifyIsEditable();
        bool newValue = value;
        if ( this.IsLoading ) {
          LoadSpan.PurchaseDatePrompt.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
        }
        else if ( LoadSpan.PurchaseDatePrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || !this.purchaseDatePrompt.Equals( newValue ) ) {
          LoadSpan.PurchaseDatePrompt.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
        }
        this.purchaseDatePrompt = newValue;
      }
    }
    #endregion

    #region WarrantyEndDate
    /// <summary>
    /// Date property using the same lazy-read pattern. Any DateTime is accepted, and nothing here
    /// relates it to PurchaseDate.
    /// </summary>
    public virtual System.DateTime WarrantyEndDate {
      get {
        if ( !this.IsLoading && !this.IsNew && LoadSpan.WarrantyEndDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) {
          if ( !LoadSpan.WarrantyEndDate.Load ) {
            LogLazyLoad( );
            this.loadSpan.WarrantyEndDate.Load = true;
          }

          Fenvolia.cSupport.Services.AssetProfileService.Fill( (AssetProfile)this );
        }
        return this.warrantyEndDate;
      }
      set {
        VerifyIsEditable();
        System.DateTime newValue = value;
        if ( this.IsLoading ) {
          LoadSpan.WarrantyEndDate.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
        }
        else if ( LoadSpan.WarrantyEndDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || !this.warrantyEndDate.Equals( newValue ) ) {
          // A loaded entry becomes Dirty only when the tick count differs, for example when the
          // end date moves by one day.
          LoadSpan.WarrantyEndDate.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
        }
        this.warrantyEndDate = newValue;
      }
    }
    #endregion

    #region WarrantyEndDatePrompt
    /// <summary>
    /// Boolean flag kept in the WarrantyEndDatePrompt span entry.
    /// </summary>
    public virtual bool WarrantyEndDatePrompt {
      get {
        if ( !this.IsLoading && !this.IsNew && LoadSpan.WarrantyEndDatePrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) {
          if ( !LoadSpan.WarrantyEndDatePrompt.Load ) {
            LogLazyLoad( );
            this.loadSpan.WarrantyEndDatePrompt.Load = true;
          }

          Fenvolia.cSupport.Services.AssetProfileService.Fill( (AssetProfile)this );
        }
        return this.warrantyEndDatePrompt;
      }
      set {
        VerifyIsEditable();
        bool newValue = value;
        if ( this.IsLoading ) {
          LoadSpan.WarrantyEndDatePrompt.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
        }
        else if ( LoadSpan.WarrantyEndDatePrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || !this.warrantyEndDatePrompt.Equals( newValue ) ) {
          LoadSpan.WarrantyEndDatePrompt.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
        }
        this.warrantyEndDatePrompt = newValue;
      }
    }
    #endregion

    #region MaintenanceEndDate
    /// <summary>
    /// Date property using the same lazy-read pattern. It defaults to DateTime.MinValue until
    /// loaded or set.
    /// </summary>
    public virtual System.DateTime MaintenanceEndDate {
      get {
        if ( !this.IsLoading && !this.IsNew && LoadSpan.MaintenanceEndDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) {
          if ( !LoadSpan.MaintenanceEndDate.Load ) {
            LogLazyLoad( );
            this.loadSpan.MaintenanceEndDate.Load = true;
          }

          Fenvolia.cSupport.Services.AssetProfileService.Fill( (AssetProfile)this );
        }
        // Returns the stored value without any conversion, so the caller sees whatever Kind was
        // assigned or loaded.
        return this.maintenanceEndDate;
      }
      set {
        VerifyIsEditable();
        System.DateTime newValue = value;
        if ( this.IsLoading ) {
          LoadSpan.MaintenanceEndDate.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
        }
        else if ( LoadSpan.MaintenanceEndDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || !this.maintenanceEndDate.Equals( newValue ) ) {
          LoadSpan.MaintenanceEndDate.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
        }
        this.maintenanceEndDate = newValue;
      }
    }
    #endregion

    #region MaintenanceEndDatePrompt
    /// <summary>
    /// Boolean flag kept in the MaintenanceEndDatePrompt span entry.
    /// </summary>
    public virtual bool MaintenanceEndDatePrompt {
      get {
        if ( !this.IsLoading && !this.IsNew && LoadSpan.MaintenanceEndDatePrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) {
          if ( !LoadSpan.MaintenanceEndDatePrompt.Load ) {
            LogLazyLoad( );
            this.loadSpan.MaintenanceEndDatePrompt.Load = true;
          }

          Fenvolia.cSupport.Services.AssetProfileService.Fill( (AssetProfile)this );
        }
        return this.maintenanceEndDatePrompt;
      }
      set {
        VerifyIsEditable();
        bool newValue = value;
        if ( this.IsLoading ) {
          LoadSpan.MaintenanceEndDatePrompt.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
        }
        else if ( LoadSpan.MaintenanceEndDatePrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || !this.maintenanceEndDatePrompt.Equals( newValue ) ) {
          LoadSpan.MaintenanceEndDatePrompt.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
        }
        this.maintenanceEndDatePrompt = newValue;
      }
    }
    #endregion

    #region Comments
    /// <summary>
    /// Free-text property using the same trimming and dirty tracking as the other strings.
    /// </summary>
    public virtual string Comments {
      get {
        if ( !this.IsLoading && !this.IsNew && LoadSpan.Comments.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) {
          if ( !LoadSpan.Comments.Load ) {
            LogLazyLoad( );
            this.loadSpan.Comments.Load = true;
          }

          Fenvolia.cSupport.Services.AssetProfileService.Fill( (AssetProfile)this );
        }
        return this.comments;
      }
      set {
        VerifyIsEditable();
        // Only the ends are trimmed. Line breaks inside multi-line text are kept, while trailing
        // ones are removed.
        string newValue = value == null ? string.Empty : value.Trim();
        if ( this.IsLoading ) {
          LoadSpan.Comments.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
        }
        else if ( LoadSpan.Comments.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.comments != newValue ) {
          LoadSpan.Comments.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
        }
        this.comments = newValue;
      }
    }
    #endregion

    #region CommentsPrompt
    /// <summary>
    /// Boolean flag kept in the CommentsPrompt span entry.
    /// </summary>
    public virtual bool CommentsPrompt {
      get {
        if ( !this.IsLoading && !this.IsNew && LoadSpan.CommentsPrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) {
          if ( !LoadSpan.CommentsPrompt.Load ) {
            LogLazyLoad( );
            this.loadSpan.CommentsPrompt.Load = true;
          }

          Fenvolia.cSupport.Services.AssetProfileService.Fill( (AssetProfile)this );
        }
        return this.commentsPrompt;
      }
      set {
        VerifyIsEditable();
        bool newValue = value;
        if ( this.IsLoading ) {
          LoadSpan.CommentsPrompt.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
        }
        else if ( LoadSpan.CommentsPrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || !this.commentsPrompt.Equals( newValue ) ) {
          LoadSpan.CommentsPrompt.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
        }
        this.commentsPrompt = newValue;
      }
    }
    #endregion

    #region UnitCount
    /// <summary>
    /// Decimal property using the same lazy-read pattern, with no range or sign check.
    /// </summary>
    public virtual decimal UnitCount {
      get {
        if ( !this.IsLoading && !this.IsNew && LoadSpan.UnitCount.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) {
          if ( !LoadSpan.UnitCount.Load ) {
            LogLazyLoad( );
            this.loadSpan.UnitCount.Load = true;
          }

          Fenvolia.cSupport.Services.AssetProfileService.Fill( (AssetProfile)this );
        }
        return this.unitCount;
      }
      set {
        VerifyIsEditable();
        decimal newValue = value;
        if ( this.IsLoading ) {
          LoadSpan.UnitCount.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
        }
        else if ( LoadSpan.UnitCount.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || !this.unitCount.Equals( newValue ) ) {
          // Decimal equality is numeric, so 2.0M and 2.00M compare equal and a loaded entry does
          // not become Dirty. The field below still takes the new scale, though.
          LoadSpan.UnitCount.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
        }
        this.unitCount = newValue;
      }
    }
    #endregion

    #region UnitLabel
    /// <summary>
    /// String property using the shared lazy-read and trimming pattern.
    /// </summary>
    public virtual string UnitLabel {
      get {
        if ( !this.IsLoading && !this.IsNew && LoadSpan.UnitLabel.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) {
          if ( !LoadSpan.UnitLabel.Load ) {
            LogLazyLoad( );
            this.loadSpan.UnitLabel.Load = true;
          }

          Fenvolia.cSupport.Services.AssetProfileService.Fill( (AssetProfile)this );
        }
        return this.unitLabel;
      }
      set {
        VerifyIsEditable();
        string newValue = value == null ? string.Empty : value.Trim();
        if ( this.IsLoading ) {
          LoadSpan.UnitLabel.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
        }
        else if ( LoadSpan.UnitLabel.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.unitLabel != newValue ) {
          LoadSpan.UnitLabel.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
        }
        this.unitLabel = newValue;
      }
    }
    #endregion

    #region ItemCostPrice
    /// <summary>
    /// Decimal property using the same lazy-read pattern. Zero and negative values are stored as
    /// given.
    /// </summary>
    public virtual decimal ItemCostPrice {
      get {
        if ( !this.IsLoading && !this.IsNew && LoadSpan.ItemCostPrice.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) {
          if ( !LoadSpan.ItemCostPrice.Load ) {
            LogLazyLoad( );
            this.loadSpan.ItemCostPrice.Load = true;
          }

          Fenvolia.cSupport.Services.AssetProfileService.Fill( (AssetProfile)this );
        }
        return this.itemCostPrice;
      }
      set {
        VerifyIsEditable();
        decimal newValue = value;
        if ( this.IsLoading ) {
          LoadSpan.ItemCostPrice.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
        }
        else if ( LoadSpan.ItemCostPrice.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || !this.itemCostPrice.Equals( newValue ) ) {
          // Comparison is by numeric value. Changing 12.5M to 12.50M does not mark the entry
          // Dirty, while changing it to 12.51M does.
          LoadSpan.ItemCostPrice.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
        }
        this.itemCostPrice = newValue;
      }
    }
    #endregion

    #region ItemListPrice
    /// <summary>
    /// Decimal property using the same lazy-read pattern. Nothing here ties its value to
    /// ItemCostPrice.
    /// </summary>
    public virtual decimal ItemListPrice {
      get {
        if ( !this.IsLoading && !this.IsNew && LoadSpan.ItemListPrice.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) {
          if ( !LoadSpan.ItemListPrice.Load ) {
            LogLazyLoad( );
            this.loadSpan.ItemListPrice.Load = true;
          }

          Fenvolia.cSupport.Services.AssetProfileService.Fill( (AssetProfile)this );
        }
        return this.itemListPrice;
      }
      set {
        VerifyIsEditable();
        decimal newValue = value;
        if ( this.IsLoading ) {
          LoadSpan.ItemListPrice.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
        }
        else if ( LoadSpan.ItemListPrice.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || !this.itemListPrice.Equals( newValue ) ) {
          LoadSpan.ItemListPrice.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
        }
        this.itemListPrice = newValue;
      }
    }
    #endregion

    #region UnitCountPrompt
    /// <summary>
    /// Boolean flag kept in the UnitCountPrompt span entry.
    /// </summary>
    public virtual bool UnitCountPrompt {
      get {
        if ( !this.IsLoading && !this.IsNew && LoadSpan.UnitCountPrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) {
          if ( !LoadSpan.UnitCountPrompt.Load ) {
            LogLazyLoad( );
            this.loadSpan.UnitCountPrompt.Load = true;
          }

          Fenvolia.cSupport.Services.AssetProfileService.Fill( (AssetProfile)this );
        }
        return this.unitCountPrompt;
      }
      set {
        VerifyIsEditable();
        bool newValue = value;
        if ( this.IsLoading ) {
          LoadSpan.UnitCountPrompt.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
        }
        else if ( LoadSpan.UnitCountPrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || !this.unitCountPrompt.Equals( newValue ) ) {
          LoadSpan.UnitCountPrompt.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
        }
        this.unitCountPrompt = newValue;
      }
    }
    #endregion

    #region UnitLabelPrompt
    /// <summary>
    /// Boolean flag kept in the UnitLabelPrompt span entry.
    /// </summary>
    public virtual bool UnitLabelPrompt {
      get {
        if ( !this.IsLoading && !this.IsNew && LoadSpan.UnitLabelPrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) {
          if ( !LoadSpan.UnitLabelPrompt.Load ) {
            LogLazyLoad( );
            this.loadSpan.UnitLabelPrompt.Load = true;
          }

          Fenvolia.cSupport.Services.AssetProfileService.Fill( (AssetProfile)this );
        }
        return this.unitLabelPrompt;
      }
      set {
        VerifyIsEditable();
        bool newValue = value;
        if ( this.IsLoading ) {
          LoadSpan.UnitLabelPrompt.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
        }
        else if ( LoadSpan.UnitLabelPrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || !this.unitLabelPrompt.Equals( newValue ) ) {
          LoadSpan.UnitLabelPrompt.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
        }
        this.unitLabelPrompt = newValue;
      }
    }
    #endregion

    #region ItemCostPricePrompt
    /// <summary>
    /// Boolean flag kept in the ItemCostPricePrompt span entry.
    /// </summary>
    public virtual bool ItemCostPricePrompt {
      get {
        if ( !this.IsLoading && !this.IsNew && LoadSpan.ItemCostPricePrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) {
          if ( !LoadSpan.ItemCostPricePrompt.Load ) {
            LogLazyLoad( );
            this.loadSpan.ItemCostPricePrompt.Load = true;
          }

          Fenvolia.cSupport.Services.AssetProfileService.Fill( (AssetProfile)this );
        }
        return this.itemCostPricePrompt;
      }
      set {
        VerifyIsEditable();
        bool newValue = value;
        if ( this.IsLoading ) {
          LoadSpan.ItemCostPricePrompt.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
        }
        else if ( LoadSpan.ItemCostPricePrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || !this.itemCostPricePrompt.Equals( newValue ) ) {
          LoadSpan.ItemCostPricePrompt.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
        }
        this.itemCostPricePrompt = newValue;
      }
    }
    #endregion

    #region ItemListPricePrompt
    /// <summary>
    /// Boolean flag kept in the ItemListPricePrompt span entry.
    /// </summary>
    public virtual bool ItemListPricePrompt {
      get {
        if ( !this.IsLoading && !this.IsNew && LoadSpan.ItemListPricePrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) {
          if ( !LoadSpan.ItemListPricePrompt.Load ) {
            LogLazyLoad( );
            this.loadSpan.ItemListPricePrompt.Load = true;
          }

          Fenvolia.cSupport.Services.AssetProfileService.Fill( (AssetProfile)this );
        }
        return this.itemListPricePrompt;
      }
      set {
        VerifyIsEditable();
        bool newValue = value;
        if ( this.IsLoading ) {
          LoadSpan.ItemListPricePrompt.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
        }
        else if ( LoadSpan.ItemListPricePrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || !this.itemListPricePrompt.Equals( newValue ) ) {
          LoadSpan.ItemListPricePrompt.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
        }
        this.itemListPricePrompt = newValue;
      }
    }
    #endregion

    #endregion

    #region Private Members
    /// <summary>
    /// String fields start as the empty string, which matches what the setters store for null. A
    /// getter therefore returns null only if a derived class assigns null to the field directly.
    /// </summary>
    protected string profileName = string.Empty;
    protected string profileDescription = string.Empty;
    protected string assetName = string.Empty;
    protected bool assetNamePrompt = false;
    /// <summary>
    /// Null until it is set or first read. The Type getter then fills it with a read-only
    /// placeholder.
    /// </summary>
    protected AssetType type;
    protected bool ownerPrompt = false;
    /// <summary>
    /// Null until it is set or first read. The Owner getter then fills it with a read-only blank
    /// Customer.
    /// </summary>
    protected Customer owner;
    protected string manufacturer = string.Empty;
    protected bool manufacturerPrompt = false;
    protected string model = string.Empty;
    protected bool modelPrompt = false;
    protected string location = string.Empty;
    protected bool locationPrompt = false;
    protected string tagNumber = string.Empty;
    protected bool tagNumberPrompt = false;
    protected string serialNumber = string.Empty;
    protected bool serialNumberPrompt = false;
    /// <summary>
    /// DateTime.MinValue is the value a new or not-yet-loaded profile reports for each of the three
    /// date properties.
    /// </summary>
    protected DateTime purchaseDate = DateTime.MinValue;
    protected bool purchaseDatePrompt = false;
    protected DateTime warrantyEndDate = DateTime.MinValue;
    protected bool warrantyEndDatePrompt = false;
    protected DateTime maintenanceEndDate = DateTime.MinValue;
    protected bool maintenanceEndDatePrompt = false;
    protected string comments = string.Empty;
    protected bool commentsPrompt = false;
    /// <summary>
    /// Decimal fields start at zero with two decimal places. Because decimal equality ignores
    /// scale, that scale has no effect on dirty checks.
    /// </summary>
    protected decimal unitCount = 0.00M;
    protected string unitLabel = string.Empty;
    protected decimal itemCostPrice = 0.00M;
    protected decimal itemListPrice = 0.00M;
    protected bool unitCountPrompt = false;
    protected bool unitLabelPrompt = false;
    protected bool itemCostPricePrompt = false;
    protected bool itemListPricePrompt = false;

    /// <summary>
    /// Private, so derived classes reach the span only through LoadSpan, which recreates it when
    /// null, or through SetLoadSpan, which rejects null.
    /// </summary>
    private Fenvolia.cSupport.Entities.LoadSpans.AssetProfileLoadSpan loadSpan;
    #endregion
  }
}
