/*
 * Converts a persisted urgency into its web-service form by copying only its identifier, name and
 * position into a new object.
 */
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.WebServices.Entities
{
    public class Urgency : Fenvolia.cSupport.WebServices.Entities.Generated.UrgencyBase
	{
	    public static explicit operator Urgency(Fenvolia.cSupport.Entities.Urgency urgencyEntity)
		{
					
			Urgency urgencyBo = new Urgency();
			urgencyBo.Identifier = urgencyEntity.Identifier;

			urgencyBo.Name = urgencyEntity.Name;
			urgencyBo.Position = urgencyEntity.Position;

			return urgencyBo;
		}

	}
}
