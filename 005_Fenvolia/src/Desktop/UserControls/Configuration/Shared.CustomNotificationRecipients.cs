/*
 * Maps a numeric notification event to its default set of recipient roles, with one lookup each
 * for problems, incidents, changes, purchases and service contracts. Each method switches on the
 * raw long against enum members cast to long, then builds its answer by combining
 * IncidentNotificationRecipient flags with bitwise OR. All five lookups return the same flags
 * type, so callers can test any result the same way with & or HasFlag. The methods share no state
 * and can be called in any order. A value that matches no case gives 0, meaning no default
 * recipients.
 */
namespace Fenvolia.Desktop.UserControls.Configuration
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Caching;
    using System.Xml;
    using global::mivaTix.Framework.Web;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Data.Proxy;
    using Fenvolia.cSupport.Data.Proxy.Config;

    #endregion

    /// <summary>
    /// The default recipients of each custom notification event, which the custom notification
    /// screens read.
    /// </summary>
    internal partial class Shared
    {
        /// <summary>
        /// Gives the default recipients for a problem event as a flags value combined with bitwise
        /// OR. The event arrives as a long so that a stored numeric value can be passed directly.
        /// Problem events reuse the incident recipient flags.
        /// </summary>
        public IncidentNotificationRecipient GetProblemRecipients(long NotificationEvent)
        {
            // Stays 0, meaning no default recipients, for any event without a case below,
            // including unknown numbers.
            IncidentNotificationRecipient result = 0;

            // Each case label casts a ProblemNotificationEvent member to long, so a stored event
            // number matches its case without first being converted back to the enum. C# requires
            // case labels to be distinct constants, so two members sharing one value would stop
            // this switch from compiling.
            switch (NotificationEvent)
            {
                // Note events go to the owner side and to watchers, not to the creator.
                case (long)ProblemNotificationEvent.NoteCreated:
                    // Each case replaces result with one fixed set, and the order of the OR
                    // operands has no effect. Traced for NoteCreated, the result has the
                    // OwnerTech, OwnerWorkGroup and Watches bits set and every creator bit clear,
                    // so a test with result & CreatorTech gives 0.
                    result = IncidentNotificationRecipient.OwnerTech |
                    IncidentNotificationRecipient.OwnerWorkGroup |
                    IncidentNotificationRecipient.Watches;
                    break;
                // NoteModified uses the same three flags as NoteCreated, so editing a problem note
                // reaches the same people as adding one. Keeping the two cases identical means
                // editing both lists together.
                case (long)ProblemNotificationEvent.NoteModified:
                    result = IncidentNotificationRecipient.OwnerTech |
                    IncidentNotificationRecipient.OwnerWorkGroup |
                    IncidentNotificationRecipient.Watches;
                    break;
                // Created is the only problem event that includes Actions, and it leaves out
                // Watches. CreatorTech is listed twice, and ORing a flag a second time leaves the
                // value unchanged, so the set holds five distinct flags.
                case (long)ProblemNotificationEvent.Created:
                    result = IncidentNotificationRecipient.CreatorWorkGroup |
                    IncidentNotificationRecipient.CreatorTech |
                    IncidentNotificationRecipient.CreatorTech |
                    IncidentNotificationRecipient.OwnerTech |
                    IncidentNotificationRecipient.OwnerWorkGroup |
                    IncidentNotificationRecipient.Actions;
                    break;
                // Modified keeps the creator and owner flags from Created but sets Watches in
                // place of Actions. Watchers therefore hear about edits to a problem but not about
                // its creation.
                case (long)ProblemNotificationEvent.Modified:
                    result = IncidentNotificationRecipient.CreatorWorkGroup |
                    IncidentNotificationRecipient.CreatorTech |
                    IncidentNotificationRecipient.OwnerTech |
                    IncidentNotificationRecipient.OwnerWorkGroup |
                    IncidentNotificationRecipient.Watches;
                    break;
                // Closed reaches only the creator and owner tech and workgroup, with neither
                // watchers nor actions.
                case (long)ProblemNotificationEvent.Closed:
                    result = IncidentNotificationRecipient.CreatorWorkGroup |
                    IncidentNotificationRecipient.CreatorTech |
                    IncidentNotificationRecipient.OwnerTech |
                    IncidentNotificationRecipient.OwnerWorkGroup;
                    break;
                case (long)ProblemNotificationEvent.Promoted:
                    // Promotion events go only to the promotion workgroup and teams.
                    result = IncidentNotificationRecipient.ForPromotionWorkGroup | IncidentNotificationRecipient.ForPromotionTeams;
                    break;
                // A completed survey on a problem goes to the creating tech alone. No workgroup
                // flag and no owner flag is set here.
                case (long)ProblemNotificationEvent.SatisfactionSurveyCompleted:
                    result = IncidentNotificationRecipient.CreatorTech;
                    break;
            }

            // Callers get either one case's set or 0. They must treat 0 as a valid answer meaning
            // no defaults, not as an error.
            return result;

        }
        /// <summary>
        /// Incident version of GetProblemRecipients. It follows the same rules: flags combined with
        /// OR, and 0 for events that are not listed.
        /// </summary>
        public IncidentNotificationRecipient GetIncidentRecipients(long NotificationEvent)
        {
            IncidentNotificationRecipient result = 0;

            // Numbers are matched against IncidentNotificationEvent here. The separate event enums
            // may share numeric values, so the same stored number can mean a different event in
            // another lookup. The lookup the caller picks decides which meaning applies.
            switch (NotificationEvent)
            {
                // Unlike the problem lookup, incident note events also include the creator tech
                // and workgroup, which gives five flags for both NoteCreated and NoteModified.
                case (long)IncidentNotificationEvent.NoteCreated:
                    result = IncidentNotificationRecipient.CreatorWorkGroup |
                    IncidentNotificationRecipient.CreatorTech |
                    IncidentNotificationRecipient.OwnerTech |
                    IncidentNotificationRecipient.OwnerWorkGroup |
                    IncidentNotificationRecipient.Watches;
                    break;
                case (long)IncidentNotificationEvent.NoteModified:
                    result = IncidentNotificationRecipient.CreatorWorkGroup |
                    IncidentNotificationRecipient.CreatorTech |
                    IncidentNotificationRecipient.OwnerTech |
                    IncidentNotificationRecipient.OwnerWorkGroup |
                    IncidentNotificationRecipient.Watches;
                    break;
                // Incident creation takes the problem creation set and adds the owner GQ and RQ
                // team flags. It keeps Actions, leaves out Watches, and its repeated CreatorTech
                // operand changes nothing.
                case (long)IncidentNotificationEvent.Created:
                    result = IncidentNotificationRecipient.CreatorWorkGroup |
                    IncidentNotificationRecipient.CreatorTech |
                    IncidentNotificationRecipient.CreatorTech |
                    IncidentNotificationRecipient.OwnerTech |
                    IncidentNotificationRecipient.OwnerWorkGroup |
                    IncidentNotificationRecipient.OwnerGQTeam |
                    IncidentNotificationRecipient.OwnerRQTeam |
                    IncidentNotificationRecipient.Actions;
                    break;
                // Modified is the widest incident set: the creation set plus Watches, for eight
                // distinct flags.
                case (long)IncidentNotificationEvent.Modified:
                    result = IncidentNotificationRecipient.CreatorWorkGroup |
                    IncidentNotificationRecipient.CreatorTech |
                    IncidentNotificationRecipient.OwnerTech |
                    IncidentNotificationRecipient.OwnerWorkGroup |
                    IncidentNotificationRecipient.OwnerGQTeam |
                    IncidentNotificationRecipient.OwnerRQTeam |
                    IncidentNotificationRecipient.Actions |
                    IncidentNotificationRecipient.Watches;
                    break;
                // Each owner-change event notifies only the new owner of that kind, tech or
                // workgroup.
                case (long)IncidentNotificationEvent.OwnerChangedForTech:
                    result = IncidentNotificationRecipient.OwnerTech;
                    break;
                case (long)IncidentNotificationEvent.OwnerChangedForWorkgroup:
                    result = IncidentNotificationRecipient.OwnerWorkGroup;
                    break;
                // Closed matches the Closed set of the problem and purchase lookups: the four
                // creator and owner flags and nothing more.
                case (long)IncidentNotificationEvent.Closed:
                    result = IncidentNotificationRecipient.CreatorWorkGroup |
                    IncidentNotificationRecipient.CreatorTech |
                    IncidentNotificationRecipient.OwnerTech |
                    IncidentNotificationRecipient.OwnerWorkGroup;
                    break;
                // Promotion uses the same two promotion flags as the problem and purchase lookups,
                // and no owner or creator flag.
                case (long)IncidentNotificationEvent.Promoted:
                    result = IncidentNotificationRecipient.ForPromotionWorkGroup |
                    IncidentNotificationRecipient.ForPromotionTeams;
                    break;
                // Both approval events return the three approval flags and nothing else. The
                // operands are listed in a different order than in the change lookup, but because
                // OR is order-independent the value is the same.
                case (long)IncidentNotificationEvent.ApprovalReceived:
                    result = IncidentNotificationRecipient.ApprovalUsers |
                    IncidentNotificationRecipient.ApprovalWorkGroupTech |
                    IncidentNotificationRecipient.ApprovalTech;
                    break;
                case (long)IncidentNotificationEvent.ApprovalStatusChanged:
                    result = IncidentNotificationRecipient.ApprovalUsers |
                    IncidentNotificationRecipient.ApprovalWorkGroupTech |
                    IncidentNotificationRecipient.ApprovalTech;
                    break;
                // Adding a watch, asset or contact uses the Configuration flag alone rather than
                // any role-based recipient.
                case (long)IncidentNotificationEvent.WatchAdded:
                    result = IncidentNotificationRecipient.Configuration;
                    break;
                case (long)IncidentNotificationEvent.AssetAdded:
                    result = IncidentNotificationRecipient.Configuration;
                    break;
                case (long)IncidentNotificationEvent.ContactAdded:
                    result = IncidentNotificationRecipient.Configuration;
                    break;
                // Linking an incident reaches the owner and creator tech and workgroup, without
                // watchers, actions or team flags.
                case (long)IncidentNotificationEvent.IncidentAdded:
                    result = IncidentNotificationRecipient.OwnerTech |
                    IncidentNotificationRecipient.OwnerWorkGroup |
                    IncidentNotificationRecipient.CreatorTech |
                    IncidentNotificationRecipient.CreatorWorkGroup;
                    break;
                // A change to the CC list goes to the CC users alone.
                case (long)IncidentNotificationEvent.CcChanged:
                    result = IncidentNotificationRecipient.CCUsers;
                    break;
                // NoteLogged is not the same as NoteCreated here: it sets CreatorTech but leaves
                // CreatorWorkGroup clear.
                case (long)IncidentNotificationEvent.NoteLogged:
                    result = IncidentNotificationRecipient.OwnerTech |
                        IncidentNotificationRecipient.OwnerWorkGroup |
                        IncidentNotificationRecipient.CreatorTech |
                        IncidentNotificationRecipient.Watches;
                    break;
                // A GQ change notifies only the owner and customer GQ and RQ teams.
                case (long)IncidentNotificationEvent.GQChanged:
                    result = IncidentNotificationRecipient.OwnerGQTeam |
                        IncidentNotificationRecipient.OwnerRQTeam |
                        IncidentNotificationRecipient.CustomerGQTeam |
                        IncidentNotificationRecipient.CustomerRQTeam;
                    break;
                // For incidents, survey completion reaches both the creator and owner sides. That
                // is wider than the problem lookup, which sets CreatorTech alone.
                case (long)IncidentNotificationEvent.SatisfactionSurveyCompleted:
                    result = IncidentNotificationRecipient.CreatorTech |
                        IncidentNotificationRecipient.CreatorWorkGroup |
                        IncidentNotificationRecipient.OwnerTech |
                        IncidentNotificationRecipient.OwnerWorkGroup;
                    break;
            }

            // result still holds 0 if none of the cases above matched the number.
            return result;
        }
        /// <summary>
        /// Change version of the recipient lookup. Events that are not listed return 0.
        /// </summary>
        public IncidentNotificationRecipient GetChangeRecipients(long NotificationEvent)
        {
            IncidentNotificationRecipient result = 0;

            // Numbers are matched against ChangeNotificationEvent. This lookup has the most cases,
            // and, like the others, it returns 0 for any number not listed.
            switch (NotificationEvent)
            {
                // Change note events use the same five flags as the incident note events: the
                // creator and owner tech and workgroup plus Watches.
                case (long)ChangeNotificationEvent.NoteCreated:
                    result = IncidentNotificationRecipient.CreatorWorkGroup |
                    IncidentNotificationRecipient.CreatorTech |
                    IncidentNotificationRecipient.OwnerTech |
                    IncidentNotificationRecipient.OwnerWorkGroup |
                    IncidentNotificationRecipient.Watches;
                    break;
                case (long)ChangeNotificationEvent.NoteModified:
                    result = IncidentNotificationRecipient.CreatorWorkGroup |
                    IncidentNotificationRecipient.CreatorTech |
                    IncidentNotificationRecipient.OwnerTech |
                    IncidentNotificationRecipient.OwnerWorkGroup |
                    IncidentNotificationRecipient.Watches;
                    break;
                // Change creation uses exactly the incident creation set: creator and owner flags,
                // both owner team flags and Actions, without Watches.
                case (long)ChangeNotificationEvent.Created:
                    result = IncidentNotificationRecipient.CreatorWorkGroup |
                    IncidentNotificationRecipient.CreatorTech |
                    IncidentNotificationRecipient.CreatorTech |
                    IncidentNotificationRecipient.OwnerTech |
                    IncidentNotificationRecipient.OwnerWorkGroup |
                    IncidentNotificationRecipient.OwnerGQTeam |
                    IncidentNotificationRecipient.OwnerRQTeam |
                    IncidentNotificationRecipient.Actions;
                    break;
                // Modified adds Watches to the creation set, which gives the same eight flags as
                // incident Modified.
                case (long)ChangeNotificationEvent.Modified:
                    result = IncidentNotificationRecipient.CreatorWorkGroup |
                    IncidentNotificationRecipient.CreatorTech |
                    IncidentNotificationRecipient.OwnerTech |
                    IncidentNotificationRecipient.OwnerWorkGroup |
                    IncidentNotificationRecipient.OwnerGQTeam |
                    IncidentNotificationRecipient.OwnerRQTeam |
                    IncidentNotificationRecipient.Actions |
                    IncidentNotificationRecipient.Watches;
                    break;
                // Unlike incidents, a change of owning tech also notifies the owning workgroup,
                // the team queues and watchers. A workgroup change notifies the creator side and
                // the team queues, but not the owner tech or workgroup.
                case (long)ChangeNotificationEvent.OwnerChangedForTech:
                    result = IncidentNotificationRecipient.OwnerWorkGroup |
                        IncidentNotificationRecipient.OwnerTech |
                        IncidentNotificationRecipient.OwnerGQTeam |
                        IncidentNotificationRecipient.OwnerRQTeam |
                        IncidentNotificationRecipient.Watches;
                    break;
                case (long)ChangeNotificationEvent.OwnerChangedForWorkgroup:
                    // Both owner-change cases set Watches and the two owner team flags. Traced for
                    // the workgroup case, CreatorWorkGroup and CreatorTech come out set, while
                    // OwnerTech and OwnerWorkGroup stay clear.
                    result = IncidentNotificationRecipient.CreatorWorkGroup |
                        IncidentNotificationRecipient.CreatorTech |
                        IncidentNotificationRecipient.OwnerGQTeam |
                        IncidentNotificationRecipient.OwnerRQTeam |
                        IncidentNotificationRecipient.Watches;
                    break;
                // Scheduled, Implementing, Successful, Failed, Postponed, RFCCancelled and
                // Reviewing share the same full set. Closed uses a smaller set without team
                // queues, actions or watchers.
                case (long)ChangeNotificationEvent.Scheduled:
                    // Each of the seven status cases that share the full set spells out the same
                    // nine operands. Because CreatorTech repeats, the value holds eight distinct
                    // flags. No case label is shared between them, so changing the set means
                    // editing every one of the seven bodies.
                    result = IncidentNotificationRecipient.CreatorWorkGroup |
                        IncidentNotificationRecipient.CreatorTech |
                        IncidentNotificationRecipient.CreatorTech |
                        IncidentNotificationRecipient.OwnerTech |
                        IncidentNotificationRecipient.OwnerWorkGroup |
                        IncidentNotificationRecipient.OwnerGQTeam |
                        IncidentNotificationRecipient.OwnerRQTeam |
                        IncidentNotificationRecipient.Actions |
                        IncidentNotificationRecipient.Watches;
                    break;
                case (long)ChangeNotificationEvent.Implementing:
                    result = IncidentNotificationRecipient.CreatorWorkGroup |
                        IncidentNotificationRecipient.CreatorTech |
                        IncidentNotificationRecipient.CreatorTech |
                        IncidentNotificationRecipient.OwnerTech |
                        IncidentNotificationRecipient.OwnerWorkGroup |
                        IncidentNotificationRecipient.OwnerGQTeam |
                        IncidentNotificationRecipient.OwnerRQTeam |
                        IncidentNotificationRecipient.Actions |
                        IncidentNotificationRecipient.Watches;
                    break;
                case (long)ChangeNotificationEvent.Successful:
                    result = IncidentNotificationRecipient.CreatorWorkGroup |
                        IncidentNotificationRecipient.CreatorTech |
                        IncidentNotificationRecipient.CreatorTech |
                        IncidentNotificationRecipient.OwnerTech |
                        IncidentNotificationRecipient.OwnerWorkGroup |
                        IncidentNotificationRecipient.OwnerGQTeam |
                        IncidentNotificationRecipient.OwnerRQTeam |
                        IncidentNotificationRecipient.Actions |
                        IncidentNotificationRecipient.Watches;
                    break;
                case (long)ChangeNotificationEvent.Failed:
                    result = IncidentNotificationRecipient.CreatorWorkGroup |
                        IncidentNotificationRecipient.CreatorTech |
                        IncidentNotificationRecipient.CreatorTech |
                        IncidentNotificationRecipient.OwnerTech |
                        IncidentNotificationRecipient.OwnerWorkGroup |
                        IncidentNotificationRecipient.OwnerGQTeam |
                        IncidentNotificationRecipient.OwnerRQTeam |
                        IncidentNotificationRecipient.Actions |
                        IncidentNotificationRecipient.Watches;
                    break;
                case (long)ChangeNotificationEvent.Postponed:
                    result = IncidentNotificationRecipient.CreatorWorkGroup |
                        IncidentNotificationRecipient.CreatorTech |
                        IncidentNotificationRecipient.CreatorTech |
                        IncidentNotificationRecipient.OwnerTech |
                        IncidentNotificationRecipient.OwnerWorkGroup |
                        IncidentNotificationRecipient.OwnerGQTeam |
                        IncidentNotificationRecipient.OwnerRQTeam |
                        IncidentNotificationRecipient.Actions |
                        IncidentNotificationRecipient.Watches;
                    break;
                case (long)ChangeNotificationEvent.RFCCancelled:
                    result = IncidentNotificationRecipient.CreatorWorkGroup |
                        IncidentNotificationRecipient.CreatorTech |
                        IncidentNotificationRecipient.CreatorTech |
                        IncidentNotificationRecipient.OwnerTech |
                        IncidentNotificationRecipient.OwnerWorkGroup |
                        IncidentNotificationRecipient.OwnerGQTeam |
                        IncidentNotificationRecipient.OwnerRQTeam |
                        IncidentNotificationRecipient.Actions |
                        IncidentNotificationRecipient.Watches;
                    break;
                case (long)ChangeNotificationEvent.Closed:
                    result = IncidentNotificationRecipient.CreatorWorkGroup |
                        IncidentNotificationRecipient.CreatorTech |
                        IncidentNotificationRecipient.OwnerTech |
                        IncidentNotificationRecipient.OwnerWorkGroup;
                    break;
                case (long)ChangeNotificationEvent.Reviewing:
                    result = IncidentNotificationRecipient.CreatorWorkGroup |
                        IncidentNotificationRecipient.CreatorTech |
                        IncidentNotificationRecipient.CreatorTech |
                        IncidentNotificationRecipient.OwnerTech |
                        IncidentNotificationRecipient.OwnerWorkGroup |
                        IncidentNotificationRecipient.OwnerGQTeam |
                        IncidentNotificationRecipient.OwnerRQTeam |
                        IncidentNotificationRecipient.Actions |
                        IncidentNotificationRecipient.Watches;
                    break;
                // Change approval events return the same three approval flags as the incident and
                // purchase lookups.
                case (long)ChangeNotificationEvent.ApprovalReceived:
                    result = IncidentNotificationRecipient.ApprovalUsers |
                        IncidentNotificationRecipient.ApprovalTech |
                        IncidentNotificationRecipient.ApprovalWorkGroupTech;
                    break;
                case (long)ChangeNotificationEvent.ApprovalStatusChanged:
                    result = IncidentNotificationRecipient.ApprovalUsers |
                        IncidentNotificationRecipient.ApprovalTech |
                        IncidentNotificationRecipient.ApprovalWorkGroupTech;
                    break;
                // The watch, asset, contact, affected-group and task additions all return
                // Configuration alone, each in its own case.
                case (long)ChangeNotificationEvent.WatchAdded:
                    result = IncidentNotificationRecipient.Configuration;
                    break;
                case (long)ChangeNotificationEvent.AssetAdded:
                    result = IncidentNotificationRecipient.Configuration;
                    break;
                case (long)ChangeNotificationEvent.ContactAdded:
                    result = IncidentNotificationRecipient.Configuration;
                    break;
                case (long)ChangeNotificationEvent.AffectedGroupAdded:
                    result = IncidentNotificationRecipient.Configuration;
                    break;
                case (long)ChangeNotificationEvent.TaskAdded:
                    result = IncidentNotificationRecipient.Configuration;
                    break;
                // Adding a linked change or a CI document reaches the same four flags as the
                // incident IncidentAdded case: owner and creator tech and workgroup.
                case (long)ChangeNotificationEvent.ChangeAdded:
                    result = IncidentNotificationRecipient.OwnerTech |
                        IncidentNotificationRecipient.OwnerWorkGroup |
                        IncidentNotificationRecipient.CreatorTech |
                        IncidentNotificationRecipient.CreatorWorkGroup;
                    break;
                case (long)ChangeNotificationEvent.CIDocumentAdded:
                    result = IncidentNotificationRecipient.OwnerTech |
                        IncidentNotificationRecipient.OwnerWorkGroup |
                        IncidentNotificationRecipient.CreatorTech |
                        IncidentNotificationRecipient.CreatorWorkGroup;
                    break;
                // Change survey completion matches the incident survey set, covering both creator
                // and owner sides.
                case (long)ChangeNotificationEvent.SatisfactionSurveyCompleted:
                    result = IncidentNotificationRecipient.CreatorTech |
                        IncidentNotificationRecipient.CreatorWorkGroup |
                        IncidentNotificationRecipient.OwnerTech |
                        IncidentNotificationRecipient.OwnerWorkGroup;
                    break;
                // As in the incident lookup, a CC change goes only to CC users.
                case (long)ChangeNotificationEvent.CcChanged:
                    result = IncidentNotificationRecipient.CCUsers;
                    break;
                // Unlike the incident NoteLogged case, this one includes CreatorWorkGroup, so it
                // equals the change NoteCreated set.
                case (long)ChangeNotificationEvent.NoteLogged:
                    result = IncidentNotificationRecipient.CreatorTech
                        | IncidentNotificationRecipient.CreatorWorkGroup
                        | IncidentNotificationRecipient.OwnerTech
                        | IncidentNotificationRecipient.OwnerWorkGroup
                        | IncidentNotificationRecipient.Watches;
                    break;
                // Approval creation adds CC users to the owner and creator sides.
                case (long)ChangeNotificationEvent.ApprovalCreated:
                    result = IncidentNotificationRecipient.OwnerTech
                        | IncidentNotificationRecipient.OwnerWorkGroup
                        | IncidentNotificationRecipient.CCUsers
                        | IncidentNotificationRecipient.CreatorTech
                        | IncidentNotificationRecipient.CreatorWorkGroup;
                    break;
                // Overdue approvals go to the owner side and CC users only, not to the creator.
                case (long)ChangeNotificationEvent.ApprovalOverdue:
                    result = IncidentNotificationRecipient.OwnerTech
                        | IncidentNotificationRecipient.OwnerWorkGroup
                        | IncidentNotificationRecipient.CCUsers;
                    break;
                // The GQ change case uses the same four team flags as the incident GQChanged case.
                case (long)ChangeNotificationEvent.GQChanged:
                    result = IncidentNotificationRecipient.OwnerGQTeam |
                        IncidentNotificationRecipient.OwnerRQTeam |
                        IncidentNotificationRecipient.CustomerGQTeam |
                        IncidentNotificationRecipient.CustomerRQTeam;
                    break;
            }

            // The return value is one case's set, or 0 when the number is not a listed
            // ChangeNotificationEvent value.
            return result;
        }
        /// <summary>
        /// Purchase version of the recipient lookup. Events that are not listed return 0.
        /// </summary>
        public IncidentNotificationRecipient GetPurchaseRecipients(long NotificationEvent)
        {
            IncidentNotificationRecipient result = 0;

            // Numbers are matched against PurchasingNotificationEvent. No GQ or RQ team flag
            // appears anywhere in this method.
            switch (NotificationEvent)
            {
                // Purchase note events reach both creator and owner sides plus Watches, whereas
                // problem note events leave the creator out.
                case (long)PurchasingNotificationEvent.NoteCreated:
                    result = IncidentNotificationRecipient.CreatorWorkGroup |
                    IncidentNotificationRecipient.CreatorTech |
                    IncidentNotificationRecipient.OwnerTech |
                    IncidentNotificationRecipient.OwnerWorkGroup |
                    IncidentNotificationRecipient.Watches;
                    break;
                case (long)PurchasingNotificationEvent.NoteModified:
                    result = IncidentNotificationRecipient.CreatorWorkGroup |
                    IncidentNotificationRecipient.CreatorTech |
                    IncidentNotificationRecipient.OwnerTech |
                    IncidentNotificationRecipient.OwnerWorkGroup |
                    IncidentNotificationRecipient.Watches;
                    break;
                // Purchase creation matches the problem Created set: Actions without Watches, with
                // the repeated CreatorTech making no difference.
                case (long)PurchasingNotificationEvent.Created:
                    result = IncidentNotificationRecipient.CreatorWorkGroup |
                    IncidentNotificationRecipient.CreatorTech |
                    IncidentNotificationRecipient.CreatorTech |
                    IncidentNotificationRecipient.OwnerTech |
                    IncidentNotificationRecipient.OwnerWorkGroup |
                    IncidentNotificationRecipient.Actions;
                    break;
                // Modified, like the problem version, swaps Actions for Watches.
                case (long)PurchasingNotificationEvent.Modified:
                    result = IncidentNotificationRecipient.CreatorWorkGroup |
                    IncidentNotificationRecipient.CreatorTech |
                    IncidentNotificationRecipient.OwnerTech |
                    IncidentNotificationRecipient.OwnerWorkGroup |
                    IncidentNotificationRecipient.Watches;
                    break;
                // Closed uses the four creator and owner flags only.
                case (long)PurchasingNotificationEvent.Closed:
                    result = IncidentNotificationRecipient.CreatorWorkGroup |
                    IncidentNotificationRecipient.CreatorTech |
                    IncidentNotificationRecipient.OwnerTech |
                    IncidentNotificationRecipient.OwnerWorkGroup;
                    break;
                // Purchase promotion uses the two promotion flags, as in the problem and incident
                // lookups.
                case (long)PurchasingNotificationEvent.Promoted:
                    result = IncidentNotificationRecipient.ForPromotionWorkGroup |
                    IncidentNotificationRecipient.ForPromotionTeams;
                    break;
                // Both approval events give the same three approval flags.
                case (long)PurchasingNotificationEvent.ApprovalReceived:
                    result = IncidentNotificationRecipient.ApprovalUsers |
                    IncidentNotificationRecipient.ApprovalTech |
                    IncidentNotificationRecipient.ApprovalWorkGroupTech;
                    break;
                case (long)PurchasingNotificationEvent.ApprovalStatusChanged:
                    result = IncidentNotificationRecipient.ApprovalUsers |
                    IncidentNotificationRecipient.ApprovalTech |
                    IncidentNotificationRecipient.ApprovalWorkGroupTech;
                    break;
                // The watch, CI and physical-item additions each return Configuration alone.
                case (long)PurchasingNotificationEvent.WatchAdded:
                    result = IncidentNotificationRecipient.Configuration;
                    break;
                case (long)PurchasingNotificationEvent.CIAdded:
                    result = IncidentNotificationRecipient.Configuration;
                    break;
                case (long)PurchasingNotificationEvent.PhysicalAdded:
                    result = IncidentNotificationRecipient.Configuration;
                    break;
                // Linking an incident to a purchase reaches the owner and creator tech and
                // workgroup.
                case (long)PurchasingNotificationEvent.IncidentAdded:
                    result = IncidentNotificationRecipient.OwnerTech |
                    IncidentNotificationRecipient.OwnerWorkGroup |
                    IncidentNotificationRecipient.CreatorTech |
                    IncidentNotificationRecipient.CreatorWorkGroup;
                    break;
            }

            // The return value is 0 for any number that is not one of the cases above.
            return result;
        }
        /// <summary>
        /// All four service contract events share one recipient set through the stacked case
        /// labels. Any other value returns 0.
        /// </summary>
        public IncidentNotificationRecipient GetServiceContractRecipients(long NotificationEvent)
        {
            IncidentNotificationRecipient result = 0;

            switch (NotificationEvent)
            {
                // Labels stacked with no statements between them all run the one body below.
                // Adding a new member to this group only needs another label here, and C# allows
                // the stacking only because the earlier labels have no statements of their own.
                case (long)ServiceContractNotificationEvent.Created:
                case (long)ServiceContractNotificationEvent.Modified:
                case (long)ServiceContractNotificationEvent.StatusChanged:
                case (long)ServiceContractNotificationEvent.RenewalAlert:
                    // This is the only lookup that sets AccountReps. It pairs that flag with the
                    // owner tech and workgroup and sets no creator flags.
                    result = IncidentNotificationRecipient.OwnerTech |
                IncidentNotificationRecipient.OwnerWorkGroup |
                IncidentNotificationRecipient.AccountReps;
                    break;
            }

            // Any other number, including 0, returns no default recipients.
            return result;
        }
    }
}
