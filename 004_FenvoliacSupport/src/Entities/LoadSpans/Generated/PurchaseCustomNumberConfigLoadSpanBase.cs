#region Using Directives

using System;
using System.Xml.Serialization;
using Fenvolia.cSupport.Entities.LoadSpans;

#endregion

// ReSharper disable CheckNamespace
namespace Fenvolia.cSupport.Entities.LoadSpans.Generated {
// ReSharper restore CheckNamespace

/// <summary>
/// This class is the base class for the <see cref="PurchaseCustomNumberConfigLoadSpan"/> class.  It exists
/// to house the base "load all" and "conditional load" functionality that determines whether to load the properties in
/// this class.  Because the <see cref="PurchaseCustomNumberConfigLoadSpan"/> class inherits from this class, when you load a <see cref="PurchaseCustomNumberConfigLoadSpan"/>
/// instance, all methods and properties in this class will be available.
/// </summary>
public abstract class PurchaseCustomNumberConfigLoadSpanBase : LoadSpanBase {
	#region Private Variables for Instance Properties

	/// <summary>
	/// These fields stay null until their property is first read. Always go through the property
	/// rather than the field, or a null may be read.
	/// </summary>
	private LoadSpanProperty enable;

	private LoadSpanProperty autoGenerate;

	private LoadSpanProperty requireOnSave;

	private LoadSpanProperty readOnlyOnceSaved;

	private LoadSpanProperty customPrefix;

	private LoadSpanProperty customSuffix;

	private LoadSpanProperty prefixSeparator;

	private LoadSpanProperty suffixSeparator;

	private LoadSpanProperty sequenceStart;

	private LoadSpanProperty sequenceEnd;

	private LoadSpanProperty lastSequenceDate;

	private LoadSpanProperty lastSequenceNumber;

	private LoadSpanProperty restartSequence;

	private LoadSpanProperty customLabel;

	private LoadSpanProperty prefixType;

	private LoadSpanProperty suffixType;
	#endregion

	#region Constructors

	/// <summary>
	/// Constructor that can copy values from another <see cref="PurchaseCustomNumberConfigLoadSpan"/> instance.
	/// </summary>
	protected PurchaseCustomNumberConfigLoadSpanBase(PurchaseCustomNumberConfigLoadSpanBase loadSpan) : this(false, null) {
		// The chained this(false, null) call means the base loads nothing and keeps no
		// instantiating span. Only Load flags are copied, never State, so each property here
		// starts with whatever state a new LoadSpanProperty has. loadSpan must not be null.
		this.Load = loadSpan.Load;
		// Reading loadSpan's properties creates any that loadSpan had not yet made. Copying
		// therefore fills in fields on the source, although none of its flags change.
		this.Enable.Load = loadSpan.Enable.Load;
		this.AutoGenerate.Load = loadSpan.AutoGenerate.Load;
		this.RequireOnSave.Load = loadSpan.RequireOnSave.Load;
		this.ReadOnlyOnceSaved.Load = loadSpan.ReadOnlyOnceSaved.Load;
		this.CustomPrefix.Load = loadSpan.CustomPrefix.Load;
		this.CustomSuffix.Load = loadSpan.CustomSuffix.Load;
		this.PrefixSeparator.Load = loadSpan.PrefixSeparator.Load;
		this.SuffixSeparator.Load = loadSpan.SuffixSeparator.Load;
		this.SequenceStart.Load = loadSpan.SequenceStart.Load;
		this.SequenceEnd.Load = loadSpan.SequenceEnd.Load;
		this.LastSequenceDate.Load = loadSpan.LastSequenceDate.Load;
		this.LastSequenceNumber.Load = loadSpan.LastSequenceNumber.Load;
		this.RestartSequence.Load = loadSpan.RestartSequence.Load;
		this.CustomLabel.Load = loadSpan.CustomLabel.Load;
		this.PrefixType.Load = loadSpan.PrefixType.Load;
		this.SuffixType.Load = loadSpan.SuffixType.Load;
	}

	/// <summary>
	/// Constructor that sets the instantiating load span and determines whether all properties should be loaded.
	/// </summary>
	/// <param name="loadAllProperties">Whether to load all the properties (as opposed to just keys).</param>
	/// <param name="instantiatingLoadSpan">If this load span is being called by another one (to instantiate some type of
	/// property) then it can sent here to ensure the same instance is used for merge purposes.
	/// </param>
	protected PurchaseCustomNumberConfigLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) {}
	#endregion

