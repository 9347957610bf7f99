/*
 * Base page that, on the first request only, copies the entity's public instance properties into
 * TextBox controls whose IDs equal the property names. The copy is attached to Load in OnInit.
 * Postbacks skip it, so edits made by the user are kept.
 */
namespace Fenvolia.cSupport.Web.UI
{
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using Fenvolia.cSupport.Entities;
    using System.Reflection;

    public class EditPage : LicensedPageBase
    {
        /// <summary>
        /// Derived pages must override this to return an entity, because the Load handler calls
        /// GetType on the result.
        /// </summary>
        protected virtual EntityBase GetEntity()
        {
            return null;
        }

        protected override void OnInit(EventArgs e)
        {
            this.Load += new EventHandler(EditPage_Load);
            base.OnInit(e);
        }

        void EditPage_Load(object sender, EventArgs e)
        {
            if (this.IsPostBack)
                return;

            // get the entity
            EntityBase entity = this.GetEntity();

            // get the type info about this entity
            Type entityType = entity.GetType();

            // get all the properties of the entity
            PropertyInfo[] props = entityType.GetProperties( 
                BindingFlags.Instance | 
                BindingFlags.Public);

            foreach (PropertyInfo prop in props)
            {
                // look for a control named after the property
                Control propControl = this.FindControl(prop.Name);

                // only set value to textboxes
                if (propControl is TextBox)
                    ((TextBox)propControl).Text = Convert.ToString(prop.GetValue(entity, null));
            }
        }
    }
}
