using System.Data;
using System.Data.SqlClient;
using System.Text;
using Fenvolia;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;

//	The following using statements are required by methods within this file.
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// This class exposes methods for retrieving and manipulating information within the HEADLINES table.
	/// </summary>
	/// <remarks>
	/// Extend the functionality within this class with a <see cref="Service"/>. 
	/// </remarks>
	internal class HeadlineProvider : HeadlineProviderBase
	{
		#region Operations 
        /// <summary>
		/// Deletes the supplied Headline from the database.
		/// </summary>
		/// <param name="headline">The <see cref="Headline"/> object to be deleted.</param>
		internal void Delete( Headline headline )
		{
			ValidateEntity( headline, "headline" );

			StringBuilder sqlStatement = new StringBuilder( );
		
			sqlStatement.Append( "DELETE FROM HEADLINES WHERE ID = @identifier" );
			
			// Unlike Insert and Update, a deadlock is not retried here, so the SqlException
			// reaches the caller.
			try
			{
				// Parameters live on the shared DataAccessService, so the finally block clears
				// @identifier even when the delete throws. Otherwise the next statement would
				// inherit it.
				DataAccessService.AddParameter( "@identifier", DataDefinitionsBase.IdentifierColumn, headline.Identifier );
			
				//	execute the delete statement
				DataAccessService.Execute(CommandType.Text, sqlStatement.ToString() );
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		#endregion

		#region Data Definitions
		internal class DataDefinitions : DataDefinitionsBase
		{
		}
		#endregion
	}
}
