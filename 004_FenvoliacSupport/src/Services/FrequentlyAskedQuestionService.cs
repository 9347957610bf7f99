using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Contains data transformation methods to perform transactions on FrequentlyAskedQuestion objects.
	/// </summary>
	public class FrequentlyAskedQuestionService : ServiceBase
	{
		#region Constructors
		/// <summary>
		/// Disallow instantiation.
		/// </summary>
		private FrequentlyAskedQuestionService()
		{
			//Private constructor because this is a Utility class and it cannot be instantiated.
		}
		#endregion

		#region Get methods
		/// <summary>
		/// Returns a <see cref="FrequentlyAskedQuestion"/> from the datasource <see cref="FrequentlyAskedQuestion"/> by a identifier
		/// If no entries exist in the datasource which meet the criteria specified by the <see cref="LoadSpan"/> and the identifier which is passed, a null value is returned.
		/// </summary>
		/// <param name="identifier">The identifier of the  to be returned.</param>
		/// <param name="loadSpan">A LoadSpan object used to specify previously loaded data and additional data to load.</param>
		/// <returns>a <see cref="FrequentlyAskedQuestion"/></returns>
		public static FrequentlyAskedQuestion Get(Int32 identifier, FrequentlyAskedQuestionLoadSpan loadSpan)
		{
			Services.ServiceBase.ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			FrequentlyAskedQuestion frequentlyAskedQuestion = null;

			using (FrequentlyAskedQuestionProvider frequentlyAskedQuestionProvider = new FrequentlyAskedQuestionProvider())
			{
				frequentlyAskedQuestion = frequentlyAskedQuestionProvider.Get(identifier, loadSpan);
			}
			if (frequentlyAskedQuestion == null)
				return null;
			// The topic is filled only when it was loaded, is not new, and its own span asks for
			// properties.
			if (frequentlyAskedQuestion.LoadSpan.Topic.State == LoadSpanState.Loaded && !frequentlyAskedQuestion.Topic.IsNew && frequentlyAskedQuestion.LoadSpan.Topic.LoadProperties)
			{
				FrequentlyAskedQuestionTopicService.Fill(frequentlyAskedQuestion.Topic);
			}
			if (frequentlyAskedQuestion.LoadSpan.GroupsWithAccess.Load)
			{
				frequentlyAskedQuestion.SetLoadingStatus(true);
				frequentlyAskedQuestion.GroupsWithAccess = GroupCollectionService.GetGroupsWithAccessForMember(frequentlyAskedQuestion,
				                                                                                                frequentlyAskedQuestion.LoadSpan.GroupsWithAccess);
				frequentlyAskedQuestion.SetLoadingStatus(false);
			}
			return frequentlyAskedQuestion;
		}
		#endregion

		#region Fill methods
		/// <summary>
		/// Fills the properties of the <see cref="FrequentlyAskedQuestion"/> passed using <see cref="FrequentlyAskedQuestion.LoadSpan"/> as a guide for which properties should be loaded and which should not.
		/// </summary>
		/// <param name="frequentlyAskedQuestion">The <see cref="FrequentlyAskedQuestion"/> to fill.</param>
		internal static void Fill(FrequentlyAskedQuestion frequentlyAskedQuestion)
		{
			ValidateEntity(frequentlyAskedQuestion, "frequentlyAskedQuestion");

			if (frequentlyAskedQuestion.LoadSpan.LoadProperties)
			{
				using (FrequentlyAskedQuestionProvider frequentlyAskedQuestionProvider = new FrequentlyAskedQuestionProvider())
				{
					frequentlyAskedQuestionProvider.Fill(frequentlyAskedQuestion);
				}

				// Groups are not reloaded when GroupsWithAccess is dirty, so unsaved group changes
				// on the entity are not overwritten.
				if (frequentlyAskedQuestion.LoadSpan.GroupsWithAccess.Load && frequentlyAskedQuestion.LoadSpan.GroupsWithAccess.State != LoadSpanState.Dirty)
				{
					frequentlyAskedQuestion.SetLoadingStatus(true);
					frequentlyAskedQuestion.GroupsWithAccess = GroupCollectionService.GetGroupsWithAccessForMember(frequentlyAskedQuestion,
					                                                                                                frequentlyAskedQuestion.
					                                                                                                	LoadSpan.
					                                                                                                	GroupsWithAccess);
					frequentlyAskedQuestion.SetLoadingStatus(false);
				}
			}
		}
		#endregion

		#region Save method
		/// <summary>
		/// save
		/// </summary>
		/// <param name="frequentlyAskedQuestion">object to be saved</param>
		public static void Save(FrequentlyAskedQuestion frequentlyAskedQuestion)
		{
			ValidateEntity(frequentlyAskedQuestion, "frequentlyAskedQuestion", false);

			//No need to save if not dirty.
			if (!frequentlyAskedQuestion.LoadSpan.IsDirty)
				return;

			bool checkForDuplicates = frequentlyAskedQuestion.IsNew;
			FrequentlyAskedQuestion duplicateFrequentlyAskedQuestion = null;

			#region Required Field and Data Type validation
			if (frequentlyAskedQuestion.IsNew && frequentlyAskedQuestion.LoadSpan.Question.State != LoadSpanState.Dirty)
				throw new ArgumentException("The field is required and must be assigned a value.", "frequentlyAskedQuestion.Question");

			if (frequentlyAskedQuestion.LoadSpan.Question.State == LoadSpanState.Dirty)
				checkForDuplicates = true;

			if (frequentlyAskedQuestion.IsNew && frequentlyAskedQuestion.LoadSpan.DateCreated.State != LoadSpanState.Dirty)
				throw new ArgumentException("The field is required and must be assigned a value.", "frequentlyAskedQuestion.DateCreated");
			#endregion

			#region Data save
			// Counted before the transaction and before any insert. A new FAQ with Position at or
			// below this count displaces others. One placed beyond it is appended without
			// renumbering. For example, with 3 FAQs, position 2 shifts the rest and position 4
			// does not.
			FrequentlyAskedQuestionCollection faqCollection = FrequentlyAskedQuestionCollectionService.Get(new FrequentlyAskedQuestionLoadSpan(false),frequentlyAskedQuestion.Topic);
			// The duplicate check, position shifts, insert or update, audit entry and group access
			// all commit or roll back together.
			TransactionManager.BeginTransaction();
			try
			{
				// Created with identifier 0 and saved only if the audit produced an entry.
				FAQAuditHistory history = new FAQAuditHistory(0, new FAQAuditHistoryLoadSpan(true));

				using (FrequentlyAskedQuestionProvider provider = new FrequentlyAskedQuestionProvider())
				{
					if (checkForDuplicates)
					{
						//Set flags for load so that duplicates being searched for can be found.
						frequentlyAskedQuestion.LoadSpan.Question.Load = true;

						FrequentlyAskedQuestionLoadSpan dupeLs = new FrequentlyAskedQuestionLoadSpan(false);

						duplicateFrequentlyAskedQuestion = provider.GetDuplicateEntity(frequentlyAskedQuestion, dupeLs);
					}

					if (duplicateFrequentlyAskedQuestion != null)
					{
						throw new DuplicateEntryException("Duplicate entry found.")
						{
							Parameters = {
						{ "Question", frequentlyAskedQuestion.Question.ToString() }}
						};
					}

					//Topic or position changed. Update positions if necessary.
					if ((frequentlyAskedQuestion.IsNew && frequentlyAskedQuestion.Position <= faqCollection.Count) ||
					    (!frequentlyAskedQuestion.IsNew &&
					     (frequentlyAskedQuestion.LoadSpan.Position.State.Equals(LoadSpanState.Dirty) ||
					      frequentlyAskedQuestion.LoadSpan.Topic.State.Equals(LoadSpanState.Dirty))))
					{
						// Other FAQs are renumbered before this FAQ is written, inside the same
						// transaction.
						UpdatePosition(frequentlyAskedQuestion);
					}

					#region Add audit tracking
					history.CreatedDate = System.DateTime.Now;
					// The audit is taken before Insert or Update, while the entity's changes are
					// still marked dirty.
					history.Entry = AuditService.Audit(frequentlyAskedQuestion);
					SupportRepresentativeLoadSpan srls = new SupportRepresentativeLoadSpan(false);
					srls.DisplayName.Load = true;
					// The history owner is always the current support representative.
					history.Owner = new SupportRepresentative(Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier, srls);
					#endregion

					if (frequentlyAskedQuestion.IsNew)
						provider.Insert(frequentlyAskedQuestion);
					else
						provider.Update(frequentlyAskedQuestion);
				}

				if (!(string.IsNullOrEmpty(history.Entry)))
				{
					// Built after Insert or Update, so the identifier the FAQ holds at that point
					// is the one recorded.
					history.FAQEntry = new FrequentlyAskedQuestion(frequentlyAskedQuestion.Identifier);
					FAQAuditHistoryService.Save(history);
				}

				//Save the GroupForAccessMembership if GroupsWithAccess is dirty
				if (frequentlyAskedQuestion.LoadSpan.GroupsWithAccess.State == LoadSpanState.Dirty)
				{
					GroupService.SaveGroupsWithAccessForMember(frequentlyAskedQuestion);
				}

				TransactionManager.ActiveTransaction.Commit();

			}
			catch (Exception e)
			{
				// Rollback is attempted only if a transaction is still active. The original
				// exception is always rethrown.
				if (TransactionManager.InTransaction)
					TransactionManager.ActiveTransaction.Rollback(e);

				throw;
			}
			#endregion

			// Dirty states are reset only after a successful commit.
			UpdateDirtyLoadSpanStatuses(frequentlyAskedQuestion.LoadSpan);
		}

		/// <summary>
		/// Updates the positions of the FAQs based on the position being inserted
		/// </summary>
		/// <param name="saveFaq"></param>
		private static void UpdatePosition(FrequentlyAskedQuestion saveFaq)
		{
			using (FrequentlyAskedQuestionProvider faqp = new FrequentlyAskedQuestionProvider())
			{
				int originalPosition = 0;
				int originalTopicId = 0;

				// Loaded with a full span because its members may be updated and written back.
				FrequentlyAskedQuestionCollection faqCollection = FrequentlyAskedQuestionCollectionService.Get(new FrequentlyAskedQuestionLoadSpan(true),
																												saveFaq.Topic);
				//Set the current position and Topic
				if (saveFaq.IsNew)
				{
					// A new FAQ is treated as moving in from one past the end. For example, with 3
					// FAQs and a new one at position 1, originalPosition is 4, so positions 1 to 3
					// become 2 to 4.
					originalPosition = faqCollection.Count + 1;
					originalTopicId = saveFaq.Topic.Identifier;
				}
				else
				{
					// Stored values are read fresh, because saveFaq already carries the new
					// position and topic.
					FrequentlyAskedQuestion faq = Get(saveFaq.Identifier, new FrequentlyAskedQuestionLoadSpan(true));
					originalPosition = faq.Position;
					originalTopicId = faq.Topic.Identifier;
				}

				//Update the old list as if the FAQ was deleted
				if (saveFaq.Topic.Identifier != originalTopicId)
				{
					// On a topic change, the gap in the old topic is closed first. For example,
					// when the FAQ at 2 leaves a topic of 5, positions 3, 4 and 5 become 2, 3 and
					// 4. The move then counts as an insert at the end of the new topic.
					FrequentlyAskedQuestionCollection newFQCollection = FrequentlyAskedQuestionCollectionService.Get(new FrequentlyAskedQuestionLoadSpan(true),
					                                                                                                 new FrequentlyAskedQuestionTopic(originalTopicId));
					foreach (FrequentlyAskedQuestion faq in newFQCollection)
					{
						if (faq.Position > originalPosition)
						{
							// The arithmetic gives an int. Convert.ToInt16 narrows it back and
							// throws OverflowException outside the Int16 range.
							faq.Position = Convert.ToInt16(faq.Position - 1);
							faqp.Update(faq);
						}
					}
					//Set the new position of the FAQ
					originalPosition = faqCollection.Count + 1;
				}

				if (saveFaq.Position != originalPosition)
				{
					// Moving from 5 to 2 shifts positions 2, 3 and 4 to 3, 4 and 5.
					if (saveFaq.Position < originalPosition) //Bump the FAQs between the two numbers to the right.
					{
						foreach (FrequentlyAskedQuestion faq in faqCollection)
						{
							// saveFaq itself may be in the collection and is excluded from the
							// shift.
							if (faq.Identifier != saveFaq.Identifier && (faq.Position >= saveFaq.Position) && (faq.Position < originalPosition))
							{
								faq.Position = Convert.ToInt16(faq.Position + 1);
								faqp.Update(faq);
							}
						}
					}
					else //Bump the FAQs between the two numbers to the left.
					{
						// Moving from 2 to 5 shifts positions 3, 4 and 5 to 2, 3 and 4.
						foreach (FrequentlyAskedQuestion faq in faqCollection)
						{
							if (faq.Identifier != saveFaq.Identifier && (faq.Position <= saveFaq.Position) && (faq.Position > originalPosition))
							{
								faq.Position = Convert.ToInt16(faq.Position - 1);
								faqp.Update(faq);
							}
						}
					}
				}
			}//End using
		}// End UpdatePosition

		/// <summary>
		/// Updates the FAQ Position on a deletion of a FAQ.
		/// </summary>
		/// <param name="deleteFaq"></param>
		private static void DeletePosition(FrequentlyAskedQuestion deleteFaq)
		{
			// The position and topic come from the passed FAQ, so both must be loaded. Deleting
			// position 2 of 4 turns 3 and 4 into 2 and 3.
			FrequentlyAskedQuestionCollection faqCollection = FrequentlyAskedQuestionCollectionService.Get(new FrequentlyAskedQuestionLoadSpan(true),
			                                                                                               deleteFaq.Topic);
			using (FrequentlyAskedQuestionProvider faqp = new FrequentlyAskedQuestionProvider())
			{
				foreach (FrequentlyAskedQuestion faq in faqCollection)
				{
					if (faq.Position > deleteFaq.Position)
					{
						faq.Position = Convert.ToInt16(faq.Position - 1);
						faqp.Update(faq);
					}
				}
			}
		}
		#endregion

		#region Delete method
		/// <summary>
		/// Deletes the specified FrequentlyAskedQuestion and all objects which rely on it being foreign keyed.
		/// </summary>
		/// <param name="frequentlyAskedQuestion">The FrequentlyAskedQuestion to delete.</param>
		public static void Delete(FrequentlyAskedQuestion frequentlyAskedQuestion)
		{
			ValidateEntity(frequentlyAskedQuestion, "frequentlyAskedQuestion");

			using (FrequentlyAskedQuestionProvider provider = new FrequentlyAskedQuestionProvider())
			{
				TransactionManager.BeginTransaction();
				try
				{
					// Gaps are closed before the row is deleted, within the same transaction, so a
					// failed delete also undoes the renumbering.
					DeletePosition(frequentlyAskedQuestion);
					provider.Delete(frequentlyAskedQuestion);
					TransactionManager.ActiveTransaction.Commit();
				}
				catch (Exception e)
				{
					if (TransactionManager.InTransaction)
						TransactionManager.ActiveTransaction.Rollback(e);

					throw;
				}
			}
		}
		#endregion
		
		#region Group Restriction Code
		/// <summary>
		/// A FAQ with no restrictions for the group's type is open to the group. When restricted,
		/// only groups listed in GroupsWithAccess pass.
		/// </summary>
		public static bool CanGroupAccessFaq(FrequentlyAskedQuestion faq, Group group)
		{
			if (faq.HasGroupAccessRestrictions(group.GroupType))
			{
				//If the group isnt in the FAQ's list of GroupsWithAccess...
				if (!faq.GroupsWithAccess.Contains(group))
				{
					//Group doesnt have permissions!
					return false;
				}
			}
			return true;
		}
		#endregion
	}
}
