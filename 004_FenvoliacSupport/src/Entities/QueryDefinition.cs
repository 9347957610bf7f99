/*
 * Describes a saved query as columns, joins and a pending-deletion option, and converts it to and
 * from XML text with one shared XmlSerializer. The serializer is built once, on first use, and
 * registers the filter types so derived filter objects inside the graph can be written and read.
 * Deserialize turns null or empty text into a blank definition. The list properties create empty
 * lists on demand, so callers can search them without null checks.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.Xml;
using System.IO;

namespace Fenvolia.cSupport.Entities
{
	[Serializable]
	[XmlRoot("Query")]
	public class QueryDefinition
	{
		private static XmlSerializer _serializer;

		private static XmlSerializer Serializer
		{
			get
			{
				// Double-checked lock: the outer test skips locking once the serializer is built,
				// and the inner one stops two threads that both passed the first test from each
				// constructing it.
				if (_serializer == null)
				{
					lock (_serializerLock)
					{
						if (_serializer == null)
						{
							// Every filter subclass that can appear must be listed here, because
							// XmlSerializer throws for a derived type it was not told about.
							_serializer = new XmlSerializer(
								typeof(QueryDefinition),
								new Type[] { 
									typeof(DateQueryFilter),
									typeof(DateOnlyQueryFilter),
									typeof(TimeQueryFilter),
									typeof(MonthYearQueryFilter),
									typeof(DateAsIntegerQueryFilter),
									typeof(DateTimeQueryFilter),
									typeof(ElapsedDaysQueryFilter),
									typeof(ElapsedTimeQueryFilter),
									typeof(YearQueryFilter),
									
									typeof(BooleanQueryFilter),
									typeof(NumberQueryFilter),
									typeof(EnumQueryFilter),
									typeof(StringQueryFilter),
									typeof(SupportRepQueryFilter),
									typeof(SupportRepGroupQueryFilter)
								}
							);
						}
					}
				}

				return _serializer;
			}
		}

		private PendingDeletionMode _pendingDeletionOption = PendingDeletionMode.None;

		public QueryDefinition()
		{ }

		public enum RequiredFeatures
		{
			/// <summary>
			/// Values are set explicitly, so reordering members does not change their numbers.
			/// </summary>
			None = -1,
		 
			// Base features
			StandardLicense = 1,
			ServiceDeskLicense = 2,

			//Optional CORE features
			CMDB = 3,
			ApprovalCycles = 4,
			Assets = 5,
			Change = 6,
			Purchasing = 7,
			OthersToNotify = 8,
			EUD = 9,
			ServiceCatalog = 10,
			Acknowledgment = 11,
			Categories = 12,
			ServiceContract = 13,
			ChangeCustomNumber = 14,
			IncidentShortDescription = 15,
			IncidentFollowupDate = 16,
			IncidentImpactUrgency = 17,
			IncidentCustomNumber = 18,
			KnowledgeRating = 19,
			ProblemCustomNumber = 20,
			PurchaseCustomNumber = 21,
			ServiceContractCustomNumber = 22,
			MultiLevelCompanies = 23,
			KnowledgeUsefulness = 24
		}

		[Serializable]
		public enum PendingDeletionMode
		{
			/// <summary>
			/// The later members count up from -1, so Exclude is 0, Include 1 and Exclusive 2.
			/// </summary>
			None = -1,
			Exclude,
			Include,
			Exclusive
		}
		
		public string Serialize()
		{
			var stringWriter = new StringBuilder();

			try
			{
				// Disposing the writer flushes it, so the StringBuilder holds the full document
				// only after the using block ends.
				using (XmlWriter writer = XmlWriter.Create(stringWriter))
					Serializer.Serialize(writer, this);
			}
			catch (Exception ex)
			{
				string exMessage = ex.Message;
				// Rethrows the same exception with its original stack trace.
				throw;
			}
			
			return stringWriter.ToString();
		}

		public static QueryDefinition Deserialize(string serializedQueryBuilder)
		{
			// Null or empty text gives a fresh definition rather than an error, while malformed
			// XML throws from the serializer.
			if (string.IsNullOrEmpty(serializedQueryBuilder))
				return new QueryDefinition();

			using (TextReader reader = new StringReader(serializedQueryBuilder))
				return Serializer.Deserialize(reader) as QueryDefinition;
		}

		[XmlAttribute("PendingDeletionOption")]
		public PendingDeletionMode PendingDeletionOption
		{
			get { return _pendingDeletionOption; }
			set { _pendingDeletionOption = value; }
		}

		[XmlAttribute("PendingDeletionColumn")]
		public string PendingDeletionColumn
		{
			get { return _pendingDeletionColumn; }
			set { _pendingDeletionColumn = value; }
		}

		[XmlArray("QueryColumns"), XmlArrayItem("QueryColumn")]
		public List<QueryColumn> Columns
		{
			get
			{
				// Created on first read, so the list is never null; Joins below works the same
				// way.
				if (_columns == null)
					_columns = new List<QueryColumn>();

				return _columns;
			}
			set { _columns = value; }
		}
		private List<QueryColumn> _columns;

		private string _pendingDeletionColumn;

		[XmlArrayItem("QueryJoin")]
		[XmlArray("QueryJoins")]
		public List<QueryJoin> Joins
		{
			get
			{
				if (_joins == null)
					_joins = new List<QueryJoin>();

				return _joins;
			}
			set { _joins = value; }
		}
		private List<QueryJoin> _joins;

		private static object _serializerLock = new object();
	}
}
