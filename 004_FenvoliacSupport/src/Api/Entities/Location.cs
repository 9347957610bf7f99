/*
 * Converts a location entity to a serializable API object, always copying the identifier and
 * copying Name only when the entity's LoadSpan requests it or reports it as loaded.
 */
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Fenvolia.cSupport.Api.Entities
{
	[DataContract(Namespace = "http://fenvolia.com/")]
	public class Location
	{
		#region Explicit conversion

		public static explicit operator Location(Fenvolia.cSupport.Entities.Location locationEntity)
		{
			Location apiLocation = new Location();
			apiLocation.Identifier = locationEntity.Identifier;
			if (locationEntity.LoadSpan.Name.Load || locationEntity.LoadSpan.Name.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiLocation.Name = locationEntity.Name;

			return apiLocation;
		}

		#endregion

		#region Fields and accessors

		private int _identifier;
		[DataMember]
		public int Identifier
		{
			get { return _identifier; }
			set { _identifier = value; }
		}
		
		/// <summary>
		/// Null when the name wasn't loaded.
		/// </summary>
		private string _name;
		[DataMember]
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		#endregion
	}
}
