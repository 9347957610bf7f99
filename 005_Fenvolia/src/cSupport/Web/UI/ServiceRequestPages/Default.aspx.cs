using System;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Web.UI.ServiceRequestPages
{
	/// <summary>
	/// The service request that Select Services opens for a customer (TabMenu): the catalog entry
	/// chosen (ServiceRequestID, or 0 for the whole catalog, ServiceID) with its sub-services, the
	/// chosen entry and the required ones ticked. Order orders the ticked services for the customer
	/// as the service catalog orders them (each entry's change or purchase template, link or
	/// placeholder) and lists the changes and purchases made.
	/// </summary>
	public class Default : LicensedPageBase
	{
		#region Controls
		protected Label uxLabel_Title;
		protected Label uxLabel_Customer;
		protected Label uxLabel_Description;
		protected CheckBoxList uxCheckBoxList_Services;
		protected Button uxButton_Order;
		protected BulletedList uxBulletedList_Results;
		#endregion

		#region Event Methods
		protected void Page_Load(object sender, EventArgs e)
		{
			if (this.IsPostBack)
			{
				return;
			}

			CustomerLoadSpan customerLoadSpan = new CustomerLoadSpan(false);
			customerLoadSpan.DisplayName.Load = true;
			this.uxLabel_Customer.Text = CustomerService.Get(int.Parse(this.Request.QueryString["CustomerID"]), customerLoadSpan).DisplayName;

			if (int.Parse(this.Request.QueryString["ServiceRequestID"]) > 0)
			{
				ServiceCatalogEntry entry = this.GetServices()[0];
				this.uxLabel_Title.Text = entry.Name;
				this.uxLabel_Description.Text = entry.Description;
			}
			else
			{
				this.uxLabel_Title.Text = ServiceCatalogService.Get(int.Parse(this.Request.QueryString["ServiceID"]), new ServiceCatalogLoadSpan(true)).Name;
			}

			foreach (ServiceCatalogEntry entry in this.GetServices())
			{
				this.AddService(entry, 0);
			}
		}

		protected void uxButton_Order_Click(object sender, EventArgs e)
		{
			BuiltServiceCatalogEntryCollection entries = new BuiltServiceCatalogEntryCollection();
			foreach (ServiceCatalogEntry entry in this.GetServices())
			{
				this.BuildService(entry, entries);
			}

			foreach (ServiceCatalog.OrderResult result in BuiltServiceCatalogEntryService.OrderServices(entries, new Customer(int.Parse(this.Request.QueryString["CustomerID"])), string.Empty))
			{
				this.uxBulletedList_Results.Items.Add(string.Format("{0} {1}: {2}", result.WorkItemType, result.Number, result.Title));
			}
			this.uxButton_Order.Enabled = false;
		}
		#endregion

		#region Methods
		/// <summary>
		/// The chosen entry, or the catalog's root services when none was chosen.
		/// </summary>
		private ServiceCatalogEntryCollection GetServices()
		{
			int entryId = int.Parse(this.Request.QueryString["ServiceRequestID"]);
			if (entryId > 0)
			{
				return new ServiceCatalogEntryCollection { ServiceCatalogEntryService.Get(entryId, new ServiceCatalogEntryLoadSpan(true)) };
			}
			return ServiceCatalogService.Get(int.Parse(this.Request.QueryString["ServiceID"]), new ServiceCatalogLoadSpan(true)).RootServices;
		}

		/// <summary>
		/// Lists an entry, indented by its level, with its cost and its sub-services.
		/// </summary>
		private void AddService(ServiceCatalogEntry entry, int level)
		{
			ListItem item = new ListItem(string.Format("{0}{1}{2}", new string('\u00a0', level * 4), entry.Name, entry.AssociatedCost > 0 ? string.Format(" ({0:C})", entry.AssociatedCost) : string.Empty), entry.Identifier.ToString());
			item.Selected = entry.Required || (level == 0 && entry.Identifier.ToString() == this.Request.QueryString["ServiceRequestID"]);
			this.uxCheckBoxList_Services.Items.Add(item);
			foreach (ServiceCatalogEntry child in entry.Children)
			{
				this.AddService(child, level + 1);
			}
		}

		/// <summary>
		/// Builds a ticked entry for ordering, with its ticked sub-services under it; the ticked
		/// sub-services of an entry left unticked are ordered in its place.
		/// </summary>
		private void BuildService(ServiceCatalogEntry entry, BuiltServiceCatalogEntryCollection entries)
		{
			ListItem item = this.uxCheckBoxList_Services.Items.FindByValue(entry.Identifier.ToString());
			bool ticked = item != null && item.Selected;
			BuiltServiceCatalogEntryCollection children = ticked ? new BuiltServiceCatalogEntryCollection() : entries;
			foreach (ServiceCatalogEntry child in entry.Children)
			{
				this.BuildService(child, children);
			}
			if (!ticked)
			{
				return;
			}

			BuiltServiceCatalogEntry built = new BuiltServiceCatalogEntry();
			built.Name = entry.Name;
			built.ServiceCatalog = new ServiceCatalog(entry.ServiceCatalog.Identifier);
			built.AssociatedCost = entry.AssociatedCost;
			built.Link = entry.Link;
			built.ServiceCatalogEntryId = entry.Identifier;
			built.IsChange = !entry.ChangeTemplate.IsNew;
			built.IsPurchase = !built.IsChange && !entry.PurchaseTemplate.IsNew;
			built.TemplateIdentifier = built.IsChange ? entry.ChangeTemplate.Identifier : entry.PurchaseTemplate.Identifier;
			built.IsPlaceHolder = !built.IsChange && !built.IsPurchase && string.IsNullOrEmpty(entry.Link);
			built.Children = children;
			entries.Add(built);
		}
		#endregion
	}
}
