/*
 * Three enum-like structs for tab menu actions, timeline display choices and toolbar modes, each
 * holding one choice rather than a flag set. Each keeps a private boxed int, which is null in a
 * default struct and then reads as Null (-1). The private constructor is reached only through the
 * implicit int conversion, which throws ArgumentOutOfRangeException for any number outside the
 * listed constants. Implicit conversions lead back to int and to display text, equality compares
 * the numbers, and ToString maps each constant to its label and Null to an empty string.
 */
using System;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Actions numbered 0 to 7 in a row, plus Null = -1; several labels differ from the constant
	/// names, such as Open shown as "Open in New Tab".
	/// </summary>
	public struct TabMenuAction
	{

		/// <summary>
		/// A boxed int assigned only by the constructor; for default(TabMenuAction) it is null and
		/// reported as Null, not Rename, even though Rename is 0.
		/// </summary>
		private object value;

		public const int Null = -1;
		public const int Rename = 0;
		public const int Open = 1;
		public const int Pick = 2;
		public const int Delete = 3;
		public const int Availability = 4;
		public const int Remove = 5;
		public const int AddComponent = 6;
		public const int AddDashboard = 7;

		public const string NullStringValue = "";
		public const string RenameStringValue = "Rename";
		public const string OpenStringValue = "Open in New Tab";
		public const string PickStringValue = "Pick Other";
		public const string DeleteStringValue = "Delete Item";
		public const string AvailabilityStringValue = "Availability";
		public const string RemoveStringValue = "Remove";
		public const string AddComponentStringValue = "Add component";
		public const string AddDashboardStringValue = "Add dashboard";


		private int IntValue
		{
			get
			{
				if (value == null)
				{
					return Null;
				}
				return (int)value;
			}
		}

		private TabMenuAction(int value)
		{
			if (ValueIsValid(value))
			{
				this.value = value;
			}
			else
			{
				throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid TabMenuAction value.");
			}
		}

		/// <summary>
		/// Accepts -1 and 0 through 7, one constant at a time; for example, 8 or -2 fail and the
		/// constructor throws.
		/// </summary>
		private static bool ValueIsValid(int value)
		{
			if (value == Null)
			{
				return true;
			}
			if (value == Rename)
			{
				return true;
			}
			if (value == Open)
			{
				return true;
			}
			if (value == Pick)
			{
				return true;
			}
			if (value == Delete)
			{
				return true;
			}
			if (value == Availability)
			{
				return true;
			}
			if (value == Remove)
			{
				return true;
			}
			if (value == AddComponent)
			{
				return true;
			}
			if (value == AddDashboard)
			{
				return true;
			}
			return false;
		}

		public static implicit operator int(TabMenuAction tabMenuAction)
		{
			return tabMenuAction.IntValue;
		}

		/// <summary>
		/// The only way to obtain a non-default instance: TabMenuAction a = 3 gives Delete, whose
		/// label is "Delete Item".
		/// </summary>
		public static implicit operator TabMenuAction(int i)
		{
			return new TabMenuAction(i);
		}

		/// <summary>
		/// Gives ToString's text, so a string variable receives the menu label, and an unset action
		/// becomes the empty string.
		/// </summary>
		public static implicit operator string(TabMenuAction tabMenuAction)
		{
			return tabMenuAction.ToString();
		}

		public static bool operator ==(TabMenuAction tabMenuActionA, TabMenuAction tabMenuActionB)
		{
			return tabMenuActionA.IntValue == tabMenuActionB.IntValue;
		}

		public static bool operator ==(TabMenuAction tabMenuAction, int i)
		{
			return tabMenuAction.IntValue == i;
		}

		public static bool operator ==(int i, TabMenuAction tabMenuAction)
		{
			return i == tabMenuAction.IntValue;
		}

		public static bool operator !=(TabMenuAction tabMenuActionA, TabMenuAction tabMenuActionB)
		{
			return tabMenuActionA.IntValue != tabMenuActionB.IntValue;
		}

		public static bool operator !=(TabMenuAction tabMenuAction, int i)
		{
			return tabMenuAction.IntValue != i;
		}

		public static bool operator !=(int i, TabMenuAction tabMenuAction)
		{
			return i != tabMenuAction.IntValue;
		}

		/// <summary>
		/// Matches another instance or a boxed int by number; other types, including a boxed long,
		/// give false.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is TabMenuAction)
			{
				return this.IntValue == ((TabMenuAction)obj).IntValue;
			}
			else if (obj is int)
			{
				return this.IntValue == ((int)obj);
			}
			return false;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Each action returns its label; Null falls to the default branch and gives the empty
		/// string, and it is the only value that can reach that branch after validation.
		/// </summary>
		public override string ToString()
		{
			switch (IntValue)
			{
				case Rename:
					return RenameStringValue;
				case Open:
					return OpenStringValue;
				case Pick:
					return PickStringValue;
				case Delete:
					return DeleteStringValue;
				case Availability:
					return AvailabilityStringValue;
				case Remove:
					return RemoveStringValue;
				case AddComponent:
					return AddComponentStringValue;
				case AddDashboard:
					return AddDashboardStringValue;
				default:
					return NullStringValue;
			}
		}
	}

	/// <summary>
	/// Timeline display choices History to Category (0 to 4) plus Null = -1; these numbers are
	/// their own sequence, so Status is 2 here but 1 in ServiceContractPrintOptions.
	/// </summary>
	public struct TimelineDisplay
	{

		/// <summary>
		/// Null in a default struct, which reads as Null (-1), so a default struct differs from
		/// History (0).
		/// </summary>
		private object value;

		public const int Null = -1;
		public const int History = 0;
		public const int Priority = 1;
		public const int Status = 2;
		public const int Assignee = 3;
		public const int Category = 4;

		public const string NullStringValue = "";
		public const string HistoryStringValue = "History";
		public const string PriorityStringValue = "Priority";
		public const string StatusStringValue = "Status";
		public const string AssigneeStringValue = "Assignee";
		public const string CategoryStringValue = "Category";


		private int IntValue
		{
			get
			{
				if (value == null)
				{
					return Null;
				}
				return (int)value;
			}
		}

		private TimelineDisplay(int value)
		{
			if (ValueIsValid(value))
			{
				this.value = value;
			}
			else
			{
				throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid TimelineDisplay value.");
			}
		}

		/// <summary>
		/// Accepts -1 and 0 through 4 only; anything else makes the constructor throw.
		/// </summary>
		private static bool ValueIsValid(int value)
		{
			if (value == Null)
			{
				return true;
			}
			if (value == History)
			{
				return true;
			}
			if (value == Priority)
			{
				return true;
			}
			if (value == Status)
			{
				return true;
			}
			if (value == Assignee)
			{
				return true;
			}
			if (value == Category)
			{
				return true;
			}
			return false;
		}

		public static implicit operator int(TimelineDisplay timelineDisplay)
		{
			return timelineDisplay.IntValue;
		}

		/// <summary>
		/// Validating conversion from int; for example, 2 becomes Status.
		/// </summary>
		public static implicit operator TimelineDisplay(int i)
		{
			return new TimelineDisplay(i);
		}

		public static implicit operator string(TimelineDisplay timelineDisplay)
		{
			return timelineDisplay.ToString();
		}

		public static bool operator ==(TimelineDisplay timelineDisplayA, TimelineDisplay timelineDisplayB)
		{
			return timelineDisplayA.IntValue == timelineDisplayB.IntValue;
		}

		public static bool operator ==(TimelineDisplay timelineDisplay, int i)
		{
			return timelineDisplay.IntValue == i;
		}

		public static bool operator ==(int i, TimelineDisplay timelineDisplay)
		{
			return i == timelineDisplay.IntValue;
		}

		public static bool operator !=(TimelineDisplay timelineDisplayA, TimelineDisplay timelineDisplayB)
		{
			return timelineDisplayA.IntValue != timelineDisplayB.IntValue;
		}

		public static bool operator !=(TimelineDisplay timelineDisplay, int i)
		{
			return timelineDisplay.IntValue != i;
		}

		public static bool operator !=(int i, TimelineDisplay timelineDisplay)
		{
			return i != timelineDisplay.IntValue;
		}

		public override bool Equals(object obj)
		{
			if (obj is TimelineDisplay)
			{
				return this.IntValue == ((TimelineDisplay)obj).IntValue;
			}
			else if (obj is int)
			{
				return this.IntValue == ((int)obj);
			}
			return false;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Returns text matching the constant name for each choice, and the empty string for Null.
		/// </summary>
		public override string ToString()
		{
			switch (IntValue)
			{
				case History:
					return HistoryStringValue;
				case Priority:
					return PriorityStringValue;
				case Status:
					return StatusStringValue;
				case Assignee:
					return AssigneeStringValue;
				case Category:
					return CategoryStringValue;
				default:
					return NullStringValue;
			}
		}
	}

	/// <summary>
	/// Toolbar modes numbered from 1 (Popup, Always, Never) plus Null = -1; 0 is not a member here.
	/// </summary>
	public struct ToolbarMode
	{

		/// <summary>
		/// Null in a default struct, which reads as Null (-1).
		/// </summary>
		private object value;

		public const int Null = -1;
		public const int Popup = 1;
		public const int Always = 2;
		public const int Never = 3;

		public const string NullStringValue = "";
		public const string PopupStringValue = "Popup";
		public const string AlwaysStringValue = "Always Show";
		public const string NeverStringValue = "Never Show";


		private int IntValue
		{
			get
			{
				if (value == null)
				{
					return Null;
				}
				return (int)value;
			}
		}

		private ToolbarMode(int value)
		{
			if (ValueIsValid(value))
			{
				this.value = value;
			}
			else
			{
				throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid ToolbarMode value.");
			}
		}

		/// <summary>
		/// Accepts only -1, 1, 2 and 3, so converting 0 throws, unlike the other single-choice
		/// structs, where 0 is a real member.
		/// </summary>
		private static bool ValueIsValid(int value)
		{
			if (value == Null)
			{
				return true;
			}
			if (value == Popup)
			{
				return true;
			}
			if (value == Always)
			{
				return true;
			}
			if (value == Never)
			{
				return true;
			}
			return false;
		}

		public static implicit operator int(ToolbarMode toolbarMode)
		{
			return toolbarMode.IntValue;
		}

		/// <summary>
		/// Validating conversion: ToolbarMode m = 2 gives Always, shown as "Always Show".
		/// </summary>
		public static implicit operator ToolbarMode(int i)
		{
			return new ToolbarMode(i);
		}

		public static implicit operator string(ToolbarMode toolbarMode)
		{
			return toolbarMode.ToString();
		}

		public static bool operator ==(ToolbarMode toolbarModeA, ToolbarMode toolbarModeB)
		{
			return toolbarModeA.IntValue == toolbarModeB.IntValue;
		}

		public static bool operator ==(ToolbarMode toolbarMode, int i)
		{
			return toolbarMode.IntValue == i;
		}

		public static bool operator ==(int i, ToolbarMode toolbarMode)
		{
			return i == toolbarMode.IntValue;
		}

		public static bool operator !=(ToolbarMode toolbarModeA, ToolbarMode toolbarModeB)
		{
			return toolbarModeA.IntValue != toolbarModeB.IntValue;
		}

		public static bool operator !=(ToolbarMode toolbarMode, int i)
		{
			return toolbarMode.IntValue != i;
		}

		public static bool operator !=(int i, ToolbarMode toolbarMode)
		{
			return i != toolbarMode.IntValue;
		}

		/// <summary>
		/// Matches another instance or a boxed int by number; other types give false.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is ToolbarMode)
			{
				return this.IntValue == ((ToolbarMode)obj).IntValue;
			}
			else if (obj is int)
			{
				return this.IntValue == ((int)obj);
			}
			return false;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Returns the display label, which differs from the name for Always and Never; Null gives
		/// the empty string.
		/// </summary>
		public override string ToString()
		{
			switch (IntValue)
			{
				case Popup:
					return PopupStringValue;
				case Always:
					return AlwaysStringValue;
				case Never:
					return NeverStringValue;
				default:
					return NullStringValue;
			}
		}
	}

}
