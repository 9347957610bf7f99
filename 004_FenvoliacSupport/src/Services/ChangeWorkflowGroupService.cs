namespace Fenvolia.cSupport.Services
{
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	
	using Fenvolia.Data.Access;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Providers;
	using Fenvolia.cSupport.Services;
	
	/// <summary>
	/// Service class for ChangeWorkflowGroup entities. External presentation and business logic components
	/// should call members of this class rather than DAO classes directly.
	/// </summary>
	public class ChangeWorkflowGroupService : ServiceBase
	{
		#region Constructors
		/// <summary>
		/// Private constructor overrides default public constructor.
		/// </summary>
		private ChangeWorkflowGroupService()
		{
		}
		#endregion // Constructors

		#region Public Methods

		#region Get

		/// <summary>
		/// Gets ChangeWorkflowGroup for the specified identifier.
		/// </summary>
		public static Fenvolia.cSupport.Entities.ChangeWorkflowGroup Get(int identifier, ChangeWorkflowGroupLoadSpan loadSpan)
		{
			// The identifier and load span are checked before any provider is opened, so invalid
			// arguments never reach storage.
			ServiceBase.ValidateIdentifier(identifier);
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

			Fenvolia.cSupport.Entities.ChangeWorkflowGroup changeWorkflowGroup = null;

			// The provider is released before the linked change is filled, so that fill runs
			// outside this using block.
			using (ChangeWorkflowGroupProvider dao = new ChangeWorkflowGroupProvider())
			{
				changeWorkflowGroup = dao.Get(identifier, loadSpan);
			}

			// The linked change is filled only when it was loaded, already exists in storage, and
			// its own span asks for properties. A new placeholder change is returned as it is.
			if( changeWorkflowGroup.LoadSpan.Change.State == LoadSpanState.Loaded && !changeWorkflowGroup.Change.IsNew && changeWorkflowGroup.LoadSpan.Change.LoadProperties )
			{
				ChangeService.Fill(changeWorkflowGroup.Change);
			}

			return changeWorkflowGroup;
		}
		#endregion

		#region Fill

		/// <summary>
		/// Loads linked / related child entities as defined by the LoadSpan object.
		/// </summary>
		internal static void Fill(Fenvolia.cSupport.Entities.ChangeWorkflowGroup changeWorkflowGroup)
		{
			ServiceBase.ValidateEntity(changeWorkflowGroup, "changeWorkflowGroup");

			if( changeWorkflowGroup.LoadSpan.LoadProperties )
			{
				using( ChangeWorkflowGroupProvider dao = new ChangeWorkflowGroupProvider() )
				{
					dao.Fill(changeWorkflowGroup);
				}
			}
		}
		#endregion

		#region Save
		/// <summary>
		/// Saves the specified ChangeWorkflowGroup.
		/// </summary>
		public static void Save(Fenvolia.cSupport.Entities.ChangeWorkflowGroup changeWorkflowGroup)
		{
			ServiceBase.ValidateEntity(changeWorkflowGroup, "changeWorkflowGroup", false);

			// If no field in the span is dirty, nothing has changed, so Save returns without
			// opening a provider or touching span statuses.
			if (changeWorkflowGroup.LoadSpan.IsDirty == false)
			{
				return;
			}
			using (ChangeWorkflowGroupProvider dao = new ChangeWorkflowGroupProvider())
			{
				if (changeWorkflowGroup.IsNew)
				{
					dao.Insert(changeWorkflowGroup);
				}
				else
				{
					dao.Update(changeWorkflowGroup);
				}
			}
			// This runs only after Insert or Update succeeds. If either throws, this call is
			// skipped and the dirty states are left for a retry.
			ServiceBase.UpdateDirtyLoadSpanStatuses(changeWorkflowGroup.LoadSpan);
		}
		#endregion
	
		#region Delete
		/// <summary>
		/// Deletes the specified ChangeWorkflowGroup.
		/// </summary>
		public static void Delete(Fenvolia.cSupport.Entities.ChangeWorkflowGroup changeWorkflowGroup)
		{
			ServiceBase.ValidateEntity(changeWorkflowGroup, "changeWorkflowGroup");

			using (ChangeWorkflowGroupProvider dao = new ChangeWorkflowGroupProvider())
			{
				dao.Delete(changeWorkflowGroup);
			}
		}
		#endregion

		#endregion // Public Methods
	}
}
