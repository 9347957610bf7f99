/*
 * Typed collection of SLAStatisticsData built on CollectionWithEvents, passing each call to the
 * base List. Contains uses SLAStatisticsData.Equals, which matches entries on incident, status,
 * priority and rep rather than on identity.
 */
using System;
using Fenvolia.Collections;

namespace Fenvolia.cSupport.Data.Proxy.Collections
{
	public class SLAStatisticsDataCollection : CollectionWithEvents
	{
		#region Overrideded CollectionWithEvents methods
		public int Add(SLAStatisticsData value)
		{
			return base.List.Add(value);
		}

		public void Remove(SLAStatisticsData value) 
		{
			base.List.Remove(value);
		}

		public void Insert(int index, SLAStatisticsData value) 
		{
			base.List.Insert(index, value);
		}

		public bool Contains(SLAStatisticsData value) 
		{
			return base.List.Contains(value);
		}

		// Type-specific indexer property
		public SLAStatisticsData this[int index] 
		{
			get 
			{
				// Uses as rather than a cast, so a slot holding another type comes back as null
				// instead of throwing.
				return base.List[index] as SLAStatisticsData;
			}
		}
		#endregion
	}
}
