/*
 * Generated base for an entity that joins one asset type to one custom notification, along with an
 * event and a recipient setting. A getter on an entity that is neither new nor loading calls
 * AssetTypeCustomNotificationMapService.Fill while that property's load span entry is still
 * Initial, so values are read on first access. Setters record Loaded while the entity is loading
 * and Dirty otherwise. When a related entity is attached, it shares this map's load span entry and
 * has SetReadOnly called.
 */
namespace Fenvolia.cSupport.Entities.Generated
{
   using System;
   using Fenvolia.cSupport.Entities.LoadSpans;
   using Fenvolia.cSupport.Services;
   
   public abstract class AssetTypeCustomNotificationMapBase : EntityBase
   {
      public AssetTypeCustomNotificationMapBase()
         : this(0)
      {
      }

      public AssetTypeCustomNotificationMapBase(int identifier)
         : this(identifier, null)
      {
      }

      protected AssetType assetType;
      protected AssetCustomNotification assetCustomNotification;
      /// <summary>
      /// Both enum fields start at None, which is what a new map returns, since the getters skip
      /// Fill while IsNew is true.
      /// </summary>
      protected AssetNotificationEvent notificationEvent = AssetNotificationEvent.None;
      protected AssetNotificationRecipient recipients = AssetNotificationRecipient.None;

      /// <summary>
      /// Per-property load states, read through LoadSpan, which rebuilds the object with a false
      /// argument if the field is ever null.
      /// </summary>
      private AssetTypeCustomNotificationMapLoadSpan loadSpan;

      public AssetTypeCustomNotificationMapBase(int identifier, AssetTypeCustomNotificationMapLoadSpan assetTypeCustomNotificationMapLoadSpan)
         : base(identifier)
      {
         if (assetTypeCustomNotificationMapLoadSpan == null)
         {
            this.loadSpan = new AssetTypeCustomNotificationMapLoadSpan(false);
         }
         else
         {
            // A separate load span is built from the argument, so later state changes land on that
            // new object rather than on the caller's.
            this.loadSpan = new AssetTypeCustomNotificationMapLoadSpan(assetTypeCustomNotificationMapLoadSpan);
         }
      }
      
      public AssetTypeCustomNotificationMapLoadSpan LoadSpan
      {
			get
			{
				if (this.loadSpan == null)
				{
				   this.loadSpan = new AssetTypeCustomNotificationMapLoadSpan(false);
				}
				return this.loadSpan;
			}
      }

      public virtual AssetNotificationEvent NotificationEvent
      {
         get
         {
            // Fill receives the whole entity cast to AssetTypeCustomNotificationMap, so the
            // runtime type must be that class or derive from it, or the cast throws
            // InvalidCastException.
            if (!this.IsLoading && !this.IsNew && this.LoadSpan.NotificationEvent.State == LoadSpanState.Initial)
            {
               // LogLazyLoad runs only when the Load flag was not already raised, and the flag is
               // raised before Fill is called.
               if (!this.LoadSpan.NotificationEvent.Load)
               {
                  this.LogLazyLoad();
                  this.loadSpan.NotificationEvent.Load = true;
               }
               AssetTypeCustomNotificationMapService.Fill((AssetTypeCustomNotificationMap)this);
            }

            return this.notificationEvent;
         }
         set
         {
            this.VerifyIsEditable();

            AssetNotificationEvent newValue = value;

            // While loading, any assignment marks the entry Loaded. Otherwise the entry becomes
            // Dirty if it is still Initial, even for an equal value, or if the value differs. For
            // example, setting None on a saved map before any read marks it Dirty, while setting
            // the loaded value again leaves it Loaded.
            if (this.IsLoading)
            {
               this.LoadSpan.NotificationEvent.SetState(LoadSpanState.Loaded);
            }
            else if (
               (this.LoadSpan.NotificationEvent.State == LoadSpanState.Initial) ||
               (this.notificationEvent != newValue)
            )
            {
               this.LoadSpan.NotificationEvent.SetState(LoadSpanState.Dirty);
            }

            this.notificationEvent = newValue;
         }
      }

      /// <summary>
      /// Uses the same lazy-load and Loaded or Dirty rules as NotificationEvent, with its own load
      /// span entry.
      /// </summary>
      public virtual AssetNotificationRecipient Recipients
      {
         get
         {
            if (!this.IsLoading && !this.IsNew && this.LoadSpan.Recipients.State == LoadSpanState.Initial)
            {
               if (!this.LoadSpan.Recipients.Load)
               {
                  this.LogLazyLoad();
                  this.loadSpan.Recipients.Load = true;
               }
               AssetTypeCustomNotificationMapService.Fill((AssetTypeCustomNotificationMap)this);
            }

            return this.recipients;
         }
         set
         {
            this.VerifyIsEditable();

            AssetNotificationRecipient newValue = value;

            if (this.IsLoading)
            {
               this.LoadSpan.Recipients.SetState(LoadSpanState.Loaded);
            }
            else if (
               (this.LoadSpan.Recipients.State == LoadSpanState.Initial) ||
               (this.recipients != newValue)
            )
            {
               this.LoadSpan.Recipients.SetState(LoadSpanState.Dirty);
            }

            this.recipients = newValue;
         }
      }

