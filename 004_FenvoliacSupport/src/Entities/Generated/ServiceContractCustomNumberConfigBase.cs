/*
 * Holds the settings for a service contract custom number and tracks each field's state in a
 * ServiceContractCustomNumberConfigLoadSpan. The settings are an enable flag, prefix and suffix
 * text with separators and fix types, a label, an auto-generate flag, a sequence start and end,
 * the last sequence date and number, and three save and sequence flags. Reading a field that is
 * still Unloaded on a saved entity outside loading calls
 * ServiceContractCustomNumberConfigService.Fill on this object first. Setters call
 * VerifyIsEditable, trim strings, and mark the field Loaded during loading or Dirty when the value
 * differs or was never loaded. No setter here checks a value's range or relates one field to
 * another.
 */
#region Include Directives

using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml.Serialization;


using Fenvolia.cSupport;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.LoadSpans;

#endregion

namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// Base business entity for .  This class
	/// should not be modified.  Please perform
	/// modifications in the derived class.
	/// </summary>
	public abstract partial class ServiceContractCustomNumberConfigBase : EntityBase
	{
		/// <summary>
		/// Chains through identifier 0 and a null load span to the full constructor.
		/// </summary>
		public ServiceContractCustomNumberConfigBase()
			: this(default(int))
		{
		}

		public ServiceContractCustomNumberConfigBase(int identifier)
			: this(identifier, null)
		{
		}

		/// <summary>
		/// Bool and int fields start at their type defaults (false and 0), and string fields start
		/// as string.Empty, never null.
		/// </summary>
		protected bool enable;
		protected string customPrefix = string.Empty;
		protected string customSuffix = string.Empty;
		protected string prefixSeparator = string.Empty;
		protected string suffixSeparator = string.Empty;
		protected bool autoGenerate;
		protected int sequenceStart;
		protected int sequenceEnd;
		/// <summary>
		/// DateTime.MinValue is what a new entity, which never lazy-loads, returns until the date
		/// is set.
		/// </summary>
		protected DateTime lastSequenceDate = DateTime.MinValue;
		protected int lastSequenceNumber;
		protected bool readOnlyOnceSaved;
		protected bool requireOnSave;
		protected bool restartSequence;
		protected string customLabel = string.Empty;
		/// <summary>
		/// Both fix types start at the underlying value -1 rather than
		/// default(CustomNumberFixTypes).
		/// </summary>
		protected Fenvolia.cSupport.Entities.CustomNumberFixTypes prefixType = ((Fenvolia.cSupport.Entities.CustomNumberFixTypes) (-1));
		protected Fenvolia.cSupport.Entities.CustomNumberFixTypes suffixType = ((Fenvolia.cSupport.Entities.CustomNumberFixTypes) (-1));

		private ServiceContractCustomNumberConfigLoadSpan loadSpan;

		/// <summary>
		/// Always stores a newly built span: from the given span when one is passed, or from false
		/// when the argument is null.
		/// </summary>
		public ServiceContractCustomNumberConfigBase(int identifier, ServiceContractCustomNumberConfigLoadSpan serviceContractCustomNumberConfigLoadSpan)
			: base(identifier)
		{
			if (null == serviceContractCustomNumberConfigLoadSpan)
			{
				loadSpan = new ServiceContractCustomNumberConfigLoadSpan(false);
			}
			else
			{
				loadSpan = new ServiceContractCustomNumberConfigLoadSpan(serviceContractCustomNumberConfigLoadSpan);
			}
		}

		/// <summary>
		/// A null field is replaced with a span built from false, so the property never returns
		/// null.
		/// </summary>
		public ServiceContractCustomNumberConfigLoadSpan LoadSpan
		{
			get
			{
				if (null == loadSpan)
				{
					loadSpan = new ServiceContractCustomNumberConfigLoadSpan(false);
				}
				return loadSpan;
			}
		}

		public virtual bool Enable
		{
			get
			{
				// Only a saved entity outside loading, with this field Unloaded, reaches Fill. A
				// new entity returns false here without touching storage.
				if (!IsLoading && !IsNew && (LoadSpan.Enable.State == LoadSpanState.Unloaded))
				{
					if (!LoadSpan.Enable.Load)
					{
						// The Load flag is set once, so the lazy load is logged only on the first
						// such read. Later reads that still find the field Unloaded call Fill
						// again without logging.
						LogLazyLoad();
						loadSpan.Enable.Load = true;
					}
					// The cast throws InvalidCastException unless the runtime object is a
					// ServiceContractCustomNumberConfig.
					Fenvolia.cSupport.Services.ServiceContractCustomNumberConfigService.Fill((ServiceContractCustomNumberConfig)this);
				}

				return enable;
			}

			set
			{
				// VerifyIsEditable runs before anything else, so if it throws, neither the field
				// nor its load state changes.
				VerifyIsEditable();
				bool newValue = value;

				if (IsLoading)
				{
					LoadSpan.Enable.SetState(LoadSpanState.Loaded);
				}
				else if ((LoadSpan.Enable.State == LoadSpanState.Unloaded) || (enable != newValue))
				{
					// Dirty is set when the field was never loaded or the value differs. Setting
					// the same value on a Loaded or Dirty field leaves the state as it was.
					LoadSpan.Enable.SetState(LoadSpanState.Dirty);
				}

				// The new value is stored whichever branch ran above.
				enable = newValue;
			}
		}

		public virtual string CustomPrefix
		{
			get
			{
				if (!IsLoading && !IsNew && (LoadSpan.CustomPrefix.State == LoadSpanState.Unloaded))
				{
					if (!LoadSpan.CustomPrefix.Load)
					{
						LogLazyLoad();
						loadSpan.CustomPrefix.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractCustomNumberConfigService.Fill((ServiceContractCustomNumberConfig)this);
				}

				return customPrefix;
			}

			set
			{
				VerifyIsEditable();
				// Null becomes string.Empty and whitespace is trimmed. For example, " INV " is
				// stored as "INV", and if "INV" was already held and Loaded, the state stays
				// Loaded.
				string newValue = (null == value) ? string.Empty : value.Trim();

				if (IsLoading)
				{
					LoadSpan.CustomPrefix.SetState(LoadSpanState.Loaded);
				}
				else if ((LoadSpan.CustomPrefix.State == LoadSpanState.Unloaded) || (customPrefix != newValue))
				{
					LoadSpan.CustomPrefix.SetState(LoadSpanState.Dirty);
				}

				customPrefix = newValue;
			}
		}

		public virtual string CustomSuffix
		{
			get
			{
				if (!IsLoading && !IsNew && (LoadSpan.CustomSuffix.State == LoadSpanState.Unloaded))
				{
					if (!LoadSpan.CustomSuffix.Load)
					{
						LogLazyLoad();
						loadSpan.CustomSuffix.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractCustomNumberConfigService.Fill((ServiceContractCustomNumberConfig)this);
				}

				return customSuffix;
			}

			set
			{
				VerifyIsEditable();
				// Because of trimming, a suffix cannot keep leading or trailing spaces, and both
				// null and all-space input store string.Empty.
				string newValue = (null == value) ? string.Empty : value.Trim();

				if (IsLoading)
				{
					LoadSpan.CustomSuffix.SetState(LoadSpanState.Loaded);
				}
				else if ((LoadSpan.CustomSuffix.State == LoadSpanState.Unloaded) || (customSuffix != newValue))
				{
					LoadSpan.CustomSuffix.SetState(LoadSpanState.Dirty);
				}

				customSuffix = newValue;
			}
		}

		public virtual string PrefixSeparator
		{
			get
			{
				if (!IsLoading && !IsNew && (LoadSpan.PrefixSeparator.State == LoadSpanState.Unloaded))
				{
					if (!LoadSpan.PrefixSeparator.Load)
					{
						LogLazyLoad();
						loadSpan.PrefixSeparator.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractCustomNumberConfigService.Fill((ServiceContractCustomNumberConfig)this);
				}

				return prefixSeparator;
			}

			set
			{
				VerifyIsEditable();
				// Separators are trimmed too, so a single space " " is stored as string.Empty.
				// That marks the field Dirty only if the held separator was non-empty or the field
				// was Unloaded.
				string newValue = (null == value) ? string.Empty : value.Trim();

				if (IsLoading)
				{
					LoadSpan.PrefixSeparator.SetState(LoadSpanState.Loaded);
				}
				else if ((LoadSpan.PrefixSeparator.State == LoadSpanState.Unloaded) || (prefixSeparator != newValue))
				{
					LoadSpan.PrefixSeparator.SetState(LoadSpanState.Dirty);
				}

				prefixSeparator = newValue;
			}
		}

		public virtual string SuffixSeparator
		{
			get
			{
				if (!IsLoading && !IsNew && (LoadSpan.SuffixSeparator.State == LoadSpanState.Unloaded))
				{
					if (!LoadSpan.SuffixSeparator.Load)
					{
						LogLazyLoad();
						loadSpan.SuffixSeparator.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractCustomNumberConfigService.Fill((ServiceContractCustomNumberConfig)this);
				}

				return suffixSeparator;
			}

			set
			{
				VerifyIsEditable();
				// Same trimming and empty-for-null rule as PrefixSeparator.
				string newValue = (null == value) ? string.Empty : value.Trim();

				if (IsLoading)
				{
					LoadSpan.SuffixSeparator.SetState(LoadSpanState.Loaded);
				}
				else if ((LoadSpan.SuffixSeparator.State == LoadSpanState.Unloaded) || (suffixSeparator != newValue))
				{
					LoadSpan.SuffixSeparator.SetState(LoadSpanState.Dirty);
				}

				suffixSeparator = newValue;
			}
		}

		public virtual bool AutoGenerate
		{
			get
			{
				if (!IsLoading && !IsNew && (LoadSpan.AutoGenerate.State == LoadSpanState.Unloaded))
				{
					if (!LoadSpan.AutoGenerate.Load)
					{
						LogLazyLoad();
						loadSpan.AutoGenerate.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractCustomNumberConfigService.Fill((ServiceContractCustomNumberConfig)this);
				}

				return autoGenerate;
			}

			set
			{
				VerifyIsEditable();
				// Only a change from the held value, or an Unloaded field, makes the state Dirty.
				bool newValue = value;

				if (IsLoading)
				{
					LoadSpan.AutoGenerate.SetState(LoadSpanState.Loaded);
				}
				else if ((LoadSpan.AutoGenerate.State == LoadSpanState.Unloaded) || (autoGenerate != newValue))
				{
					LoadSpan.AutoGenerate.SetState(LoadSpanState.Dirty);
				}

				autoGenerate = newValue;
			}
		}

		public virtual int SequenceStart
		{
			get
			{
				if (!IsLoading && !IsNew && (LoadSpan.SequenceStart.State == LoadSpanState.Unloaded))
				{
					if (!LoadSpan.SequenceStart.Load)
					{
						LogLazyLoad();
						loadSpan.SequenceStart.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractCustomNumberConfigService.Fill((ServiceContractCustomNumberConfig)this);
				}

				return sequenceStart;
			}

			set
			{
				VerifyIsEditable();
				// Any int is stored, so a start of 100 with an end of 50 is accepted here.
				int newValue = value;

				if (IsLoading)
				{
					LoadSpan.SequenceStart.SetState(LoadSpanState.Loaded);
				}
				else if ((LoadSpan.SequenceStart.State == LoadSpanState.Unloaded) || (sequenceStart != newValue))
				{
					LoadSpan.SequenceStart.SetState(LoadSpanState.Dirty);
				}

				sequenceStart = newValue;
			}
		}

		public virtual int SequenceEnd
		{
			get
			{
				if (!IsLoading && !IsNew && (LoadSpan.SequenceEnd.State == LoadSpanState.Unloaded))
				{
					if (!LoadSpan.SequenceEnd.Load)
					{
						LogLazyLoad();
						loadSpan.SequenceEnd.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractCustomNumberConfigService.Fill((ServiceContractCustomNumberConfig)this);
				}

				return sequenceEnd;
			}

			set
			{
				VerifyIsEditable();
				// Not compared with SequenceStart or LastSequenceNumber when set.
				int newValue = value;

				if (IsLoading)
				{
					LoadSpan.SequenceEnd.SetState(LoadSpanState.Loaded);
				}
				else if ((LoadSpan.SequenceEnd.State == LoadSpanState.Unloaded) || (sequenceEnd != newValue))
				{
					LoadSpan.SequenceEnd.SetState(LoadSpanState.Dirty);
				}

				sequenceEnd = newValue;
			}
		}

		public virtual DateTime LastSequenceDate
		{
			get
			{
				if (!IsLoading && !IsNew && (LoadSpan.LastSequenceDate.State == LoadSpanState.Unloaded))
				{
					if (!LoadSpan.LastSequenceDate.Load)
					{
						LogLazyLoad();
						loadSpan.LastSequenceDate.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractCustomNumberConfigService.Fill((ServiceContractCustomNumberConfig)this);
				}

				return lastSequenceDate;
			}

			set
			{
				VerifyIsEditable();
				// DateTime equality compares ticks only. A value with equal ticks but a different
				// Kind does not mark a Loaded field Dirty, though the assignment still replaces
				// the Kind.
				DateTime newValue = value;

				if (IsLoading)
				{
					LoadSpan.LastSequenceDate.SetState(LoadSpanState.Loaded);
				}
				else if ((LoadSpan.LastSequenceDate.State == LoadSpanState.Unloaded) || (lastSequenceDate != newValue))
				{
					LoadSpan.LastSequenceDate.SetState(LoadSpanState.Dirty);
				}

				lastSequenceDate = newValue;
			}
		}

		public virtual int LastSequenceNumber
		{
			get
			{
				if (!IsLoading && !IsNew && (LoadSpan.LastSequenceNumber.State == LoadSpanState.Unloaded))
				{
					if (!LoadSpan.LastSequenceNumber.Load)
					{
						LogLazyLoad();
						loadSpan.LastSequenceNumber.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractCustomNumberConfigService.Fill((ServiceContractCustomNumberConfig)this);
				}

				return lastSequenceNumber;
			}

			set
			{
				VerifyIsEditable();
				// Stored as given, with no check that it falls between SequenceStart and
				// SequenceEnd.
				int newValue = value;

				if (IsLoading)
				{
					LoadSpan.LastSequenceNumber.SetState(LoadSpanState.Loaded);
				}
				else if ((LoadSpan.LastSequenceNumber.State == LoadSpanState.Unloaded) || (lastSequenceNumber != newValue))
				{
					LoadSpan.LastSequenceNumber.SetState(LoadSpanState.Dirty);
				}

				lastSequenceNumber = newValue;
			}
		}

		public virtual bool ReadOnlyOnceSaved
		{
			get
			{
				if (!IsLoading && !IsNew && (LoadSpan.ReadOnlyOnceSaved.State == LoadSpanState.Unloaded))
				{
					if (!LoadSpan.ReadOnlyOnceSaved.Load)
					{
						LogLazyLoad();
						loadSpan.ReadOnlyOnceSaved.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractCustomNumberConfigService.Fill((ServiceContractCustomNumberConfig)this);
				}

				return readOnlyOnceSaved;
			}

			set
			{
				VerifyIsEditable();
				// Like the other flags, it is stored without effect on editing inside this class;
				// editability here depends only on VerifyIsEditable.
				bool newValue = value;

				if (IsLoading)
				{
					LoadSpan.ReadOnlyOnceSaved.SetState(LoadSpanState.Loaded);
				}
				else if ((LoadSpan.ReadOnlyOnceSaved.State == LoadSpanState.Unloaded) || (readOnlyOnceSaved != newValue))
				{
					LoadSpan.ReadOnlyOnceSaved.SetState(LoadSpanState.Dirty);
				}

				readOnlyOnceSaved = newValue;
			}
		}

		public virtual bool RequireOnSave
		{
			get
			{
				if (!IsLoading && !IsNew && (LoadSpan.RequireOnSave.State == LoadSpanState.Unloaded))
				{
					if (!LoadSpan.RequireOnSave.Load)
					{
						LogLazyLoad();
						loadSpan.RequireOnSave.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractCustomNumberConfigService.Fill((ServiceContractCustomNumberConfig)this);
				}

				return requireOnSave;
			}

			set
			{
				VerifyIsEditable();
				// The flag is only stored and tracked here; nothing in this class reads it apart
				// from its getter.
				bool newValue = value;

				if (IsLoading)
				{
					LoadSpan.RequireOnSave.SetState(LoadSpanState.Loaded);
				}
				else if ((LoadSpan.RequireOnSave.State == LoadSpanState.Unloaded) || (requireOnSave != newValue))
				{
					LoadSpan.RequireOnSave.SetState(LoadSpanState.Dirty);
				}

				requireOnSave = newValue;
			}
		}

		public virtual bool RestartSequence
		{
			get
			{
				if (!IsLoading && !IsNew && (LoadSpan.RestartSequence.State == LoadSpanState.Unloaded))
				{
					if (!LoadSpan.RestartSequence.Load)
					{
						LogLazyLoad();
						loadSpan.RestartSequence.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractCustomNumberConfigService.Fill((ServiceContractCustomNumberConfig)this);
				}

				return restartSequence;
			}

			set
			{
				VerifyIsEditable();
				// Changes neither LastSequenceNumber nor LastSequenceDate when set; the three
				// fields are tracked independently.
				bool newValue = value;

				if (IsLoading)
				{
					LoadSpan.RestartSequence.SetState(LoadSpanState.Loaded);
				}
				else if ((LoadSpan.RestartSequence.State == LoadSpanState.Unloaded) || (restartSequence != newValue))
				{
					LoadSpan.RestartSequence.SetState(LoadSpanState.Dirty);
				}

				restartSequence = newValue;
			}
		}

		public virtual string CustomLabel
		{
			get
			{
				if (!IsLoading && !IsNew && (LoadSpan.CustomLabel.State == LoadSpanState.Unloaded))
				{
					if (!LoadSpan.CustomLabel.Load)
					{
						LogLazyLoad();
						loadSpan.CustomLabel.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractCustomNumberConfigService.Fill((ServiceContractCustomNumberConfig)this);
				}

				return customLabel;
			}

			set
			{
				VerifyIsEditable();
				// Trimmed and null-to-empty like the other strings, so a label of spaces is stored
				// as string.Empty.
				string newValue = (null == value) ? string.Empty : value.Trim();

				if (IsLoading)
				{
					LoadSpan.CustomLabel.SetState(LoadSpanState.Loaded);
				}
				else if ((LoadSpan.CustomLabel.State == LoadSpanState.Unloaded) || (customLabel != newValue))
				{
					LoadSpan.CustomLabel.SetState(LoadSpanState.Dirty);
				}

				customLabel = newValue;
			}
		}

		public virtual Fenvolia.cSupport.Entities.CustomNumberFixTypes PrefixType
		{
			get
			{
				if (!IsLoading && !IsNew && (LoadSpan.PrefixType.State == LoadSpanState.Unloaded))
				{
					if (!LoadSpan.PrefixType.Load)
					{
						LogLazyLoad();
						loadSpan.PrefixType.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractCustomNumberConfigService.Fill((ServiceContractCustomNumberConfig)this);
				}

				return prefixType;
			}

			set
			{
				VerifyIsEditable();
				// Enum values are not range-checked, so any cast integer, including the initial
				// -1, can be stored.
				Fenvolia.cSupport.Entities.CustomNumberFixTypes newValue = value;

				if (IsLoading)
				{
					LoadSpan.PrefixType.SetState(LoadSpanState.Loaded);
				}
				else if ((LoadSpan.PrefixType.State == LoadSpanState.Unloaded) || (prefixType != newValue))
				{
					LoadSpan.PrefixType.SetState(LoadSpanState.Dirty);
				}

				prefixType = newValue;
			}
		}

		public virtual Fenvolia.cSupport.Entities.CustomNumberFixTypes SuffixType
		{
			get
			{
				if (!IsLoading && !IsNew && (LoadSpan.SuffixType.State == LoadSpanState.Unloaded))
				{
					if (!LoadSpan.SuffixType.Load)
					{
						LogLazyLoad();
						loadSpan.SuffixType.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractCustomNumberConfigService.Fill((ServiceContractCustomNumberConfig)this);
				}

				return suffixType;
			}

			set
			{
				VerifyIsEditable();
				// Set separately from PrefixType, and may hold a different value.
				Fenvolia.cSupport.Entities.CustomNumberFixTypes newValue = value;

				if (IsLoading)
				{
					LoadSpan.SuffixType.SetState(LoadSpanState.Loaded);
				}
				else if ((LoadSpan.SuffixType.State == LoadSpanState.Unloaded) || (suffixType != newValue))
				{
					LoadSpan.SuffixType.SetState(LoadSpanState.Dirty);
				}

				suffixType = newValue;
			}
		}

		/// <summary>
		/// Stores the given reference itself, unlike the constructor, so load states are shared
		/// with whoever holds it. Null throws ArgumentNullException.
		/// </summary>
		internal void SetLoadSpan(ServiceContractCustomNumberConfigLoadSpan loadSpan)
		{
			if (null == loadSpan) { throw new System.ArgumentNullException("loadSpan"); }
			this.loadSpan = loadSpan;
		}

		/// <summary>
		/// Only calls the base; no field of this class takes part in read-only handling here.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}
	}
}
