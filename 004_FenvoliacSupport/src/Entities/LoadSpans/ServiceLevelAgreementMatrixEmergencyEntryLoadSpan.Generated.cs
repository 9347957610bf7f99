using Fenvolia;
using Fenvolia.cSupport;
using Fenvolia.Data;
using System.Workflow.Activities ;
using System.Resources;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	/// <summary>
	/// A load span for emergency entries of the service level agreement matrix that introduces no
	/// elements. Every constructor and member delegates to
	/// ServiceLevelAgreementMatrixEmergencyEntryLoadSpanBase, so selection, merge and dirty rules
	/// are the base's own.
	/// </summary>
	public class ServiceLevelAgreementMatrixEmergencyEntryLoadSpan : ServiceLevelAgreementMatrixEmergencyEntryLoadSpanBase
	{
		public ServiceLevelAgreementMatrixEmergencyEntryLoadSpan() : this(false, null)
		{
		}

		public ServiceLevelAgreementMatrixEmergencyEntryLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
		{
		}

		/// <summary>
		/// Internal form used when another span creates this one as a child. instantiatingLoadSpan
		/// names that parent, and loadAllProperties is passed through untouched.
		/// </summary>
		internal ServiceLevelAgreementMatrixEmergencyEntryLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		internal ServiceLevelAgreementMatrixEmergencyEntryLoadSpan(ServiceLevelAgreementMatrixEmergencyEntryLoadSpan loadSpan) : base(loadSpan)
		{
		}

		internal override bool LoadProperties
		{
			get
			{
				return base.LoadProperties;
			}
		}

		public bool IsDirty
		{
			get
			{
				return base.IsBaseDirty;
			}
		}

		internal override void Merge(ServiceLevelAgreementMatrixEmergencyEntryLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
		}

		/// <summary>
		/// Select-all is the base's alone, since this class has no extra elements to switch on.
		/// </summary>
		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
		}
	}
}
