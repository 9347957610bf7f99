using System;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Whether a provider class was generated from its table or written by hand on top of a
	/// generated one.
	/// </summary>
	internal enum ProviderType
	{
		Generated = 0,
		Custom = 1
	}

	/// <summary>
	/// Marks a provider class with its <see cref="ProviderType"/>.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
	internal sealed class ExportProviderAttribute : Attribute
	{
		private readonly ProviderType providerType;

		public ExportProviderAttribute(ProviderType providerType)
		{
			this.providerType = providerType;
		}

		/// <summary>
		/// The kind of provider the class is.
		/// </summary>
		public ProviderType ProviderType
		{
			get { return this.providerType; }
		}
	}
}
