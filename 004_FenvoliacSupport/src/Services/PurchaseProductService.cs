namespace Fenvolia.cSupport.Services
{
	public class PurchaseProductService : ServiceBase
	{
		#region Constructors

		/// <summary>
		/// The constructor is private because every member is static, so no instance is ever
		/// created.
		/// </summary>
		private PurchaseProductService()
		{
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Get a purchase product by id.
		/// </summary>
		/// <param name="identifier">The id of the purchase product to get.</param>
		/// <param name="loadSpan">What data to load for the purchase product.</param>
		/// <returns>The purchase product with the given identifier.</returns>
		public static Entities.PurchaseProduct Get(int identifier, Entities.LoadSpans.PurchaseProductLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			Entities.PurchaseProduct purchaseProduct = null;
			using (Providers.PurchaseProductProvider purchaseProductProvider = new Providers.PurchaseProductProvider())
			{
				purchaseProduct = purchaseProductProvider.Get(identifier, loadSpan);
			}
			// The linked purchase and vendor product are filled only when they were loaded, are
			// not new, and their spans ask for properties. A new entity has nothing stored to fill
			// from.
			if (purchaseProduct.LoadSpan.Purchase.State == Entities.LoadSpans.LoadSpanState.Loaded && !purchaseProduct.Purchase.IsNew && purchaseProduct.LoadSpan.Purchase.LoadProperties)
			{
				PurchaseService.Fill(purchaseProduct.Purchase);
			}
			if (purchaseProduct.LoadSpan.VendorProduct.State == Entities.LoadSpans.LoadSpanState.Loaded && !purchaseProduct.VendorProduct.IsNew && purchaseProduct.LoadSpan.VendorProduct.LoadProperties)
			{
				VendorProductService.Fill(purchaseProduct.VendorProduct);
			}
			return purchaseProduct;
		}
		#endregion

		#region Internal Methods

		/// <summary>
		/// Fill a purchase product 
		/// </summary>
		/// <param name="purchaseProduct">The purchase product to fill.</param>
		internal static void Fill(Entities.PurchaseProduct purchaseProduct)
		{
			ValidateEntity(purchaseProduct, "purchaseProduct");

			// Fill does nothing unless the span asks for properties.
			if (purchaseProduct.LoadSpan.LoadProperties)
			{
				using (Providers.PurchaseProductProvider purchaseProductProvider = new Providers.PurchaseProductProvider())
				{
					purchaseProductProvider.Fill(purchaseProduct);
				}
			}
		}

		/// <summary>
		/// Save a purchase product.
		/// </summary>
		/// <param name="purchaseProduct">The purchase product to save.</param>
		public static void Save(Entities.PurchaseProduct purchaseProduct)
		{
			ValidateEntity(purchaseProduct, "purchaseProduct", false);

			// Nothing is written when the span reports no changes.
			if (purchaseProduct.LoadSpan.IsDirty)
			{
				using (Providers.PurchaseProductProvider purchaseProductProvider = new Providers.PurchaseProductProvider())
				{
					if (purchaseProduct.IsNew)
					{
						purchaseProductProvider.Insert(purchaseProduct);
					}
					else
					{
						purchaseProductProvider.Update(purchaseProduct);
					}
				}

				// This runs only after the insert or update returns, so a failed write leaves the
				// span dirty and a later Save tries again.
				UpdateDirtyLoadSpanStatuses(purchaseProduct.LoadSpan);
			}
		}

		/// <summary>
		/// Delete a purchase product.
		/// </summary>
		/// <param name="purchaseProduct">The purchase product to delete.</param>
		public static void Delete(Entities.PurchaseProduct purchaseProduct)
		{
			ValidateEntity(purchaseProduct, "purchaseProduct");

			using (Providers.PurchaseProductProvider purchaseProductProvider = new Providers.PurchaseProductProvider())
			{
				purchaseProductProvider.Delete(purchaseProduct);
			}
		}

		#endregion
	}
}
