using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Data.Proxy;

namespace Fenvolia.cSupport.Services
{
  /// <summary>
  /// Static entry points for skills; each call opens and disposes its own SkillProvider.
  /// </summary>
  public class SkillService : ServiceBase
  {
    #region Constructors

		private SkillService() { /* This prevents anyone else from creating and instance of the service,
		                          * and is not typically necessary in derived classes. */ }

    #endregion

    #region Service Methods

		/// <summary>
		/// Get the skill with the specified skill identifier.
		/// </summary>
		/// <param name="identifier">The unique identifier for the skill.</param>
		/// <param name="loadSpan">Specifies which properties to load.</param>
		/// <returns>Returns an instance of a Skill.</returns>
		/// <remarks>
		/// If the property LoadSpan.LoadProperties is set to true, this method will return a fully loaded instance of the Skill.
		/// However, you can choose to only load the values for the skill and defer loading of the other references until they are explicitly accessed.
		/// For example: Suppose a screen displays the Skill and the name of the SupportRep assigned to it.
		/// This person obviously has a reference to the Skill, but may not need all the values of skill.
		/// To improve performance of the screen you could choose to load only the values that are displayed and not the entire Skill object.
		/// If anyone does attempt to access the properties of Skill, the values will come back as the
		/// default null or zero (0), IsDirty and IsNew will come back as false, and the Provider method to get values for the
		/// Skill object will be called for a second time to fully load the Skill object, update the State accordingly, and
		/// refresh the properties. Managing the data loading can highly improve performance of your application,
		/// however, this also requires more thought on how individual components perform.
		/// </remarks>
    public static Skill Get(int identifier, Entities.LoadSpans.SkillLoadSpan loadSpan)
    {
      ValidateIdentifier(identifier);
      ValidateLoadSpan(loadSpan, "loadSpan");
      
			Skill skill = null;

			using (Providers.SkillProvider provider = new Providers.SkillProvider())
			{
				skill = provider.Get(identifier, loadSpan);
			}
			
			// The representative is filled in place only if it was loaded, already exists and full
			// properties were requested.
			if(skill.LoadSpan.SupportRepresentative.State == Entities.LoadSpans.LoadSpanState.Loaded &&
				!skill.SupportRepresentative.IsNew && skill.LoadSpan.SupportRepresentative.LoadProperties)
			{
				SupportRepresentativeService.Fill(skill.SupportRepresentative);
			}
			
			if(skill.LoadSpan.Category.State == Entities.LoadSpans.LoadSpanState.Loaded &&
				!skill.Category.IsNew && skill.LoadSpan.Category.LoadProperties)
			{
				// Unlike the representative, the category is replaced by a newly loaded instance.
				skill.Category = CategoryService.Get(skill.Category.Identifier, skill.LoadSpan.Category);
			}
			

			return skill;
    }

		/// <summary>
		/// Fills the contents of the skills, or recursively fill the
		/// related entities.
		/// </summary>
		/// <remarks>
		/// This method will only perform a fill if the referenced skills' LoadSpan property
		/// is set LoadProperties to true.
		/// </remarks>
		internal static void Fill(Skill skill)
		{
			ValidateEntity(skill, "skill");
			
			// With LoadProperties false this call does nothing, leaving loading deferred.
			if (skill.LoadSpan.LoadProperties)
			{
				using (Providers.SkillProvider provider = new Providers.SkillProvider())
				{
					provider.Fill(skill);
				}
			}
		}

		/// <summary>
		/// Saves a skill to the database. It will either
		/// gather a new identifier for a newly inserted skill,
		/// or will just update the skill.
		/// </summary>
		/// <param name="skill">The skill to save.</param>
		/// <remarks>
		/// If the <see cref="EntityBase.IsDirty" /> property is set to <c>False</c>,
		/// the skill will not be updated. If the <see cref="EntityBase.IsNew" />
		/// property is set to <c>True</c> the skill will be inserted rather than updated.
		/// The new identifier is automatically loaded into the <see cref="EntityBase.Identifier" />
		/// proeprty of the object.
		/// </remarks>
    public static void Save(Skill skill)
    {
      ValidateEntity(skill, "skill", false);
			
			// Nothing changed, so no provider is opened and no load span status is updated.
			if (!skill.LoadSpan.IsDirty)
				return;
			
			// A new skill is only inserted once Level, SupportRepresentative and Category have
			// each been assigned, which leaves their load span state Dirty; updates skip these
			// checks.
			if (skill.IsNew && skill.LoadSpan.Level.State != Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "skill.Level");
			}
			if (skill.IsNew && skill.LoadSpan.SupportRepresentative.State != Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "SupportRepresentative");
			}
			if (skill.IsNew && skill.LoadSpan.Category.State != Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "Category");
			}
			

			using (Providers.SkillProvider provider = new Providers.SkillProvider())
			{
				if (skill.IsNew)
					provider.Insert(skill);
				else
					provider.Update(skill);
			}

			UpdateDirtyLoadSpanStatuses(skill.LoadSpan);
    }

		/// <summary>
		/// Deletes a skill from the database.
		/// </summary>
		public static void Delete(Skill skill)
		{
			ValidateEntity(skill, "skill");

			using (Providers.SkillProvider provider = new Providers.SkillProvider())
			{
				provider.Delete(skill);
			}
		}
		
		/// <summary>
		///	Saves the the list of skills that are contained within the
		/// specified category. Deletes are performed on Skills that were
		/// removed from the category.
		/// </summary>
		public static void SaveSkills(Category category)
		{
			Entities.Collections.SkillCollection dbSkills =
				SkillCollectionService.GetByCategory(category.Skills.LoadSpan, category);

			Entities.Collections.SkillCollection toBeDeleted = new Entities.Collections.SkillCollection();

			List<int> supportRepIds = new List<int>();

			// Skills stored for the category but absent from the in-memory list are gathered first
			// and deleted before any save runs.
			foreach(Skill skill in dbSkills)
			{
				if (!category.Skills.Contains(skill))
					toBeDeleted.Add(skill);
			}

			foreach (Skill skill in toBeDeleted)
			{
				Delete(skill);

				// Representatives whose skills were removed are collected too, so their cached
				// profiles are refreshed even though they no longer have a skill here.
				supportRepIds.Add(skill.SupportRepresentative.Identifier);
			}


			foreach(Skill skill in category.Skills)
			{
				// Every skill in the list is pointed at this category before it is saved.
				skill.Category = category;

				Save(skill);

				// A representative holding several skills in this category is listed once, so each
				// cached profile is reset only once.
				if (!supportRepIds.Contains(skill.SupportRepresentative.Identifier))
					supportRepIds.Add(skill.SupportRepresentative.Identifier);
			}

			// HttpContext.Current is null outside a web request, so no cached profile is reset
			// there; only the database is synced.
			if (System.Web.HttpContext.Current != null)
			{
				foreach (int supportRepId in supportRepIds)
				{
					CurrentRepProxyService.ResetSupportRepresentative(supportRepId);
				}
			}
		}

    #endregion
  }
}
