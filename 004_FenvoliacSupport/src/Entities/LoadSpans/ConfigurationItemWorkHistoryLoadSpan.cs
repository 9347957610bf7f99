using System.Web;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	/// <summary>
	/// Holds information about which properties and descendents to load on an entity.
	/// </summary>
	public class ConfigurationItemWorkHistoryLoadSpan : ConfigurationItemWorkHistoryLoadSpanBase
	{
		
		/// <summary>
		/// Instantiates a new ConfigurationItemWorkHistoryLoadSpan.
		/// </summary>
		public ConfigurationItemWorkHistoryLoadSpan() : this(false, null)
		{
		}

		/// <summary>
		/// Instantiates a new ConfigurationItemWorkHistoryLoadSpan.
		/// </summary>
		/// <param name="loadAllProperties">Indicates whether writing this load span should automatically load all properties and descendants.</param>
		public ConfigurationItemWorkHistoryLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
		{
		}
	
		internal ConfigurationItemWorkHistoryLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		/// <summary>
		/// Creates a clone of the supplied load span.
		/// </summary>
		internal ConfigurationItemWorkHistoryLoadSpan(ConfigurationItemWorkHistoryLoadSpan loadSpan) : base(loadSpan)
		{
			
		}
		
		

		internal override bool LoadProperties
		{
			get
			{
				// No members beyond the base, so this test reduces to the base version. A child
				// span added here would need adding to this test and to IsDirty.
				return base.LoadProperties;
			}
		}

		public bool IsDirty
		{
			get
			{
				// base. is needed: without it the name resolves to the private IsBaseDirty
				// declared in this class.
				return base.IsBaseDirty;
			}
		}
		
		private bool IsBaseDirty
		{
			get
			{
				return true;
			}
		}
		
		internal override void Merge(ConfigurationItemWorkHistoryLoadSpan loadSpan)
		{
			// Nothing beyond the base to merge. Members added to this class would need merging
			// after this call.
			base.Merge(loadSpan);
			
		}

		
		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
			
		}
	}
}
