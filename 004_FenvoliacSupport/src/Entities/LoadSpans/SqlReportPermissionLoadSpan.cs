/*
 * Specifies what to load for a SQL report permission, with nothing beyond the base span. Each
 * constructor, Merge and LoadAllProperties hand straight to the base, since no members of its own
 * need copying or combining.
 */
#region usings

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

#endregion

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	public class SqlReportPermissionLoadSpan : SqlReportPermissionLoadSpanBase 
	{
		#region Constructors / Deconstructor
		
		public SqlReportPermissionLoadSpan() : this(false, null)
		{
		}

		public SqlReportPermissionLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
		{
		}

		internal SqlReportPermissionLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		internal SqlReportPermissionLoadSpan(SqlReportPermissionLoadSpan loadSpan) : base(loadSpan)
		{
		}

		#endregion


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
				// The check is just the base flag; no child spans here could be Dirty.
				return 
					base.IsBaseDirty;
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

		internal override void Merge(SqlReportPermissionLoadSpan loadSpan)
		{
			// Nothing extra to combine after the base merge.
			base.Merge(loadSpan);

		}
		
		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
			
		}
	}
}
