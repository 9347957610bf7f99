using System;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// <para>Entity class which represents the persistence object for the Problem_ table.</para>
    /// <para>Created by: Fenvolia.Orm.Entity v2.0.4.14</para>
    /// </summary>
    /// <remarks>Add custom code to this file.</remarks>
    [Serializable]
    public class Product : ProductBase
	{
		#region Constructors
		
		/// <summary>
		/// <para>Initializes a new instance of Product.</para>
		/// </summary>
		public Product() : 
				base(0) 
		{
		}
	
		/// <summary>
		/// <para>Initializes a new instance of Product based upon passed values for each
		///		of the required fields (not null and no default value) of the database table.
		/// </para>
		/// </summary>
		public Product(int identifier) 
				: base(identifier, new ProductLoadSpan(false))
		{ 
		}
		
		/// <summary>
		/// <para>Initializes a new instance of Product based upon passed values for each
		///		of the required fields (not null and no default value) of the database table.
		/// </para>
		/// </summary>
		public Product(int identifier, ProductLoadSpan productLoadSpan)
				: base(identifier, productLoadSpan)
		{ 
		}

		#endregion	
		
		#region Operator Overloads
        /// <summary>
        /// Copies the name and the two flags from a web-service product. A null record throws when
        /// Identifier is read.
        /// </summary>
        public static explicit operator Product(cSupport.WebServices.Entities.Product webServiceProduct)
        {
            Product product = new Product(webServiceProduct.Identifier);

            product.Name = webServiceProduct.Name;
            product.AvailableToEUD = webServiceProduct.AvailableToEUD;
            product.AllowPartialQuantities = webServiceProduct.AllowPartialQuantities;

            // Links an asset type only when one is present with a positive identifier. Otherwise
            // AssetType keeps its default.
            if (webServiceProduct.AssetType != null && webServiceProduct.AssetType.Identifier > 0)
            {
                // Starts with nothing loaded, then loads only Type. Other asset-type fields from
                // the record are not copied.
                AssetTypeLoadSpan assetTypeLoadSpan = new AssetTypeLoadSpan(false);
                assetTypeLoadSpan.Type.Load = true;
                product.AssetType = new AssetType(webServiceProduct.AssetType.Identifier, assetTypeLoadSpan);
            }

            return product;
        }
		#endregion
		
		#region Private Methods
		/// <summary>
		/// Sets all properties and collections to a ReadOnly state.
		/// </summary>
		internal override void SetReadOnly()
		{
			// Defers entirely to the base.
			base.SetReadOnly();
		}
		#endregion

    }
}
