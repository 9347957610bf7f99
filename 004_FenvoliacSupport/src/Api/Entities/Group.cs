using System;
using System.Runtime.Serialization;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Api.Entities
{
	/// <summary>
	/// A group represents an internal boundary for the purpose of user segregation. Significantly
	/// groups apply security restrictions on hub users to see incidents, customers, backfield values,
	/// etc. that have been applied using a different group. Groups may be conceptualized hierarchically
	/// but their evaluation for restriction is flat; i.e. only one group is applied at a time.
	/// </summary>
	[DataContract(Namespace = "http://csupport.example/")]
	public class Group
	{
		private int _identifier;
		private string _name;
		/// <summary>
		/// Starts at GroupTypes.Null, so a group converted without a loaded GroupType reports Null.
		/// </summary>
		private GroupTypes _groupType = GroupTypes.Null;
		
		[DataMember]
		public int Identifier
		{
			get { return _identifier; }
			set { _identifier = value; }
		}

		/// <summary>A descriptive name for the group.
		/// </summary>
		[DataMember]
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>describes what is grouped by this group.
		/// </summary>
		[DataMember]
		public GroupTypes GroupType
		{
			get { return _groupType; }
			set { _groupType = value; }
		}
		
		/// <summary>
		/// Converter
		/// </summary>
		public static explicit operator Group(Fenvolia.cSupport.Entities.Group groupEntity)
		{
		    // The entity must be non-null because its Identifier is read first. Name and GroupType
		    // are copied only when loaded or set. Otherwise Name is null and GroupType stays
		    // GroupTypes.Null.
		    Group group = new Group();
		    group.Identifier = groupEntity.Identifier;
		    if (groupEntity.LoadSpan.Name.Load ||
		        groupEntity.LoadSpan.Name.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        group.Name = groupEntity.Name;
		    // Where both GroupTypes types are enums, this cast maps by numeric value, so their
		    // numbering must match.
		    if (groupEntity.LoadSpan.GroupType.Load ||
		        groupEntity.LoadSpan.GroupType.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        group.GroupType = (GroupTypes)(int)groupEntity.GroupType;
		    return group;
		}			
	}
}
