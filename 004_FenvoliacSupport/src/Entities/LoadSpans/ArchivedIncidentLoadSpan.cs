/*
 * Concrete archived-incident span that adds no properties of its own. Its constructors,
 * LoadProperties, IsDirty, Merge and LoadAllProperties each forward to
 * ArchivedIncidentLoadSpanBase, so every flag and state lives there.
 */
using System.Data.SqlClient;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	public class ArchivedIncidentLoadSpan : ArchivedIncidentLoadSpanBase
	{
		public ArchivedIncidentLoadSpan() : this(false, null) { }
		public ArchivedIncidentLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) { }
		
		internal ArchivedIncidentLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }
		
		internal ArchivedIncidentLoadSpan(ArchivedIncidentLoadSpan loadSpan) : base(loadSpan) { }

		internal override bool LoadProperties
		{
			get
			{
				return base.LoadProperties;
			}
		}

		/// <summary>
		/// Reads the base class's IsBaseDirty, not the private property declared below.
		/// </summary>
		public bool IsDirty
		{
			get { return base.IsBaseDirty; }
		}

		private bool IsBaseDirty
		{
			get { return true; }
		}

		internal override void Merge(ArchivedIncidentLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
		}

		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
		}
	}
}
