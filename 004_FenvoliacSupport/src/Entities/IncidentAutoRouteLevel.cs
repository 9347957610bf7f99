/*
 * Wraps an int code for an incident's automatic-reassignment level, from 0 to 4, with implicit
 * conversions to and from int and to an ordinal label. Converting an int outside -1 to 4 throws
 * ArgumentOutOfRangeException. The labels run one step ahead of the numbers: First is 0, Second is
 * 1, and the alias Level1 equals Second. An unset value reads as Null, -1, below every real level.
 */
#pragma warning disable 1591

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Struct implementing the original IncidentAutoRouteLevelEnum.
	/// </summary>
	public struct IncidentAutoRouteLevel
	{
		/// <summary>
		/// Null sits below First, so an unset level converted to int compares less than the origin,
		/// 0.
		/// </summary>
		public const int Null = -1;
		public const int First = 0;
		public const int Second = 1;
		public const int Third = 2;
		public const int Fourth = 3;
		public const int Final = 4;
		/// <summary>
		/// The names the escalation services also use for the levels above: level 0 is the origin.
		/// </summary>
		public const int Origin = First;
		public const int RouteLevel0 = First;
		public const int Level1 = Second;
		public const int RouteLevel1 = Second;
		public const int Level2 = Third;
		public const int RouteLevel2 = Third;
		public const int Level3 = Fourth;
		public const int RouteLevel3 = Fourth;
		/// <summary>
		/// Level4 and RouteLevel4 both name Final, 4, the highest level the validator accepts.
		/// </summary>
		public const int Level4 = Final;
		public const int RouteLevel4 = Final;
		public const string NullStringValue = "";
		public const string FirstStringValue = "First";
		public const string SecondStringValue = "Second";
		public const string ThirdStringValue = "Third";
		public const string FourthStringValue = "Fourth";
		public const string FinalStringValue = "Final";

		/// <summary>
		/// Left null in default(IncidentAutoRouteLevel). IntValue turns that into Null, so an unset
		/// level does not equal First.
		/// </summary>
		private object value;

		private int IntValue
		{
			get
			{
				if(value == null)
				{
					return Null;
				}
				return (int)value;
			}
		}

		private IncidentAutoRouteLevel(int value)
		{
			if(ValueIsValid(value))
			{
				this.value = value;
			}
			else
			{
				throw new System.ArgumentOutOfRangeException("value", value, "The specified value is not a valid IncidentAutoRouteLevel value.");
			}
		}

		/// <summary>
		/// Levels form the contiguous run 0 to 4. A further level would need its own check here, or
		/// converting 5 throws.
		/// </summary>
		private static bool ValueIsValid(int value)
		{
			if(value == Null) return true;
			if(value == First) return true;
			if(value == Second) return true;
			if(value == Third) return true;
			if(value == Fourth) return true;
			if(value == Final) return true;
			return false;
		}

		public static implicit operator int(IncidentAutoRouteLevel incidentAutoRouteLevel)
		{
			return incidentAutoRouteLevel.IntValue;
		}
	
		public static implicit operator IncidentAutoRouteLevel(int i)
		{
			return new IncidentAutoRouteLevel(i);
		}
	
		public static implicit operator string(IncidentAutoRouteLevel incidentAutoRouteLevel)
		{
			return incidentAutoRouteLevel.ToString();
		}
	
		public static bool operator ==(IncidentAutoRouteLevel incidentAutoRouteLevelA, IncidentAutoRouteLevel incidentAutoRouteLevelB)
		{
			return (incidentAutoRouteLevelA.IntValue == incidentAutoRouteLevelB.IntValue);
		}

		public static bool operator ==(IncidentAutoRouteLevel incidentAutoRouteLevel, int i)
		{
			return (incidentAutoRouteLevel.IntValue == i);
		}

		public static bool operator ==(int i, IncidentAutoRouteLevel incidentAutoRouteLevel)
		{
			return (i == incidentAutoRouteLevel.IntValue);
		}
	
		public static bool operator !=(IncidentAutoRouteLevel incidentAutoRouteLevelA, IncidentAutoRouteLevel incidentAutoRouteLevelB)
		{
			return !(incidentAutoRouteLevelA.IntValue == incidentAutoRouteLevelB.IntValue);
		}

		public static bool operator !=(IncidentAutoRouteLevel incidentAutoRouteLevel, int i)
		{
			return !(incidentAutoRouteLevel.IntValue == i);
		}

		public static bool operator !=(int i, IncidentAutoRouteLevel incidentAutoRouteLevel)
		{
			return !(i == incidentAutoRouteLevel.IntValue);
		}
	
		/// <summary>
		/// A level equals a boxed int with the same code, so Equals(0) holds for an Origin value
		/// but not for an unset one.
		/// </summary>
		public override bool Equals(object obj)
		{
			if(obj is IncidentAutoRouteLevel) return IntValue == ((IncidentAutoRouteLevel)obj).IntValue;
			else if(obj is int) return IntValue == (int)obj;
			return false;
		}

		public override int GetHashCode() {return base.GetHashCode();}
		
		/// <summary>
		/// Example: a level built from RouteLevel2 prints "Third", since RouteLevel2 is 2. Null and
		/// the unset state print the empty string.
		/// </summary>
		public override string ToString()
		{
			switch (IntValue)
			{
				case First:
					return FirstStringValue;
				case Second:
					return SecondStringValue;
				case Third:
					return ThirdStringValue;
				case Fourth:
					return FourthStringValue;
				case Final:
					return FinalStringValue;
				default:
					return NullStringValue;
			}
		}
	}
}
