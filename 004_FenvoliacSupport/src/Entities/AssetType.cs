/*
 * Adds a lazily created custom-notification collection, a conversion from the web-service entity
 * and a Type-returning ToString to the generated asset-type entity. The collection getter may
 * first call AssetTypeService.Fill for a saved entity, then creates an empty collection if none
 * exists. Both the getter and the setter make the collection share the entity's
 * CustomNotifications span. Read-only state reaches the collection from SetReadOnly and at
 * creation, whichever comes first.
 */
using System;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
    public class AssetType : AssetTypeBase
    {
        protected AssetTypeCustomNotificationMapCollection customNotifications;

		public AssetTypeCustomNotificationMapCollection CustomNotifications
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.CustomNotifications.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.CustomNotifications.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.CustomNotifications.Load = true;
					}

					AssetTypeService.Fill(this);
				}

				if (this.customNotifications == null)
				{
					this.customNotifications = new AssetTypeCustomNotificationMapCollection();
					// Merges the new collection's span into the entity's before swapping it in, so
					// the collection and the entity then use one span object.
					this.LoadSpan.CustomNotifications.Merge(this.customNotifications.LoadSpan);
					this.customNotifications.LoadSpan = this.LoadSpan.CustomNotifications;
					this.customNotifications.IsListItemsReadOnly = true;

					if (this.IsReadOnly)
					{
						this.customNotifications.IsReadOnly = true;
					}
				}

				return this.customNotifications;
			}
			set
			{
				this.VerifyIsEditable();

				AssetTypeCustomNotificationMapCollection valueAsset = value;

				if (this.IsLoading)
				{
					this.LoadSpan.CustomNotifications.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.CustomNotifications.State == LoadSpanState.NotLoaded || this.customNotifications != valueAsset)
				{
					this.LoadSpan.CustomNotifications.SetState(LoadSpanState.Dirty);
				}

				this.customNotifications = valueAsset;

				if (this.customNotifications != null)
				{
					// This is a reference comparison, so a collection that already shares this
					// span is not merged again.
					if (this.customNotifications.LoadSpan != this.LoadSpan.CustomNotifications)
					{
						this.LoadSpan.CustomNotifications.Merge(this.customNotifications.LoadSpan);
						this.customNotifications.LoadSpan = this.LoadSpan.CustomNotifications;
					}

					this.customNotifications.IsListItemsReadOnly = true;

					if (this.IsReadOnly)
					{
						this.customNotifications.IsReadOnly = true;
					}
				}
			}
		}


		public AssetType() : 
            base(0)
        {
        }

        public AssetType(int identifier) :
            base(identifier, new AssetTypeLoadSpan(false))
        {
        }

        public AssetType(int identifier, AssetTypeLoadSpan assetTypeLoadSpan) :
            base(identifier, assetTypeLoadSpan)
        {
        }

        public static explicit operator AssetType(WebServices.Entities.AssetType webServiceAssetType)
        {
            // Type is assigned through its setter, so it is trimmed and its span state is updated
            // like any other assignment.
            return new AssetType(webServiceAssetType.Identifier)
            {
                Type = webServiceAssetType.Type
            };
        }

        internal override void SetReadOnly()
        {
            base.SetReadOnly();

			if (this.customNotifications != null)
			{
				this.customNotifications.IsReadOnly = true;
			}

		}

        public override string ToString()
        {
            // Setting Load first makes the Type getter skip its lazy-load log while still calling
            // Fill if the value is not loaded.
            this.LoadSpan.Type.Load = true;

            return this.Type;
        }
    }
}
