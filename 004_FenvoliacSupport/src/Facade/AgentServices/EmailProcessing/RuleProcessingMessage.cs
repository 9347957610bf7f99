/*
 * Checks one email's fields against rule conditions and, when a rule fires, turns the email into
 * an incident. The constructor copies the sender, recipients, subject and body out of the
 * correspondence. Satisfied maps the condition's matching type to an anchoring choice and a
 * polarity. IsEqualityMatch builds a case-insensitive regex from the condition value for the
 * chosen field, and IsMatch applies it. PerformAction does not depend on matching: it loads an
 * incident template by the action's GUID and hands it the stored customer, correspondence,
 * attachments and sender.
 */
using System;
using System.Net.Mail;
using AttachmentCollection = Fenvolia.cSupport.Entities.Collections.AttachmentCollection;
using System.Text.RegularExpressions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.Util.RuleProcessing.Interfaces;

namespace Fenvolia.cSupport.Facade.AgentServices.EmailProcessing
{
	/// <summary>
	/// Represents a email Correspondence IActionanble entity.
	/// </summary>
	public class RuleProcessingMessage : IActionable
	{
		/// <summary>
		/// These four values are held only so PerformAction can pass them on to incident creation.
		/// </summary>
		private int customerID;
		private Correspondence correspondence;
		private AttachmentCollection attachmentCollection;
		private MailAddress senderAddress;

		/// <summary>
		/// The correspondence fields are captured at construction, so reassigning them on the
		/// correspondence later does not affect matching. To and Cc each hold the whole header
		/// string as a single element, so a header with several addresses is matched as one string.
		/// </summary>
		private string from;
		private string[] to;
		private string[] cc;
		private string subject;
		private string body;

		/// <summary>
		/// Initializes a new instance of <see cref="RuleProcessingMessage" />.
		/// </summary>
		/// <param name="customerID">The customer ID.</param>
		/// <param name="correspondence">The correspondence.</param>
		/// <param name="attachmentCollection">The attachment collection.</param>
		/// <param name="senderAddress">The sender address.</param>
		public RuleProcessingMessage(int customerID, Correspondence correspondence, AttachmentCollection attachmentCollection, MailAddress senderAddress)
		{
			this.customerID = customerID;
			this.correspondence = correspondence;
			this.attachmentCollection = attachmentCollection;
			this.senderAddress = senderAddress;

			// This dereferences correspondence, so a null correspondence throws here.
			this.from = this.correspondence.From;
			this.to = new string[] { this.correspondence.To };
			this.cc = new string[] { this.correspondence.Cc };
			this.subject = this.correspondence.Subject;
			this.body = this.correspondence.Body;
		}

		#region IActionable Members

		/// <summary>
		/// Determines if should execute.
		/// </summary>
		/// <param name="icondition">The condition to use for comparison.</param>
		/// <returns>
		/// true if the condition is met else false.
		/// </returns>
		public bool Satisfied(ICondition icondition)
		{
			EmailMessageCondition emailMessageCondition;
			// Any other condition type, including null, throws InvalidCastException rather than
			// returning false.
			if (icondition is EmailMessageCondition)
			{
				emailMessageCondition = (EmailMessageCondition)icondition;
			}
			else
			{
				throw new InvalidCastException("The object was not the correct type");
			}

			// Matching is compared as an int, so the MatchingType members act as integer constants
			// here, and an unlisted value leaves the condition unsatisfied. The first argument
			// asks for anchoring and the second says whether a regex hit counts as success. For
			// example, Is passes (true, true) and DoesNotContain passes (false, false).
			switch ((int)emailMessageCondition.Matching)
			{
				case MatchingType.Contains:
					return this.IsEqualityMatch(false, true, emailMessageCondition);
				case MatchingType.DoesNotContain:
					return this.IsEqualityMatch(false, false, emailMessageCondition);
				case MatchingType.Is:
					return this.IsEqualityMatch(true, true, emailMessageCondition);
				case MatchingType.IsNot:
					return this.IsEqualityMatch(true, false, emailMessageCondition);
				// StartsWith and EndsWith pass the same flags as Is. IsEqualityMatch tells them
				// apart by reading Matching again and dropping one anchor.
				case MatchingType.StartsWith:
					return this.IsEqualityMatch(true, true, emailMessageCondition);
				case MatchingType.EndsWith:
					return this.IsEqualityMatch(true, true, emailMessageCondition);
				default:
					return false;
			}
		}

