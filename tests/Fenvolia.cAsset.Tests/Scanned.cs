using System;
using System.Reflection;

namespace Fenvolia.cAsset.Tests
{
	/// <summary>
	/// Fills a schema object's internal fields the way the WMI scanner does (Asset.Get... sets
	/// them by name), since WMI is not here.
	/// </summary>
	internal static class Scanned
	{
		public static T Fill<T>(T item, params object[] fieldsAndValues)
		{
			for (int i = 0; i < fieldsAndValues.Length; i += 2)
			{
				string name = (string)fieldsAndValues[i];
				FieldInfo field = typeof(T).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (field == null)
					throw new ArgumentException(typeof(T).Name + " has no field " + name);
				field.SetValue(item, fieldsAndValues[i + 1]);
			}
			return item;
		}
	}
}
