/*
 * Builds an HTML-formatted text that describes how an entity differs from its stored copy. Each
 * public Audit overload rejects null and picks a second argument: for a saved entity it reloads
 * the stored copy through the matching service, and for a new one it passes null. Some overloads
 * also put type-specific lines first. All of them then call the private reflection-based Audit.
 * That method takes the properties marked with AuditableAttribute, keeps those the entity's
 * LoadSpan marks as changed, and joins their GetDetails text in AuditOrder order. GetDetails
 * compares values item by item for lists and custom fields, and EntityToString renders booleans,
 * dates and other values as text. Most lines start with "\r\n- ", so the result reads as a
 * bulleted list.
 */
using System;
using System.Reflection;
using System.Text;
using System.Configuration;
using Fenvolia.Exceptions;
using Fenvolia.Globalization;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers;
using System.Collections;
using System.Workflow.Runtime;
using System.Web;
using Fenvolia.Web;

namespace Fenvolia.cSupport.Services
{
	public class AuditService
	{
		private const string PENDING_DELETION = "PendingDeletion";

		/// <summary>
		/// A saved incident is compared with the copy loaded by its Identifier. A new incident gets
		/// null, which makes the shared Audit treat every value as initial. The overloads down to
		/// PurchaseProduct follow this same pattern.
		/// </summary>
		public static string Audit(Incident incident)
		{
			if (incident == null) 
				throw new ArgumentNullException("incident");
			
			// The stored copy is fetched with the entity's own LoadSpan, so both sides expose the
			// same set of loaded properties for comparison.
			if (!incident.IsNew)
				return Audit(incident, IncidentService.Get(incident.Identifier, incident.LoadSpan));
			 
			return Audit(incident, null);
		}

		public static string Audit(Problem problem)
		{
			if (problem == null)
				throw new ArgumentNullException("problem");
			if (!problem.IsNew)
				return Audit(problem, ProblemService.Get(problem.Identifier, problem.LoadSpan));

			return Audit(problem, null);
		}


		public static string Audit(Change change)
		{
			if (change == null)
				throw new ArgumentNullException("change");
			if (!change.IsNew)
				return Audit(change, ChangeService.Get(change.Identifier, change.LoadSpan));

			return Audit(change, null);
		}

		public static string Audit(FrequentlyAskedQuestion faq)
		{
			if (faq == null)
				throw new ArgumentNullException("FAQ");
			if (!faq.IsNew)
				return Audit(faq, FrequentlyAskedQuestionService.Get(faq.Identifier, faq.LoadSpan));

			return Audit(faq, null);
		}

		public static string Audit(ServiceContract serviceContract)
		{
			if (serviceContract == null)
				throw new ArgumentNullException("serviceContract");
			if (!serviceContract.IsNew)
				return Audit(serviceContract, ServiceContractService.Get(serviceContract.Identifier, serviceContract.LoadSpan));

			return Audit(serviceContract, null);
		}

		public static string Audit(Headline headline)
		{
			if (headline == null)
				throw new ArgumentNullException("headline");
			if (!headline.IsNew)
				return Audit(headline, HeadlineService.Get(headline.Identifier, headline.LoadSpan));

			return Audit(headline, null);
		}

		public static string Audit(Purchase purchase)
		{
			if (purchase == null)
				throw new ArgumentNullException("purchase");
			if (!purchase.IsNew)
				return Audit(purchase, PurchaseService.Get(purchase.Identifier, purchase.LoadSpan));

			return Audit(purchase, null);
		}

		public static string Audit(PurchaseProduct purchaseProduct)
		{
			if (purchaseProduct == null)
				throw new ArgumentNullException("purchaseProduct");
			if (!purchaseProduct.IsNew)
				return Audit(purchaseProduct, PurchaseProductService.Get(purchaseProduct.Identifier, purchaseProduct.LoadSpan));

			return Audit(purchaseProduct, null);
		}

