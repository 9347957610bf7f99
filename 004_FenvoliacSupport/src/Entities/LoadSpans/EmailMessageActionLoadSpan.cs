/*
 * Selects which email message action fields to load. The four field flags live in the generated
 * base, and this subclass adds none. Its constructors, LoadProperties, IsDirty, Merge and
 * LoadAllProperties forward straight to the base. The public constructors start with no
 * instantiating span.
 */
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	public class EmailMessageActionLoadSpan : EmailMessageActionLoadSpanBase
	{
		#region Constructors

		public EmailMessageActionLoadSpan() : this(false, null) 
		{
		}

		public EmailMessageActionLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
        {
		}

        internal EmailMessageActionLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) 
			: base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		internal EmailMessageActionLoadSpan(EmailMessageActionLoadSpan loadSpan) : base(loadSpan)
		{
		}
		#endregion

		#region Internal Properties

		internal override bool LoadProperties
		{
			get
			{
				return base.LoadProperties;
			}
		}

		#endregion

		#region Public Properties

		public bool IsDirty
		{
			get
			{
				// Dirty when any of the four base fields reports the Dirty state.
				return base.IsBaseDirty;
			}
		}

		#endregion

		#region Private Properties

		private bool IsBaseDirty
		{
			get
			{
				return true;
			}
		}
		#endregion

		#region Internal Methods

		internal override void Merge(EmailMessageActionLoadSpan loadSpan)
		{
			base.Merge(loadSpan);

		}
		
		#endregion

		#region Public Methods

        public override void LoadAllProperties()
        {
            base.LoadAllProperties();
		}

		#endregion
    }
}
