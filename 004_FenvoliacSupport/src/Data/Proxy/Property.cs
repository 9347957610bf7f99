namespace Fenvolia.cSupport.Data.Proxy
{
	/// <summary>
	/// One setting of GlobalConfigData that remembers whether it was assigned. ConfigProxyService
	/// writes only the settings whose IsDirty is set, so a page that fills in a few values changes
	/// only those columns.
	/// </summary>
	/// <typeparam name="T">The type of the setting's value.</typeparam>
	public class Property<T>
	{
		#region Fields
		private T _value;
		private bool _isDirty;
		#endregion

		#region Properties
		/// <summary>
		/// The value; it starts as default(T). Assigning it, even the same value again, marks the
		/// setting dirty.
		/// </summary>
		public T Value
		{
			get { return _value; }
			set
			{
				_value = value;
				_isDirty = true;
			}
		}

		/// <summary>
		/// True once Value has been assigned.
		/// </summary>
		public bool IsDirty
		{
			get { return _isDirty; }
		}
		#endregion
	}
}
