/*
 * Gives asset classes a reflection helper that finds a public property on the runtime type, takes
 * its AssetPropertyAttribute and stores the property's current value in that attribute's Value.
 */
using System;
using System.Data;
using System.Reflection;


namespace Fenvolia.cAsset.Facade.Schema
{
	/// <summary>
	/// Base class for EvlaTra.
	/// </summary>
	[Serializable]
	public class AssetBase {
		protected AssetPropertyAttribute GetPropertyAttributes(string propertyName) {
			AssetPropertyAttribute attribute = null;

			//Get reference to the property
			PropertyInfo info = GetType().GetProperty(propertyName);
			// Returns null when the property or the attribute is missing. Otherwise the first
			// attribute is used and the getter runs on this instance, so an exception from the
			// getter comes out of this method.
			if (info == null) return attribute;
			
			//Get Custom Attributes
			object[] attributes = info.GetCustomAttributes(typeof(AssetPropertyAttribute), false);

			if (attributes == null || attributes.Length == 0) return attribute;

			attribute = (AssetPropertyAttribute) attributes[0];
			attribute.Value = info.GetValue(this, null);

			return attribute;
		}

		/// <summary>
		/// Same lookup, but it filters by the given attribute type and casts the first match to
		/// AssetPropertyAttribute.
		/// </summary>
		protected AssetPropertyAttribute GetPropertyAttributes(Type type, string propertyName) {
			AssetPropertyAttribute attribute = null;

			//Get reference to the property
			PropertyInfo info = GetType().GetProperty(propertyName);
			if (info == null) return attribute;
			
			//Get Custom Attributes
			object[] attributes = info.GetCustomAttributes(type, false);

			if (attributes == null || attributes.Length == 0) return attribute;

			attribute = (AssetPropertyAttribute) attributes[0];
			attribute.Value = info.GetValue(this, null);

			return attribute;
		}
	}
}
