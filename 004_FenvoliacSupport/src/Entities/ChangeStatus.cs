/*
 * Adds conversions and display text on top of the generated change status entity. Both explicit
 * casts build a new entity from the other layer's identifier and copy fields through the normal
 * setters, so VerifyIsEditable and dirty tracking apply. ToString and Display build the same text
 * from Label and Type, and only ToString flags both fields for loading first.
 */
using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Generated;

namespace Fenvolia.cSupport.Entities
{
	public class ChangeStatus : ChangeStatusBase, IStatus
	{
		public ChangeStatus()
			: base()
		{ }

		public ChangeStatus(int identifier)
			: base(identifier, new ChangeStatusLoadSpan(false))
		{ }

		public ChangeStatus(int identifier, ChangeStatusLoadSpan changeStatusLoadSpan)
			: base(identifier, changeStatusLoadSpan)
		{ }

		public static explicit operator ChangeStatus(Fenvolia.cSupport.WebServices.Entities.ChangeStatus webServiceChangeStatus)
		{
			ChangeStatus changeStatus = new ChangeStatus(webServiceChangeStatus.Identifier);
			changeStatus.Label = webServiceChangeStatus.Label;
			changeStatus.Position = webServiceChangeStatus.Position;
			changeStatus.EudLabel = webServiceChangeStatus.EudLabel;
			// The enum crosses over through its int value, so both enums must keep matching
			// numbers.
			changeStatus.Type = (ChangeStatusTypes) ((int) webServiceChangeStatus.Type);

			return changeStatus;
		}

		public static explicit operator ChangeStatus(Fenvolia.cSupport.Api.Entities.ChangeStatus apiChangeStatus)
		{
			// EudLabel is not copied by this cast and keeps its empty-string default.
			ChangeStatus changeStatus = new ChangeStatus(apiChangeStatus.Identifier);
			changeStatus.Label = apiChangeStatus.Label;
			changeStatus.Position = apiChangeStatus.Position;
			changeStatus.Type = (ChangeStatusTypes)((int)apiChangeStatus.Type);

			return changeStatus;
		}

		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}

		public override string ToString()
		{
			// Both Load flags are set before either getter runs, so a lazy fill started by reading
			// Label already has Type marked as well.
			LoadSpan.Label.Load = true;
			LoadSpan.Type.Load = true;
			// Label is already trimmed by its setter; e.g. Label "Open" with Type Open gives
			// "Open", while "Awaiting Parts" with Type Open gives "Awaiting Parts (Open)".
			if (Label.ToLower().Trim() == Type.ToString().ToLower())
			{
				return (Label);
			}
			else
			{
				return (Label + " (" + Type.ToString() + ")");
			}
		}

		public string TypeLabel
		{
			get { return Type.ToString(); }
		}

		public string Display
		{
			get
			{
				string formatted = string.Empty;
				if (Label.ToLower().Trim() == Type.ToString().ToLower())
				{
					formatted = Label;
				}
				else
				{
					formatted = Label + " (" + Type.ToString() + ")";
				}
				return formatted;
			}
		}
	}
}
