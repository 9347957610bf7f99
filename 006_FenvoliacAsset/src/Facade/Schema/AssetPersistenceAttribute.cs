using System;

namespace Fenvolia.cAsset.Facade.Schema
{
	/// <summary>
	/// Specifies the type of persistence mechanism to use for a property.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, Inherited=true, AllowMultiple=false)]
	public class AssetPersistenceAttribute : Attribute
	{
		private PersistAsType _persistAs = PersistAsType.Native;

		public AssetPersistenceAttribute(PersistAsType _persistAs)
		{
			this._persistAs = _persistAs;
		}


		/// <summary>
		/// Read-only: the mode is fixed by the constructor argument when the attribute is declared.
		/// </summary>
		public PersistAsType PersistAs
		{
            get { return this._persistAs; }	
		}
	}
}
