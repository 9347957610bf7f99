/*
 * Holds one LoadSpanProperty per portal component field and reports on them as a group, so a
 * caller can choose which fields to load. Each property is created on first read and owned by this
 * span, so no getter ever returns null. The copy constructor duplicates the Load flags, and
 * LoadAllProperties sets all nine. Merge joins the flags of another span and takes over its
 * states. LoadProperties and IsBaseDirty report whether any field is selected or dirty.
 */
using System;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	public abstract class EudPortalComponentLoadSpanBase : LoadSpanBase
	{
        #region Property declarations

		/// <summary>
		/// Stays null until the first read of UniqueName, which creates it with this span as owner;
		/// the other eight fields follow the same pattern.
		/// </summary>
		private LoadSpanProperty uniqueName;
		public LoadSpanProperty UniqueName
		{
			get
			{
				if (uniqueName == null)
				{
					uniqueName = new LoadSpanProperty(this);
				}
				return uniqueName;
			}
		}

		private LoadSpanProperty eudID;
		public LoadSpanProperty EudID
		{
			get
			{
				if (eudID == null)
				{
					eudID = new LoadSpanProperty(this);
				}
				return eudID;
			}
		}

		private LoadSpanProperty title;
		public LoadSpanProperty Title
		{
			get
			{
				if (title == null)
				{
					title = new LoadSpanProperty(this);
				}
				return title;
			}
		}

		private LoadSpanProperty detailPageTitle;
		public LoadSpanProperty DetailPageTitle
		{
			get
			{
				if (detailPageTitle == null)
				{
					detailPageTitle = new LoadSpanProperty(this);
				}
				return detailPageTitle;
			}
		}

		private LoadSpanProperty parameter1;
		public LoadSpanProperty Parameter_1
		{
			get
			{
				if (parameter1 == null)
				{
					parameter1 = new LoadSpanProperty(this);
				}
				return parameter1;
			}
		}

		private LoadSpanProperty parameter2;
		public LoadSpanProperty Parameter_2
		{
			get
			{
				if (parameter2 == null)
				{
					parameter2 = new LoadSpanProperty(this);
				}
				return parameter2;
			}
		}

		private LoadSpanProperty parameter3;
		public LoadSpanProperty Parameter_3
		{
			get
			{
				if (parameter3 == null)
				{
					parameter3 = new LoadSpanProperty(this);
				}
				return parameter3;
			}
		}

		private LoadSpanProperty type;
		public LoadSpanProperty Type
		{
			get
			{
				if (type == null)
				{
					type = new LoadSpanProperty(this);
				}
				return type;
			}
		}

		private LoadSpanProperty workItemQueryType;
		public LoadSpanProperty WorkItemQueryType
		{
			get
			{
				if (workItemQueryType == null)
				{
					workItemQueryType = new LoadSpanProperty(this);
				}
				return workItemQueryType;
			}
		}


        #endregion

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		protected EudPortalComponentLoadSpanBase(EudPortalComponentLoadSpanBase loadSpan)
			: this(false, null)
		{
			// Copies the span-level Load flag and then each field's flag, but not the field
			// states. Reading the source's properties creates any of them it had not yet created.
			Load = loadSpan.Load;
			UniqueName.Load = loadSpan.UniqueName.Load;
			EudID.Load = loadSpan.EudID.Load;
			Title.Load = loadSpan.Title.Load;
			DetailPageTitle.Load = loadSpan.DetailPageTitle.Load;
			Parameter_1.Load = loadSpan.Parameter_1.Load;
			Parameter_2.Load = loadSpan.Parameter_2.Load;
			Parameter_3.Load = loadSpan.Parameter_3.Load;
			Type.Load = loadSpan.Type.Load;
			WorkItemQueryType.Load = loadSpan.WorkItemQueryType.Load;

		}


		/// <summary>
		/// Basic constructor
		/// </summary> 
		protected EudPortalComponentLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		#endregion

		#region Helper Methods
		internal virtual bool LoadProperties
		{
			get
			{
				// Short-circuit OR: it is true as soon as one field is selected and false only
				// when all nine flags are false. Evaluating it creates any property not yet
				// created.
				return UniqueName.Load || EudID.Load || Title.Load || DetailPageTitle.Load || Parameter_1.Load || Parameter_2.Load || Parameter_3.Load || Type.Load || WorkItemQueryType.Load;
			}
		}

		internal bool IsBaseDirty
		{
			get
			{
				// Checks each field's State against LoadSpanState.Dirty and stops at the first
				// dirty one.
				return UniqueName.State.Equals(LoadSpanState.Dirty) || EudID.State.Equals(LoadSpanState.Dirty) || Title.State.Equals(LoadSpanState.Dirty) || DetailPageTitle.State.Equals(LoadSpanState.Dirty) || Parameter_1.State.Equals(LoadSpanState.Dirty) || Parameter_2.State.Equals(LoadSpanState.Dirty) || Parameter_3.State.Equals(LoadSpanState.Dirty) || Type.State.Equals(LoadSpanState.Dirty) || WorkItemQueryType.State.Equals(LoadSpanState.Dirty);
			}
		}

		/// <summary>
		/// Load flags are joined, so a field selected in either span stays selected: false here and
		/// true there gives true, and a true here is never cleared. States are then overwritten
		/// with the other span's states, whatever this span held. The argument must not be null,
		/// because its properties are read directly.
		/// </summary>
		internal virtual void Merge(EudPortalComponentLoadSpan loadSpan)
		{
			UniqueName.Load = UniqueName.Load || loadSpan.UniqueName.Load;
			EudID.Load = EudID.Load || loadSpan.EudID.Load;
			Title.Load = Title.Load || loadSpan.Title.Load;
			DetailPageTitle.Load = DetailPageTitle.Load || loadSpan.DetailPageTitle.Load;
			Parameter_1.Load = Parameter_1.Load || loadSpan.Parameter_1.Load;
			Parameter_2.Load = Parameter_2.Load || loadSpan.Parameter_2.Load;
			Parameter_3.Load = Parameter_3.Load || loadSpan.Parameter_3.Load;
			Type.Load = Type.Load || loadSpan.Type.Load;
			WorkItemQueryType.Load = WorkItemQueryType.Load || loadSpan.WorkItemQueryType.Load;
			// State copying starts only after all nine flags have been joined.
			UniqueName.SetState(loadSpan.UniqueName.State);
			EudID.SetState(loadSpan.EudID.State);
			Title.SetState(loadSpan.Title.State);
			DetailPageTitle.SetState(loadSpan.DetailPageTitle.State);
			Parameter_1.SetState(loadSpan.Parameter_1.State);
			Parameter_2.SetState(loadSpan.Parameter_2.State);
			Parameter_3.SetState(loadSpan.Parameter_3.State);
			Type.SetState(loadSpan.Type.State);
			WorkItemQueryType.SetState(loadSpan.WorkItemQueryType.State);
		}

		#endregion

		/// <summary>
		/// Sets only the nine field flags; the span-level Load flag is left as it was.
		/// </summary>
		public override void LoadAllProperties()
		{
			UniqueName.Load = true;
			EudID.Load = true;
			Title.Load = true;
			DetailPageTitle.Load = true;
			Parameter_1.Load = true;
			Parameter_2.Load = true;
			Parameter_3.Load = true;
			Type.Load = true;
			WorkItemQueryType.Load = true;
		}
	}
}
