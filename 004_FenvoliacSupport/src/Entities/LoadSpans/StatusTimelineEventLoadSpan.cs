/*
 * Describes which parts of a status timeline event to load. It adds a Title flag, and requesting
 * Title also requests Label and Type on the ChangeStatus, IncidentStatus and ProblemStatus nested
 * spans. Title is created on first read together with that handler. Copying, merging,
 * LoadAllProperties, LoadProperties and IsDirty each include Title after the base.
 */
#region usings

using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

#endregion

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	public class StatusTimelineEventLoadSpan : StatusTimelineEventLoadSpanBase 
	{
		/// <summary>
		/// Stays null until the Title getter first runs.
		/// </summary>
		private LoadSpanProperty title;
		#region Constructors / Deconstructor
		
		public StatusTimelineEventLoadSpan() : this(false, null)
		{
		}

		public StatusTimelineEventLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
		{
		}

		internal StatusTimelineEventLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		internal StatusTimelineEventLoadSpan(StatusTimelineEventLoadSpan loadSpan) : base(loadSpan)
		{
// Reading Title on this span creates it with its handler before the flag is copied, so a copied
// true value lands on a property that can cascade.
Title.Load = loadSpan.Title.Load;
		}
        #endregion

        public LoadSpanProperty Title
        {
            get
            {
                if (title == null)
                {
                    title = new LoadSpanProperty(this);
                    // Subscribed only when the property is created, so repeated reads of Title
                    // attach one handler per instance.
                    title.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(Title_LoadSetTrue);
                }
                return title;
            }
        }		


		internal override bool LoadProperties
		{			
			get 
			{ 
				// The base result is checked first; if it is false, Title is read and created if
				// missing.
				return base.LoadProperties || Title.Load; 
			}
		}
		
		public bool IsDirty
		{
			get
			{
				return 
					base.IsBaseDirty ||
					Title.State.Equals(LoadSpanState.Dirty);
			}
		}
		
		private bool IsBaseDirty
		{
			get
			{
				return 
					true;
			}
		}

		internal override void Merge(StatusTimelineEventLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
// Title is switched on only when the other span requests it, so a merge never turns Title off.
if (loadSpan.Title.Load) Title.Load = true;
// The state is copied from the other span regardless of either Load flag.
Title.SetState(loadSpan.Title.State);
}
		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
			
Title.Load = true;
}
        /// <summary>
        /// Requesting Title pulls in the label and type of all three status spans. Six flags are
        /// set, whichever status the event actually refers to.
        /// </summary>
        private void Title_LoadSetTrue()
        {
            ChangeStatus.Label.Load = true;
            ChangeStatus.Type.Load = true;
            IncidentStatus.Label.Load = true;
            IncidentStatus.Type.Load = true;
            ProblemStatus.Label.Load = true;
            ProblemStatus.Type.Load = true;
        }
	}
}