      public virtual AssetType AssetType
      {
         get
         {
            if (!this.IsLoading && !this.IsNew && this.LoadSpan.AssetType.State == LoadSpanState.Initial)
            {
               if (!this.LoadSpan.AssetType.Load)
               {
                  this.LogLazyLoad();
                  this.LoadSpan.AssetType.Load = true;
               }
               AssetTypeCustomNotificationMapService.Fill((AssetTypeCustomNotificationMap)this);
            }

            // If Fill leaves no asset type, or none was ever set, a new AssetType is stored, so
            // this getter never returns null. The placeholder's load span is merged into this
            // map's AssetType entry, and that entry is then handed to the placeholder through
            // SetLoadSpan.
            if (this.assetType == null)
            {
               this.assetType = new AssetType();

               this.LoadSpan.AssetType.Merge(this.assetType.LoadSpan);
               this.assetType.SetLoadSpan(this.LoadSpan.AssetType);

               this.assetType.SetReadOnly();
            }

            return this.assetType;
         }
         set
         {
            this.VerifyIsEditable();

            AssetType newValue = value;

            // Null may be assigned and counts as a change unless the entity is loading; the next
            // get replaces it with a placeholder.
            if (this.IsLoading)
            {
               this.LoadSpan.AssetType.SetState(LoadSpanState.Loaded);
            }
            else if (
               (this.LoadSpan.AssetType.State == LoadSpanState.Initial) ||
               (this.assetType != newValue)
            )
            {
               this.LoadSpan.AssetType.SetState(LoadSpanState.Dirty);
            }

            this.assetType = newValue;

             if (this.assetType != null)
             {
                 // The merge is skipped when the asset type's LoadSpan is already the very object
                 // held in this map's entry, so an entry is never merged into itself.
                 if (!object.ReferenceEquals(this.assetType.LoadSpan, this.LoadSpan.AssetType))
                 {
                  this.LoadSpan.AssetType.Merge(this.assetType.LoadSpan);
                  this.assetType.SetLoadSpan(this.LoadSpan.AssetType);
                 }

                 this.assetType.SetReadOnly();
             }
         }
      }

      /// <summary>
      /// Repeats the AssetType pattern: lazy Fill, a placeholder in place of null, and a shared
      /// load span entry on assignment.
      /// </summary>
      public virtual AssetCustomNotification AssetCustomNotification
      {
         get
         {
            if (!this.IsLoading && !this.IsNew && this.LoadSpan.AssetCustomNotification.State == LoadSpanState.Initial)
            {
               if (!this.LoadSpan.AssetCustomNotification.Load)
               {
                  this.LogLazyLoad();
                  this.LoadSpan.AssetCustomNotification.Load = true;
               }
               AssetTypeCustomNotificationMapService.Fill((AssetTypeCustomNotificationMap)this);
            }

            if (this.assetCustomNotification == null)
            {
               this.assetCustomNotification = new AssetCustomNotification();

               this.LoadSpan.AssetCustomNotification.Merge(this.assetCustomNotification.LoadSpan);
               this.assetCustomNotification.SetLoadSpan(this.LoadSpan.AssetCustomNotification);

               this.assetCustomNotification.SetReadOnly();
            }

            return this.assetCustomNotification;
         }
         set
         {
            this.VerifyIsEditable();

            AssetCustomNotification newValue = value;

            if (this.IsLoading)
            {
               this.LoadSpan.AssetCustomNotification.SetState(LoadSpanState.Loaded);
            }
            else if (
               (this.LoadSpan.AssetCustomNotification.State == LoadSpanState.Initial) ||
               (this.assetCustomNotification != newValue)
            )
            {
               this.LoadSpan.AssetCustomNotification.SetState(LoadSpanState.Dirty);
            }

            this.assetCustomNotification = newValue;

             if (this.assetCustomNotification != null)
             {
                 if (!object.ReferenceEquals(this.assetCustomNotification.LoadSpan, this.LoadSpan.AssetCustomNotification))
                 {
                  this.LoadSpan.AssetCustomNotification.Merge(this.assetCustomNotification.LoadSpan);
                  this.assetCustomNotification.SetLoadSpan(this.LoadSpan.AssetCustomNotification);
                 }

                 this.assetCustomNotification.SetReadOnly();
             }
         }
      }

      /// <summary>
      /// Unlike the constructor, this stores the given instance itself, so the caller and this
      /// entity share one object; null throws ArgumentNullException.
      /// </summary>
      internal void SetLoadSpan(AssetTypeCustomNotificationMapLoadSpan loadSpan)
      {
         if (loadSpan == null)
         {
            throw new ArgumentNullException("loadSpan");
         }

         this.loadSpan = loadSpan;
      }

      /// <summary>
      /// Children that are still null are skipped rather than given placeholders, so SetReadOnly
      /// reaches only related entities that are already present.
      /// </summary>
      internal override void SetReadOnly()
      {
         base.SetReadOnly();
         if (this.assetType != null)
         {
            this.assetType.SetReadOnly();
         }
         if (this.assetCustomNotification != null)
         {
            this.assetCustomNotification.SetReadOnly();
         }
      }
   }
}
