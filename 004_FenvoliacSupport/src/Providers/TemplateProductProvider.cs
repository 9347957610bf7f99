using System.Data;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// EntityProvider managing <see cref="TemplateProduct"/> data that results in zero or one Entity.
	/// </summary>
	/// <remarks>
	/// <b>Note:</b>
	/// This class should not be modified because it may be regenerated in the future.
	/// <br />
	/// Any code and business rules specific to the current development environment should be placed in regular classes
	/// with one file per class(to open on visual studio, press Control+“]”, Control+“]”, Control+P)
	 
	/// For example:
	/// <list type="bullet">
	/// <item>
	/// <description>
	/// Code for logging errors
	/// </description></item>
	/// <item>
	/// <description>
	/// Any code specific to the current development environment
	/// </description></item>
	/// <item>
	/// <description>
	/// Validation logic that it is specific to the context and may not be true in other applications
	/// </description></item>
	/// </list>
	/// </remarks>
	internal class TemplateProductProvider : TemplateProductProviderBase
	{
		#region Local Classes

		/// <summary>
		/// This inner class allows setting of the data definitions used within this Provider.
		/// It inherits all of the Base Entity Provider Data Definitions and will
		/// overwrite any definitions provided.
		/// </summary>
		internal class DataDefinitions : TemplateProductProviderBase.DataDefinitionsBase
		{
			#region Constructors
			/// <summary>
			/// Default constructor
			/// </summary>
			public DataDefinitions()
			{
			}
			#endregion
		}
		#endregion // End of Local Classes

		#region Methods

		/// <summary>
		/// Deletes an existing database record for the supplied <paramref name="templateProduct"/> object.
		/// </summary>
		/// <param name="templateProduct">
		/// TemplateProduct object to be deleted from the database.
		/// </param>
		/// <remarks>
		/// Business Deletion removes the record from the database, just the same as regular Deletion.
		/// </remarks>
		internal void Delete(TemplateProduct templateProduct)
		{
			// Validation runs before any parameter is added, so a rejected entity leaves the
			// shared parameter list as it was.
			ValidateEntity(templateProduct, "templateProduct");
			
			// The row is removed by primary key, not flagged. Template products have no
			// pending-deletion column here.
			string deleteFromTableSql = "DELETE FROM TEMPLATE_PRODUCTS WHERE ID = @identifier";

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, templateProduct.Identifier);
				DataAccessService.Execute(CommandType.Text, deleteFromTableSql.ToString());
			}
			finally
			{
				// Cleared in finally, so @identifier does not carry over to the next command on
				// this service, even when the delete throws.
				DataAccessService.ClearParameters();
			}
		}

		#endregion // End of Methods
	}
}
