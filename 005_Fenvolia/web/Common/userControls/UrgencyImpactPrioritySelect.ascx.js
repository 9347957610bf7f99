// Impact, urgency and priority (UrgencyImpactPrioritySelect.ascx.cs adds this file, and
// UIPS_ClientId, the prefix of its elements' IDs). The control's code names no client function: a
// change of impact or urgency posts back (AutoPostBack), and the server sets the priority that the
// urgency-impact mapping gives them.
