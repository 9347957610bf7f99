
/*
 * Adds public constructors, a public IsDirty view and overrides of LoadProperties, Merge and
 * LoadAllProperties to the generated base class; each of these passes straight through to the
 * base.
 */
using Fenvolia.cSupport.Entities.LoadSpans.Generated;



namespace Fenvolia.cSupport.Entities.LoadSpans
{
	/// <summary>
	/// Facilitates specification of object properties to be loaded.
	/// </summary>
	public class ConfigurationItemCustomNotificationLoadSpan : ConfigurationItemCustomNotificationLoadSpanBase
	{
		#region Constructors
		public ConfigurationItemCustomNotificationLoadSpan()
			: this(false, null)
		{
		}

		public ConfigurationItemCustomNotificationLoadSpan(bool loadAllProperties)
			: this(loadAllProperties, null)
		{
		}

		/// <summary>
		/// The only overload that records another span as the instantiating span; the public ones
		/// pass null.
		/// </summary>
		internal ConfigurationItemCustomNotificationLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			: base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		internal ConfigurationItemCustomNotificationLoadSpan(ConfigurationItemCustomNotificationLoadSpan loadSpan)
			: base((ConfigurationItemCustomNotificationLoadSpanBase)loadSpan)
		{
		}
		#endregion


		internal override bool LoadProperties
		{
			get
			{
				return base.LoadProperties;
			}
		}

		/// <summary>
		/// Public read of the base class's IsBaseDirty, reached through the base qualifier.
		/// </summary>
		public bool IsDirty
		{
			get
			{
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

		internal override void Merge(ConfigurationItemCustomNotificationLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
		}

		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
		}
	}
}