	#region Public Properties
	/// <summary>
	/// This properly will determine whether the <see cref="PurchaseCustomNumberConfigEntity.Enable"/> property will be loaded or not.
	/// </summary>
	public LoadSpanProperty Enable {
		// The property is created on first read and owned by this span, so the getter never
		// returns null and an untouched property costs no allocation. Every property below follows
		// the same pattern.
		get {
			if (this.enable == null) {
				this.enable = new LoadSpanProperty(this);
			}

			return this.enable;
		}
	}

	/// <summary>
	/// This properly will determine whether the <see cref="PurchaseCustomNumberConfigEntity.AutoGenerate"/> property will be loaded or not.
	/// </summary>
	public LoadSpanProperty AutoGenerate {
		get {
			if (this.autoGenerate == null) {
				this.autoGenerate = new LoadSpanProperty(this);
			}

			return this.autoGenerate;
		}
	}

	/// <summary>
	/// This properly will determine whether the <see cref="PurchaseCustomNumberConfigEntity.RequireOnSave"/> property will be loaded or not.
	/// </summary>
	public LoadSpanProperty RequireOnSave {
		get {
			if (this.requireOnSave == null) {
				this.requireOnSave = new LoadSpanProperty(this);
			}

			return this.requireOnSave;
		}
	}

	/// <summary>
	/// This properly will determine whether the <see cref="PurchaseCustomNumberConfigEntity.ReadOnlyOnceSaved"/> property will be loaded or not.
	/// </summary>
	public LoadSpanProperty ReadOnlyOnceSaved {
		get {
			if (this.readOnlyOnceSaved == null) {
				this.readOnlyOnceSaved = new LoadSpanProperty(this);
			}

			return this.readOnlyOnceSaved;
		}
	}

	/// <summary>
	/// This properly will determine whether the <see cref="PurchaseCustomNumberConfigEntity.CustomPrefix"/> property will be loaded or not.
	/// </summary>
	public LoadSpanProperty CustomPrefix {
		get {
			if (this.customPrefix == null) {
				this.customPrefix = new LoadSpanProperty(this);
			}

			return this.customPrefix;
		}
	}

	/// <summary>
	/// This properly will determine whether the <see cref="PurchaseCustomNumberConfigEntity.CustomSuffix"/> property will be loaded or not.
	/// </summary>
	public LoadSpanProperty CustomSuffix {
		get {
			if (this.customSuffix == null) {
				this.customSuffix = new LoadSpanProperty(this);
			}

			return this.customSuffix;
		}
	}

	/// <summary>
	/// This properly will determine whether the <see cref="PurchaseCustomNumberConfigEntity.PrefixSeparator"/> property will be loaded or not.
	/// </summary>
	public LoadSpanProperty PrefixSeparator {
		get {
			if (this.prefixSeparator == null) {
				this.prefixSeparator = new LoadSpanProperty(this);
			}

			return this.prefixSeparator;
		}
	}

	/// <summary>
	/// This properly will determine whether the <see cref="PurchaseCustomNumberConfigEntity.SuffixSeparator"/> property will be loaded or not.
	/// </summary>
	public LoadSpanProperty SuffixSeparator {
		get {
			if (this.suffixSeparator == null) {
				this.suffixSeparator = new LoadSpanProperty(this);
			}

			return this.suffixSeparator;
		}
	}

	/// <summary>
	/// This properly will determine whether the <see cref="PurchaseCustomNumberConfigEntity.SequenceStart"/> property will be loaded or not.
	/// </summary>
	public LoadSpanProperty SequenceStart {
		get {
			if (this.sequenceStart == null) {
				this.sequenceStart = new LoadSpanProperty(this);
			}

			return this.sequenceStart;
		}
	}

	/// <summary>
	/// This properly will determine whether the <see cref="PurchaseCustomNumberConfigEntity.SequenceEnd"/> property will be loaded or not.
	/// </summary>
	public LoadSpanProperty SequenceEnd {
		get {
			if (this.sequenceEnd == null) {
				this.sequenceEnd = new LoadSpanProperty(this);
			}

			return this.sequenceEnd;
		}
	}

	/// <summary>
	/// This properly will determine whether the <see cref="PurchaseCustomNumberConfigEntity.LastSequenceDate"/> property will be loaded or not.
	/// </summary>
	public LoadSpanProperty LastSequenceDate {
		get {
			if (this.lastSequenceDate == null) {
				this.lastSequenceDate = new LoadSpanProperty(this);
			}

			return this.lastSequenceDate;
		}
	}

