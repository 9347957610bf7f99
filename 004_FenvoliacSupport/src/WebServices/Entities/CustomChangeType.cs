/*
 * Converts a core custom change type into its web-service form. It copies the identifier, label,
 * position and EudLabel, and maps the change type between the two enums.
 */
using System;
using Fenvolia.cSupport.WebServices.Entities.Generated;
using GE = Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.WebServices.Entities
{
	/// <summary>
	/// CustomChangeType structure
	/// </summary>
	public class CustomChangeType : CustomChangeTypeBase
	{
		public static explicit operator CustomChangeType(GE.CustomChangeType customChangeTypeEntity)
		{
			// Simple Properties
			return new CustomChangeType
			{
				Identifier = customChangeTypeEntity.Identifier,
				Label = customChangeTypeEntity.Label,
				Position = customChangeTypeEntity.Position,
				EudLabel = customChangeTypeEntity.EudLabel,
				Type = (Fenvolia.cSupport.WebServices.Entities.ChangeType)(int)customChangeTypeEntity.Type,
			};
		}
	}
}
