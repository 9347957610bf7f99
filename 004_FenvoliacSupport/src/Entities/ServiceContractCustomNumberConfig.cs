using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Summary description for ServiceContractCustomNumberConfig.
	/// </summary>
	public class ServiceContractCustomNumberConfig : Generated.ServiceContractCustomNumberConfigBase, ICustomNumberConfig
	{
		/// <summary>
		/// Passes identifier 0 to the base without a load span.
		/// </summary>
		public ServiceContractCustomNumberConfig() : base(0) { }
		
		public ServiceContractCustomNumberConfig(int identifier)
			: base(identifier, new ServiceContractCustomNumberConfigLoadSpan(false))
		{
		}
		
		public ServiceContractCustomNumberConfig(int identifier, ServiceContractCustomNumberConfigLoadSpan serviceContractCustomNumberConfigLoadSpan)
			: base(identifier, serviceContractCustomNumberConfigLoadSpan)
		{
		}

		#region Properties

		/// <summary>
		/// Returns the load span's dirty state.
		/// </summary>
		public bool IsLoadSpanDirty
		{
			// True when any part of the load span is dirty.
			get { return LoadSpan.IsDirty; }
		}

		/// <summary>
		/// Returns the custom number config load span's sequence end dirty state.
		/// </summary>
		public bool IsSeqEndLoadSpanDirty
		{
			// Narrower than IsLoadSpanDirty: only the sequence end entry is checked, so other
			// dirty fields leave this false.
			get { return LoadSpan.SequenceEnd.State == LoadSpanState.Dirty; }
		}
		#endregion
		#region Methods

		/// <summary>
		/// Adds nothing to the base.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}
		#endregion
	}
}
