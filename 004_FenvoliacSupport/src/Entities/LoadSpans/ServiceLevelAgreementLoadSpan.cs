/*
 * Extends the service level agreement load span with eighteen extra selectable elements: blocked
 * dates plus the enabled switches for priority increments, auto routes and closure, each with a
 * change counterpart. Every element is created lazily by its getter with this span as parent. All
 * but BlockedDates subscribe a handler to LoadSetTrue that marks the matching threshold element
 * from the base. LoadProperties and IsDirty fold the listed elements into the base answers. The
 * copy constructor, Merge and LoadAllProperties apply the same per-element step to the whole set
 * in a fixed order.
 */
using Fenvolia;
using Fenvolia.cSupport;
using Fenvolia.Data;
using System.Workflow.Activities ;
using System.Resources;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	/// <summary>
	/// Keeps track of which business object properties need to be included in a read operation as well as child relationships.
	/// </summary>
	public class ServiceLevelAgreementLoadSpan : ServiceLevelAgreementLoadSpanBase
	{
		/// <summary>
		/// Backing fields start null and are filled only on first access through the matching
		/// property getter. Code inside this class should go through the property, never the field,
		/// or it will meet null.
		/// </summary>
		private LoadSpanProperty blockedDates;
		private LoadSpanProperty lowPriorityIncrementEnabled;
		private LoadSpanProperty mediumPriorityIncrementEnabled;
		private LoadSpanProperty highPriorityIncrementEnabled;
		private LoadSpanProperty emergencyPriorityIncrementEnabled;
		private LoadSpanProperty firstAutoRouteEnabled;
		private LoadSpanProperty secondAutoRouteEnabled;
		private LoadSpanProperty thirdAutoRouteEnabled;
		private LoadSpanProperty fourthAutoRouteEnabled;
		private LoadSpanProperty closureExceededEnabled;
		/// <summary>
		/// The Change-prefixed fields mirror the eight priority and auto-route fields above, one
		/// for one. The closure switch and BlockedDates have no change counterpart.
		/// </summary>
		private LoadSpanProperty changeLowPriorityIncrementEnabled;
		private LoadSpanProperty changeMediumPriorityIncrementEnabled;
		private LoadSpanProperty changeHighPriorityIncrementEnabled;
		private LoadSpanProperty changeEmergencyPriorityIncrementEnabled;
		private LoadSpanProperty changeFirstAutoRouteEnabled;
		private LoadSpanProperty changeSecondAutoRouteEnabled;
		private LoadSpanProperty changeThirdAutoRouteEnabled;
		private LoadSpanProperty changeFourthAutoRouteEnabled;

		/// <summary>
		/// Passes false for loadAllProperties and null for the parent span, leaving the choice of
		/// elements to the caller.
		/// </summary>
		public ServiceLevelAgreementLoadSpan() : this(false, null)
		{
		}

		public ServiceLevelAgreementLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
		{
		}

		/// <summary>
		/// Internal form used when another span builds this one as a child. instantiatingLoadSpan
		/// names that parent, and the flag goes to the base unchanged.
		/// </summary>
		internal ServiceLevelAgreementLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		/// <summary>
		/// After the base copies its own selection, each of the eighteen extra Load flags is copied
		/// across. Element states are not copied here; only Merge transfers state. Each element on
		/// this side is created, and its LoadSetTrue handler subscribed, before its Load is
		/// assigned. If assigning true raises that event, the matching threshold is selected on the
		/// copy as well.
		/// </summary>
		internal ServiceLevelAgreementLoadSpan(ServiceLevelAgreementLoadSpan loadSpan) : base(loadSpan)
		{
			// Reading loadSpan.BlockedDates goes through the source's getter, so copying creates
			// any element the source had not created yet.
			BlockedDates.Load = loadSpan.BlockedDates.Load;
			LowPriorityIncrementEnabled.Load = loadSpan.LowPriorityIncrementEnabled.Load;
			MediumPriorityIncrementEnabled.Load = loadSpan.MediumPriorityIncrementEnabled.Load;
			HighPriorityIncrementEnabled.Load = loadSpan.HighPriorityIncrementEnabled.Load;
			EmergencyPriorityIncrementEnabled.Load = loadSpan.EmergencyPriorityIncrementEnabled.Load;
			FirstAutoRouteEnabled.Load = loadSpan.FirstAutoRouteEnabled.Load;
			SecondAutoRouteEnabled.Load = loadSpan.SecondAutoRouteEnabled.Load;
			ThirdAutoRouteEnabled.Load = loadSpan.ThirdAutoRouteEnabled.Load;
			FourthAutoRouteEnabled.Load = loadSpan.FourthAutoRouteEnabled.Load;
			ClosureExceededEnabled.Load = loadSpan.ClosureExceededEnabled.Load;
			ChangeLowPriorityIncrementEnabled.Load = loadSpan.ChangeLowPriorityIncrementEnabled.Load;
			ChangeMediumPriorityIncrementEnabled.Load = loadSpan.ChangeMediumPriorityIncrementEnabled.Load;
			ChangeHighPriorityIncrementEnabled.Load = loadSpan.ChangeHighPriorityIncrementEnabled.Load;
			ChangeEmergencyPriorityIncrementEnabled.Load = loadSpan.ChangeEmergencyPriorityIncrementEnabled.Load;
			ChangeFirstAutoRouteEnabled.Load = loadSpan.ChangeFirstAutoRouteEnabled.Load;
			ChangeSecondAutoRouteEnabled.Load = loadSpan.ChangeSecondAutoRouteEnabled.Load;
			ChangeThirdAutoRouteEnabled.Load = loadSpan.ChangeThirdAutoRouteEnabled.Load;
			ChangeFourthAutoRouteEnabled.Load = loadSpan.ChangeFourthAutoRouteEnabled.Load;
		}

		/// <summary>
		/// BlockedDates has no threshold partner, so unlike the other seventeen getters it
		/// subscribes no LoadSetTrue handler. The new modifier hides any base member of this name,
		/// so code that holds the span typed as the base does not reach this element.
		/// </summary>
		public new LoadSpanProperty BlockedDates
		{
			get
			{
				if (blockedDates == null)
				{
					blockedDates = new LoadSpanProperty(this);
				}
				return blockedDates;
			}
		}

		/// <summary>
		/// On first access the element is created with this span as parent and wired to its handler
		/// before it is returned. The handler is therefore in place before any caller can set Load.
		/// The same pattern repeats in each getter below, and each pairs with one handler further
		/// down.
		/// </summary>
		public new LoadSpanProperty LowPriorityIncrementEnabled
		{
			get
			{
				if (lowPriorityIncrementEnabled == null)
				{
					lowPriorityIncrementEnabled = new LoadSpanProperty(this);
					// Subscribed once, because the null check stops the getter from creating or
					// wiring a second element.
					lowPriorityIncrementEnabled.LoadSetTrue +=new LoadSpanElement.EmptyEventHandler(LowPriorityIncrementEnabled_LoadSetTrue);
				}
				return lowPriorityIncrementEnabled;
			}
		}

		public new LoadSpanProperty MediumPriorityIncrementEnabled
		{
			get
			{
				if (mediumPriorityIncrementEnabled == null)
				{
					mediumPriorityIncrementEnabled = new LoadSpanProperty(this);
					mediumPriorityIncrementEnabled.LoadSetTrue +=new LoadSpanElement.EmptyEventHandler(MediumPriorityIncrementEnabled_LoadSetTrue);
				}
				return mediumPriorityIncrementEnabled;
			}
		}

		public new LoadSpanProperty HighPriorityIncrementEnabled
		{
			get
			{
				if (highPriorityIncrementEnabled == null)
				{
					highPriorityIncrementEnabled = new LoadSpanProperty(this);
					highPriorityIncrementEnabled.LoadSetTrue +=new LoadSpanElement.EmptyEventHandler(HighPriorityIncrementEnabled_LoadSetTrue);
				}
				return highPriorityIncrementEnabled;
			}
		}

		public new LoadSpanProperty EmergencyPriorityIncrementEnabled
		{
			get
			{
				if (emergencyPriorityIncrementEnabled == null)
				{
					emergencyPriorityIncrementEnabled = new LoadSpanProperty(this);
					emergencyPriorityIncrementEnabled.LoadSetTrue +=new LoadSpanElement.EmptyEventHandler(EmergencyPriorityIncrementEnabled_LoadSetTrue);
				}
				return emergencyPriorityIncrementEnabled;
			}
		}

		/// <summary>
		/// The four auto-route switches follow the priority pattern, each tied to its own numbered
		/// threshold handler.
		/// </summary>
		public new LoadSpanProperty FirstAutoRouteEnabled
		{
			get
			{
				if (firstAutoRouteEnabled == null)
				{
					firstAutoRouteEnabled = new LoadSpanProperty(this);
					firstAutoRouteEnabled.LoadSetTrue +=new LoadSpanElement.EmptyEventHandler(FirstAutoRouteEnabled_LoadSetTrue);
				}
				return firstAutoRouteEnabled;
			}
		}

		public new LoadSpanProperty SecondAutoRouteEnabled
		{
			get
			{
				if (secondAutoRouteEnabled == null)
				{
					secondAutoRouteEnabled = new LoadSpanProperty(this);
					secondAutoRouteEnabled.LoadSetTrue +=new LoadSpanElement.EmptyEventHandler(SecondAutoRouteEnabled_LoadSetTrue);
				}
				return secondAutoRouteEnabled;
			}
		}

		public new LoadSpanProperty ThirdAutoRouteEnabled
		{
			get
			{
				if (thirdAutoRouteEnabled == null)
				{
					thirdAutoRouteEnabled = new LoadSpanProperty(this);
					thirdAutoRouteEnabled.LoadSetTrue +=new LoadSpanElement.EmptyEventHandler(ThirdAutoRouteEnabled_LoadSetTrue);
				}
				return thirdAutoRouteEnabled;
			}
		}

		public new LoadSpanProperty FourthAutoRouteEnabled
		{
			get
			{
				if (fourthAutoRouteEnabled == null)
				{
					fourthAutoRouteEnabled = new LoadSpanProperty(this);
					fourthAutoRouteEnabled.LoadSetTrue +=new LoadSpanElement.EmptyEventHandler(FourthAutoRouteEnabled_LoadSetTrue);
				}
				return fourthAutoRouteEnabled;
			}
		}

		/// <summary>
		/// The closure switch is wired to ClosureExceededEnabled_LoadSetTrue, the last handler in
		/// the class.
		/// </summary>
		public new LoadSpanProperty ClosureExceededEnabled
		{
			get
			{
				if (closureExceededEnabled == null)
				{
					closureExceededEnabled = new LoadSpanProperty(this);
					closureExceededEnabled.LoadSetTrue +=new LoadSpanElement.EmptyEventHandler(ClosureExceededEnabled_LoadSetTrue);
				}
				return closureExceededEnabled;
			}
		}

		/// <summary>
		/// The eight Change getters follow the same pattern, each wired to the handler of the same
		/// name.
		/// </summary>
		public new LoadSpanProperty ChangeLowPriorityIncrementEnabled
		{
			get
			{
				if (changeLowPriorityIncrementEnabled == null)
				{
					changeLowPriorityIncrementEnabled = new LoadSpanProperty(this);
					changeLowPriorityIncrementEnabled.LoadSetTrue +=new LoadSpanElement.EmptyEventHandler(ChangeLowPriorityIncrementEnabled_LoadSetTrue);
				}
				return changeLowPriorityIncrementEnabled;
			}
		}

		public new LoadSpanProperty ChangeMediumPriorityIncrementEnabled
		{
			get
			{
				if (changeMediumPriorityIncrementEnabled == null)
				{
					changeMediumPriorityIncrementEnabled = new LoadSpanProperty(this);
					changeMediumPriorityIncrementEnabled.LoadSetTrue +=new LoadSpanElement.EmptyEventHandler(ChangeMediumPriorityIncrementEnabled_LoadSetTrue);
				}
				return changeMediumPriorityIncrementEnabled;
			}
		}

		public new LoadSpanProperty ChangeHighPriorityIncrementEnabled
		{
			get
			{
				if (changeHighPriorityIncrementEnabled == null)
				{
					changeHighPriorityIncrementEnabled = new LoadSpanProperty(this);
					changeHighPriorityIncrementEnabled.LoadSetTrue +=new LoadSpanElement.EmptyEventHandler(ChangeHighPriorityIncrementEnabled_LoadSetTrue);
				}
				return changeHighPriorityIncrementEnabled;
			}
		}

		public new LoadSpanProperty ChangeEmergencyPriorityIncrementEnabled
		{
			get
			{
				if (changeEmergencyPriorityIncrementEnabled == null)
				{
					changeEmergencyPriorityIncrementEnabled = new LoadSpanProperty(this);
					changeEmergencyPriorityIncrementEnabled.LoadSetTrue +=new LoadSpanElement.EmptyEventHandler(ChangeEmergencyPriorityIncrementEnabled_LoadSetTrue);
				}
				return changeEmergencyPriorityIncrementEnabled;
			}
		}

		public new LoadSpanProperty ChangeFirstAutoRouteEnabled
		{
			get
			{
				if (changeFirstAutoRouteEnabled == null)
				{
					changeFirstAutoRouteEnabled = new LoadSpanProperty(this);
					changeFirstAutoRouteEnabled.LoadSetTrue +=new LoadSpanElement.EmptyEventHandler(ChangeFirstAutoRouteEnabled_LoadSetTrue);
				}
				return changeFirstAutoRouteEnabled;
			}
		}

		public new LoadSpanProperty ChangeSecondAutoRouteEnabled
		{
			get
			{
				if (changeSecondAutoRouteEnabled == null)
				{
					changeSecondAutoRouteEnabled = new LoadSpanProperty(this);
					changeSecondAutoRouteEnabled.LoadSetTrue +=new LoadSpanElement.EmptyEventHandler(ChangeSecondAutoRouteEnabled_LoadSetTrue);
				}
				return changeSecondAutoRouteEnabled;
			}
		}

		public new LoadSpanProperty ChangeThirdAutoRouteEnabled
		{
			get
			{
				if (changeThirdAutoRouteEnabled == null)
				{
					changeThirdAutoRouteEnabled = new LoadSpanProperty(this);
					changeThirdAutoRouteEnabled.LoadSetTrue +=new LoadSpanElement.EmptyEventHandler(ChangeThirdAutoRouteEnabled_LoadSetTrue);
				}
				return changeThirdAutoRouteEnabled;
			}
		}

		public new LoadSpanProperty ChangeFourthAutoRouteEnabled
		{
			get
			{
				if (changeFourthAutoRouteEnabled == null)
				{
					changeFourthAutoRouteEnabled = new LoadSpanProperty(this);
					changeFourthAutoRouteEnabled.LoadSetTrue +=new LoadSpanElement.EmptyEventHandler(ChangeFourthAutoRouteEnabled_LoadSetTrue);
				}
				return changeFourthAutoRouteEnabled;
			}
		}

		/// <summary>
		/// True when the base reports properties to load, or when any element in the list below has
		/// Load set. The || chain stops at the first true term, so the getters after it are not
		/// called on that read. Elements further along may then stay uncreated.
		/// </summary>
		internal override bool LoadProperties
		{
			get
			{
				// For example, with no base property chosen and only
				// ChangeThirdAutoRouteEnabled.Load true, every earlier term is false. Evaluation
				// reaches that term and returns true.
				return base.LoadProperties
					|| BlockedDates.Load
					|| LowPriorityIncrementEnabled.Load
					|| MediumPriorityIncrementEnabled.Load
					|| HighPriorityIncrementEnabled.Load
					|| EmergencyPriorityIncrementEnabled.Load
					|| FirstAutoRouteEnabled.Load
					|| SecondAutoRouteEnabled.Load
					|| ThirdAutoRouteEnabled.Load
					|| FourthAutoRouteEnabled.Load
					|| ClosureExceededThreshold.Load
					|| ChangeLowPriorityIncrementEnabled.Load
					|| ChangeMediumPriorityIncrementEnabled.Load
					|| ChangeHighPriorityIncrementEnabled.Load
					|| ChangeEmergencyPriorityIncrementEnabled.Load
					|| ChangeFirstAutoRouteEnabled.Load
					|| ChangeSecondAutoRouteEnabled.Load
					|| ChangeThirdAutoRouteEnabled.Load
					|| ChangeFourthAutoRouteEnabled.Load;
			}
		}

		/// <summary>
		/// Dirty when the base is dirty or any listed element's State equals LoadSpanState.Dirty.
		/// The check short-circuits like LoadProperties. Being non-virtual, it is reached only
		/// through a reference typed as this class.
		/// </summary>
		public bool IsDirty
		{
			get
			{
				return base.IsBaseDirty
					|| BlockedDates.State == LoadSpanState.Dirty
					|| LowPriorityIncrementEnabled.State == LoadSpanState.Dirty
					|| MediumPriorityIncrementEnabled.State == LoadSpanState.Dirty
					|| HighPriorityIncrementEnabled.State == LoadSpanState.Dirty
					|| EmergencyPriorityIncrementEnabled.State == LoadSpanState.Dirty
					|| FirstAutoRouteEnabled.State == LoadSpanState.Dirty
					|| SecondAutoRouteEnabled.State == LoadSpanState.Dirty
					|| ThirdAutoRouteEnabled.State == LoadSpanState.Dirty
					|| FourthAutoRouteEnabled.State == LoadSpanState.Dirty
					|| ClosureExceededThreshold.State == LoadSpanState.Dirty
					|| ChangeLowPriorityIncrementEnabled.State == LoadSpanState.Dirty
					|| ChangeMediumPriorityIncrementEnabled.State == LoadSpanState.Dirty
					|| ChangeHighPriorityIncrementEnabled.State == LoadSpanState.Dirty
					|| ChangeEmergencyPriorityIncrementEnabled.State == LoadSpanState.Dirty
					|| ChangeFirstAutoRouteEnabled.State == LoadSpanState.Dirty
					|| ChangeSecondAutoRouteEnabled.State == LoadSpanState.Dirty
					|| ChangeThirdAutoRouteEnabled.State == LoadSpanState.Dirty
					|| ChangeFourthAutoRouteEnabled.State == LoadSpanState.Dirty;
			}
		}

		/// <summary>
		/// Runs base.Merge first. It then ORs each of the eighteen Load flags with the other span's
		/// flag, and only after that takes each element's state from loadSpan. Merge never clears a
		/// selection: a flag already true here stays true whatever loadSpan holds.
		/// </summary>
		internal override void Merge(ServiceLevelAgreementLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
			// For example, if this span's FirstAutoRouteEnabled.Load is false and loadSpan's is
			// true, the result is true. If both are false it stays false, and if only this side is
			// true it stays true.
			BlockedDates.Load = BlockedDates.Load || loadSpan.BlockedDates.Load;
			LowPriorityIncrementEnabled.Load = LowPriorityIncrementEnabled.Load || loadSpan.LowPriorityIncrementEnabled.Load;
			MediumPriorityIncrementEnabled.Load = MediumPriorityIncrementEnabled.Load || loadSpan.MediumPriorityIncrementEnabled.Load;
			HighPriorityIncrementEnabled.Load = HighPriorityIncrementEnabled.Load || loadSpan.HighPriorityIncrementEnabled.Load;
			EmergencyPriorityIncrementEnabled.Load = EmergencyPriorityIncrementEnabled.Load || loadSpan.EmergencyPriorityIncrementEnabled.Load;
			FirstAutoRouteEnabled.Load = FirstAutoRouteEnabled.Load || loadSpan.FirstAutoRouteEnabled.Load;
			SecondAutoRouteEnabled.Load = SecondAutoRouteEnabled.Load || loadSpan.SecondAutoRouteEnabled.Load;
			ThirdAutoRouteEnabled.Load = ThirdAutoRouteEnabled.Load || loadSpan.ThirdAutoRouteEnabled.Load;
			FourthAutoRouteEnabled.Load = FourthAutoRouteEnabled.Load || loadSpan.FourthAutoRouteEnabled.Load;
			ClosureExceededEnabled.Load = ClosureExceededEnabled.Load || loadSpan.ClosureExceededEnabled.Load;
			ChangeLowPriorityIncrementEnabled.Load = ChangeLowPriorityIncrementEnabled.Load || loadSpan.ChangeLowPriorityIncrementEnabled.Load;
			ChangeMediumPriorityIncrementEnabled.Load = ChangeMediumPriorityIncrementEnabled.Load || loadSpan.ChangeMediumPriorityIncrementEnabled.Load;
			ChangeHighPriorityIncrementEnabled.Load = ChangeHighPriorityIncrementEnabled.Load || loadSpan.ChangeHighPriorityIncrementEnabled.Load;
			ChangeEmergencyPriorityIncrementEnabled.Load = ChangeEmergencyPriorityIncrementEnabled.Load || loadSpan.ChangeEmergencyPriorityIncrementEnabled.Load;
			ChangeFirstAutoRouteEnabled.Load = ChangeFirstAutoRouteEnabled.Load || loadSpan.ChangeFirstAutoRouteEnabled.Load;
			ChangeSecondAutoRouteEnabled.Load = ChangeSecondAutoRouteEnabled.Load || loadSpan.ChangeSecondAutoRouteEnabled.Load;
			ChangeThirdAutoRouteEnabled.Load = ChangeThirdAutoRouteEnabled.Load || loadSpan.ChangeThirdAutoRouteEnabled.Load;
			ChangeFourthAutoRouteEnabled.Load = ChangeFourthAutoRouteEnabled.Load || loadSpan.ChangeFourthAutoRouteEnabled.Load;
			// The SetState calls come after all Load assignments, so each element ends with the
			// state handed over from loadSpan rather than whatever the assignments above left.
			// State is always taken from loadSpan, even for elements that span never selected.
			BlockedDates.SetState(loadSpan.BlockedDates.State);
			LowPriorityIncrementEnabled.SetState(loadSpan.LowPriorityIncrementEnabled.State);
			MediumPriorityIncrementEnabled.SetState(loadSpan.MediumPriorityIncrementEnabled.State);
			HighPriorityIncrementEnabled.SetState(loadSpan.HighPriorityIncrementEnabled.State);
			EmergencyPriorityIncrementEnabled.SetState(loadSpan.EmergencyPriorityIncrementEnabled.State);
			FirstAutoRouteEnabled.SetState(loadSpan.FirstAutoRouteEnabled.State);
			SecondAutoRouteEnabled.SetState(loadSpan.SecondAutoRouteEnabled.State);
			ThirdAutoRouteEnabled.SetState(loadSpan.ThirdAutoRouteEnabled.State);
			FourthAutoRouteEnabled.SetState(loadSpan.FourthAutoRouteEnabled.State);
			ClosureExceededEnabled.SetState(loadSpan.ClosureExceededEnabled.State);
			ChangeLowPriorityIncrementEnabled.SetState(loadSpan.ChangeLowPriorityIncrementEnabled.State);
			ChangeMediumPriorityIncrementEnabled.SetState(loadSpan.ChangeMediumPriorityIncrementEnabled.State);
			ChangeHighPriorityIncrementEnabled.SetState(loadSpan.ChangeHighPriorityIncrementEnabled.State);
			ChangeEmergencyPriorityIncrementEnabled.SetState(loadSpan.ChangeEmergencyPriorityIncrementEnabled.State);
			ChangeFirstAutoRouteEnabled.SetState(loadSpan.ChangeFirstAutoRouteEnabled.State);
			ChangeSecondAutoRouteEnabled.SetState(loadSpan.ChangeSecondAutoRouteEnabled.State);
			ChangeThirdAutoRouteEnabled.SetState(loadSpan.ChangeThirdAutoRouteEnabled.State);
			ChangeFourthAutoRouteEnabled.SetState(loadSpan.ChangeFourthAutoRouteEnabled.State);
		}

		/// <summary>
		/// Calls the base first, then sets Load true on all eighteen elements in the same order as
		/// Merge. Setting an Enabled flag to true can also reach its LoadSetTrue handler, which
		/// selects the matching threshold.
		/// </summary>
		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
			BlockedDates.Load = true;
			LowPriorityIncrementEnabled.Load = true;
			MediumPriorityIncrementEnabled.Load = true;
			HighPriorityIncrementEnabled.Load = true;
			EmergencyPriorityIncrementEnabled.Load = true;
			FirstAutoRouteEnabled.Load = true;
			SecondAutoRouteEnabled.Load = true;
			ThirdAutoRouteEnabled.Load = true;
			FourthAutoRouteEnabled.Load = true;
			ClosureExceededEnabled.Load = true;
			ChangeLowPriorityIncrementEnabled.Load = true;
			ChangeMediumPriorityIncrementEnabled.Load = true;
			ChangeHighPriorityIncrementEnabled.Load = true;
			ChangeEmergencyPriorityIncrementEnabled.Load = true;
			ChangeFirstAutoRouteEnabled.Load = true;
			ChangeSecondAutoRouteEnabled.Load = true;
			ChangeThirdAutoRouteEnabled.Load = true;
			ChangeFourthAutoRouteEnabled.Load = true;
		}

		/// <summary>
		/// Handler for LoadSetTrue on the low-priority increment switch. It selects
		/// LowPriorityThreshold, so reading the switch also brings in the threshold it depends on.
		/// </summary>
		private void LowPriorityIncrementEnabled_LoadSetTrue()
		{
			LowPriorityThreshold.Load = true;
		}

		private void MediumPriorityIncrementEnabled_LoadSetTrue()
		{
			MediumPriorityThreshold.Load = true;
		}

		private void HighPriorityIncrementEnabled_LoadSetTrue()
		{
			HighPriorityThreshold.Load = true;
		}

		private void EmergencyPriorityIncrementEnabled_LoadSetTrue()
		{
			EmergencyPriorityThreshold.Load = true;
		}

		/// <summary>
		/// Each auto-route handler selects the threshold with the same ordinal.
		/// </summary>
		private void FirstAutoRouteEnabled_LoadSetTrue()
		{
			FirstAutoRouteThreshold.Load = true;
		}

		private void SecondAutoRouteEnabled_LoadSetTrue()
		{
			SecondAutoRouteThreshold.Load = true;
		}

		private void ThirdAutoRouteEnabled_LoadSetTrue()
		{
			ThirdAutoRouteThreshold.Load = true;
		}

		private void FourthAutoRouteEnabled_LoadSetTrue()
		{
			FourthAutoRouteThreshold.Load = true;
		}

		/// <summary>
		/// The Change handlers select the Change-prefixed thresholds in the same one-to-one way.
		/// </summary>
		private void ChangeLowPriorityIncrementEnabled_LoadSetTrue()
		{
			ChangeLowPriorityThreshold.Load = true;
		}

		private void ChangeMediumPriorityIncrementEnabled_LoadSetTrue()
		{
			ChangeMediumPriorityThreshold.Load = true;
		}

		private void ChangeHighPriorityIncrementEnabled_LoadSetTrue()
		{
			ChangeHighPriorityThreshold.Load = true;
		}

		private void ChangeEmergencyPriorityIncrementEnabled_LoadSetTrue()
		{
			ChangeEmergencyPriorityThreshold.Load = true;
		}

		private void ChangeFirstAutoRouteEnabled_LoadSetTrue()
		{
			ChangeFirstAutoRouteThreshold.Load = true;
		}

		private void ChangeSecondAutoRouteEnabled_LoadSetTrue()
		{
			ChangeSecondAutoRouteThreshold.Load = true;
		}

		private void ChangeThirdAutoRouteEnabled_LoadSetTrue()
		{
			ChangeThirdAutoRouteThreshold.Load = true;
		}

		private void ChangeFourthAutoRouteEnabled_LoadSetTrue()
		{
			ChangeFourthAutoRouteThreshold.Load = true;
		}

		/// <summary>
		/// Ties the closure switch to ClosureExceededThreshold. This is the only handler whose
		/// threshold name does not follow the priority or auto-route pattern.
		/// </summary>
		private void ClosureExceededEnabled_LoadSetTrue()
		{
			ClosureExceededThreshold.Load = true;
		}
	}
}
