/*
 * Extends the generated mobile search provider so that a search's filter list is stored as XML
 * text in SearchFiltersXml. Insert and Update serialize the filters into that text before the base
 * write when the filter span is Loaded or Dirty. Get, Fill and LoadCollection turn the stored text
 * back into a list when the load span asks for filters. Delete runs its own parameterized SQL
 * through the shared DataAccessService.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	internal class MobileSearchProvider : MobileSearchProviderBase
	{
		#region Members

		internal class DataDefinitions : MobileSearchProviderBase.DataDefinitionsBase
		{
			#region Construction

			public DataDefinitions() : base() { }

			#endregion
		}

		#endregion

		#region Methods

		#region Logic

		internal override MobileSearch Get(int identifier, MobileSearchLoadSpan loadSpan)
		{
			MobileSearch mobileSearch = base.Get(identifier, loadSpan);

			if (loadSpan.SearchFilters.Load)
			{
				// The filters are assigned between SetLoadingStatus(true) and
				// SetLoadingStatus(false), so the assignment happens while the entity is flagged
				// as loading.
				mobileSearch.SetLoadingStatus(true);
				mobileSearch.SearchFilters = this.DeserializeSearchFilters(mobileSearch.SearchFiltersXml);
				mobileSearch.SetLoadingStatus(false);
			}

			return mobileSearch;
		}

		#region FillEntity

		internal override void Fill(MobileSearchBase mobileSearch)
		{
			base.Fill(mobileSearch);

			// The result of the as cast is used without a null check, so callers must pass a
			// MobileSearch.
			MobileSearch entity = mobileSearch as MobileSearch;

			// A Dirty filter span is skipped, so filters already changed in memory are kept rather
			// than replaced from SearchFiltersXml.
			if (entity.LoadSpan.SearchFilters.Load && entity.LoadSpan.SearchFilters.State != LoadSpanState.Dirty)
			{
				entity.SetLoadingStatus(true);
				entity.SearchFilters = this.DeserializeSearchFilters(entity.SearchFiltersXml);
				entity.SetLoadingStatus(false);
			}
		}

		#endregion

		#region Insert

		internal override void Insert(MobileSearch mobileSearch)
		{
			// Filters in any other state are not serialized, and SearchFiltersXml keeps its
			// current value.
			if (mobileSearch.LoadSpan.SearchFilters.State == LoadSpanState.Loaded ||
				mobileSearch.LoadSpan.SearchFilters.State == LoadSpanState.Dirty)
			{
				mobileSearch.SearchFiltersXml = this.SerializeSearchFilters(mobileSearch.SearchFilters);
			}

			// base.Insert runs after serialization, so it sees the updated XML.
			base.Insert(mobileSearch);
		}

		#endregion

		#region Update

		internal override void Update(MobileSearch mobileSearch)
		{
			if (mobileSearch.LoadSpan.SearchFilters.State == LoadSpanState.Loaded ||
				mobileSearch.LoadSpan.SearchFilters.State == LoadSpanState.Dirty)
			{
				mobileSearch.SearchFiltersXml = this.SerializeSearchFilters(mobileSearch.SearchFilters);
			}

			base.Update(mobileSearch);
		}

		#endregion

		#region LoadCollection

		protected override MobileSearchCollection LoadCollection(MobileSearchLoadSpan loadSpan, EntityQuery query)
		{
			MobileSearchCollection mobileSearches = base.LoadCollection(loadSpan, query);

			if (loadSpan.SearchFilters.Load)
			{
				// Each loaded item gets its own deserialized list from its own stored XML.
				foreach (MobileSearch mobileSearch in mobileSearches)
				{
					mobileSearch.SetLoadingStatus(true);
					mobileSearch.SearchFilters = this.DeserializeSearchFilters(mobileSearch.SearchFiltersXml);
					mobileSearch.SetLoadingStatus(false);
				}
			}

			return mobileSearches;
		}

		#endregion

		#region Delete

		internal void Delete(MobileSearch mobileSearch)
		{
			this.ValidateEntity(mobileSearch, "mobileSearch");

			StringBuilder sql = new StringBuilder();
			sql.Append("DELETE FROM MOBILE_SEARCHES ");
			sql.Append("WHERE ID = @identifier");

			try
			{
				// Parameters live on the shared DataAccessService and must be added before
				// Execute.
				base.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, mobileSearch.Identifier);

				base.DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			finally
			{
				// Clearing in finally keeps @identifier from leaking into the next command, even
				// when Execute throws.
				base.DataAccessService.ClearParameters();
			}
		}

		#endregion

		#region Serialization

		private string SerializeSearchFilters(List<EntityQuery.SearchFilter> searchFilters)
		{
			StringBuilder sb = new StringBuilder();

			// The writer is disposed before sb.ToString, so all of its output is flushed into the
			// builder.
			using (XmlWriter xmlWriter = XmlWriter.Create(sb))
			{
				XmlSerializer serializer = new XmlSerializer(typeof(List<EntityQuery.SearchFilter>));
				serializer.Serialize(xmlWriter, searchFilters);
			}

			return sb.ToString();
		}

		private List<EntityQuery.SearchFilter> DeserializeSearchFilters(string serializedSearchFilters)
		{
			// Null or empty XML gives a new empty list, never null, for example when a row has no
			// stored filters.
			if (serializedSearchFilters == null || serializedSearchFilters == string.Empty)
				return new List<EntityQuery.SearchFilter>();

			using (TextReader reader = new StringReader(serializedSearchFilters))
			{
				XmlSerializer serializer = new XmlSerializer(typeof(List<EntityQuery.SearchFilter>));
				// Malformed XML throws from Deserialize; a root of another type yields null
				// through the as cast.
				return serializer.Deserialize(reader) as List<EntityQuery.SearchFilter>;
			}
		}

		#endregion

		#endregion

		#endregion
	}
}