		/// <summary>
		/// Helper function to determine if a matching condition has been met.
		/// </summary>
		private bool IsEqualityMatch(bool match, bool isEqual, EmailMessageCondition emailMessageCondition)
		{
			string beginMatcher = string.Empty;
			string endMatcher = string.Empty;
			string input = string.Empty;
			string pattern = string.Empty;

			// Anchors are added only when match is true. Is and IsNot give ^value$, StartsWith
			// gives ^value and EndsWith gives value$. For example, the value help under StartsWith
			// matches the subject Help needed, because matching ignores case. Without anchors
			// (Contains and DoesNotContain) the regex may hit anywhere in the field.
			if (match)
			{
				beginMatcher = (emailMessageCondition.Matching == MatchingType.EndsWith) ? string.Empty : "^";
				endMatcher = (emailMessageCondition.Matching == MatchingType.StartsWith) ? string.Empty : "$";
			}

			switch ((int)emailMessageCondition.Field)
			{
				case FieldType.To:
					foreach (string t in this.to)
					{
						// A null or empty entry ends the search with false, so even DoesNotContain
						// and IsNot report false when To is empty.
						if (t != null && t != string.Empty)
						{
							input = t;
							// The condition value is inserted unescaped, so regex metacharacters
							// in it, such as a dot or parentheses, act as pattern syntax rather
							// than literal text.
							pattern = beginMatcher + emailMessageCondition.Value + endMatcher;
							if (this.IsMatch(isEqual, input, pattern))
							{
								return true;
							}
						}
						else
						{
							return false;
						}
					}
					return false;
				case FieldType.From:
					// An empty From, Subject or Body likewise yields false for every matching
					// type, the negative ones included.
					if (this.from != null && this.from != string.Empty)
					{
						input = this.from;
						pattern = beginMatcher + emailMessageCondition.Value + endMatcher;
						return this.IsMatch(isEqual, input, pattern);
					}
					return false;
				case FieldType.Subject:
					if (this.subject != null && this.subject != string.Empty)
					{
						input = this.subject;
						pattern = beginMatcher + emailMessageCondition.Value + endMatcher;
						return this.IsMatch(isEqual, input, pattern);
					}
					return false;
				case FieldType.Body:
					if (this.body != null && this.body != string.Empty)
					{
						input = this.body;
						pattern = beginMatcher + emailMessageCondition.Value + endMatcher;
						return this.IsMatch(isEqual, input, pattern);
					}
					return false;
				case FieldType.Cc:
					foreach (string c in this.cc)
					{
						if (c != null && c != string.Empty)
						{
							input = c;
							pattern = beginMatcher + emailMessageCondition.Value + endMatcher;
							if (this.IsMatch(isEqual, input, pattern))
							{
								return true;
							}
						}
						else
						{
							return false;
						}
					}
					return false;
				default:
					return false;
			}
		}

		/// <summary>
		/// Helper function to determine a reg expression match. 
		/// </summary>
		private bool IsMatch(bool isEqual, string input, string pattern)
		{
			// When isEqual is true, a regex hit is success; when it is false, a miss is success.
			// Short-circuiting means the regex runs only once per call.
			if (isEqual && (Regex.IsMatch(input, pattern, RegexOptions.IgnoreCase) == true))
			{
				return true;
			}
			else if (!isEqual && (Regex.IsMatch(input, pattern, RegexOptions.IgnoreCase) == false))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Performs the IAction logic.
		/// </summary>
		/// <param name="iaction">The action to use for comparison.</param>
		public void PerformAction(IAction iaction, int emailAccountIdentifier)
		{
			// Null throws ArgumentNullException and any other action type throws
			// ArgumentException. emailAccountIdentifier is only passed through to incident
			// creation.
			if (iaction == null)
			{
				throw new ArgumentNullException("The object cannot be null");
			}

			EmailMessageAction emailMessageAction;
			if (iaction is EmailMessageAction)
			{
				emailMessageAction = iaction as EmailMessageAction;
			}
			else
			{
				throw new ArgumentException("The object was not the correct type");
			}

			//our LoadSpan
			IncidentTemplateLoadSpan loadSpan = new IncidentTemplateLoadSpan(true);

			// On top of the span built with true, this also requests the assignee's email address
			// and the default mapping's priority, impact and urgency.
			loadSpan.Assignee.EmailAddress.Load = true;

			loadSpan.DefaultMapping.Priority.Load = true;
			loadSpan.DefaultMapping.Impact.Load = true;
			loadSpan.DefaultMapping.Urgency.Load = true;

			//create our incident tempalte
			IncidentTemplate template = IncidentTemplateService.Get(emailMessageAction.ActionGuid, loadSpan);

			//inject our template into the create incident from template object.
			CreateIncidentFromTemplate createIncidentFromTemplate = new CreateIncidentFromTemplate(template);

			//pass our enough data to the provider to create the incident.
			createIncidentFromTemplate.CreateIncident(this.customerID, this.correspondence, this.attachmentCollection, this.senderAddress, emailAccountIdentifier);
		}

		#endregion IActionable Members
	}
}