	/// <summary>
	/// This properly will determine whether the <see cref="PurchaseCustomNumberConfigEntity.LastSequenceNumber"/> property will be loaded or not.
	/// </summary>
	public LoadSpanProperty LastSequenceNumber {
		get {
			if (this.lastSequenceNumber == null) {
				this.lastSequenceNumber = new LoadSpanProperty(this);
			}

			return this.lastSequenceNumber;
		}
	}

	/// <summary>
	/// This properly will determine whether the <see cref="PurchaseCustomNumberConfigEntity.RestartSequence"/> property will be loaded or not.
	/// </summary>
	public LoadSpanProperty RestartSequence {
		get {
			if (this.restartSequence == null) {
				this.restartSequence = new LoadSpanProperty(this);
			}

			return this.restartSequence;
		}
	}

	/// <summary>
	/// This properly will determine whether the <see cref="PurchaseCustomNumberConfigEntity.CustomLabel"/> property will be loaded or not.
	/// </summary>
	public LoadSpanProperty CustomLabel {
		get {
			if (this.customLabel == null) {
				this.customLabel = new LoadSpanProperty(this);
			}

			return this.customLabel;
		}
	}

	/// <summary>
	/// This properly will determine whether the <see cref="PurchaseCustomNumberConfigEntity.PrefixType"/> property will be loaded or not.
	/// </summary>
	public LoadSpanProperty PrefixType {
		get {
			if (this.prefixType == null) {
				this.prefixType = new LoadSpanProperty(this);
			}

			return this.prefixType;
		}
	}

	/// <summary>
	/// This properly will determine whether the <see cref="PurchaseCustomNumberConfigEntity.SuffixType"/> property will be loaded or not.
	/// </summary>
	public LoadSpanProperty SuffixType {
		get {
			if (this.suffixType == null) {
				this.suffixType = new LoadSpanProperty(this);
			}

			return this.suffixType;
		}
	}
	#endregion

	/// <summary>
	/// True when at least one of the sixteen properties is to be loaded, and false when none is
	/// set. Reading it creates every property. A new property must be added here and in
	/// IsBaseDirty, Merge, the copy constructor and LoadAllProperties, or it is silently left out
	/// of that step.
	/// </summary>
	internal virtual bool LoadProperties {
		get {
			return (this.Enable.Load || this.AutoGenerate.Load || this.RequireOnSave.Load || this.ReadOnlyOnceSaved.Load || this.CustomPrefix.Load || this.CustomSuffix.Load || this.PrefixSeparator.Load || this.SuffixSeparator.Load || this.SequenceStart.Load || this.SequenceEnd.Load || this.LastSequenceDate.Load || this.LastSequenceNumber.Load || this.RestartSequence.Load || this.CustomLabel.Load || this.PrefixType.Load || this.SuffixType.Load);
		}
	}


	/// <summary>
	/// True as soon as any single property is Dirty, so all sixteen must be in some other state for
	/// this to be false. Only property states count here; neither this span's own Load nor the
	/// per-property Load flags affect it.
	/// </summary>
	internal bool IsBaseDirty
	{
		get {
			return (this.Enable.State.Equals(LoadSpanState.Dirty) || this.AutoGenerate.State.Equals(LoadSpanState.Dirty) || this.RequireOnSave.State.Equals(LoadSpanState.Dirty) || this.ReadOnlyOnceSaved.State.Equals(LoadSpanState.Dirty) || this.CustomPrefix.State.Equals(LoadSpanState.Dirty) || this.CustomSuffix.State.Equals(LoadSpanState.Dirty) || this.PrefixSeparator.State.Equals(LoadSpanState.Dirty) || this.SuffixSeparator.State.Equals(LoadSpanState.Dirty) || this.SequenceStart.State.Equals(LoadSpanState.Dirty) || this.SequenceEnd.State.Equals(LoadSpanState.Dirty) || this.LastSequenceDate.State.Equals(LoadSpanState.Dirty) || this.LastSequenceNumber.State.Equals(LoadSpanState.Dirty) || this.RestartSequence.State.Equals(LoadSpanState.Dirty) || this.CustomLabel.State.Equals(LoadSpanState.Dirty) || this.PrefixType.State.Equals(LoadSpanState.Dirty) || this.SuffixType.State.Equals(LoadSpanState.Dirty));
		}
	}

