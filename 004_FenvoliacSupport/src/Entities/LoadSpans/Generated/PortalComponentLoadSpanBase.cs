/*
 * Records which columns of a portal component, and which columns of its related support
 * representative, should be fetched. Each column has a LoadSpanProperty flag, and the related
 * record has a nested SupportRepresentativeLoadSpan. Every member is created lazily by its getter
 * and owned by this span, so reading a member is enough to bring it into existence. The copy
 * constructor clones flags from another span, Merge folds a second span's flags and states into
 * this one, and LoadAllProperties switches every flag on. LoadProperties and IsBaseDirty summarise
 * the ten members.
 */
using System;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
   /// <summary>
   /// Abstract, so only derived spans are built. Merge takes the concrete PortalComponentLoadSpan,
   /// while the copy constructor accepts any span of this base type.
   /// </summary>
   [Serializable]
    public abstract class PortalComponentLoadSpanBase : LoadSpanBase
    {
       #region Constructor

      /// <summary>
      /// Builds an independent copy. Chaining to this(false, null) starts with every flag off and
      /// no instantiating span, and the flags are then copied one by one. Reading loadSpan's
      /// members runs their lazy getters, so the source gains any flag objects it did not have yet.
      /// </summary>
      protected PortalComponentLoadSpanBase(PortalComponentLoadSpanBase loadSpan)
         : this(false, null)
      {
         // The span's own Load is copied here, but Merge never touches it.
         Load = loadSpan.Load;
         Position.Load = loadSpan.Position.Load;
         Width.Load = loadSpan.Width.Load;
         Height.Load = loadSpan.Height.Load;
         RefreshInterval.Load = loadSpan.RefreshInterval.Load;
         Display.Load = loadSpan.Display.Load;
         Name.Load = loadSpan.Name.Load;
         Parameter_1.Load = loadSpan.Parameter_1.Load;
         Parameter_2.Load = loadSpan.Parameter_2.Load;
         Type.Load = loadSpan.Type.Load;
         // The related span is cloned only when its Load is true. Otherwise the field stays null,
         // and the getter later builds a fresh, unloaded span owned by this copy. So a source
         // whose SupportRepresentative.Load is false gives a copy that keeps none of that related
         // span's inner column flags, even if some were set.
         if (loadSpan.SupportRepresentative.Load)
         {
            // A related load span with Load set to true took priority
            supportRepresentative = new SupportRepresentativeLoadSpan(loadSpan.SupportRepresentative);
         }
      }

      protected PortalComponentLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
         : base(loadAllProperties, instantiatingLoadSpan)
      {
      }

      #endregion
      #region Public properties

      /// <summary>
      /// Backing field, null until the getter first runs. Each scalar flag below follows the same
      /// lazy pattern.
      /// </summary>
      private LoadSpanProperty position;
      public LoadSpanProperty Position
      {
         get
         {
            if (this.position == null)
            {
               // Created with this span as owner. Later reads return the same instance, so a Load
               // set on it persists.
               this.position = new LoadSpanProperty(this);
            }
            return this.position;
         }
      }

      private LoadSpanProperty width;
      public LoadSpanProperty Width
      {
         get
         {
            if (this.width == null)
            {
               this.width = new LoadSpanProperty(this);
            }
            return this.width;
         }
      }

      private LoadSpanProperty height;
      public LoadSpanProperty Height
      {
         get
         {
            if (this.height == null)
            {
               this.height = new LoadSpanProperty(this);
            }
            return this.height;
         }
      }

      private LoadSpanProperty refreshInterval;
      public LoadSpanProperty RefreshInterval
      {
         get
         {
            if (this.refreshInterval == null)
            {
               this.refreshInterval = new LoadSpanProperty(this);
            }
            return this.refreshInterval;
         }
      }

      private LoadSpanProperty display;
      public LoadSpanProperty Display
      {
         get
         {
            if (this.display == null)
            {
               this.display = new LoadSpanProperty(this);
            }
            return this.display;
         }
      }

      private LoadSpanProperty name;
      public LoadSpanProperty Name
      {
         get
         {
            if (this.name == null)
            {
               this.name = new LoadSpanProperty(this);
            }
            return this.name;
         }
      }

      private LoadSpanProperty parameter1;
      public LoadSpanProperty Parameter_1
      {
         get
         {
            if (this.parameter1 == null)
            {
               this.parameter1 = new LoadSpanProperty(this);
            }
            return this.parameter1;
         }
      }

      private LoadSpanProperty parameter2;
      public LoadSpanProperty Parameter_2
      {
         get
         {
            if (this.parameter2 == null)
            {
               this.parameter2 = new LoadSpanProperty(this);
            }
            return this.parameter2;
         }
      }

      private LoadSpanProperty type;
      public LoadSpanProperty Type
      {
         get
         {
            if (this.type == null)
            {
               this.type = new LoadSpanProperty(this);
            }
            return this.type;
         }
      }

      /// <summary>
      /// A nested load span rather than a single flag; it carries its own column flags for the
      /// related representative.
      /// </summary>
      private SupportRepresentativeLoadSpan supportRepresentative;
      public SupportRepresentativeLoadSpan SupportRepresentative
      {
         get
         {
            if (this.supportRepresentative == null)
            {
               // A lazily created related span starts with loadAllProperties false and this span
               // as its instantiating span.
               this.supportRepresentative = new SupportRepresentativeLoadSpan(false, this);
            }
            return this.supportRepresentative;
         }
      }
      #endregion
      #region Internal

      /// <summary>
      /// True when at least one column or the related span is flagged. The || chain stops at the
      /// first true flag: with Position.Load true, Width onward are not read, so this check does
      /// not create their lazy objects.
      /// </summary>
      internal virtual bool LoadProperties
      {
         get
         {
            return
               Position.Load ||
               Width.Load ||
               Height.Load ||
               RefreshInterval.Load ||
               Display.Load ||
               Name.Load ||
               Parameter_1.Load ||
               Parameter_2.Load ||
               Type.Load ||
               SupportRepresentative.Load;
         }
      }

      /// <summary>
      /// True if any member's State equals LoadSpanState.Dirty. The related span is judged by its
      /// State alone; its IsBaseDirty is not consulted here.
      /// </summary>
      internal bool IsBaseDirty
       {
          get
          {
            return
               Position.State.Equals(LoadSpanState.Dirty) ||
               Width.State.Equals(LoadSpanState.Dirty) ||
               Height.State.Equals(LoadSpanState.Dirty) ||
               RefreshInterval.State.Equals(LoadSpanState.Dirty) ||
               Display.State.Equals(LoadSpanState.Dirty) ||
               Name.State.Equals(LoadSpanState.Dirty) ||
               Parameter_1.State.Equals(LoadSpanState.Dirty) ||
               Parameter_2.State.Equals(LoadSpanState.Dirty) ||
               Type.State.Equals(LoadSpanState.Dirty) ||
               SupportRepresentative.State.Equals(LoadSpanState.Dirty);
             }
       }

      internal virtual void Merge(PortalComponentLoadSpan loadSpan)
      {
         // Flags are combined with OR, so a merge can turn a flag on but never off. false||true
         // gives true, and true||false stays true.
         Position.Load = Position.Load || loadSpan.Position.Load;
         Width.Load = Width.Load || loadSpan.Width.Load;
         Height.Load = Height.Load || loadSpan.Height.Load;
         RefreshInterval.Load = RefreshInterval.Load || loadSpan.RefreshInterval.Load;
         Display.Load = Display.Load || loadSpan.Display.Load;
         Name.Load = Name.Load || loadSpan.Name.Load;
         Parameter_1.Load = Parameter_1.Load || loadSpan.Parameter_1.Load;
         Parameter_2.Load = Parameter_2.Load || loadSpan.Parameter_2.Load;
         Type.Load = Type.Load || loadSpan.Type.Load;
         // The related span is merged only when the other span wants it loaded. If the other
         // span's Load is false, its inner flags are ignored.
         if (loadSpan.SupportRepresentative.Load)
         {
            this.SupportRepresentative.Merge(loadSpan.SupportRepresentative);
         }

         // States are passed to SetState only after all load flags are settled. This includes the
         // related span even when it was skipped above, and reading SupportRepresentative creates
         // it if it was still null.
         Position.SetState(loadSpan.Position.State);
         Width.SetState(loadSpan.Width.State);
         Height.SetState(loadSpan.Height.State);
         RefreshInterval.SetState(loadSpan.RefreshInterval.State);
         Display.SetState(loadSpan.Display.State);
         Name.SetState(loadSpan.Name.State);
         Parameter_1.SetState(loadSpan.Parameter_1.State);
         Parameter_2.SetState(loadSpan.Parameter_2.State);
         Type.SetState(loadSpan.Type.State);
         SupportRepresentative.SetState(loadSpan.SupportRepresentative.State);
      }
      #endregion

      /// <summary>
      /// Sets the flags of all nine columns and the related span to true. For the related span only
      /// its own Load is set; LoadAllProperties is not called on it.
      /// </summary>
      public override void LoadAllProperties()
      {
         Position.Load = true;
         Width.Load = true;
         Height.Load = true;
         RefreshInterval.Load = true;
         Display.Load = true;
         Name.Load = true;
         Parameter_1.Load = true;
         Parameter_2.Load = true;
         Type.Load = true;
         SupportRepresentative.Load = true;
      }
   }
}
