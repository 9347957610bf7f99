/*
 * The public form of the schedule relationship load span. It adds no properties, and every member
 * delegates to the generated base.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans
{
	/// <summary>
	/// A loadspan that provides additional control over lazy-loading behavior.
	/// </summary>
	public class ScheduleRelationshipLoadSpan : Generated.ScheduleRelationshipLoadSpanBase
	{
		#region Constructors

		/// <summary>
		/// The public constructors create a standalone span with no instantiating span. The
		/// internal copy constructor copies the Parent and Child load settings.
		/// </summary>
		public ScheduleRelationshipLoadSpan() : this(false, null)
		{
		}

		public ScheduleRelationshipLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
		{
		}

		internal ScheduleRelationshipLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		internal ScheduleRelationshipLoadSpan(ScheduleRelationshipLoadSpan loadSpan) : base(loadSpan)
		{
		}

		#endregion Constructors

		#region Base Members

		internal override bool LoadProperties
		{
			get
			{
				return (base.LoadProperties);
			}
		}
		
		/// <summary>
		/// Reaches the generated IsBaseDirty through base, so it reports true when Parent or Child
		/// is Dirty.
		/// </summary>
		public bool IsDirty
		{
			get { return base.IsBaseDirty; }
		}

		private bool IsBaseDirty
		{
			get
			{
				return 
					true;
			}
		}

		internal override void Merge(ScheduleRelationshipLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
		}

		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
		}
		
		#endregion Base Members

	}
}