	/// <summary>
	/// Folds another span's flags and states into this one. loadSpan must not be null, since its
	/// first property read would throw. Reading loadSpan's properties also creates any that it had
	/// not yet made.
	/// </summary>
	internal virtual void Merge(PurchaseCustomNumberConfigLoadSpan loadSpan) {
		// Load flags are OR'ed, so a merge only ever adds properties to load and never clears one.
		// For example, if this span loads only Enable and loadSpan loads only CustomLabel, both
		// are loaded afterwards.
		this.Enable.Load = this.Enable.Load || loadSpan.Enable.Load;
		this.AutoGenerate.Load = this.AutoGenerate.Load || loadSpan.AutoGenerate.Load;
		this.RequireOnSave.Load = this.RequireOnSave.Load || loadSpan.RequireOnSave.Load;
		this.ReadOnlyOnceSaved.Load = this.ReadOnlyOnceSaved.Load || loadSpan.ReadOnlyOnceSaved.Load;
		this.CustomPrefix.Load = this.CustomPrefix.Load || loadSpan.CustomPrefix.Load;
		this.CustomSuffix.Load = this.CustomSuffix.Load || loadSpan.CustomSuffix.Load;
		this.PrefixSeparator.Load = this.PrefixSeparator.Load || loadSpan.PrefixSeparator.Load;
		this.SuffixSeparator.Load = this.SuffixSeparator.Load || loadSpan.SuffixSeparator.Load;
		this.SequenceStart.Load = this.SequenceStart.Load || loadSpan.SequenceStart.Load;
		this.SequenceEnd.Load = this.SequenceEnd.Load || loadSpan.SequenceEnd.Load;
		this.LastSequenceDate.Load = this.LastSequenceDate.Load || loadSpan.LastSequenceDate.Load;
		this.LastSequenceNumber.Load = this.LastSequenceNumber.Load || loadSpan.LastSequenceNumber.Load;
		this.RestartSequence.Load = this.RestartSequence.Load || loadSpan.RestartSequence.Load;
		this.CustomLabel.Load = this.CustomLabel.Load || loadSpan.CustomLabel.Load;
		this.PrefixType.Load = this.PrefixType.Load || loadSpan.PrefixType.Load;
		this.SuffixType.Load = this.SuffixType.Load || loadSpan.SuffixType.Load;
		// Each property is handed loadSpan's state through SetState. Unlike the Load flags above,
		// the two states are not OR'ed together, so what SetState does with the incoming state
		// decides the result. The Load flags are all settled before this block runs.
		this.Enable.SetState(loadSpan.Enable.State);
		this.AutoGenerate.SetState(loadSpan.AutoGenerate.State);
		this.RequireOnSave.SetState(loadSpan.RequireOnSave.State);
		this.ReadOnlyOnceSaved.SetState(loadSpan.ReadOnlyOnceSaved.State);
		this.CustomPrefix.SetState(loadSpan.CustomPrefix.State);
		this.CustomSuffix.SetState(loadSpan.CustomSuffix.State);
		this.PrefixSeparator.SetState(loadSpan.PrefixSeparator.State);
		this.SuffixSeparator.SetState(loadSpan.SuffixSeparator.State);
		this.SequenceStart.SetState(loadSpan.SequenceStart.State);
		this.SequenceEnd.SetState(loadSpan.SequenceEnd.State);
		this.LastSequenceDate.SetState(loadSpan.LastSequenceDate.State);
		this.LastSequenceNumber.SetState(loadSpan.LastSequenceNumber.State);
		this.RestartSequence.SetState(loadSpan.RestartSequence.State);
		this.CustomLabel.SetState(loadSpan.CustomLabel.State);
		this.PrefixType.SetState(loadSpan.PrefixType.State);
		this.SuffixType.SetState(loadSpan.SuffixType.State);
	}


	#region Operations
	/// <summary>
	/// This method sets the load span to load all its properties.  This is equivalent to passing true
	/// to the loadAllProperties in the constructor except that this can be called after instantiation.
	/// </summary>
	public override void LoadAllProperties() {
		// Sets only the per-property Load flags. This span's own Load is not touched, and no State
		// is set directly here. The copy constructor, by contrast, also carries over the span's
		// own Load.
		this.Enable.Load = true;
		this.AutoGenerate.Load = true;
		this.RequireOnSave.Load = true;
		this.ReadOnlyOnceSaved.Load = true;
		this.CustomPrefix.Load = true;
		this.CustomSuffix.Load = true;
		this.PrefixSeparator.Load = true;
		this.SuffixSeparator.Load = true;
		this.SequenceStart.Load = true;
		this.SequenceEnd.Load = true;
		this.LastSequenceDate.Load = true;
		this.LastSequenceNumber.Load = true;
		this.RestartSequence.Load = true;
		this.CustomLabel.Load = true;
		this.PrefixType.Load = true;
		this.SuffixType.Load = true;
	}
	#endregion
}
}
