using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
#pragma warning disable 618
	/// <summary>
	/// <para>Provides data access methods to database entities mapped by the <see cref="Category"/> class.</para>
	/// </summary>
	/// <remarks>
	/// <para>	/// Providers encapsulate the procedures used to access FENVOLIA entities.</para>
	/// <para>All methods exposed by this class expect a <see cref="CategoryLoadSpan"/>
	/// object as a parameter.</para>
	/// <para><see cref="CategoryLoadSpan"/> objects indicate which of the entities' associations will
	/// have initially loaded.</para>
	/// <para>When you pass <see langword="null"/> as the <see cref="CategoryLoadSpan"/> parameter
	/// the default load span will be used (see associations' documentation to determine which associations
	/// are the ones included in it).</para>
	/// <para><strong>Note:</strong> providers are part of the FENVOLIA's multi-tier architecture.
	/// End user code should never use directly any of the features of providers. Access to
	/// features of this class must be performed through the entities' proxy properties.</para>
	/// </remarks>
	internal class CategoryProvider
		: CategoryProviderBase
	{
		public CategoryProvider()
		{
		}

		/// <summary>
		/// The new modifier hides the base class's nested DataDefinitions.
		/// CategoryProvider.DataDefinitions therefore names this empty subclass of
		/// DataDefinitionsBase, which other providers can extend with their own table and column
		/// constants.
		/// </summary>
		new internal class DataDefinitions : CategoryProviderBase.DataDefinitionsBase { }
	}
#pragma warning restore 618
}
