using System;
using System.Data.SqlClient;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Data.Proxy
{
	public class SLAStatisticsData
	{
		public int ID;
		public int IncidentIdentifier;
		public IncidentStatus Status;
		public int Priority;
		public int RepID;
		public DateTime Updated;
		private int _minutes;
		public bool IsCurrentStat;
		

		public int Minutes
		{
			get { return _minutes; }
			set { _minutes = value; }
		}

		/// <summary>
		/// Overridden Equals - identifies whether as SLAStatisticData object and the current
		/// SLAStatisticsData object reference the same statistic. This method is used when
		/// using the <see cref="Collections.SLAStatisticsDataCollection"/> Collection object's Contains() method.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override bool Equals(object obj)
		{
			// ID, Updated, Minutes and IsCurrentStat are ignored. Two rows for the same incident,
			// priority, rep and status count as equal whatever their minutes.
			SLAStatisticsData sla = obj as SLAStatisticsData;
			
			if ( sla == null )
			{
				return false;
			}

			// Let's check if this SLAStatisticsData refers to the same object.
			// If re-completing another stat (for example after a re-open, we want to identify other
			// stats that are already completed so that we don't complete more than one instance)
			if ( sla.Priority == this.Priority && sla.RepID == this.RepID 
				&& object.Equals(sla.Status, this.Status) &&
				sla.IncidentIdentifier == this.IncidentIdentifier )
			{
				return true;
			}

			return false;
			
		}

		public override int GetHashCode()
		{
			return base.GetHashCode ();
		}


	}
}