		/// <summary>
		/// For a saved entry, only the property details are returned. A new entry gets a creation
		/// line naming its source first.
		/// </summary>
		public static string Audit(KnowledgeEntry entry)
		{
			if (entry == null)
				throw new ArgumentNullException("Knowledge Entry");
			
			if (!entry.IsNew)
				return Audit(entry, KnowledgeEntryService.Get(entry.Identifier, entry.LoadSpan));

			StringBuilder stringBuilder = new StringBuilder("\r\n- ");
			stringBuilder.Append("New knowledge entry created via ");
			// The sources "Incident Ticket" and "Known Error" add a link to the related incident
			// or problem, which is looked up by the number stored on the entry. Any other source
			// text is lower-cased and HTML-encoded.
			if (entry.Source == "Incident Ticket")
			{
				// The span is created with false and has only Number switched on before the
				// incident is fetched for the link.
				IncidentLoadSpan incidentLoadSpan = new IncidentLoadSpan(false);
				incidentLoadSpan.Number.Load = true;
				stringBuilder.Append(entry.Source);
				stringBuilder.Append(" " + IncidentService.GetIncidentLink(IncidentService.Get(entry.IncidentNumber, incidentLoadSpan)));
			}
			else if (entry.Source == "Known Error")
			{
				ProblemLoadSpan probLoadSpan = new ProblemLoadSpan(false);
				probLoadSpan.Number.Load = true;
				stringBuilder.Append(entry.Source);
				stringBuilder.Append(" " + ProblemService.GetProblemLink(ProblemService.Get(entry.ProblemNumber, probLoadSpan)));
			}
			else
				stringBuilder.Append(HttpUtility.HtmlEncode(entry.Source.ToLower()));
			stringBuilder.Append(".");
			// The creation sentence ends with a period and comes before the property details for
			// the new entry.
			return stringBuilder.ToString() + Audit(entry, null);
		}

		public static string Audit(KnowledgeEntryFeedback entry)
		{
			if (entry == null)
				throw new ArgumentNullException("Knowledge Entry Feedback");

			// In both branches the summary line ("changed" or "added") comes before the property
			// details. The Usefulness overload below works the same way.
			StringBuilder stringBuilder = new StringBuilder("\r\n- ");
			if (!entry.IsNew)
			{
				stringBuilder.Append("Feedback entry changed.");
				return stringBuilder.ToString() + Audit(entry, KnowledgeEntryFeedbackService.Get(entry.Identifier, entry.LoadSpan));
			}

			stringBuilder.Append("Feedback entry added.");
			return stringBuilder.ToString() + Audit(entry, null);
		}

		public static string Audit(KnowledgeEntryUsefulness entry)
		{
			if (entry == null)
				throw new ArgumentNullException("Knowledge Entry Usefulness");

			StringBuilder stringBuilder = new StringBuilder("\r\n- ");
			if (!entry.IsNew)
			{
				stringBuilder.Append("Usefulness entry changed.");
				return stringBuilder.ToString() + Audit(entry, KnowledgeEntryUsefulnessService.Get(entry.Identifier, entry.LoadSpan));
			}

			stringBuilder.Append("Usefulness entry added.");
			return stringBuilder.ToString() + Audit(entry, null);
		}

