/*
 * Describes which parts of a knowledge entry feedback record to load. It adds an Author flag on
 * top of the base span, and requesting Author also requests DisplayName on the Customer and
 * SupportRepresentative nested spans. Author is created on first read, together with the handler
 * that passes the request on. The copy constructor, Merge, LoadAllProperties, LoadProperties and
 * IsDirty each take Author into account alongside the base members.
 */
#region usings

using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

#endregion

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	public class KnowledgeEntryFeedbackLoadSpan : KnowledgeEntryFeedbackLoadSpanBase 
	{
		/// <summary>
		/// Stays null until the Author getter first runs, which is where the handler is attached.
		/// </summary>
		private LoadSpanProperty author;
		#region Constructors / Deconstructor
		
		public KnowledgeEntryFeedbackLoadSpan() : this(false, null)
		{
		}

		public KnowledgeEntryFeedbackLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
		{
		}

		internal KnowledgeEntryFeedbackLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		internal KnowledgeEntryFeedbackLoadSpan(KnowledgeEntryFeedbackLoadSpan loadSpan) : base(loadSpan)
		{
// Reading Author creates the property on both spans if it is absent, so the copy's Author already
// carries its own handler before its Load flag is set.
Author.Load = loadSpan.Author.Load;
		}
        #endregion

        internal override bool LoadProperties
		{			
			get 
			{ 
				// Short-circuits on the base result; when it is false, Author is read and created
				// if missing.
				return base.LoadProperties || Author.Load; 
			}
		}
		
		public bool IsDirty
		{
			get
			{
				return 
					base.IsBaseDirty ||
					Author.State.Equals(LoadSpanState.Dirty);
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

		internal override void Merge(KnowledgeEntryFeedbackLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
// Only Author's state is taken from the other span, after the base merge; its Load flag is not
// combined here.
Author.SetState(loadSpan.Author.State);
}
		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
			
Author.Load = true;
}
        public LoadSpanProperty Author
        {
            get
            {
                if (author == null)
                {
                    author = new LoadSpanProperty(this);
                    // Attached once per Author instance, at creation, so each LoadSetTrue raised
                    // by this property runs Author_LoadSetTrue.
                    author.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(Author_LoadSetTrue);
                }
                return author;
            }
        }		

        /// <summary>
        /// Requesting Author pulls in both display names without the caller asking for them
        /// separately.
        /// </summary>
        private void Author_LoadSetTrue()
        {
            Customer.DisplayName.Load = true;
            SupportRepresentative.DisplayName.Load = true;
        }
	}
}
