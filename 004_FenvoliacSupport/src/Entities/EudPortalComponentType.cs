using System;
using System.Text;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Value type of EudPortalComponentType enumeration.
	/// </summary>
	public struct EudPortalComponentType
	{
		/// <summary>
		/// Represents a EudPortalComponentType of None.
		/// This field is constant.
		/// </summary>
		public const int None = 0;

		/// <summary>
		/// Represents a EudPortalComponentType of Headlines.
		/// This field is constant.
		/// </summary>
		public const int Headlines = 1;

		/// <summary>
		/// Represents a EudPortalComponentType of Faqs.
		/// This field is constant.
		/// </summary>
		public const int Faqs = 2;

		/// <summary>
		/// Represents a EudPortalComponentType of KnowledgeSearch.
		/// This field is constant.
		/// </summary>
		public const int KnowledgeSearch = 4;

		/// <summary>
		/// Represents a EudPortalComponentType of WorkItemViewer.
		/// This field is constant.
		/// </summary>
		public const int WorkItemViewer = 8;

		/// <summary>
		/// Represents a EudPortalComponentType of URLViewer.
		/// This field is constant.
		/// </summary>
		public const int URLViewer = 16;

		/// <summary>
		/// Represents a EudPortalComponentType of Spacer.
		/// This field is constant.
		/// </summary>
		public const int Spacer = 32;

		/// <summary>
		/// Represents the string value of EudPortalComponentType.None.
		/// This field is constant.
		/// </summary>
		public const string NoneStringValue = "";

		/// <summary>
		/// Represents the string value of EudPortalComponentType.Headlines.
		/// This field is constant.
		/// </summary>
		public const string HeadlinesStringValue = "Headlines";

		/// <summary>
		/// Represents the string value of EudPortalComponentType.Faqs.
		/// This field is constant.
		/// </summary>
		public const string FaqsStringValue = "Faqs";

		/// <summary>
		/// Represents the string value of EudPortalComponentType.KnowledgeSearch.
		/// This field is constant.
		/// </summary>
		public const string KnowledgeSearchStringValue = "Knowledge Search";

		/// <summary>
		/// Represents the string value of EudPortalComponentType.WorkItemViewer.
		/// This field is constant.
		/// </summary>
		public const string WorkItemViewerStringValue = "Work Item Viewer";

		/// <summary>
		/// Represents the string value of EudPortalComponentType.URLViewer.
		/// This field is constant.
		/// </summary>
		public const string URLViewerStringValue = "URL Viewer";

		/// <summary>
		/// Represents the string value of EudPortalComponentType.Spacer.
		/// This field is constant.
		/// </summary>
		public const string SpacerStringValue = "Spacer";

		/// <summary>
		/// Holds the value as a boxed Int32. It stays null in a default-constructed instance, which
		/// never passes through the validating constructor.
		/// </summary>
		private object value;

		/// <summary>
		/// A null value reads as 0, so default(EudPortalComponentType) behaves exactly like None in
		/// comparisons, bit tests and ToString.
		/// </summary>
		private int IntValue
		{
			get{ return (int)((this.value == null)?0:this.value); }
		}

		/// <summary>
		/// This constructor is reached only through the implicit conversion from int. Every
		/// non-default instance therefore carries a value that ValueIsValid accepted.
		/// </summary>
		private EudPortalComponentType(
			int value)
		{
			if(ValueIsValid(value)==true)
			{
				this.value = value;
			}
			else
			{
				// This throws from inside an implicit conversion. Assigning 64 or -1 to this type
				// raises ArgumentOutOfRangeException at the assignment itself.
				throw new ArgumentOutOfRangeException("value",value,"The specified value is not a valid EudPortalComponentType value.");
			}
		}

		/// <summary>
		/// Any combination of the six flags is accepted. The flags occupy the bits 1 through 32, so
		/// the range 1 to 63 covers every union of them. Negative values and values of 64 or more
		/// are rejected.
		/// </summary>
		private static bool ValueIsValid(
			int value)
		{
			if(value==None){return true;}
			if(value>0 && value<64){return true;}
			return false;
		}

		/// <summary>
		/// Returns the integer representation of the value.
		/// </summary>
		/// <param name="eudPortalComponentType">The source value.</param>
		/// <returns>Integer representation of the value.</returns>
		public static implicit operator Int32(EudPortalComponentType eudPortalComponentType)
		{
			return eudPortalComponentType.IntValue;
		}

		/// <summary>
		/// Creates an instance of the value.
		/// </summary>
		/// <param name="i">The integer value.</param>
		/// <returns>An instance of the value.</returns>
		public static implicit operator EudPortalComponentType(
			int i)
		{
			// The value is validated here. For example, 34 (Faqs | Spacer) converts, but 64
			// throws.
			return new EudPortalComponentType(i);
		}

		/// <summary>
		/// Returns the string representation of the value.
		/// </summary>
		/// <param name="eudPortalComponentType">The source value.</param>
		/// <returns>The string representation of the value.</returns>
		public static implicit operator String(EudPortalComponentType eudPortalComponentType)
		{
			// Uses ToString, so a combined value converts to its comma-separated list of labels.
			return eudPortalComponentType.ToString();
		}

		/// <summary>
		/// Compares eudPortalComponentTypeA and eudPortalComponentTypeB for equality.
		/// </summary>
		/// <param name="eudPortalComponentTypeA">A EudPortalComponentType to compare.</param>
		/// <param name="eudPortalComponentTypeB">A EudPortalComponentType to compare.</param>
		/// <returns>True if the two instances are equal; otherwise false.</returns>
		public static bool operator==(
			EudPortalComponentType eudPortalComponentTypeA,
			EudPortalComponentType eudPortalComponentTypeB)
		{
			return eudPortalComponentTypeA.IntValue == eudPortalComponentTypeB.IntValue;
		}

		/// <summary>
		/// Compares eudPortalComponentType and i for equality.
		/// </summary>
		/// <param name="eudPortalComponentType">A EudPortalComponentType to compare.</param>
		/// <param name="i">An Int32 to compare.</param>
		/// <returns>True if the two instances are equal; otherwise false.</returns>
		public static bool operator==(
			EudPortalComponentType eudPortalComponentType,
			Int32 i)
		{
			// Compares the raw integer without building an instance. Comparing against an
			// out-of-range int returns false instead of throwing.
			return eudPortalComponentType.IntValue == i;
		}

		/// <summary>
		/// Compares i and eudPortalComponentType for equality.
		/// </summary>
		/// <param name="i">A Int32 to compare.</param>
		/// <param name="eudPortalComponentType">A EudPortalComponentType to compare.</param>
		/// <returns>True if the two instances are equal; otherwise false.</returns>
		public static bool operator==(
			Int32 i,
			EudPortalComponentType eudPortalComponentType)
		{
			return i == eudPortalComponentType.IntValue;
		}

		/// <summary>
		/// Compares eudPortalComponentTypeA and eudPortalComponentTypeB for inequality.
		/// </summary>
		/// <param name="eudPortalComponentTypeA">A EudPortalComponentType to compare.</param>
		/// <param name="eudPortalComponentTypeB">A EudPortalComponentType to compare.</param>
		/// <returns>True if the two instances are not equal; otherwise false.</returns>
		public static bool operator!=(
			EudPortalComponentType eudPortalComponentTypeA,
			EudPortalComponentType eudPortalComponentTypeB)
		{
			return eudPortalComponentTypeA.IntValue != eudPortalComponentTypeB.IntValue;
		}

		/// <summary>
		/// Compares eudPortalComponentType and i for inequality.
		/// </summary>
		/// <param name="eudPortalComponentType">A EudPortalComponentType to compare.</param>
		/// <param name="i">An Int32 to compare.</param>
		/// <returns>True if the two instances are not equal; otherwise false.</returns>
		public static bool operator!=(
			EudPortalComponentType eudPortalComponentType,
			Int32 i)
		{
			return eudPortalComponentType.IntValue != i;
		}

		/// <summary>
		/// Compares i and eudPortalComponentType for inequality.
		/// </summary>
		/// <param name="i">An Int32 to compare.</param>
		/// <param name="eudPortalComponentType">A EudPortalComponentType to compare.</param>
		/// <returns>True if the two instances are not equal; otherwise false.</returns>
		public static bool operator!=(
			Int32 i,
			EudPortalComponentType eudPortalComponentType)
		{
			return i != eudPortalComponentType.IntValue;
		}

		/// <summary>
		/// Returns the result of eudPortalComponentTypeA and eudPortalComponentTypeB.
		/// </summary>
		/// <param name="eudPortalComponentTypeA">A EudPortalComponentType to and.</param>
		/// <param name="eudPortalComponentTypeB">A EudPortalComponentType to and.</param>
		/// <returns>The result of the operator.</returns>
		public static Int32 operator&(
			EudPortalComponentType eudPortalComponentTypeA,
			EudPortalComponentType eudPortalComponentTypeB)
		{
			// Returns a plain Int32, not this type, so the result is only validated when it is
			// assigned back. A flag test reads as (x & Faqs) != 0.
			return eudPortalComponentTypeA.IntValue & eudPortalComponentTypeB.IntValue;
		}

		/// <summary>
		/// Returns the result of eudPortalComponentType and i.
		/// </summary>
		/// <param name="eudPortalComponentType">A EudPortalComponentType to and.</param>
		/// <param name="i">An Int32 to and.</param>
		/// <returns>The result of the operator.</returns>
		public static Int32 operator&(
			EudPortalComponentType eudPortalComponentType,
			Int32 i)
		{
			return eudPortalComponentType.IntValue & i;
		}

		/// <summary>
		/// Returns the result of i and eudPortalComponentType.
		/// </summary>
		/// <param name="i">An Int32 to and.</param>
		/// <param name="eudPortalComponentType">A EudPortalComponentType to and.</param>
		/// <returns>The result of the operator.</returns>
		public static Int32 operator&(
			Int32 i,
			EudPortalComponentType eudPortalComponentType)
		{
			return i & eudPortalComponentType.IntValue;
		}

		/// <summary>
		/// Returns the result of eudPortalComponentTypeA or eudPortalComponentTypeB.
		/// </summary>
		/// <param name="eudPortalComponentTypeA">A EudPortalComponentType to or.</param>
		/// <param name="eudPortalComponentTypeB">A EudPortalComponentType to or.</param>
		/// <returns>The result of the operator.</returns>
		public static Int32 operator|(
			EudPortalComponentType eudPortalComponentTypeA,
			EudPortalComponentType eudPortalComponentTypeB)
		{
			// Combines flags. For example, Headlines | KnowledgeSearch gives 5, and assigning 5
			// back is accepted because it lies within 1 to 63.
			return eudPortalComponentTypeA.IntValue | eudPortalComponentTypeB.IntValue;
		}

		/// <summary>
		/// Returns the result of eudPortalComponentType or i.
		/// </summary>
		/// <param name="eudPortalComponentType">A EudPortalComponentType to or.</param>
		/// <param name="i">An Int32 to or.</param>
		/// <returns>The result of the operator.</returns>
		public static Int32 operator|(
			EudPortalComponentType eudPortalComponentType,
			Int32 i)
		{
			return eudPortalComponentType.IntValue | i;
		}

		/// <summary>
		/// Returns the result of i or eudPortalComponentType.
		/// </summary>
		/// <param name="i">An Int32 to or.</param>
		/// <param name="eudPortalComponentType">A EudPortalComponentType to or.</param>
		/// <returns>The result of the operator.</returns>
		public static Int32 operator|(
			Int32 i,
			EudPortalComponentType eudPortalComponentType)
		{
			return i | eudPortalComponentType.IntValue;
		}

		/// <summary>
		/// Compares this EudPortalComponentType to an object for equality.
		/// </summary>
		/// <param name="obj">A reference to an object to compare to.</param>
		/// <returns>True if the EudPortalComponentType and the object are equal; otherwise false.</returns>
		public override bool Equals(object obj)
		{
			// Also accepts a boxed Int32, so a Faqs instance equals 2. Any other type, and null,
			// gives false.
			if(obj is EudPortalComponentType)
			{
				return (this.IntValue == ((EudPortalComponentType)obj).IntValue);
			}
			else if(obj is Int32)
			{
				return (this.IntValue == (Int32)obj);
			}
			return false;
		}

		/// <summary>
		/// Provides a hash code for this EudPortalComponentType.
		/// </summary>
		/// <returns>A hash code.</returns>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Returns the string representation of this instance.
		/// </summary>
		/// <returns>The string representation of this instance.</returns>
		public override string ToString()
		{
			// Single flags and None are matched exactly first. Any other value reaching this
			// switch is a combination of two or more flags and goes to the default branch.
			switch(IntValue)
			{
				case Headlines: return HeadlinesStringValue; 
				case Faqs: return FaqsStringValue; 
				case KnowledgeSearch: return KnowledgeSearchStringValue; 
				case WorkItemViewer: return WorkItemViewerStringValue; 
				case URLViewer: return URLViewerStringValue; 
				case Spacer: return SpacerStringValue; 
				case None: return NoneStringValue;
				default:
					// Labels are joined in ascending bit order whatever order the flags were
					// combined in. For example, 34 gives "Faqs, Spacer" and 7 gives "Headlines,
					// Faqs, Knowledge Search".
					StringBuilder sb = new StringBuilder();
					// Every flag is positive, so a non-zero AND result is always greater than
					// zero.
					if((IntValue & Headlines) > 0)
					{
						// The separator is written only before the second and later labels, so the
						// list never starts with a comma.
						if(sb.Length > 0)
						{
							sb.Append(", ");
						}
						sb.Append(HeadlinesStringValue);
					}
					if((IntValue & Faqs) > 0)
					{
						if(sb.Length > 0)
						{
							sb.Append(", ");
						}
						sb.Append(FaqsStringValue);
					}
					if((IntValue & KnowledgeSearch) > 0)
					{
						if(sb.Length > 0)
						{
							sb.Append(", ");
						}
						sb.Append(KnowledgeSearchStringValue);
					}
					if((IntValue & WorkItemViewer) > 0)
					{
						if(sb.Length > 0)
						{
							sb.Append(", ");
						}
						sb.Append(WorkItemViewerStringValue);
					}
					if((IntValue & URLViewer) > 0)
					{
						if(sb.Length > 0)
						{
							sb.Append(", ");
						}
						sb.Append(URLViewerStringValue);
					}
					if((IntValue & Spacer) > 0)
					{
						if(sb.Length > 0)
						{
							sb.Append(", ");
						}
						sb.Append(SpacerStringValue);
					}
					return sb.ToString();
			}
		}
	}
}