		public static string Audit(Customer customer)
		{
			StringBuilder stringBuilder = new StringBuilder();
            if (customer == null)
                throw new ArgumentNullException("Customer");

            // For a saved customer, the header lines come in this order: the password line, then
            // the deletion line, then the property details.
            if (!customer.IsNew)
            {
                // A password change is detected only from the LoadSpan state. The password value
                // itself is never written into the audit text here.
                if (customer.LoadSpan.Password.State == LoadSpanState.Dirty)
                    stringBuilder.Append("\r\n- Password set.");

                // The deletion line is written when the PendingDeletion element is Dirty, whatever
                // value it now holds. Company, Asset and ConfigurationItem use the same check.
                if (customer.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
				{
					stringBuilder.Append("\r\n- ");
					stringBuilder.Append("Customer Profile record deleted.");
				}
            
				return stringBuilder.ToString() + Audit(customer, CustomerService.Get(customer.Identifier, customer.LoadSpan));
            }

            // As an example of the source text, CustomerSource.DirectEntry produces "New customer
            // record created via directentry."
            stringBuilder.Append("\r\n- New customer record created via ");
            // Only DirectEntry is lowered. Other sources appear with the enum name as written.
            if (customer.Source == CustomerSource.DirectEntry)
                stringBuilder.Append(customer.Source.ToString().ToLower() + ".");
            else
                stringBuilder.Append(customer.Source.ToString() + ".");

            // A new customer can get both the creation line and the password line before the
            // property details.
            if (customer.LoadSpan.Password.State == LoadSpanState.Dirty)
                stringBuilder.Append("\r\n- Password set.");

            return stringBuilder.ToString() + Audit(customer, null);
		}

		public static string Audit(Company company)
		{
			StringBuilder stringBuilder = new StringBuilder();
            if (company == null)
                throw new ArgumentNullException("company");

            if (!company.IsNew)
            {
                if (company.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
                {
                    stringBuilder.Append("\r\n- ");
                    stringBuilder.Append("Company record deleted.");
                }
                return stringBuilder.ToString() + Audit(company, CompanyService.Get(company.Identifier, company.LoadSpan));
            }

            stringBuilder.Append("\r\n- New company record created via direct entry.");
            return stringBuilder.ToString() + Audit(company, null);
		}

		public static string Audit(Asset asset)
		{
			StringBuilder stringBuilder = new StringBuilder();
            if (asset == null)
                throw new ArgumentNullException("asset");

            if (!asset.IsNew)
            {
                if (asset.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
                {
                    stringBuilder.Append("\r\n- ");
                    stringBuilder.Append("Asset record deleted.");
                }

                return stringBuilder.ToString() + Audit(asset, AssetService.Get(asset.Identifier, asset.LoadSpan));
            }

            stringBuilder.Append("\r\n- New asset record created.");
            return stringBuilder.ToString() + Audit(asset, null);
		}

		public static string Audit(SoftwareLicense softwareLicense)
		{
			StringBuilder stringBuilder = new StringBuilder();
            if (softwareLicense == null)
                throw new ArgumentNullException("softwareLicense");

            // A saved license gets no header line, so the builder is still empty and only the
            // property details are returned.
            if (!softwareLicense.IsNew)
                return stringBuilder.ToString() + Audit(softwareLicense, SoftwareLicenseService.Get(softwareLicense.Identifier, softwareLicense.LoadSpan));

            stringBuilder.Append("\r\n- New Software License Profile created.");
            return stringBuilder.ToString() + Audit(softwareLicense, null);
		}

		public static string Audit(ConfigurationItem configurationItem)
		{
			StringBuilder stringBuilder = new StringBuilder();
            if (configurationItem == null)
                throw new ArgumentNullException("configurationItem");

            if (!configurationItem.IsNew)
			{
				if (configurationItem.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
				{
					stringBuilder.Append("\r\n- ");
					stringBuilder.Append("Configuration Item record deleted.");
				}
                return stringBuilder.ToString() + Audit(configurationItem, ConfigurationItemService.Get(configurationItem.Identifier, configurationItem.LoadSpan));
			}

            stringBuilder.Append("\r\n- New configuration item record created.");
            return stringBuilder.ToString() + Audit(configurationItem, null);
		}

		public static string Audit(ChangeSchedule changeSchedule)
		{
			StringBuilder stringBuilder = new StringBuilder();
            if (changeSchedule == null)
                throw new ArgumentNullException("changeSchedule");

            // Schedules get a fixed "updated" or "created" line before the details. The Schedule
            // overload below does the same.
            if (!changeSchedule.IsNew)
            {
                stringBuilder.Append("\r\n- Schedule updated.");
                return stringBuilder.ToString() + Audit(changeSchedule, ChangeScheduleService.Get(changeSchedule.Identifier, changeSchedule.LoadSpan));
            }

            stringBuilder.Append("\r\n- Schedule created.");
            return stringBuilder.ToString() + Audit(changeSchedule, null);
		}

		public static string Audit(Schedule incidentSchedule)
		{
			StringBuilder stringBuilder = new StringBuilder();
            if (incidentSchedule == null)
                throw new ArgumentNullException("incidentSchedule");

            if (!incidentSchedule.IsNew)
            {
                stringBuilder.Append("\r\n- Schedule updated.");
                return stringBuilder.ToString() + Audit(incidentSchedule, ScheduleService.Get(incidentSchedule.Identifier, incidentSchedule.LoadSpan));
            }

            stringBuilder.Append("\r\n- Schedule created.");
            return stringBuilder.ToString() + Audit(incidentSchedule, null);
		}

		/// <summary>
		/// Compares entity with existingEntity, where null means the entity is new, and returns the
		/// joined detail lines. Both arguments must be of exactly the same runtime type, or an
		/// ArgumentException is thrown.
		/// </summary>
		private static string Audit(EntityBase entity, EntityBase existingEntity)
		{
			StringBuilder stringBuilder = new StringBuilder();
			object loadSpan = null;

			if (entity == null) 
				throw new ArgumentNullException("entity");
			if (existingEntity != null && entity.GetType() != existingEntity.GetType())
				throw new ArgumentException("Parameters must be the same type.");

			// A missing LoadSpan property and a null LoadSpan both surface as FenvoliaException,
			// with the original exception as inner exception.
			try
			{
				// The LoadSpan is read by reflection, so any EntityBase with a public LoadSpan
				// property can be audited. For each auditable property, the LoadSpan must also
				// expose a LoadSpanElement with the same name.
				loadSpan = GetPropertyValue(entity, "LoadSpan");

				if (loadSpan == null)
					throw new NullReferenceException("The LoadSpan property of the Entity to be audited must not be null.");
			}
			catch (Exception ex)
			{
				throw new FenvoliaException("The Entity to be audited must have a public LoadSpan property", ex);
			}

			string displayName;
			bool recordInitialValue, compareAsDate, isCollection;
			int auditOrder;
			bool showDateAndTime;

			LoadSpanElement element = null;
			
			SortedList sortedList = new SortedList();


			// Each public property is inspected, and every AuditableAttribute on it is handled
			// separately.
			foreach (PropertyInfo property in entity.GetType().GetProperties())
			{
				foreach (object custom in property.GetCustomAttributes(false))
				{
					if (custom is AuditableAttribute)
					{
						auditOrder = ((AuditableAttribute)custom).AuditOrder;
						displayName = ((AuditableAttribute)custom).DisplayName;
						// CompareAsDate is honoured only for DateTime properties. This keeps the
						// DateTime cast in EntityToString from being reached for other types.
						compareAsDate = (property.PropertyType == typeof(DateTime) && ((AuditableAttribute)custom).CompareAsDate);
						isCollection = ((AuditableAttribute)custom).IsEntityCollection;
						recordInitialValue = ((AuditableAttribute)custom).RecordInitialValue;
						showDateAndTime = ((AuditableAttribute)custom).ShowDateAndTime;

						// If the LoadSpan has no property with this name, GetPropertyValue throws
						// NullReferenceException. Unlike the LoadSpan lookup above, that exception
						// is not wrapped.
						element = (LoadSpanElement)GetPropertyValue(loadSpan, property.Name);

						// A property is included when its element is Dirty. For a new entity it is
						// also included when RecordInitialValue is set. On a saved entity, a
						// property whose element is not Dirty is skipped even if its value
						// differs.
						if (element.State == LoadSpanState.Dirty || ((existingEntity == null) && recordInitialValue))
						{
							// AuditOrder must be unique only among the properties actually
							// included. The first repeat throws FenvoliaConstraintException,
							// naming the property and the order value.
							if (sortedList.ContainsKey(auditOrder))
								throw new FenvoliaConstraintException("Audit Order of " + entity.GetType().ToString() 
									+ " auditable properties must be unique." + System.Environment.NewLine 
									+ "Property: " + displayName + System.Environment.NewLine
									+ "Order: " + auditOrder.ToString());
							
							sortedList.Add(auditOrder, GetDetails(entity, existingEntity, property.Name, displayName, compareAsDate, showDateAndTime, isCollection));
						}
					}
				}
			}

			// SortedList keeps its int keys in ascending order. Entries added with orders 3, 1 and
			// 2 are therefore written as 1, 2, 3.
			foreach (DictionaryEntry entry in sortedList)
			{
				stringBuilder.Append(entry.Value.ToString());
			}

			return stringBuilder.ToString();
		}


		//-----------------------------------------------------------------------
		// Private methods
		//-----------------------------------------------------------------------

		private static object GetPropertyValue(object container, string propertyName)
		{
			// A null container gives null. A name that matches no public property makes
			// GetProperty return null, so the GetValue call throws NullReferenceException.
			if (container == null) 
				return null;

			return container.GetType().GetProperty(propertyName).GetValue(container, null);
		}

		private static string HtmlText(object value)
		{
			// Null becomes an empty string. Any other value is HTML-encoded from its ToString
			// text.
			return value == null ? string.Empty : HttpUtility.HtmlEncode(value.ToString());
		}

		/// <summary>
		/// Returns the detail lines for one property. It follows one of three paths: custom field
		/// collections, other lists, and single values.
		/// </summary>
		private static string GetDetails(EntityBase entity, EntityBase existingEntity, string propertyName, string displayName,
							bool auditAsDate, bool auditDateAndTime, bool auditAsCollection)
		{
			StringBuilder stringBuilder = new StringBuilder();

			object currentProperty = GetPropertyValue(entity, propertyName);
            object existingProperty = null;
            
			if (auditAsCollection)
			{
				// Before each field's Definition is read, its Label and DefaultValue load flags
				// are switched on.
				if (currentProperty is CustomFieldValueCollection)
				{
					if (existingEntity != null)
					{
						existingProperty = GetPropertyValue(existingEntity, propertyName);

						CustomFieldValueCollection cfValues = (CustomFieldValueCollection)existingProperty;
						
						foreach (CustomFieldValue field in currentProperty as CustomFieldValueCollection)
						{
							field.LoadSpan.Definition.Label.Load = true;
							field.LoadSpan.Definition.DefaultValue.Load = true;

							// A field found in the stored collection is matched by Identifier, and
							// a line is written only when the values differ. A field with no
							// stored match is compared with its definition's default value.
							if (cfValues.Contains(field))
							{
								if (field.Value != cfValues.Find(delegate (CustomFieldValue match) { return field.Identifier == match.Identifier; }).Value)
									stringBuilder.AppendFormat("\r\n- Changed custom field {0} <b>From:</b> {1} <b>To:</b> {2}.",
										HtmlText(field.Definition.Label), HtmlText(cfValues.Find(delegate (CustomFieldValue match) { return field.Identifier == match.Identifier; }).Value), HtmlText(field.Value));
							}
							else if (field.Definition.DefaultValue != field.Value)
							{
								stringBuilder.AppendFormat("\r\n- Changed custom field {0} <b>From:</b> {1} <b>To:</b> {2}.",
									HtmlText(field.Definition.Label), HtmlText(field.Definition.DefaultValue), HtmlText(field.Value));
							}
						}
					}
					else
					{
						// For a new entity, a field is reported only when its value differs from
						// the default. For example, default Low and value High gives "Changed
						// custom field ... From: Low To: High."
						foreach (CustomFieldValue field in currentProperty as CustomFieldValueCollection)
						{
							field.LoadSpan.Definition.Label.Load = true;
							field.LoadSpan.Definition.DefaultValue.Load = true;
							
							if (field.Definition.DefaultValue != field.Value)
							{
								stringBuilder.AppendFormat("\r\n- Changed custom field {0} <b>From:</b> {1} <b>To:</b> {2}.",
									HtmlText(field.Definition.Label), HtmlText(field.Definition.DefaultValue), HtmlText(field.Value));
							}
						}
					}
				}
				else
				{
					// Both properties are treated as IList, and Contains decides membership
					// through the items' own equality. Removed items are listed first, then added
					// ones, each in its list's order.
					if (existingEntity != null)
					{
						existingProperty = GetPropertyValue(existingEntity, propertyName);
					
						foreach (object value in (IList)existingProperty)
						{
							if (!((IList)currentProperty).Contains(value))
							{
								stringBuilder.Append("\r\n- ");
								stringBuilder.Append("Removed from " + displayName + ": ");
								stringBuilder.Append(HtmlText(value) + ".");
							}
						}

						foreach (object value in (IList)currentProperty)
						{
							if (!((IList)existingProperty).Contains(value))
							{
								stringBuilder.Append("\r\n- ");
								stringBuilder.Append("Added to " + displayName + ": ");
								stringBuilder.Append(HtmlText(value) + ".");
							}
						}
					}
					else
					{
						// For a new entity, every item in the current list is reported as added.
						foreach (object value in (IList)currentProperty)
						{
							stringBuilder.Append("\r\n- ");
							stringBuilder.Append("Added to " + displayName + ": ");
							stringBuilder.Append(HtmlText(value) + ".");
						}
					}
				}
			}
			else
			{
				//---------------------------------------------
				// Created: property has element
				//---------------------------------------------
				if ( existingEntity == null
					&& currentProperty != null
					&& currentProperty.ToString() != string.Empty
					&& currentProperty.ToString() != DateTime.MinValue.ToString())
				{
					// On creation, a "Set" line is started only for a value whose text is neither
					// empty nor equal to DateTime.MinValue's text. The " To" part is appended
					// further down.
					stringBuilder.Append("\r\n- ");
					stringBuilder.Append("Set " + displayName);
				}

				if (existingEntity != null)
				{
					existingProperty = GetPropertyValue(existingEntity, propertyName);
				
					// Values are compared as rendered text, not as objects. With CompareAsDate and
					// no time shown, 10:00 and 15:00 on the same day render the same short date,
					// so no line is written.
					if (EntityToString(existingProperty, auditAsDate, auditDateAndTime) != EntityToString(currentProperty, auditAsDate, auditDateAndTime))
					{
						stringBuilder.Append("\r\n- ");
						stringBuilder.Append("Changed " + displayName);
						stringBuilder.Append(" <b>From:</b> ");
						stringBuilder.Append(HttpUtility.HtmlEncode(EntityToString(existingProperty, auditAsDate, auditDateAndTime)));
					}
				}

				//---------------------------------------------
				// Created: property has element
				// Changed: property has element
				//---------------------------------------------
				if ((existingEntity == null
						&& currentProperty != null
						&& currentProperty.ToString() != string.Empty
						&& currentProperty.ToString() != DateTime.MinValue.ToString())

					|| (existingEntity != null
						&& (EntityToString(existingProperty, auditAsDate, auditDateAndTime)
						!= EntityToString(currentProperty, auditAsDate, auditDateAndTime))))
				{
					// This completes either the "Set X" line or the "Changed X From: old" line.
					// For example, it yields "Changed Status <b>From:</b> Open <b>To</b>: Closed".
					// A value changed to empty ends with an empty "To".
					stringBuilder.Append(" <b>To</b>: ");
					stringBuilder.Append(HttpUtility.HtmlEncode(EntityToString(currentProperty, auditAsDate, auditDateAndTime)));
				}
			}

			return stringBuilder.ToString();
		}


		/// <summary>
		/// Turns a value into the text that is both compared and shown. Booleans become Yes or No,
		/// dates become empty or formatted text, null becomes empty, and anything else uses
		/// ToString.
		/// </summary>
		private static string EntityToString(object entity, bool auditAsDate, bool auditDateAndTime)
		{
			if (entity is bool)
			{
				if (entity.ToString() == bool.FalseString)
					return "No";
				else
					return "Yes";
			}

			if (auditAsDate)
			{
				// This cast is safe only because GetDetails passes auditAsDate as true only for
				// DateTime properties.
				DateTime entityAsDate = (DateTime)entity;

				// DateTime.MinValue is treated as "no date" and renders empty. A change from
				// MinValue therefore shows an empty "From".
				if (entityAsDate == DateTime.MinValue)
					return string.Empty;

                // Without ShowDateAndTime, only the short date is shown. With it, the full
                // ToString text is followed by the local time zone offset.
                if (!auditDateAndTime)
                    return entityAsDate.ToShortDateString();
                else
                    return string.Format("{0} {1}", entityAsDate.ToString(), WorldTimeZone.LocalTimeZone.TimeZoneOffset);
			}
	
			return entity == null ? string.Empty : entity.ToString();
		}

	}
}
