using System;
using System.Text;
using System.Data;

using Fenvolia.Exceptions;
using Fenvolia.Data.Access;

using Fenvolia.cSupport;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.DomainObjects;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Data.Proxy
{
	/// <summary>
	/// The proxy service for EndUserDesktop Configuration
	/// </summary>
	public partial class ConfigEUDProxyService : DataProxyService
	{
		public EndUserDesktop Get(
			int identifier)

		{
			// No existing instance is passed, so the object comes from LoadFromDataSet and has the
			// numbering settings applied.
			return LoadEndUserDesktop(identifier, null);
		}

		/// <summary>
		/// Returns a EndUserDesktop for the given identifier.
		/// NOTE: This method is only used to Update the URL only(DO NOT USE FOR GENERAL PURPOSES)
		/// </summary>
		/// <param name="identifier"></param>
		/// <returns>A populated EndUserDesktop DomainObject or null if not found.</returns>
		public EndUserDesktop GetURL(int identifier)
		{
			ValidateIdentifier(identifier);
			
			DataSet queryResults = null;
			EndUserDesktop endUserDesktop = null;

			try
			{
				StringBuilder sqlStatement = new StringBuilder();
				
				sqlStatement.Append("SELECT EUD_URL FROM CONFIG_EUD");
				sqlStatement.Append(" WHERE ID = " + identifier.ToString());

				das.Execute(CommandType.Text, sqlStatement.ToString(), EUD_TABLE, out queryResults);

				if (DataAccessHelper.DataSetContainsTables(queryResults) && DataAccessHelper.DataSetContainsRows(queryResults))
				{

					// Only the URL is filled in; every other setting keeps its default, so the
					// result must not be saved back as a full record.
					endUserDesktop = new EndUserDesktop();

					// Only the first row is read if several match.
					endUserDesktop.Features.URL = queryResults.Tables[EUD_TABLE].Rows[0][EUD_URL].ToString();
				}
				else
				{
					throw new EntryNotFoundException("No entry was found for the supplied Identifier.", identifier);
				}
			}
			finally
			{
				// The dataset is disposed on every path, including when EntryNotFoundException is
				// thrown.
				if (queryResults != null)
				{
					queryResults.Dispose();
				}
			}
			return endUserDesktop;
		}

		/// <summary>
		/// Returns the  endUserDesktop with every object populated.
		/// </summary>
		/// <returns>A EndUserDesktopCollection that is populated.</returns>
		public EndUserDesktopCollection GetAll()
		{
			return LoadEndUserDesktops();
		}

		/// <summary>
		/// Looks for a EndUserDesktop based on the URL.
		/// </summary>
		/// 
		/// <param name="url">The URL of the EndUserDesktop to be found.</param>
		/// 
		/// <returns>If found, a populated EndUserDesktop DomainObject; otherwise, null.</returns>
		public EndUserDesktop FindByURL(
			string url)
		{
			DataSet queryResults = null;
			EndUserDesktop endUserDesktop = null;

			try
			{
				StringBuilder sqlStatement = GetSelectStatement(-1, url);

				das.Execute(CommandType.Text, sqlStatement.ToString(), EUD_TABLE, out queryResults);

				if (DataAccessHelper.DataSetContainsTables(queryResults) &&
					DataAccessHelper.DataSetContainsRows(queryResults))
				{
					endUserDesktop = LoadFromDataSet(endUserDesktop, queryResults);
				}
				else
				{
					// No matching URL throws EntryNotFoundException; the method does not return
					// null here.
					throw new EntryNotFoundException("No entry was found for the supplied Url.");
				}
			}
			finally
			{
				if (queryResults != null)
				{
					queryResults.Dispose();
				}
			}

			return endUserDesktop;
		}

		/// <summary>
		/// Returns every record's ID and URL, ordered by URL, without applying the numbering
		/// settings.
		/// </summary>
		public DataSet GetConfigView()
		{	
			DataSet ds = null;			
			string sqlStatement = @"SELECT e.ID,
						e.EUD_URL
						FROM CONFIG_EUD AS e
						ORDER BY e.EUD_URL";

			// The dataset is returned undisposed; the caller owns it and must dispose it.
			das.Execute(CommandType.Text, sqlStatement, EUD_TABLE, out ds);

			return ds;
		}

		/// <summary>
		/// Deletes the supplied EndUserDesktop.
		/// </summary>		
		public void Delete(int identifier)
		{
			// Unlike the loaders, no ValidateIdentifier check runs before the delete.
			string deleteSql = " DELETE FROM CONFIG_EUD " +
				" WHERE ID = " + Convert.ToString(identifier);

			das.Execute(CommandType.Text, deleteSql);
		}

		/// <summary>
		/// Internal method to load a collection of the EndUserDesktops
		/// </summary>
		/// <returns>A EndUserDesktopCollection that is populated from the SQL database.</returns>
		EndUserDesktopCollection LoadEndUserDesktops()
		{			
			DataSet queryResults = null;			
			EndUserDesktopCollection endUserDesktops = null;

			try
			{
				// Lists every record; each item comes straight from LoadFromDataSet without the
				// numbering adjustments made for a single load.
				StringBuilder sqlStatement = GetSelectStatement(-1, string.Empty);

				das.Execute(CommandType.Text, sqlStatement.ToString(), EUD_TABLE, out queryResults);

				if (DataAccessHelper.DataSetContainsTables(queryResults) && 
					DataAccessHelper.DataSetContainsRows(queryResults))
				{
					endUserDesktops = LoadFromDataSet(queryResults);
				}
			}
			finally
			{
				if (queryResults != null)
				{
					queryResults.Dispose();
				}
			}

			// Stays null when the table has no rows, so callers must handle null as well as an
			// empty collection.
			return endUserDesktops;
		}

		EndUserDesktop LoadEndUserDesktop(
			int identifier,
			EndUserDesktop endUserDesktop)

		{
			ValidateIdentifier(identifier);
			
			DataSet queryResults = null;

			try
			{
				StringBuilder sqlStatement = GetSelectStatement(identifier, string.Empty);

				das.Execute(CommandType.Text, sqlStatement.ToString(), EUD_TABLE, out queryResults);

				if (DataAccessHelper.DataSetContainsTables(queryResults) && DataAccessHelper.DataSetContainsRows(queryResults))
				{
					endUserDesktop = LoadFromDataSet(endUserDesktop, queryResults);

					// The stored display flags are narrowed first, and each submit flag is then
					// computed from the narrowed value, so this order must stay. Example: Enable
					// true, AutoGenerate false, RequireOnSave true, stored display false gives
					// require true, display false, submit false.
					IncidentCustomNumberConfig incNumConfig = IncidentCustomNumberConfigService.Get(1, new IncidentCustomNumberConfigLoadSpan(true));

					// Set the appropriate Incident AltNum values based on config
					// If the number is not enabled, do not require
					// If the number is enabled and is auto generated, do not require, do not allow manual setting
					// If the number is enabled and is not auto generated, add require based on config setting
					endUserDesktop.Incident.RequireAlternateNumber = (incNumConfig.Enable && !incNumConfig.AutoGenerate && incNumConfig.RequireOnSave);
					// If the alternate number is not not enabled, do not display
					endUserDesktop.Incident.DisplayAlternateNumber = endUserDesktop.Incident.DisplayAlternateNumber && incNumConfig.Enable;
					// If the alternate number is enabled, is not auto-generated, and the alternate number is displayed
					// Then we can submit the alternate number.
					endUserDesktop.Incident.SubmitAlternateNumber = incNumConfig.Enable && !incNumConfig.AutoGenerate && endUserDesktop.Incident.DisplayAlternateNumber;

					// Each numbering settings record is read with identifier 1, once per load.
					ChangeCustomNumberConfig chgNumConfig = ChangeCustomNumberConfigService.Get(1, new ChangeCustomNumberConfigLoadSpan(true));

					// Set the appropriate Change AltNum values based on config
					// If the number is not enabled, do not require
					// If the number is enabled and is auto generated, do not require, do not allow manual setting
					// If the number is enabled and is not auto generated, add require based on config setting
					endUserDesktop.Change.RequireAlternateNumber = (chgNumConfig.Enable && !chgNumConfig.AutoGenerate && chgNumConfig.RequireOnSave);
					// If the alternate number is not not enabled, do not display
					endUserDesktop.Change.DisplayAltNumber = endUserDesktop.Change.DisplayAltNumber && chgNumConfig.Enable;
					// If the alternate number is enabled, is not auto-generated, and the alternate number is displayed
					// Then we can submit the alternate number.
					endUserDesktop.Change.SubmitAlternateNumber = chgNumConfig.Enable && !chgNumConfig.AutoGenerate && endUserDesktop.Change.DisplayAltNumber;

					// Problem numbers only narrow the display flag; no require or submit flag is
					// set for them here.
					ProblemCustomNumberConfig pNumLoadConfig = ProblemCustomNumberConfigService.Get(1, new ProblemCustomNumberConfigLoadSpan(true));

					// Set the appropriate Problem AltNum values based on config
					endUserDesktop.Problem.DisplayAltNumber = endUserDesktop.Problem.DisplayAltNumber && pNumLoadConfig.Enable;

					PurchaseCustomNumberConfig purchNumConfig = PurchaseCustomNumberConfigService.Get(1, new PurchaseCustomNumberConfigLoadSpan(true));

					// Set the appropriate Purchase AltNum values based on config
					// If the number is not enabled, do not require
					// If the number is enabled and is auto generated, do not require, do not allow manual setting
					// If the number is enabled and is not auto generated, add require based on config setting
					endUserDesktop.Purchase.RequireAlternateNumber = (purchNumConfig.Enable && !purchNumConfig.AutoGenerate && purchNumConfig.RequireOnSave);
					// If the alternate number is not not enabled, do not display
					endUserDesktop.Purchase.DisplayAltNumber = endUserDesktop.Purchase.DisplayAltNumber && purchNumConfig.Enable;
					// If the alternate number is enabled, is not auto-generated, and the alternate number is displayed
					// Then we can submit the alternate number.
					endUserDesktop.Purchase.SubmitAlternateNumber = purchNumConfig.Enable && !purchNumConfig.AutoGenerate && endUserDesktop.Purchase.DisplayAltNumber;

					// Service contract numbers, like problems, only narrow the display flag.
					ServiceContractCustomNumberConfig svcContractLoadConfig = ServiceContractCustomNumberConfigService.Get(1, new ServiceContractCustomNumberConfigLoadSpan(true));

					// Set the appropriate ServiceContract AltNum values based on config
					endUserDesktop.ServiceContract.DisplayAltNumber = endUserDesktop.ServiceContract.DisplayAltNumber && svcContractLoadConfig.Enable;
				}
				else
				{
					// A missing record throws rather than returning null, so the number settings
					// are never applied to an empty result.
					throw new EntryNotFoundException("No entry was found for the supplied Identifier.", identifier);
				}
			}
			finally
			{
				if (queryResults != null)
				{
					queryResults.Dispose();
				}
			}
			return endUserDesktop;
		}		
	}
}
