using System;
using System.Transactions;

using Fenvolia.Data;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	public class ChangeScheduleRelationshipService : ServiceBase
	{
		
		#region Constructor(s)
		
		
		private ChangeScheduleRelationshipService()
		{
		}

		
		#endregion

	
		#region CRUD
		
		
		public static ChangeScheduleRelationship Get(int identifier, ChangeScheduleRelationshipLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");
			ChangeScheduleRelationship changeScheduleRelationship = null;
			
			using(ChangeScheduleRelationshipProvider provider = new ChangeScheduleRelationshipProvider())
			{
				changeScheduleRelationship = provider.Get(identifier, loadSpan);
			}

		    // Parent and Child are both changes. Each is filled through ChangeService on its own,
		    // under the same span conditions.
		    if (changeScheduleRelationship.LoadSpan.Parent.State == LoadSpanState.Loaded && !changeScheduleRelationship.Parent.IsNew && changeScheduleRelationship.LoadSpan.Parent.LoadProperties)
		    {
                ChangeService.Fill(changeScheduleRelationship.Parent);	    
		    }
		
		    if (changeScheduleRelationship.LoadSpan.Child.State == LoadSpanState.Loaded && !changeScheduleRelationship.Child.IsNew && changeScheduleRelationship.LoadSpan.Child.LoadProperties)
		    {
                ChangeService.Fill(changeScheduleRelationship.Child);	    
		    }
		
			return changeScheduleRelationship;
		}
		
		
		internal static void Fill(ChangeScheduleRelationship changeScheduleRelationship)
		{
			ValidateEntity(changeScheduleRelationship, "changeScheduleRelationship");
			
			if (changeScheduleRelationship.LoadSpan.LoadProperties)
			{
				using(ChangeScheduleRelationshipProvider provider = new ChangeScheduleRelationshipProvider())
				{
					provider.Fill(changeScheduleRelationship);
				}
			}
		}

		
		public static void Save(ChangeScheduleRelationship changeScheduleRelationship)
		{
			ValidateEntity(changeScheduleRelationship, "changeScheduleRelationship", false);
			
			// If none of the properties have been changed, then just return
            if (!changeScheduleRelationship.LoadSpan.IsDirty) {
			    return;
			}
			
			// Required on every save. An insert must assign both Parent and Child; an update
			// accepts them either reassigned or as loaded.
			if (changeScheduleRelationship.LoadSpan.Parent.State != LoadSpanState.Dirty && (changeScheduleRelationship.IsNew || changeScheduleRelationship.LoadSpan.Parent.State != LoadSpanState.Loaded))
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "Parent");
			}	
			
			if (changeScheduleRelationship.LoadSpan.Child.State != LoadSpanState.Dirty && (changeScheduleRelationship.IsNew || changeScheduleRelationship.LoadSpan.Child.State != LoadSpanState.Loaded))
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "Child");
			}	
			
			// Reached only when both ends are dirty or loaded, so the provider always gets both
			// Parent and Child.
			using(ChangeScheduleRelationshipProvider provider = new ChangeScheduleRelationshipProvider())
			{
				if (changeScheduleRelationship.IsNew)
				{
					provider.Insert(changeScheduleRelationship);
				}
				else 
				{
					provider.Update(changeScheduleRelationship);
				}
			}
			
			// Update the LoadSpan statuses so the object can be saved again without
			// requireldy having an new or modified instance fetched from the database
		    UpdateDirtyLoadSpanStatuses(changeScheduleRelationship.LoadSpan);
		}
		
		
		public static void Delete(ChangeScheduleRelationship changeScheduleRelationship)
		{
			ValidateEntity(changeScheduleRelationship, "changeScheduleRelationship");
					
			using (ChangeScheduleRelationshipProvider provider = new ChangeScheduleRelationshipProvider())
			{
				provider.Delete(changeScheduleRelationship);
			}
		}
		
		
		#endregion

	}
}
