/*
 * Tracks which of 45 properties, plus one nested ServiceLevelAgreementLoadSpan, are marked for
 * loading, and the load state of each. Every property object is created on first access with this
 * span as its owner, so any read through a getter allocates the objects it touches, including
 * reads made inside LoadProperties, IsBaseDirty and Merge. The copy constructor and Merge carry
 * load flags from another span into this one, and Merge also passes along each property's state.
 * LoadAllProperties marks every property at once. LoadProperties and IsBaseDirty reduce the flags
 * and states to a single answer each.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans.Generated {
	/// <summary>
	/// Abstract, so instances come from derived types. The copy constructor accepts any span of
	/// this base type, but Merge takes a ServiceLevelAgreementMatrixLoadSpan.
	/// </summary>
	public abstract class ServiceLevelAgreementMatrixLoadSpanBase : LoadSpanBase {
		/// <summary>
		/// Each field backs the public property of the same name and stays null until that
		/// property's getter first runs. Code inside the class should read the property rather than
		/// the field, because the field may still be null.
		/// </summary>
		private LoadSpanProperty incidentId;
		private LoadSpanProperty lowWarningExpected;
		private LoadSpanProperty lowWarningActual;
		private LoadSpanProperty lowExpected;
		private LoadSpanProperty lowActual;
		private LoadSpanProperty mediumWarningExpected;
		private LoadSpanProperty mediumWarningActual;
		private LoadSpanProperty mediumExpected;
		private LoadSpanProperty mediumActual;
		private LoadSpanProperty highWarningExpected;
		private LoadSpanProperty highWarningActual;
		private LoadSpanProperty highExpected;
		private LoadSpanProperty highActual;
		private LoadSpanProperty firstAutoRouteWarningExpected;
		private LoadSpanProperty firstAutoRouteWarningActual;
		private LoadSpanProperty firstAutoRouteExpected;
		private LoadSpanProperty firstAutoRouteActual;
		private LoadSpanProperty secondAutoRouteWarningExpected;
		private LoadSpanProperty secondAutoRouteWarningActual;
		private LoadSpanProperty secondAutoRouteExpected;
		private LoadSpanProperty secondAutoRouteActual;
		private LoadSpanProperty thirdAutoRouteWarningExpected;
		private LoadSpanProperty thirdAutoRouteWarningActual;
		private LoadSpanProperty thirdAutoRouteExpected;
		private LoadSpanProperty thirdAutoRouteActual;
		private LoadSpanProperty fourthAutoRouteWarningExpected;
		private LoadSpanProperty fourthAutoRouteWarningActual;
		private LoadSpanProperty fourthAutoRouteExpected;
		private LoadSpanProperty fourthAutoRouteActual;
		private LoadSpanProperty closureWarningExpected;
		private LoadSpanProperty closureWarningActual;
		private LoadSpanProperty closureExpected;
		private LoadSpanProperty closureActual;
		/// <summary>
		/// Every property is named in five places besides its field and getter: the copy
		/// constructor, LoadProperties, IsBaseDirty, Merge (twice) and LoadAllProperties. A
		/// property left out of one of them is silently skipped by that operation.
		/// </summary>
		private LoadSpanProperty modifiedDate;
		private LoadSpanProperty changeMessage;
		private LoadSpanProperty generationMessage;
		private LoadSpanProperty nextEscalationDate;
		private LoadSpanProperty escalationCount;
		private LoadSpanProperty isSuspended;
		private LoadSpanProperty pendingDeletion;
		private LoadSpanProperty createdDate;
		private LoadSpanProperty acknowledgmentExpected;
		private LoadSpanProperty acknowledgmentActual;
		private LoadSpanProperty escalationType;
		private LoadSpanProperty nextEscalationEvent;

		/// <summary>
		/// Nested span for the effective SLA. It is created by the EffectiveSla getter with this
		/// span as its instantiating span, or by the copy constructor as a copy of the source's
		/// nested span.
		/// </summary>
		private ServiceLevelAgreementLoadSpan effectiveSla;

		/// <summary>
		/// Copy constructor. It chains to the other constructor with loadAllProperties false and no
		/// instantiating span, then copies only the Load flags from loadSpan. No State value is
		/// read from the source here; only Merge passes states along.
		/// </summary>
		protected ServiceLevelAgreementMatrixLoadSpanBase(ServiceLevelAgreementMatrixLoadSpanBase loadSpan)
			: this(false, null) {
			// This assignment copies the span's own Load flag, which is inherited from
			// LoadSpanBase, before the per-property flags.
			Load = loadSpan.Load;
			// Each line reads a getter on both sides, so any property still null on the source or
			// on this new span is created at this point.
			IncidentId.Load = loadSpan.IncidentId.Load;
			LowWarningExpected.Load = loadSpan.LowWarningExpected.Load;
			LowWarningActual.Load = loadSpan.LowWarningActual.Load;
			LowExpected.Load = loadSpan.LowExpected.Load;
			LowActual.Load = loadSpan.LowActual.Load;
			MediumWarningExpected.Load = loadSpan.MediumWarningExpected.Load;
			MediumWarningActual.Load = loadSpan.MediumWarningActual.Load;
			MediumExpected.Load = loadSpan.MediumExpected.Load;
			MediumActual.Load = loadSpan.MediumActual.Load;
			HighWarningExpected.Load = loadSpan.HighWarningExpected.Load;
			HighWarningActual.Load = loadSpan.HighWarningActual.Load;
			HighExpected.Load = loadSpan.HighExpected.Load;
			HighActual.Load = loadSpan.HighActual.Load;
			FirstAutoRouteWarningExpected.Load = loadSpan.FirstAutoRouteWarningExpected.Load;
			FirstAutoRouteWarningActual.Load = loadSpan.FirstAutoRouteWarningActual.Load;
			FirstAutoRouteExpected.Load = loadSpan.FirstAutoRouteExpected.Load;
			FirstAutoRouteActual.Load = loadSpan.FirstAutoRouteActual.Load;
			SecondAutoRouteWarningExpected.Load = loadSpan.SecondAutoRouteWarningExpected.Load;
			SecondAutoRouteWarningActual.Load = loadSpan.SecondAutoRouteWarningActual.Load;
			SecondAutoRouteExpected.Load = loadSpan.SecondAutoRouteExpected.Load;
			SecondAutoRouteActual.Load = loadSpan.SecondAutoRouteActual.Load;
			ThirdAutoRouteWarningExpected.Load = loadSpan.ThirdAutoRouteWarningExpected.Load;
			ThirdAutoRouteWarningActual.Load = loadSpan.ThirdAutoRouteWarningActual.Load;
			ThirdAutoRouteExpected.Load = loadSpan.ThirdAutoRouteExpected.Load;
			ThirdAutoRouteActual.Load = loadSpan.ThirdAutoRouteActual.Load;
			FourthAutoRouteWarningExpected.Load = loadSpan.FourthAutoRouteWarningExpected.Load;
			FourthAutoRouteWarningActual.Load = loadSpan.FourthAutoRouteWarningActual.Load;
			FourthAutoRouteExpected.Load = loadSpan.FourthAutoRouteExpected.Load;
			FourthAutoRouteActual.Load = loadSpan.FourthAutoRouteActual.Load;
			ClosureWarningExpected.Load = loadSpan.ClosureWarningExpected.Load;
			ClosureWarningActual.Load = loadSpan.ClosureWarningActual.Load;
			ClosureExpected.Load = loadSpan.ClosureExpected.Load;
			ClosureActual.Load = loadSpan.ClosureActual.Load;
			ModifiedDate.Load = loadSpan.ModifiedDate.Load;
			ChangeMessage.Load = loadSpan.ChangeMessage.Load;
			GenerationMessage.Load = loadSpan.GenerationMessage.Load;
			NextEscalationDate.Load = loadSpan.NextEscalationDate.Load;
			EscalationCount.Load = loadSpan.EscalationCount.Load;
			IsSuspended.Load = loadSpan.IsSuspended.Load;
			PendingDeletion.Load = loadSpan.PendingDeletion.Load;
			CreatedDate.Load = loadSpan.CreatedDate.Load;
			AcknowledgmentExpected.Load = loadSpan.AcknowledgmentExpected.Load;
			AcknowledgmentActual.Load = loadSpan.AcknowledgmentActual.Load;
			EscalationType.Load = loadSpan.EscalationType.Load;
			NextEscalationEvent.Load = loadSpan.NextEscalationEvent.Load;
			// The nested span is copied only when the source marks it for loading. For example, if
			// loadSpan.EffectiveSla.Load is false, effectiveSla stays null here, and the
			// EffectiveSla getter later creates a fresh span owned by this one. Reading the
			// source's EffectiveSla creates that span on the source if it did not exist yet.
			if (loadSpan.EffectiveSla.Load) {
				// The nested span is built through its own copy constructor, so it is a separate
				// object from the source's nested span.
				effectiveSla = new ServiceLevelAgreementLoadSpan(loadSpan.EffectiveSla);
			}
		}

		/// <summary>
		/// Passes both arguments straight to LoadSpanBase. The copy constructor always passes false
		/// and null here.
		/// </summary>
		protected ServiceLevelAgreementMatrixLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			: base(loadAllProperties, instantiatingLoadSpan) {
		}

		/// <summary>
		/// All getters below follow the same pattern. The first read creates a LoadSpanProperty
		/// owned by this span, and every later read returns that same instance, so a Load flag or
		/// state set through one read is still there on the next.
		/// </summary>
		public LoadSpanProperty IncidentId {
			get {
				// Null means the property has not been touched yet, not that it is unloaded.
				if (incidentId == null) {
					incidentId = new LoadSpanProperty(this);
				}
				return incidentId;
			}
		}

		/// <summary>
		/// The Low, Medium and High groups each have four properties: warning expected, warning
		/// actual, expected and actual. They are created independently, so touching one does not
		/// create the others.
		/// </summary>
		public LoadSpanProperty LowWarningExpected {
			get {
				if (lowWarningExpected == null) {
					lowWarningExpected = new LoadSpanProperty(this);
				}
				return lowWarningExpected;
			}
		}

		public LoadSpanProperty LowWarningActual {
			get {
				if (lowWarningActual == null) {
					lowWarningActual = new LoadSpanProperty(this);
				}
				return lowWarningActual;
			}
		}

		public LoadSpanProperty LowExpected {
			get {
				if (lowExpected == null) {
					lowExpected = new LoadSpanProperty(this);
				}
				return lowExpected;
			}
		}

		public LoadSpanProperty LowActual {
			get {
				if (lowActual == null) {
					lowActual = new LoadSpanProperty(this);
				}
				return lowActual;
			}
		}

		/// <summary>
		/// Same lazy pattern as IncidentId. After the first read the field is never reset to null,
		/// because no member of this class assigns it again.
		/// </summary>
		public LoadSpanProperty MediumWarningExpected {
			get {
				if (mediumWarningExpected == null) {
					mediumWarningExpected = new LoadSpanProperty(this);
				}
				return mediumWarningExpected;
			}
		}

		public LoadSpanProperty MediumWarningActual {
			get {
				if (mediumWarningActual == null) {
					mediumWarningActual = new LoadSpanProperty(this);
				}
				return mediumWarningActual;
			}
		}

		public LoadSpanProperty MediumExpected {
			get {
				if (mediumExpected == null) {
					mediumExpected = new LoadSpanProperty(this);
				}
				return mediumExpected;
			}
		}

		public LoadSpanProperty MediumActual {
			get {
				if (mediumActual == null) {
					mediumActual = new LoadSpanProperty(this);
				}
				return mediumActual;
			}
		}

		/// <summary>
		/// High group. Like the groups before it, this property is created on first use and then
		/// reused.
		/// </summary>
		public LoadSpanProperty HighWarningExpected {
			get {
				if (highWarningExpected == null) {
					highWarningExpected = new LoadSpanProperty(this);
				}
				return highWarningExpected;
			}
		}

		public LoadSpanProperty HighWarningActual {
			get {
				if (highWarningActual == null) {
					highWarningActual = new LoadSpanProperty(this);
				}
				return highWarningActual;
			}
		}

		public LoadSpanProperty HighExpected {
			get {
				if (highExpected == null) {
					highExpected = new LoadSpanProperty(this);
				}
				return highExpected;
			}
		}

		public LoadSpanProperty HighActual {
			get {
				if (highActual == null) {
					highActual = new LoadSpanProperty(this);
				}
				return highActual;
			}
		}

		/// <summary>
		/// The four auto-route stages, first through fourth, each repeat the four-property layout
		/// of the Low, Medium and High groups.
		/// </summary>
		public LoadSpanProperty FirstAutoRouteWarningExpected {
			get {
				if (firstAutoRouteWarningExpected == null) {
					firstAutoRouteWarningExpected = new LoadSpanProperty(this);
				}
				return firstAutoRouteWarningExpected;
			}
		}

		public LoadSpanProperty FirstAutoRouteWarningActual {
			get {
				if (firstAutoRouteWarningActual == null) {
					firstAutoRouteWarningActual = new LoadSpanProperty(this);
				}
				return firstAutoRouteWarningActual;
			}
		}

		public LoadSpanProperty FirstAutoRouteExpected {
			get {
				if (firstAutoRouteExpected == null) {
					firstAutoRouteExpected = new LoadSpanProperty(this);
				}
				return firstAutoRouteExpected;
			}
		}

		public LoadSpanProperty FirstAutoRouteActual {
			get {
				if (firstAutoRouteActual == null) {
					firstAutoRouteActual = new LoadSpanProperty(this);
				}
				return firstAutoRouteActual;
			}
		}

		/// <summary>
		/// Second auto-route stage. Its properties are independent of the first stage's, so merging
		/// or loading one stage does not affect another.
		/// </summary>
		public LoadSpanProperty SecondAutoRouteWarningExpected {
			get {
				if (secondAutoRouteWarningExpected == null) {
					secondAutoRouteWarningExpected = new LoadSpanProperty(this);
				}
				return secondAutoRouteWarningExpected;
			}
		}

		public LoadSpanProperty SecondAutoRouteWarningActual {
			get {
				if (secondAutoRouteWarningActual == null) {
					secondAutoRouteWarningActual = new LoadSpanProperty(this);
				}
				return secondAutoRouteWarningActual;
			}
		}

		public LoadSpanProperty SecondAutoRouteExpected {
			get {
				if (secondAutoRouteExpected == null) {
					secondAutoRouteExpected = new LoadSpanProperty(this);
				}
				return secondAutoRouteExpected;
			}
		}

		public LoadSpanProperty SecondAutoRouteActual {
			get {
				if (secondAutoRouteActual == null) {
					secondAutoRouteActual = new LoadSpanProperty(this);
				}
				return secondAutoRouteActual;
			}
		}

		/// <summary>
		/// Third auto-route stage, same layout as the first and second.
		/// </summary>
		public LoadSpanProperty ThirdAutoRouteWarningExpected {
			get {
				if (thirdAutoRouteWarningExpected == null) {
					thirdAutoRouteWarningExpected = new LoadSpanProperty(this);
				}
				return thirdAutoRouteWarningExpected;
			}
		}

		public LoadSpanProperty ThirdAutoRouteWarningActual {
			get {
				if (thirdAutoRouteWarningActual == null) {
					thirdAutoRouteWarningActual = new LoadSpanProperty(this);
				}
				return thirdAutoRouteWarningActual;
			}
		}

		public LoadSpanProperty ThirdAutoRouteExpected {
			get {
				if (thirdAutoRouteExpected == null) {
					thirdAutoRouteExpected = new LoadSpanProperty(this);
				}
				return thirdAutoRouteExpected;
			}
		}

		public LoadSpanProperty ThirdAutoRouteActual {
			get {
				if (thirdAutoRouteActual == null) {
					thirdAutoRouteActual = new LoadSpanProperty(this);
				}
				return thirdAutoRouteActual;
			}
		}

		/// <summary>
		/// Fourth auto-route stage. It is the last of the auto-route groups that LoadProperties,
		/// IsBaseDirty, Merge and LoadAllProperties walk before reaching the closure group.
		/// </summary>
		public LoadSpanProperty FourthAutoRouteWarningExpected {
			get {
				if (fourthAutoRouteWarningExpected == null) {
					fourthAutoRouteWarningExpected = new LoadSpanProperty(this);
				}
				return fourthAutoRouteWarningExpected;
			}
		}

		public LoadSpanProperty FourthAutoRouteWarningActual {
			get {
				if (fourthAutoRouteWarningActual == null) {
					fourthAutoRouteWarningActual = new LoadSpanProperty(this);
				}
				return fourthAutoRouteWarningActual;
			}
		}

		public LoadSpanProperty FourthAutoRouteExpected {
			get {
				if (fourthAutoRouteExpected == null) {
					fourthAutoRouteExpected = new LoadSpanProperty(this);
				}
				return fourthAutoRouteExpected;
			}
		}

		public LoadSpanProperty FourthAutoRouteActual {
			get {
				if (fourthAutoRouteActual == null) {
					fourthAutoRouteActual = new LoadSpanProperty(this);
				}
				return fourthAutoRouteActual;
			}
		}

		/// <summary>
		/// The closure group completes the eight four-property groups, which make up 32 of the 45
		/// properties.
		/// </summary>
		public LoadSpanProperty ClosureWarningExpected {
			get {
				if (closureWarningExpected == null) {
					closureWarningExpected = new LoadSpanProperty(this);
				}
				return closureWarningExpected;
			}
		}

		public LoadSpanProperty ClosureWarningActual {
			get {
				if (closureWarningActual == null) {
					closureWarningActual = new LoadSpanProperty(this);
				}
				return closureWarningActual;
			}
		}

		public LoadSpanProperty ClosureExpected {
			get {
				if (closureExpected == null) {
					closureExpected = new LoadSpanProperty(this);
				}
				return closureExpected;
			}
		}

		public LoadSpanProperty ClosureActual {
			get {
				if (closureActual == null) {
					closureActual = new LoadSpanProperty(this);
				}
				return closureActual;
			}
		}

		/// <summary>
		/// The properties from ModifiedDate onward do not belong to any group. They are handled in
		/// the same fixed order in every member that lists them.
		/// </summary>
		public LoadSpanProperty ModifiedDate {
			get {
				if (modifiedDate == null) {
					modifiedDate = new LoadSpanProperty(this);
				}
				return modifiedDate;
			}
		}

		public LoadSpanProperty ChangeMessage {
			get {
				if (changeMessage == null) {
					changeMessage = new LoadSpanProperty(this);
				}
				return changeMessage;
			}
		}

		public LoadSpanProperty GenerationMessage {
			get {
				if (generationMessage == null) {
					generationMessage = new LoadSpanProperty(this);
				}
				return generationMessage;
			}
		}

		/// <summary>
		/// Lazy like the rest. Whatever type the escalation date holds is not known to this class,
		/// which only tracks the load flag and state.
		/// </summary>
		public LoadSpanProperty NextEscalationDate {
			get {
				if (nextEscalationDate == null) {
					nextEscalationDate = new LoadSpanProperty(this);
				}
				return nextEscalationDate;
			}
		}

		public LoadSpanProperty EscalationCount {
			get {
				if (escalationCount == null) {
					escalationCount = new LoadSpanProperty(this);
				}
				return escalationCount;
			}
		}

		/// <summary>
		/// Created on first access like the other properties.
		/// </summary>
		public LoadSpanProperty IsSuspended {
			get {
				if (isSuspended == null) {
					isSuspended = new LoadSpanProperty(this);
				}
				return isSuspended;
			}
		}

		public LoadSpanProperty PendingDeletion {
			get {
				if (pendingDeletion == null) {
					pendingDeletion = new LoadSpanProperty(this);
				}
				return pendingDeletion;
			}
		}

		/// <summary>
		/// Created on first access like the other properties.
		/// </summary>
		public LoadSpanProperty CreatedDate {
			get {
				if (createdDate == null) {
					createdDate = new LoadSpanProperty(this);
				}
				return createdDate;
			}
		}

		/// <summary>
		/// The acknowledgment pair has expected and actual properties, but no warning pair like the
		/// grouped properties above.
		/// </summary>
		public LoadSpanProperty AcknowledgmentExpected {
			get {
				if (acknowledgmentExpected == null) {
					acknowledgmentExpected = new LoadSpanProperty(this);
				}
				return acknowledgmentExpected;
			}
		}

		public LoadSpanProperty AcknowledgmentActual {
			get {
				if (acknowledgmentActual == null) {
					acknowledgmentActual = new LoadSpanProperty(this);
				}
				return acknowledgmentActual;
			}
		}

		/// <summary>
		/// Created on first access like the other properties.
		/// </summary>
		public LoadSpanProperty EscalationType {
			get {
				if (escalationType == null) {
					escalationType = new LoadSpanProperty(this);
				}
				return escalationType;
			}
		}

		/// <summary>
		/// Last of the 45 scalar properties. The members that list properties place it just before
		/// EffectiveSla.
		/// </summary>
		public LoadSpanProperty NextEscalationEvent {
			get {
				if (nextEscalationEvent == null) {
					nextEscalationEvent = new LoadSpanProperty(this);
				}
				return nextEscalationEvent;
			}
		}

		/// <summary>
		/// Unlike the other getters, this one returns a whole nested span rather than a single
		/// property, so its flags and states are tracked inside that span.
		/// </summary>
		public ServiceLevelAgreementLoadSpan EffectiveSla {
			get {
				// The nested span is created with loadAllProperties false, so a fresh nested span
				// starts with its own properties unmarked, and this span is passed as its
				// instantiating span.
				if (effectiveSla == null) {
					effectiveSla = new ServiceLevelAgreementLoadSpan(false, this);
				}
				return effectiveSla;
			}
		}

		/// <summary>
		/// True when at least one property, or the nested span itself, is marked for loading.
		/// Derived types may override this to add their own checks.
		/// </summary>
		internal virtual bool LoadProperties {
			get {
				// Evaluation stops at the first true operand. For example, if only IncidentId.Load
				// is true, the result is true after one check and nothing else is created. If
				// nothing is marked, all 45 checks run and the result is false. In that case every
				// property and the nested span are instantiated as a side effect of the getters.
				// For the nested span, only its own Load flag is consulted, not its individual
				// properties.
				return
					(IncidentId.Load || LowWarningExpected.Load || LowWarningActual.Load || LowExpected.Load || LowActual.Load || MediumWarningExpected.Load || MediumWarningActual.Load || MediumExpected.Load || MediumActual.Load || HighWarningExpected.Load || HighWarningActual.Load || HighExpected.Load || HighActual.Load || FirstAutoRouteWarningExpected.Load || FirstAutoRouteWarningActual.Load || FirstAutoRouteExpected.Load || FirstAutoRouteActual.Load || SecondAutoRouteWarningExpected.Load || SecondAutoRouteWarningActual.Load || SecondAutoRouteExpected.Load || SecondAutoRouteActual.Load || ThirdAutoRouteWarningExpected.Load || ThirdAutoRouteWarningActual.Load || ThirdAutoRouteExpected.Load || ThirdAutoRouteActual.Load || FourthAutoRouteWarningExpected.Load || FourthAutoRouteWarningActual.Load || FourthAutoRouteExpected.Load || FourthAutoRouteActual.Load || ClosureWarningExpected.Load || ClosureWarningActual.Load || ClosureExpected.Load || ClosureActual.Load || ModifiedDate.Load || ChangeMessage.Load || GenerationMessage.Load || NextEscalationDate.Load || EscalationCount.Load || IsSuspended.Load || PendingDeletion.Load || CreatedDate.Load || AcknowledgmentExpected.Load || AcknowledgmentActual.Load || EscalationType.Load || NextEscalationEvent.Load || EffectiveSla.Load);
			}
		}

		/// <summary>
		/// True when any property, or the nested span, is in the Dirty state. It is not virtual, so
		/// derived types cannot widen this check through it.
		/// </summary>
		internal bool IsBaseDirty {
			get {
				// Each operand compares one State with LoadSpanState.Dirty. The check stops at the
				// first match, so properties after the match are neither read nor created. For the
				// nested span, only its own State is compared, not the states of its properties.
				return 
					IncidentId.State.Equals(LoadSpanState.Dirty) || LowWarningExpected.State.Equals(LoadSpanState.Dirty) || LowWarningActual.State.Equals(LoadSpanState.Dirty) || LowExpected.State.Equals(LoadSpanState.Dirty) || LowActual.State.Equals(LoadSpanState.Dirty) || MediumWarningExpected.State.Equals(LoadSpanState.Dirty) || MediumWarningActual.State.Equals(LoadSpanState.Dirty) || MediumExpected.State.Equals(LoadSpanState.Dirty) || MediumActual.State.Equals(LoadSpanState.Dirty) || HighWarningExpected.State.Equals(LoadSpanState.Dirty) || HighWarningActual.State.Equals(LoadSpanState.Dirty) || HighExpected.State.Equals(LoadSpanState.Dirty) || HighActual.State.Equals(LoadSpanState.Dirty) || FirstAutoRouteWarningExpected.State.Equals(LoadSpanState.Dirty) || FirstAutoRouteWarningActual.State.Equals(LoadSpanState.Dirty) || FirstAutoRouteExpected.State.Equals(LoadSpanState.Dirty) || FirstAutoRouteActual.State.Equals(LoadSpanState.Dirty) || SecondAutoRouteWarningExpected.State.Equals(LoadSpanState.Dirty) || SecondAutoRouteWarningActual.State.Equals(LoadSpanState.Dirty) || SecondAutoRouteExpected.State.Equals(LoadSpanState.Dirty) || SecondAutoRouteActual.State.Equals(LoadSpanState.Dirty) || ThirdAutoRouteWarningExpected.State.Equals(LoadSpanState.Dirty) || ThirdAutoRouteWarningActual.State.Equals(LoadSpanState.Dirty) || ThirdAutoRouteExpected.State.Equals(LoadSpanState.Dirty) || ThirdAutoRouteActual.State.Equals(LoadSpanState.Dirty) || FourthAutoRouteWarningExpected.State.Equals(LoadSpanState.Dirty) || FourthAutoRouteWarningActual.State.Equals(LoadSpanState.Dirty) || FourthAutoRouteExpected.State.Equals(LoadSpanState.Dirty) || FourthAutoRouteActual.State.Equals(LoadSpanState.Dirty) || ClosureWarningExpected.State.Equals(LoadSpanState.Dirty) || ClosureWarningActual.State.Equals(LoadSpanState.Dirty) || ClosureExpected.State.Equals(LoadSpanState.Dirty) || ClosureActual.State.Equals(LoadSpanState.Dirty) || ModifiedDate.State.Equals(LoadSpanState.Dirty) || ChangeMessage.State.Equals(LoadSpanState.Dirty) || GenerationMessage.State.Equals(LoadSpanState.Dirty) || NextEscalationDate.State.Equals(LoadSpanState.Dirty) || EscalationCount.State.Equals(LoadSpanState.Dirty) || IsSuspended.State.Equals(LoadSpanState.Dirty) || PendingDeletion.State.Equals(LoadSpanState.Dirty) || CreatedDate.State.Equals(LoadSpanState.Dirty) || AcknowledgmentExpected.State.Equals(LoadSpanState.Dirty) || AcknowledgmentActual.State.Equals(LoadSpanState.Dirty) || EscalationType.State.Equals(LoadSpanState.Dirty) || NextEscalationEvent.State.Equals(LoadSpanState.Dirty) || EffectiveSla.State.Equals(LoadSpanState.Dirty);
			}
		}

		/// <summary>
		/// Combines another span into this one in two passes. First, every Load flag becomes the OR
		/// of both spans' flags. Second, each property receives the other span's state through
		/// SetState. Reading loadSpan's getters creates any of its properties that were still null.
		/// </summary>
		internal virtual void Merge(ServiceLevelAgreementMatrixLoadSpan loadSpan) {
			// The OR means a merge can only add load requests, never remove them. If this span has
			// true and loadSpan has false, the result stays true. If this span has false and
			// loadSpan has true, the result becomes true. Two false flags stay false.
			IncidentId.Load = IncidentId.Load || loadSpan.IncidentId.Load;
			LowWarningExpected.Load = LowWarningExpected.Load || loadSpan.LowWarningExpected.Load;
			LowWarningActual.Load = LowWarningActual.Load || loadSpan.LowWarningActual.Load;
			LowExpected.Load = LowExpected.Load || loadSpan.LowExpected.Load;
			LowActual.Load = LowActual.Load || loadSpan.LowActual.Load;
			MediumWarningExpected.Load = MediumWarningExpected.Load || loadSpan.MediumWarningExpected.Load;
			MediumWarningActual.Load = MediumWarningActual.Load || loadSpan.MediumWarningActual.Load;
			MediumExpected.Load = MediumExpected.Load || loadSpan.MediumExpected.Load;
			MediumActual.Load = MediumActual.Load || loadSpan.MediumActual.Load;
			HighWarningExpected.Load = HighWarningExpected.Load || loadSpan.HighWarningExpected.Load;
			HighWarningActual.Load = HighWarningActual.Load || loadSpan.HighWarningActual.Load;
			HighExpected.Load = HighExpected.Load || loadSpan.HighExpected.Load;
			HighActual.Load = HighActual.Load || loadSpan.HighActual.Load;
			FirstAutoRouteWarningExpected.Load = FirstAutoRouteWarningExpected.Load || loadSpan.FirstAutoRouteWarningExpected.Load;
			FirstAutoRouteWarningActual.Load = FirstAutoRouteWarningActual.Load || loadSpan.FirstAutoRouteWarningActual.Load;
			FirstAutoRouteExpected.Load = FirstAutoRouteExpected.Load || loadSpan.FirstAutoRouteExpected.Load;
			FirstAutoRouteActual.Load = FirstAutoRouteActual.Load || loadSpan.FirstAutoRouteActual.Load;
			SecondAutoRouteWarningExpected.Load = SecondAutoRouteWarningExpected.Load || loadSpan.SecondAutoRouteWarningExpected.Load;
			SecondAutoRouteWarningActual.Load = SecondAutoRouteWarningActual.Load || loadSpan.SecondAutoRouteWarningActual.Load;
			SecondAutoRouteExpected.Load = SecondAutoRouteExpected.Load || loadSpan.SecondAutoRouteExpected.Load;
			SecondAutoRouteActual.Load = SecondAutoRouteActual.Load || loadSpan.SecondAutoRouteActual.Load;
			ThirdAutoRouteWarningExpected.Load = ThirdAutoRouteWarningExpected.Load || loadSpan.ThirdAutoRouteWarningExpected.Load;
			ThirdAutoRouteWarningActual.Load = ThirdAutoRouteWarningActual.Load || loadSpan.ThirdAutoRouteWarningActual.Load;
			ThirdAutoRouteExpected.Load = ThirdAutoRouteExpected.Load || loadSpan.ThirdAutoRouteExpected.Load;
			ThirdAutoRouteActual.Load = ThirdAutoRouteActual.Load || loadSpan.ThirdAutoRouteActual.Load;
			FourthAutoRouteWarningExpected.Load = FourthAutoRouteWarningExpected.Load || loadSpan.FourthAutoRouteWarningExpected.Load;
			FourthAutoRouteWarningActual.Load = FourthAutoRouteWarningActual.Load || loadSpan.FourthAutoRouteWarningActual.Load;
			FourthAutoRouteExpected.Load = FourthAutoRouteExpected.Load || loadSpan.FourthAutoRouteExpected.Load;
			FourthAutoRouteActual.Load = FourthAutoRouteActual.Load || loadSpan.FourthAutoRouteActual.Load;
			ClosureWarningExpected.Load = ClosureWarningExpected.Load || loadSpan.ClosureWarningExpected.Load;
			ClosureWarningActual.Load = ClosureWarningActual.Load || loadSpan.ClosureWarningActual.Load;
			ClosureExpected.Load = ClosureExpected.Load || loadSpan.ClosureExpected.Load;
			ClosureActual.Load = ClosureActual.Load || loadSpan.ClosureActual.Load;
			ModifiedDate.Load = ModifiedDate.Load || loadSpan.ModifiedDate.Load;
			ChangeMessage.Load = ChangeMessage.Load || loadSpan.ChangeMessage.Load;
			GenerationMessage.Load = GenerationMessage.Load || loadSpan.GenerationMessage.Load;
			NextEscalationDate.Load = NextEscalationDate.Load || loadSpan.NextEscalationDate.Load;
			EscalationCount.Load = EscalationCount.Load || loadSpan.EscalationCount.Load;
			IsSuspended.Load = IsSuspended.Load || loadSpan.IsSuspended.Load;
			PendingDeletion.Load = PendingDeletion.Load || loadSpan.PendingDeletion.Load;
			CreatedDate.Load = CreatedDate.Load || loadSpan.CreatedDate.Load;
			AcknowledgmentExpected.Load = AcknowledgmentExpected.Load || loadSpan.AcknowledgmentExpected.Load;
			AcknowledgmentActual.Load = AcknowledgmentActual.Load || loadSpan.AcknowledgmentActual.Load;
			EscalationType.Load = EscalationType.Load || loadSpan.EscalationType.Load;
			NextEscalationEvent.Load = NextEscalationEvent.Load || loadSpan.NextEscalationEvent.Load;
			// The nested spans are merged only when loadSpan marks its EffectiveSla for loading.
			// Otherwise this span's nested span keeps its own flags unchanged, although reading
			// EffectiveSla still creates it if needed.
			if (loadSpan.EffectiveSla.Load) {
				EffectiveSla.Merge(loadSpan.EffectiveSla);
			}

			// The state pass runs after every flag has been merged, so for each property the state
			// from loadSpan is the last thing this method writes. How SetState combines that state
			// with the current one is decided by LoadSpanProperty.
			IncidentId.SetState(loadSpan.IncidentId.State);
			LowWarningExpected.SetState(loadSpan.LowWarningExpected.State);
			LowWarningActual.SetState(loadSpan.LowWarningActual.State);
			LowExpected.SetState(loadSpan.LowExpected.State);
			LowActual.SetState(loadSpan.LowActual.State);
			MediumWarningExpected.SetState(loadSpan.MediumWarningExpected.State);
			MediumWarningActual.SetState(loadSpan.MediumWarningActual.State);
			MediumExpected.SetState(loadSpan.MediumExpected.State);
			MediumActual.SetState(loadSpan.MediumActual.State);
			HighWarningExpected.SetState(loadSpan.HighWarningExpected.State);
			HighWarningActual.SetState(loadSpan.HighWarningActual.State);
			HighExpected.SetState(loadSpan.HighExpected.State);
			HighActual.SetState(loadSpan.HighActual.State);
			FirstAutoRouteWarningExpected.SetState(loadSpan.FirstAutoRouteWarningExpected.State);
			FirstAutoRouteWarningActual.SetState(loadSpan.FirstAutoRouteWarningActual.State);
			FirstAutoRouteExpected.SetState(loadSpan.FirstAutoRouteExpected.State);
			FirstAutoRouteActual.SetState(loadSpan.FirstAutoRouteActual.State);
			SecondAutoRouteWarningExpected.SetState(loadSpan.SecondAutoRouteWarningExpected.State);
			SecondAutoRouteWarningActual.SetState(loadSpan.SecondAutoRouteWarningActual.State);
			SecondAutoRouteExpected.SetState(loadSpan.SecondAutoRouteExpected.State);
			SecondAutoRouteActual.SetState(loadSpan.SecondAutoRouteActual.State);
			ThirdAutoRouteWarningExpected.SetState(loadSpan.ThirdAutoRouteWarningExpected.State);
			ThirdAutoRouteWarningActual.SetState(loadSpan.ThirdAutoRouteWarningActual.State);
			ThirdAutoRouteExpected.SetState(loadSpan.ThirdAutoRouteExpected.State);
			ThirdAutoRouteActual.SetState(loadSpan.ThirdAutoRouteActual.State);
			FourthAutoRouteWarningExpected.SetState(loadSpan.FourthAutoRouteWarningExpected.State);
			FourthAutoRouteWarningActual.SetState(loadSpan.FourthAutoRouteWarningActual.State);
			FourthAutoRouteExpected.SetState(loadSpan.FourthAutoRouteExpected.State);
			FourthAutoRouteActual.SetState(loadSpan.FourthAutoRouteActual.State);
			ClosureWarningExpected.SetState(loadSpan.ClosureWarningExpected.State);
			ClosureWarningActual.SetState(loadSpan.ClosureWarningActual.State);
			ClosureExpected.SetState(loadSpan.ClosureExpected.State);
			ClosureActual.SetState(loadSpan.ClosureActual.State);
			ModifiedDate.SetState(loadSpan.ModifiedDate.State);
			ChangeMessage.SetState(loadSpan.ChangeMessage.State);
			GenerationMessage.SetState(loadSpan.GenerationMessage.State);
			NextEscalationDate.SetState(loadSpan.NextEscalationDate.State);
			EscalationCount.SetState(loadSpan.EscalationCount.State);
			IsSuspended.SetState(loadSpan.IsSuspended.State);
			PendingDeletion.SetState(loadSpan.PendingDeletion.State);
			CreatedDate.SetState(loadSpan.CreatedDate.State);
			AcknowledgmentExpected.SetState(loadSpan.AcknowledgmentExpected.State);
			AcknowledgmentActual.SetState(loadSpan.AcknowledgmentActual.State);
			EscalationType.SetState(loadSpan.EscalationType.State);
			NextEscalationEvent.SetState(loadSpan.NextEscalationEvent.State);
			// This call runs even when the nested merge above was skipped, so the nested span
			// always receives loadSpan's nested state.
			EffectiveSla.SetState(loadSpan.EffectiveSla.State);
		}

		/// <summary>
		/// Marks all 45 properties and the nested span for loading. Once this runs, LoadProperties
		/// returns true.
		/// </summary>
		public override void LoadAllProperties() {
			IncidentId.Load = true;
			LowWarningExpected.Load = true;
			LowWarningActual.Load = true;
			LowExpected.Load = true;
			LowActual.Load = true;
			MediumWarningExpected.Load = true;
			MediumWarningActual.Load = true;
			MediumExpected.Load = true;
			MediumActual.Load = true;
			HighWarningExpected.Load = true;
			HighWarningActual.Load = true;
			HighExpected.Load = true;
			HighActual.Load = true;
			FirstAutoRouteWarningExpected.Load = true;
			FirstAutoRouteWarningActual.Load = true;
			FirstAutoRouteExpected.Load = true;
			FirstAutoRouteActual.Load = true;
			SecondAutoRouteWarningExpected.Load = true;
			SecondAutoRouteWarningActual.Load = true;
			SecondAutoRouteExpected.Load = true;
			SecondAutoRouteActual.Load = true;
			ThirdAutoRouteWarningExpected.Load = true;
			ThirdAutoRouteWarningActual.Load = true;
			ThirdAutoRouteExpected.Load = true;
			ThirdAutoRouteActual.Load = true;
			FourthAutoRouteWarningExpected.Load = true;
			FourthAutoRouteWarningActual.Load = true;
			FourthAutoRouteExpected.Load = true;
			FourthAutoRouteActual.Load = true;
			ClosureWarningExpected.Load = true;
			ClosureWarningActual.Load = true;
			ClosureExpected.Load = true;
			ClosureActual.Load = true;
			ModifiedDate.Load = true;
			ChangeMessage.Load = true;
			GenerationMessage.Load = true;
			NextEscalationDate.Load = true;
			EscalationCount.Load = true;
			IsSuspended.Load = true;
			PendingDeletion.Load = true;
			CreatedDate.Load = true;
			AcknowledgmentExpected.Load = true;
			AcknowledgmentActual.Load = true;
			EscalationType.Load = true;
			NextEscalationEvent.Load = true;
			// This sets only the nested span's own Load flag. Its individual properties stay as
			// they were, because its LoadAllProperties is not called here.
			EffectiveSla.Load = true;
		}
	}
}
