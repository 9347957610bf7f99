/*
 * Wraps the generated purchase status entity, converts the web service form into it and builds
 * display text for the IStatus contract. Conversion copies the label, position and end-user label,
 * and maps Type by its numeric value. ToString and Display share one rule: the label alone when it
 * already matches the type name, otherwise the label followed by the type name in parentheses.
 */
using System;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
    public class PurchaseStatus : Fenvolia.cSupport.Entities.Generated.PurchaseStatusBase, IStatus
    {
        #region Methods

        #region Constructors

        public PurchaseStatus()
            : base()
        {
        }

        public PurchaseStatus(Int32 identifier)
            : base(identifier, new LoadSpans.PurchaseStatusLoadSpan(false))
        {
        }

        public PurchaseStatus(Int32 identifier, LoadSpans.PurchaseStatusLoadSpan purchaseStatusLoadSpan)
            : base(identifier, purchaseStatusLoadSpan)
        {
        }

        #endregion

        #region WebService Converter

        public static explicit operator PurchaseStatus(Fenvolia.cSupport.WebServices.Entities.PurchaseStatus webServicePurchaseStatus)
        {
            PurchaseStatus coreEntity = new PurchaseStatus(webServicePurchaseStatus.Identifier);

            // Scalar Member
            coreEntity.Label = webServicePurchaseStatus.Label;
            coreEntity.Position = webServicePurchaseStatus.Position;
            coreEntity.EudLabel = webServicePurchaseStatus.EudLabel;
            // The web service enum is cast through int, so types are matched by number, not by
            // member name.
            coreEntity.Type = (Fenvolia.cSupport.Entities.PurchaseStatusTypes)(int)webServicePurchaseStatus.Type;

            return coreEntity;
        }

        #endregion

        #region Internal Methods

        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }

        #endregion

        #region ToString()

        public override string ToString()
        {
            // Flags Label and Type for loading before they are read; Display below reads them
            // without setting these flags.
            LoadSpan.Label.Load = true;
            LoadSpan.Type.Load = true;
            // Label is lowercased and trimmed, but the type name is only lowercased. With a type
            // named Approved, a Label of "Approved " returns "Approved " with its space, while
            // "Awaiting sign-off" gives "Awaiting sign-off (Approved)". Label must not be null.
            if (this.Label.ToLower().Trim() == this.Type.ToString().ToLower())
            {
                return this.Label;
            }
            else
            {
                return this.Label + " (" + this.Type.ToString() + ")";
            }
        }

        #endregion

        #endregion

        #region Implement IStatus

        /// <summary>
        /// contains a string the represents the key for the list
        /// </summary>
        public string TypeLabel 
        { 
            get 
            {
                return Type.ToString();
            } 
        }

        /// <summary>
        /// This property is used when its type is not directly accessible.  For example: 
        /// when the LINQ operators are used to query over these objects or when they
        /// are translated into a remote form.
        /// </summary>
        public string Display 
        { 
            get 
            {
                String result = String.Empty;
                // Same comparison and result as ToString, but the load span flags are left as they
                // are.
                if (this.Label.ToLower().Trim() == this.Type.ToString().ToLower())
                {
                    result = this.Label;
                }
                else
                {
                    result = this.Label + " (" + this.Type.ToString() + ")";
                }
                return result;
            } 
        }

        #endregion
    }
}
