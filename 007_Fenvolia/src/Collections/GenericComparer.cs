using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace Fenvolia.Collections
{
	/// <summary>
	/// Summary description for GenericComparer.
	/// </summary>
	public sealed class GenericComparer<T> : IComparer<T>
	{
		public enum SortDirection
		{
			Ascending = 0,
			Descending = 1,

			// the names the entity lists use for the same directions
			Asc = Ascending,
			Desc = Descending
		}

		private string[] sortProperties;
		/// <summary>
		/// This is the current recursion depth in Compare, shared by all calls, so one instance
		/// must not run two comparisons at once.
		/// </summary>
		private int sortPropertyIndex = 0;
		private SortDirection sortDirection;
		private Dictionary<string, PropertyInfo> propertyInfoCache;

		/// <summary>
		/// Creates a new instance of the GenericComparer class.
		/// </summary>
		/// <param name="sortOrder">Specifies the sort direction.</param>
		/// <param name="sortProperty">The name of the property used to sort.</param>
		public GenericComparer(SortDirection sortOrder, string sortProperty) : this(sortOrder, new string[]{sortProperty})
		{
		}

		/// <summary>
		/// Creates a new instance of the GenericComparer class.
		/// Allows for sorting by multiple properties.
		/// </summary>
		/// <param name="sortOrder">Specifies the sort direction.</param>
		/// <param name="sortProperties">An array containing property names to sort on.
		/// Used to produce a definable hierarchal sort.</param>
		public GenericComparer(SortDirection sortOrder, params string[] sortProperties)
		{
			this.sortDirection = sortOrder;
			this.sortProperties = sortProperties;
			propertyInfoCache = new Dictionary<string, PropertyInfo>();
		}

        /// <summary>
        /// The name of the property used to sort. Retained for backwards 
        /// compatibility.
        /// </summary>
        public string[] SortProperty
        {
            get
            {
                return this.sortProperties;
            }
        }

		/// <summary>
		/// Gets the sort direction.
		/// </summary>
		public SortDirection Direction
		{
			get { return this.sortDirection; }
		}

		/// <summary>
		/// Compares two objects using reflection to inspect the property specified
		/// by this instance.
		/// </summary>
		/// <param name="x">Left object to compare.</param>
		/// <param name="y">Right object to compare.</param>
		/// <returns>-1 if left is less-than right, 0 if left is equal to right and 1 if left is
		/// greater-than right.</returns>
		public int Compare(T x, T y)
		{
			string sortPropertyName = this.sortProperties[this.sortPropertyIndex++];
			// The property values must implement IComparable, and the value on which CompareTo is
			// called must be non-null.
			IComparable propertyXValue = (IComparable)GetPropertyValue( sortPropertyName, x );
			IComparable propertyYValue = (IComparable)GetPropertyValue( sortPropertyName, y );

			// Descending order swaps the operands rather than negating the result.
			int result = ((this.sortDirection == SortDirection.Ascending)?
				propertyXValue.CompareTo(propertyYValue) : propertyYValue.CompareTo(propertyXValue));

			// A tie falls through to the next property. For example, with "LastName","FirstName",
			// equal last names are then compared by first name.
			if( result == 0 && this.sortProperties.Length > this.sortPropertyIndex )
			{
				result = this.Compare( x, y );
			}
			this.sortPropertyIndex--;

			return result;
			
		}

		/// <summary>
		/// Gets the value of a property of an object.
		/// </summary>
		/// <param name="propertyFullName">The full name of the property that you want to retrieve the value for.</param>
		/// <param name="item">The object on which to retrieve the property value.</param>
		/// <returns>An object which represents that property's value.</returns>
		private object GetPropertyValue(string propertyFullName, object item)
		{
			if (item == null ) return null;

			// Parse out the property names as we go
			if( propertyFullName.IndexOf( Type.Delimiter ) != -1 )
			{
				string currentItemPropertyName = propertyFullName.Substring( 0, propertyFullName.IndexOf( Type.Delimiter ) );
				string subPropertyName = propertyFullName.Substring( propertyFullName.IndexOf( Type.Delimiter ) + 1 );

				return GetPropertyValue( subPropertyName, GetPropertyValue( currentItemPropertyName, item ) );
			}

			PropertyInfo propInfo = null;
			// The key combines the runtime type with the property name, so the same name on
			// different types is cached separately.
			string key = string.Format( "{0}.{1}", item.GetType().ToString(), propertyFullName );
			if( propertyInfoCache.ContainsKey( key ) )
			{
				propInfo = propertyInfoCache[ key ];
			}
			else
			{
				try
				{
					propInfo = item.GetType().GetProperty( propertyFullName );
				}
				catch(ArgumentNullException ane)
				{
					throw new Exception("Invalid sort property specified.", ane);
				}
				catch(AmbiguousMatchException ame)
				{
					throw new Exception("Invalid sort property specified.  Possible caused by specifying a method name rather than a property name.", ame);
				}

				if(propInfo == null)
				{
					throw new ArgumentException("Property name not found", propertyFullName);
				}
				key = string.Format( "{0}.{1}", propInfo.ReflectedType.ToString(), propertyFullName );
				propertyInfoCache.Add( key, propInfo );
			}

			// Indexed properties are not supported, because no index arguments are passed.
			return propInfo.GetValue(item, null);
		}
	}
}
