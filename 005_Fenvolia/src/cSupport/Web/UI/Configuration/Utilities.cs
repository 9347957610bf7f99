/*
 * Builds the HTML tables of a configuration diagnosis page from System.Web.UI.HtmlControls
 * objects. Small factory methods make header, text, markup and spacer cells with a shared 8pt
 * Tahoma style, and the report methods stack these cells into rows. The report methods cover
 * license details, the DLLs found in a folder, and the support-center and incident, problem and
 * change status lists. Each status and support-center report appends its own rows straight to the
 * caller's diagnosisReport table, while the license and DLL methods hand a finished table back.
 * GetData overloads read a single value from a DataSet or DataRow and return a caller-supplied
 * fallback when the read fails.
 */
using System;
namespace Fenvolia.cSupport.Web.UI.Configuration
{
	internal sealed partial class Utilities
	{
		/// <summary>
		/// Makes a bold, underlined title cell aligned to the bottom, so a short title sits right
		/// above the rows it heads. The caller supplies width, height and colSpan as HTML attribute
		/// strings; "100%" with colSpan 3, for example, makes a title spanning a three-column row.
		/// </summary>
		private System.Web.UI.HtmlControls.HtmlTableCell GenerateHeaderCell(string innerText, string width, int colSpan, string height)
		{
			System.Web.UI.HtmlControls.HtmlTableCell htmlTableCell = new System.Web.UI.HtmlControls.HtmlTableCell("td");
			htmlTableCell.VAlign = "bottom";
			htmlTableCell.Width = width;
			htmlTableCell.ColSpan = colSpan;
			htmlTableCell.Height = height;
			htmlTableCell.Attributes.Add("style", "FONT-WEIGHT: bold; FONT-SIZE: 8pt; MARGIN-BOTTOM: 0px; FONT-FAMILY: Tahoma, Arial, Helvetica, Sans-Serif; TEXT-DECORATION: underline");
			htmlTableCell.InnerText = innerText;
			return htmlTableCell;
		}
		/// <summary>
		/// The GenerateContentCell overloads all end in the five-argument builder or in
		/// GenerateContentCellWithoutWidth. A missing colSpan becomes 1, a missing noWrap becomes
		/// false, and a missing style becomes the plain 8pt Tahoma style. Only the overloads
		/// without a width argument skip the width attribute.
		/// </summary>
		private System.Web.UI.HtmlControls.HtmlTableCell GenerateContentCell(string innerText)
		{
			return this.GenerateContentCellWithoutWidth(innerText, false, 1, "FONT-SIZE: 8pt; FONT-FAMILY: Tahoma, Arial, Helvetica, Sans-Serif");
		}
		private System.Web.UI.HtmlControls.HtmlTableCell GenerateContentCell(string innerText, string width)
		{
			return this.GenerateContentCell(innerText, width, false, 1, "FONT-SIZE: 8pt; FONT-FAMILY: Tahoma, Arial, Helvetica, Sans-Serif");
		}
		private System.Web.UI.HtmlControls.HtmlTableCell GenerateContentCell(string innerText, string width, bool noWrap)
		{
			return this.GenerateContentCell(innerText, width, noWrap, 1, "FONT-SIZE: 8pt; FONT-FAMILY: Tahoma, Arial, Helvetica, Sans-Serif");
		}
		private System.Web.UI.HtmlControls.HtmlTableCell GenerateContentCell(string innerText, string width, bool noWrap, string style)
		{
			return this.GenerateContentCell(innerText, width, noWrap, 1, style);
		}
		private System.Web.UI.HtmlControls.HtmlTableCell GenerateContentCell(string innerText, string width, bool noWrap, int colSpan)
		{
			return this.GenerateContentCell(innerText, width, noWrap, colSpan, "FONT-SIZE: 8pt; FONT-FAMILY: Tahoma, Arial, Helvetica, Sans-Serif");
		}
		private System.Web.UI.HtmlControls.HtmlTableCell GenerateContentCell(string innerText, string width, int colSpan)
		{
			return this.GenerateContentCell(innerText, width, false, colSpan, "FONT-SIZE: 8pt; FONT-FAMILY: Tahoma, Arial, Helvetica, Sans-Serif");
		}
		private System.Web.UI.HtmlControls.HtmlTableCell GenerateContentCell(string innerText, string width, string style)
		{
			return this.GenerateContentCell(innerText, width, false, 1, style);
		}
		/// <summary>
		/// Unlike the other overloads that take a bool, this one sets no width, so the browser
		/// sizes the cell from its content.
		/// </summary>
		private System.Web.UI.HtmlControls.HtmlTableCell GenerateContentCell(string innerText, bool noWrap)
		{
			return this.GenerateContentCellWithoutWidth(innerText, noWrap, 1, "FONT-SIZE: 8pt; FONT-FAMILY: Tahoma, Arial, Helvetica, Sans-Serif");
		}
		/// <summary>
		/// Sets width, colSpan and noWrap, then writes the style string as given. The style is not
		/// merged with the default, so a custom style must repeat the font settings if it needs
		/// them.
		/// </summary>
		private System.Web.UI.HtmlControls.HtmlTableCell GenerateContentCell(string innerText, string width, bool noWrap, int colSpan, string style)
		{
			System.Web.UI.HtmlControls.HtmlTableCell htmlTableCell = new System.Web.UI.HtmlControls.HtmlTableCell("td");
			htmlTableCell.Width = width;
			htmlTableCell.ColSpan = colSpan;
			htmlTableCell.NoWrap = noWrap;
			htmlTableCell.Attributes.Add("style", style);
			// InnerText HTML-encodes the value, so characters such as < or & in data appear as
			// literal text and not as markup.
			htmlTableCell.InnerText = innerText;
			return htmlTableCell;
		}
		/// <summary>
		/// Matches the five-argument builder except that Width is never set, so the rendered td
		/// carries no width attribute.
		/// </summary>
		private System.Web.UI.HtmlControls.HtmlTableCell GenerateContentCellWithoutWidth(string innerText, bool noWrap, int colSpan, string style)
		{
			System.Web.UI.HtmlControls.HtmlTableCell htmlTableCell = new System.Web.UI.HtmlControls.HtmlTableCell("td");
			htmlTableCell.ColSpan = colSpan;
			htmlTableCell.NoWrap = noWrap;
			htmlTableCell.Attributes.Add("style", style);
			htmlTableCell.InnerText = innerText;
			return htmlTableCell;
		}
		/// <summary>
		/// The GenerateHtmlContentCell overloads mirror the GenerateContentCell family argument for
		/// argument, with the same defaults. The difference is that the string is placed as
		/// InnerHtml.
		/// </summary>
		private System.Web.UI.HtmlControls.HtmlTableCell GenerateHtmlContentCell(string innerHtml)
		{
			return this.GenerateHtmlContentCellWithoutWidth(innerHtml, false, 1, "FONT-SIZE: 8pt; FONT-FAMILY: Tahoma, Arial, Helvetica, Sans-Serif");
		}
		private System.Web.UI.HtmlControls.HtmlTableCell GenerateHtmlContentCell(string innerHtml, string width)
		{
			return this.GenerateHtmlContentCell(innerHtml, width, false, 1, "FONT-SIZE: 8pt; FONT-FAMILY: Tahoma, Arial, Helvetica, Sans-Serif");
		}
		private System.Web.UI.HtmlControls.HtmlTableCell GenerateHtmlContentCell(string innerHtml, string width, bool noWrap)
		{
			return this.GenerateHtmlContentCell(innerHtml, width, noWrap, 1, "FONT-SIZE: 8pt; FONT-FAMILY: Tahoma, Arial, Helvetica, Sans-Serif");
		}
		private System.Web.UI.HtmlControls.HtmlTableCell GenerateHtmlContentCell(string innerHtml, string width, bool noWrap, string style)
		{
			return this.GenerateHtmlContentCell(innerHtml, width, noWrap, 1, style);
		}
		private System.Web.UI.HtmlControls.HtmlTableCell GenerateHtmlContentCell(string innerHtml, string width, bool noWrap, int colSpan)
		{
			return this.GenerateHtmlContentCell(innerHtml, width, noWrap, colSpan, "FONT-SIZE: 8pt; FONT-FAMILY: Tahoma, Arial, Helvetica, Sans-Serif");
		}
		private System.Web.UI.HtmlControls.HtmlTableCell GenerateHtmlContentCell(string innerHtml, string width, int colSpan)
		{
			return this.GenerateHtmlContentCell(innerHtml, width, false, colSpan, "FONT-SIZE: 8pt; FONT-FAMILY: Tahoma, Arial, Helvetica, Sans-Serif");
		}
		private System.Web.UI.HtmlControls.HtmlTableCell GenerateHtmlContentCell(string innerHtml, string width, string style)
		{
			return this.GenerateHtmlContentCell(innerHtml, width, false, 1, style);
		}
		private System.Web.UI.HtmlControls.HtmlTableCell GenerateHtmlContentCell(string innerHtml, bool noWrap)
		{
			return this.GenerateHtmlContentCellWithoutWidth(innerHtml, noWrap, 1, "FONT-SIZE: 8pt; FONT-FAMILY: Tahoma, Arial, Helvetica, Sans-Serif");
		}
		/// <summary>
		/// Builds the cell like the text version but assigns InnerHtml. The string is emitted as
		/// markup with no encoding, so tags in it render as HTML.
		/// </summary>
		private System.Web.UI.HtmlControls.HtmlTableCell GenerateHtmlContentCell(string innerHtml, string width, bool noWrap, int colSpan, string style)
		{
			System.Web.UI.HtmlControls.HtmlTableCell htmlTableCell = new System.Web.UI.HtmlControls.HtmlTableCell("td");
			htmlTableCell.Width = width;
			htmlTableCell.ColSpan = colSpan;
			htmlTableCell.NoWrap = noWrap;
			htmlTableCell.Attributes.Add("style", style);
			htmlTableCell.InnerHtml = innerHtml;
			return htmlTableCell;
		}
		private System.Web.UI.HtmlControls.HtmlTableCell GenerateHtmlContentCellWithoutWidth(string innerHtml, bool noWrap, int colSpan, string style)
		{
			System.Web.UI.HtmlControls.HtmlTableCell htmlTableCell = new System.Web.UI.HtmlControls.HtmlTableCell("td");
			htmlTableCell.ColSpan = colSpan;
			htmlTableCell.NoWrap = noWrap;
			htmlTableCell.Attributes.Add("style", style);
			htmlTableCell.InnerHtml = innerHtml;
			return htmlTableCell;
		}
		/// <summary>
		/// Uses a width of "1", which produces a one-pixel gap cell between a label column and a
		/// value column.
		/// </summary>
		private System.Web.UI.HtmlControls.HtmlTableCell GenerateSpacerCell()
		{
			return this.GenerateSpacerCell("1");
		}
		private System.Web.UI.HtmlControls.HtmlTableCell GenerateSpacerCell(string width)
		{
			System.Web.UI.HtmlControls.HtmlTableCell htmlTableCell = new System.Web.UI.HtmlControls.HtmlTableCell("td");
			htmlTableCell.Width = width;
			htmlTableCell.Attributes.Add("style", "FONT-SIZE: 8pt; FONT-FAMILY: Tahoma, Arial, Helvetica, Sans-Serif");
			// A non-breaking space gives the cell content, so the browser draws it at its set
			// width and does not collapse it as an empty cell.
			htmlTableCell.InnerHtml = "&nbsp;";
			return htmlTableCell;
		}
		/// <summary>
		/// Reads the first column of the first row of table intTable and parses it as a double. The
		/// fallback dblError is returned when the value is DBNull, or when any exception occurs,
		/// such as a missing table, an empty table or text that does not parse. For example, "3.5"
		/// gives 3.5, while "abc" gives dblError.
		/// </summary>
		private double GetData(System.Data.DataSet ds, int intTable, double dblError)
		{
			double result = dblError;
			try
			{
				if (ds.Tables[intTable].Rows[0].ItemArray[0] != System.DBNull.Value)
				{
					// double.Parse uses the current thread culture, so the decimal and group
					// separators it accepts depend on the server's locale.
					result = double.Parse(ds.Tables[intTable].Rows[0].ItemArray[0].ToString());
				}
				return result;
			}
			catch
			{
			}
			return result;
		}
		/// <summary>
		/// Returns the first column of the first row of table intTable as text. A DBNull value
		/// converts to an empty string and is not replaced by strError. Only an exception, such as
		/// a missing table or no rows, yields strError.
		/// </summary>
		private string GetData(System.Data.DataSet ds, int intTable, string strError)
		{
			string result = strError;
			try
			{
				result = ds.Tables[intTable].Rows[0].ItemArray[0].ToString();
				return result;
			}
			catch
			{
			}
			return result;
		}
		/// <summary>
		/// Reads the column at position intColumn of the row as text. An index out of range is
		/// caught and gives strError, while DBNull gives an empty string.
		/// </summary>
		private string GetData(System.Data.DataRow dr, int intColumn, string strError)
		{
			string result = strError;
			try
			{
				result = dr.ItemArray[intColumn].ToString();
				return result;
			}
			catch
			{
			}
			return result;
		}
		/// <summary>
		/// Reads the named column as text. An unknown column name throws inside the try block and
		/// gives strError. DBNull gives an empty string.
		/// </summary>
		private string GetData(System.Data.DataRow dr, string strColumn, string strError)
		{
			string result = strError;
			try
			{
				result = dr[strColumn].ToString();
				return result;
			}
			catch
			{
			}
			return result;
		}
		/// <summary>
		/// Builds a table of license details from LicenseManager.Validate. It returns null when
		/// validation throws LicenseException, so callers must check for null before adding the
		/// table. Other exception types are not caught here.
		/// </summary>
		private System.Web.UI.HtmlControls.HtmlTable GetLicenseTable()
		{
			System.Web.UI.HtmlControls.HtmlTable htmlTable = new System.Web.UI.HtmlControls.HtmlTable();
			Fenvolia.cSupport.Web.Licensing.LicenseManager.LicenseDetails licenseDetails;
			try
			{
				licenseDetails = Fenvolia.cSupport.Web.Licensing.LicenseManager.Validate();
			}
			catch (System.ComponentModel.LicenseException)
			{
				return null;
			}
			htmlTable = new System.Web.UI.HtmlControls.HtmlTable();
			htmlTable.Width = "100%";
			htmlTable.Border = 0;
			System.Web.UI.HtmlControls.HtmlTableRow htmlTableRow = new System.Web.UI.HtmlControls.HtmlTableRow();
			// The title spans three columns so it stretches over the full width of the name/value
			// rows added after it.
			htmlTableRow.Cells.Add(this.GenerateHeaderCell("License Details", "100%", 3, "10"));
			htmlTable.Rows.Add(htmlTableRow);
			// Omits the Organization row when the value is null or empty, so the table can start
			// directly with the expiration date.
			if (licenseDetails.Organization != null && licenseDetails.Organization != "")
			{
				this.AddNameValueRow(htmlTable, "Organization:", licenseDetails.Organization);
			}
			string value;
			// Any expiration year after 2100 is shown as "Unlimited" and not as a date. A license
			// expiring in 2150, for example, displays "Unlimited".
			if (licenseDetails.ExpirationDate.Year > 2100)
			{
				value = "Unlimited";
			}
			else
			{
				value = Fenvolia.cSupport.Web.DateFormatter.FormatDate(licenseDetails.ExpirationDate);
			}
			this.AddNameValueRow(htmlTable, "Expiration Date:", value);
			string value2;
			if (licenseDetails.EudUsagePermitted)
			{
				value2 = "Yes";
			}
			else
			{
				value2 = "No";
			}
			this.AddNameValueRow(htmlTable, "Allowed to Use End User Functionality:", value2);
			// Values of -1 or less skip the row, so a limit of -1 leaves the customer count off
			// the table, while 0 is still shown.
			if (licenseDetails.CustomerEudAccessLimit > -1)
			{
				this.AddNameValueRow(htmlTable, "Number of Customers Approved to Access the EUD:", licenseDetails.CustomerEudAccessLimit.ToString());
			}
			// Uses the same rule as the customer limit: the concurrent-representative row appears
			// only for values of 0 or more.
			if (licenseDetails.RepSessionLimit > -1)
			{
				this.AddNameValueRow(htmlTable, "Number of Allowed Concurrent Support Representatives:", licenseDetails.RepSessionLimit.ToString());
			}
			if (licenseDetails.IsEval)
			{
				htmlTableRow = new System.Web.UI.HtmlControls.HtmlTableRow();
				htmlTableRow.Cells.Add(this.GenerateContentCell("Evaluation License", "1%", true, 3));
				// Inserting at index 1 places the evaluation notice right under the title, above
				// every row added earlier. Rows.Add would put it after the expiration and usage
				// rows.
				htmlTable.Rows.Insert(1, htmlTableRow);
			}
			// Only AssetManagement, Limited and LimitedMobile produce an Edition row, and the last
			// two both read "Incident Management". Any other license type adds no Edition row.
			if (licenseDetails.LicenseType == Fenvolia.cSupport.Web.Licensing.LicenseManager.LicenseTypes.AssetManagement)
			{
				this.AddNameValueRow(htmlTable, "Edition:", "Asset Management");
			}
			else if (licenseDetails.LicenseType == Fenvolia.cSupport.Web.Licensing.LicenseManager.LicenseTypes.Limited || licenseDetails.LicenseType == Fenvolia.cSupport.Web.Licensing.LicenseManager.LicenseTypes.LimitedMobile)
			{
				this.AddNameValueRow(htmlTable, "Edition:", "Incident Management");
			}
			return htmlTable;
		}
		/// <summary>
		/// Forwards to the full overload with an empty error message. In the not-found case,
		/// renderIfNotFound then adds an empty message row under the header.
		/// </summary>
		private bool RendercSupportDLLsTable(out System.Web.UI.HtmlControls.HtmlTable cSupportDLLsTable, string header, string dirPath, bool renderIfNotFound)
		{
			return this.RendercSupportDLLsTable(out cSupportDLLsTable, header, dirPath, renderIfNotFound, string.Empty);
		}
		/// <summary>
		/// Lists each .dll file in dirPath with its file version and returns true only when rows
		/// were added to the table. The out table is always a new, non-null HtmlTable; when the
		/// result is false it has no rows. For example, two DLLs produce a title row, a location
		/// row, a column-heading row and two file rows, five rows in all.
		/// </summary>
		private bool RendercSupportDLLsTable(out System.Web.UI.HtmlControls.HtmlTable cSupportDLLsTable, string header, string dirPath, bool renderIfNotFound, string errorMessage)
		{
			bool result = false;
			cSupportDLLsTable = new System.Web.UI.HtmlControls.HtmlTable();
			cSupportDLLsTable.Width = "100%";
			cSupportDLLsTable.Border = 0;
			System.Web.UI.HtmlControls.HtmlTableRow htmlTableRow;
			// The title row and the "Location of DLLs" row are prepared in advance, but they are
			// added to the table only in the branches below. A false result therefore leaves the
			// table empty.
			System.Web.UI.HtmlControls.HtmlTableRow htmlTableRow2 = new System.Web.UI.HtmlControls.HtmlTableRow();
			System.Web.UI.HtmlControls.HtmlTableCell htmlTableCell = new System.Web.UI.HtmlControls.HtmlTableCell("td");
			htmlTableCell.VAlign = "bottom";
			htmlTableCell.Width = "100%";
			htmlTableCell.Height = "10";
			htmlTableCell.Attributes.Add("style", "FONT-WEIGHT: bold; FONT-SIZE: 8pt; MARGIN-BOTTOM: 0px; FONT-FAMILY: Tahoma, Arial, Helvetica, Sans-Serif; TEXT-DECORATION: underline");
			htmlTableCell.InnerText = header;
			System.Web.UI.HtmlControls.HtmlTableRow htmlTableRow3 = new System.Web.UI.HtmlControls.HtmlTableRow();
			System.Web.UI.HtmlControls.HtmlTableCell htmlTableCell2 = new System.Web.UI.HtmlControls.HtmlTableCell("td");
			htmlTableCell2.Width = "100%";
			htmlTableCell2.Attributes.Add("style", "FONT-SIZE: 8pt; FONT-FAMILY: Tahoma, Arial, Helvetica, Sans-Serif");
			htmlTableCell2.InnerText = "Location of DLLs: " + dirPath;
			System.Collections.Specialized.NameValueCollection nameValueCollection = new System.Collections.Specialized.NameValueCollection();
			if (System.IO.Directory.Exists(dirPath))
			{
				// Only the top directory is searched, because GetFiles is called without a
				// recursive search option.
				string[] files = System.IO.Directory.GetFiles(dirPath, "*.dll");
				for (int i = 0; i < files.Length; i++)
				{
					string path = files[i];
					// The key is the bare file name and the value is FileVersion from the file's
					// version resource. NameValueCollection joins values added under the same key
					// with commas, and Get returns that joined string.
					nameValueCollection.Add(System.IO.Path.GetFileName(path), System.Diagnostics.FileVersionInfo.GetVersionInfo(path).FileVersion);
				}
				if (nameValueCollection.Count > 0)
				{
					// The title and location cells span four columns to match the spacer, name,
					// spacer and version columns of the rows below.
					htmlTableCell.ColSpan = 4;
					htmlTableRow2.Cells.Add(htmlTableCell);
					cSupportDLLsTable.Rows.Add(htmlTableRow2);
					htmlTableCell2.ColSpan = 4;
					htmlTableRow3.Cells.Add(htmlTableCell2);
					cSupportDLLsTable.Rows.Add(htmlTableRow3);
					htmlTableRow = new System.Web.UI.HtmlControls.HtmlTableRow();
					htmlTableRow.Cells.Add(this.GenerateSpacerCell("5"));
					htmlTableRow.Cells.Add(this.GenerateHeaderCell("Name", "1%", 1, "100%"));
					htmlTableRow.Cells.Add(this.GenerateSpacerCell());
					htmlTableRow.Cells.Add(this.GenerateHeaderCell("Version", "99%", 1, "100%"));
					cSupportDLLsTable.Rows.Add(htmlTableRow);
					// AllKeys keeps the order in which the keys were added, so the rows follow the
					// order GetFiles returned the files.
					string[] allKeys = nameValueCollection.AllKeys;
					for (int j = 0; j < allKeys.Length; j++)
					{
						string key = allKeys[j];
						htmlTableRow = new System.Web.UI.HtmlControls.HtmlTableRow();
						htmlTableRow.Cells.Add(this.GenerateSpacerCell("5"));
						// noWrap keeps a long DLL name on one line, and the 1% width lets the name
						// column shrink to its content.
						htmlTableRow.Cells.Add(this.GenerateContentCell(key, "1%", true));
						htmlTableRow.Cells.Add(this.GenerateSpacerCell());
						htmlTableRow.Cells.Add(this.GenerateContentCell(nameValueCollection.Get(key), "1%"));
						cSupportDLLsTable.Rows.Add(htmlTableRow);
					}
					result = true;
				}
				else if (renderIfNotFound)
				{
					// The directory exists but holds no DLLs. Here the title and location cells
					// keep their default colSpan of 1 and are followed by the error message row.
					// The result is still true because the table has content.
					htmlTableRow2.Cells.Add(htmlTableCell);
					cSupportDLLsTable.Rows.Add(htmlTableRow2);
					htmlTableRow3.Cells.Add(htmlTableCell2);
					cSupportDLLsTable.Rows.Add(htmlTableRow3);
					htmlTableRow = new System.Web.UI.HtmlControls.HtmlTableRow();
					htmlTableRow.Cells.Add(this.GenerateContentCell(errorMessage, "100%"));
					cSupportDLLsTable.Rows.Add(htmlTableRow);
					result = true;
				}
			}
			else if (renderIfNotFound)
			{
				// The directory is missing. This builds the same three-row error table as the
				// empty-directory case, and the result is true.
				htmlTableRow2.Cells.Add(htmlTableCell);
				cSupportDLLsTable.Rows.Add(htmlTableRow2);
				htmlTableRow3.Cells.Add(htmlTableCell2);
				cSupportDLLsTable.Rows.Add(htmlTableRow3);
				htmlTableRow = new System.Web.UI.HtmlControls.HtmlTableRow();
				htmlTableRow.Cells.Add(this.GenerateContentCell(errorMessage, "100%"));
				cSupportDLLsTable.Rows.Add(htmlTableRow);
				result = true;
			}
			// false means the table is empty. This happens only when there is no DLL and
			// renderIfNotFound is false.
			return result;
		}
		/// <summary>
		/// Appends a summary of support centers to diagnosisReport. One row always shows the count,
		/// and a second row listing each center is added only when the count is above zero. Both
		/// rows wrap a nested table in a single cell.
		/// </summary>
		private void AddSupportCentersReport(System.Web.UI.HtmlControls.HtmlTable diagnosisReport)
		{
			System.Data.DataSet dataSet = null;
			// The using block disposes the proxy as soon as GetConfigView returns; only the
			// DataSet is used after that.
			using (Fenvolia.cSupport.Data.Proxy.SupportCenterProxyService supportCenterProxyService = new Fenvolia.cSupport.Data.Proxy.SupportCenterProxyService())
			{
				dataSet = supportCenterProxyService.GetConfigView();
			}
			{
				int num = 0;
				// num stays 0 unless DataSetContainsRows returns true. The code reads
				// dataSet.Tables[0] only after this check has passed with rows present.
				if (Fenvolia.cSupport.Data.Proxy.DataProxyService.DataSetContainsRows(dataSet))
				{
					num = dataSet.Tables[0].Rows.Count;
				}
				System.Web.UI.HtmlControls.HtmlTableRow htmlTableRow = new System.Web.UI.HtmlControls.HtmlTableRow();
				System.Web.UI.HtmlControls.HtmlTableCell htmlTableCell = new System.Web.UI.HtmlControls.HtmlTableCell("td");
				System.Web.UI.HtmlControls.HtmlTable htmlTable = new System.Web.UI.HtmlControls.HtmlTable();
				htmlTable.Width = "100%";
				htmlTable.Border = 0;
				htmlTableRow = new System.Web.UI.HtmlControls.HtmlTableRow();
				htmlTableRow.Cells.Add(this.GenerateHeaderCell("Support Centers", "100%", 3, "10"));
				htmlTable.Rows.Add(htmlTableRow);
				htmlTableRow = new System.Web.UI.HtmlControls.HtmlTableRow();
				htmlTableRow.Cells.Add(this.GenerateContentCell("Number of Support Centers:", "1%", true));
				htmlTableRow.Cells.Add(this.GenerateSpacerCell());
				htmlTableRow.Cells.Add(this.GenerateContentCell(num.ToString(), "99%"));
				htmlTable.Rows.Add(htmlTableRow);
				htmlTableRow = new System.Web.UI.HtmlControls.HtmlTableRow();
				htmlTableCell = new System.Web.UI.HtmlControls.HtmlTableCell("td");
				htmlTableCell.Attributes.Add("style", "FONT-SIZE: 8pt; FONT-FAMILY: Tahoma, Arial, Helvetica, Sans-Serif");
				htmlTableCell.Controls.Add(htmlTable);
				// This nested summary table takes a cell spanning two columns of diagnosisReport,
				// while the detail table below spans three.
				htmlTableCell.ColSpan = 2;
				htmlTableRow.Cells.Add(htmlTableCell);
				diagnosisReport.Rows.Add(htmlTableRow);
				if (num > 0)
				{
					htmlTable = new System.Web.UI.HtmlControls.HtmlTable();
					htmlTable.Width = "100%";
					htmlTable.Border = 0;
					htmlTableRow = new System.Web.UI.HtmlControls.HtmlTableRow();
					htmlTableRow.Cells.Add(this.GenerateSpacerCell("5"));
					// The column headings use content cells with the title style passed in, not
					// GenerateHeaderCell. This keeps the same six-cell layout (spacer, value,
					// spacer, value, spacer, value) as the data rows.
					htmlTableRow.Cells.Add(this.GenerateContentCell("Name", "1%", true, "FONT-WEIGHT: bold; FONT-SIZE: 8pt; MARGIN-BOTTOM: 0px; FONT-FAMILY: Tahoma, Arial, Helvetica, Sans-Serif; TEXT-DECORATION: underline"));
					htmlTableRow.Cells.Add(this.GenerateSpacerCell());
					htmlTableRow.Cells.Add(this.GenerateContentCell("Default", "1%", "FONT-WEIGHT: bold; FONT-SIZE: 8pt; MARGIN-BOTTOM: 0px; FONT-FAMILY: Tahoma, Arial, Helvetica, Sans-Serif; TEXT-DECORATION: underline"));
					htmlTableRow.Cells.Add(this.GenerateSpacerCell());
					htmlTableRow.Cells.Add(this.GenerateContentCell("Members", "1%", "FONT-WEIGHT: bold; FONT-SIZE: 8pt; MARGIN-BOTTOM: 0px; FONT-FAMILY: Tahoma, Arial, Helvetica, Sans-Serif; TEXT-DECORATION: underline"));
					htmlTable.Rows.Add(htmlTableRow);
					foreach (System.Data.DataRow dataRow in dataSet.Tables[0].Rows)
					{
						string innerText = string.Empty;
						string innerText2 = string.Empty;
						// The name is looked up by column name while the other two values are read
						// by position 2 and 3. Changing the columns or their order in the config
						// view changes what the Default and Members columns show.
						if (!dataRow.IsNull("SUPPORT_CENTER_NAME"))
						{
							innerText = dataRow["SUPPORT_CENTER_NAME"].ToString();
						}
						if (!dataRow.IsNull(2))
						{
							innerText2 = dataRow[2].ToString();
						}
						htmlTableRow = new System.Web.UI.HtmlControls.HtmlTableRow();
						htmlTableRow.Cells.Add(this.GenerateSpacerCell("5"));
						htmlTableRow.Cells.Add(this.GenerateContentCell(innerText, "1%", true));
						htmlTableRow.Cells.Add(this.GenerateSpacerCell());
						htmlTableRow.Cells.Add(this.GenerateContentCell(innerText2, "1%"));
						htmlTableRow.Cells.Add(this.GenerateSpacerCell());
						// Column 3 has no IsNull check. A DBNull value converts to an empty string
						// through ToString, so the cell ends up blank.
						htmlTableRow.Cells.Add(this.GenerateContentCell(dataRow[3].ToString(), "98%"));
						htmlTable.Rows.Add(htmlTableRow);
					}
					htmlTableRow = new System.Web.UI.HtmlControls.HtmlTableRow();
					htmlTableCell = new System.Web.UI.HtmlControls.HtmlTableCell("td");
					htmlTableCell.Attributes.Add("style", "FONT-SIZE: 8pt; FONT-FAMILY: Tahoma, Arial, Helvetica, Sans-Serif");
					htmlTableCell.Controls.Add(htmlTable);
					// The detail table is placed in a cell spanning three columns of
					// diagnosisReport and added after the summary row.
					htmlTableCell.ColSpan = 3;
					htmlTableRow.Cells.Add(htmlTableCell);
					diagnosisReport.Rows.Add(htmlTableRow);
				}
			}
		}
		/// <summary>
		/// Appends the custom incident statuses to diagnosisReport. A summary row with the count
		/// comes first, then a table of label, EUD label and type for each status when there is at
		/// least one. The layout and colSpans match the support-center report.
		/// </summary>
		private void AddIncidentStatusesReport(System.Web.UI.HtmlControls.HtmlTable diagnosisReport)
		{
			// The status list is loaded through IncidentStatusCollectionService with a load span
			// built from true. Count and the loop below both read this single collection.
			Fenvolia.cSupport.Entities.Collections.IncidentStatusCollection incidentStatusCollection = Fenvolia.cSupport.Services.IncidentStatusCollectionService.Get(new Fenvolia.cSupport.Entities.LoadSpans.IncidentStatusLoadSpan(true));
			System.Web.UI.HtmlControls.HtmlTableRow htmlTableRow = new System.Web.UI.HtmlControls.HtmlTableRow();
			System.Web.UI.HtmlControls.HtmlTableCell htmlTableCell = new System.Web.UI.HtmlControls.HtmlTableCell("td");
			System.Web.UI.HtmlControls.HtmlTable htmlTable = new System.Web.UI.HtmlControls.HtmlTable();
			htmlTable.Width = "100%";
			htmlTable.Border = 0;
			htmlTableRow = new System.Web.UI.HtmlControls.HtmlTableRow();
			htmlTableRow.Cells.Add(this.GenerateHeaderCell("Custom Status", "100%", 3, "10"));
			htmlTable.Rows.Add(htmlTableRow);
			htmlTableRow = new System.Web.UI.HtmlControls.HtmlTableRow();
			htmlTableRow.Cells.Add(this.GenerateContentCell("Number of Custom Statuses:", "1%", true));
			htmlTableRow.Cells.Add(this.GenerateSpacerCell());
			// Count is taken from the loaded collection, so the number shown always matches the
			// number of detail rows built below.
			htmlTableRow.Cells.Add(this.GenerateContentCell(incidentStatusCollection.Count.ToString(), "99%"));
			htmlTable.Rows.Add(htmlTableRow);
			htmlTableRow = new System.Web.UI.HtmlControls.HtmlTableRow();
			htmlTableCell = new System.Web.UI.HtmlControls.HtmlTableCell("td");
			htmlTableCell.Attributes.Add("style", "FONT-SIZE: 8pt; FONT-FAMILY: Tahoma, Arial, Helvetica, Sans-Serif");
			htmlTableCell.Controls.Add(htmlTable);
			htmlTableCell.ColSpan = 2;
			htmlTableRow.Cells.Add(htmlTableCell);
			diagnosisReport.Rows.Add(htmlTableRow);
			// With no statuses, only the summary row showing 0 is added and no detail table
			// follows.
			if (incidentStatusCollection.Count > 0)
			{
				htmlTable = new System.Web.UI.HtmlControls.HtmlTable();
				htmlTable.Width = "100%";
				htmlTable.Border = 0;
				htmlTableRow = new System.Web.UI.HtmlControls.HtmlTableRow();
				htmlTableRow.Cells.Add(this.GenerateSpacerCell("5"));
				htmlTableRow.Cells.Add(this.GenerateContentCell("Label", "1%", true, "FONT-WEIGHT: bold; FONT-SIZE: 8pt; MARGIN-BOTTOM: 0px; FONT-FAMILY: Tahoma, Arial, Helvetica, Sans-Serif; TEXT-DECORATION: underline"));
				htmlTableRow.Cells.Add(this.GenerateSpacerCell());
				htmlTableRow.Cells.Add(this.GenerateContentCell("Alternate Label on EUD", "1%", true, "FONT-WEIGHT: bold; FONT-SIZE: 8pt; MARGIN-BOTTOM: 0px; FONT-FAMILY: Tahoma, Arial, Helvetica, Sans-Serif; TEXT-DECORATION: underline"));
				htmlTableRow.Cells.Add(this.GenerateSpacerCell());
				htmlTableRow.Cells.Add(this.GenerateContentCell("Type", "100%", "FONT-WEIGHT: bold; FONT-SIZE: 8pt; MARGIN-BOTTOM: 0px; FONT-FAMILY: Tahoma, Arial, Helvetica, Sans-Serif; TEXT-DECORATION: underline"));
				htmlTable.Rows.Add(htmlTableRow);
				foreach (Fenvolia.cSupport.Entities.IncidentStatus current in incidentStatusCollection)
				{
					htmlTableRow = new System.Web.UI.HtmlControls.HtmlTableRow();
					htmlTableRow.Cells.Add(this.GenerateSpacerCell("5"));
					htmlTableRow.Cells.Add(this.GenerateContentCell(current.Label, "1%", true));
					htmlTableRow.Cells.Add(this.GenerateSpacerCell());
					htmlTableRow.Cells.Add(this.GenerateContentCell(current.LabelOnEud, "1%", true));
					htmlTableRow.Cells.Add(this.GenerateSpacerCell());
					// Type is shown through its ToString form, so an enum value appears by its
					// member name.
					htmlTableRow.Cells.Add(this.GenerateContentCell(current.Type.ToString(), "1%"));
					htmlTable.Rows.Add(htmlTableRow);
				}
				htmlTableRow = new System.Web.UI.HtmlControls.HtmlTableRow();
				htmlTableCell = new System.Web.UI.HtmlControls.HtmlTableCell("td");
				htmlTableCell.Attributes.Add("style", "FONT-SIZE: 8pt; FONT-FAMILY: Tahoma, Arial, Helvetica, Sans-Serif");
				htmlTableCell.Controls.Add(htmlTable);
				htmlTableCell.ColSpan = 3;
				htmlTableRow.Cells.Add(htmlTableCell);
				diagnosisReport.Rows.Add(htmlTableRow);
			}
		}
		/// <summary>
		/// Builds the same count-and-detail layout as the incident status report, using problem
		/// statuses from ProblemStatusCollectionService. The summary title and heading texts are
		/// the same as in the incident version.
		/// </summary>
		private void AddProblemStatusesReport(System.Web.UI.HtmlControls.HtmlTable diagnosisReport)
		{
			Fenvolia.cSupport.Entities.Collections.ProblemStatusCollection problemStatusCollection = Fenvolia.cSupport.Services.ProblemStatusCollectionService.Get(new Fenvolia.cSupport.Entities.LoadSpans.ProblemStatusLoadSpan(true));
			System.Web.UI.HtmlControls.HtmlTableRow htmlTableRow = new System.Web.UI.HtmlControls.HtmlTableRow();
			System.Web.UI.HtmlControls.HtmlTableCell htmlTableCell = new System.Web.UI.HtmlControls.HtmlTableCell("td");
			System.Web.UI.HtmlControls.HtmlTable htmlTable = new System.Web.UI.HtmlControls.HtmlTable();
			htmlTable.Width = "100%";
			htmlTable.Border = 0;
			htmlTableRow = new System.Web.UI.HtmlControls.HtmlTableRow();
			htmlTableRow.Cells.Add(this.GenerateHeaderCell("Custom Status", "100%", 3, "10"));
			htmlTable.Rows.Add(htmlTableRow);
			htmlTableRow = new System.Web.UI.HtmlControls.HtmlTableRow();
			htmlTableRow.Cells.Add(this.GenerateContentCell("Number of Custom Statuses:", "1%", true));
			htmlTableRow.Cells.Add(this.GenerateSpacerCell());
			htmlTableRow.Cells.Add(this.GenerateContentCell(problemStatusCollection.Count.ToString(), "99%"));
			htmlTable.Rows.Add(htmlTableRow);
			htmlTableRow = new System.Web.UI.HtmlControls.HtmlTableRow();
			htmlTableCell = new System.Web.UI.HtmlControls.HtmlTableCell("td");
			htmlTableCell.Attributes.Add("style", "FONT-SIZE: 8pt; FONT-FAMILY: Tahoma, Arial, Helvetica, Sans-Serif");
			htmlTableCell.Controls.Add(htmlTable);
			htmlTableCell.ColSpan = 2;
			htmlTableRow.Cells.Add(htmlTableCell);
			diagnosisReport.Rows.Add(htmlTableRow);
			// The detail table is added only when at least one problem status was loaded.
			if (problemStatusCollection.Count > 0)
			{
				htmlTable = new System.Web.UI.HtmlControls.HtmlTable();
				htmlTable.Width = "100%";
				htmlTable.Border = 0;
				htmlTableRow = new System.Web.UI.HtmlControls.HtmlTableRow();
				htmlTableRow.Cells.Add(this.GenerateSpacerCell("5"));
				htmlTableRow.Cells.Add(this.GenerateContentCell("Label", "1%", true, "FONT-WEIGHT: bold; FONT-SIZE: 8pt; MARGIN-BOTTOM: 0px; FONT-FAMILY: Tahoma, Arial, Helvetica, Sans-Serif; TEXT-DECORATION: underline"));
				htmlTableRow.Cells.Add(this.GenerateSpacerCell());
				htmlTableRow.Cells.Add(this.GenerateContentCell("Alternate Label on EUD", "1%", true, "FONT-WEIGHT: bold; FONT-SIZE: 8pt; MARGIN-BOTTOM: 0px; FONT-FAMILY: Tahoma, Arial, Helvetica, Sans-Serif; TEXT-DECORATION: underline"));
				htmlTableRow.Cells.Add(this.GenerateSpacerCell());
				htmlTableRow.Cells.Add(this.GenerateContentCell("Type", "100%", "FONT-WEIGHT: bold; FONT-SIZE: 8pt; MARGIN-BOTTOM: 0px; FONT-FAMILY: Tahoma, Arial, Helvetica, Sans-Serif; TEXT-DECORATION: underline"));
				htmlTable.Rows.Add(htmlTableRow);
				foreach (Fenvolia.cSupport.Entities.ProblemStatus current in problemStatusCollection)
				{
					htmlTableRow = new System.Web.UI.HtmlControls.HtmlTableRow();
					htmlTableRow.Cells.Add(this.GenerateSpacerCell("5"));
					htmlTableRow.Cells.Add(this.GenerateContentCell(current.Label, "1%", true));
					htmlTableRow.Cells.Add(this.GenerateSpacerCell());
					// The EUD label comes from the EudLabel property, where the incident version
					// reads LabelOnEud.
					htmlTableRow.Cells.Add(this.GenerateContentCell(current.EudLabel, "1%", true));
					htmlTableRow.Cells.Add(this.GenerateSpacerCell());
					htmlTableRow.Cells.Add(this.GenerateContentCell(current.Type.ToString(), "1%"));
					htmlTable.Rows.Add(htmlTableRow);
				}
				htmlTableRow = new System.Web.UI.HtmlControls.HtmlTableRow();
				htmlTableCell = new System.Web.UI.HtmlControls.HtmlTableCell("td");
				htmlTableCell.Attributes.Add("style", "FONT-SIZE: 8pt; FONT-FAMILY: Tahoma, Arial, Helvetica, Sans-Serif");
				htmlTableCell.Controls.Add(htmlTable);
				htmlTableCell.ColSpan = 3;
				htmlTableRow.Cells.Add(htmlTableCell);
				diagnosisReport.Rows.Add(htmlTableRow);
			}
		}
		/// <summary>
		/// Builds the same count-and-detail layout for change statuses from
		/// ChangeStatusCollectionService. Each status row shows Label, EudLabel and Type in the
		/// same six-cell pattern as the other status reports.
		/// </summary>
		private void AddChangeStatusesReport(System.Web.UI.HtmlControls.HtmlTable diagnosisReport)
		{
			Fenvolia.cSupport.Entities.Collections.ChangeStatusCollection changeStatusCollection = Fenvolia.cSupport.Services.ChangeStatusCollectionService.Get(new Fenvolia.cSupport.Entities.LoadSpans.ChangeStatusLoadSpan(true));
			System.Web.UI.HtmlControls.HtmlTableRow htmlTableRow = new System.Web.UI.HtmlControls.HtmlTableRow();
			System.Web.UI.HtmlControls.HtmlTableCell htmlTableCell = new System.Web.UI.HtmlControls.HtmlTableCell("td");
			System.Web.UI.HtmlControls.HtmlTable htmlTable = new System.Web.UI.HtmlControls.HtmlTable();
			htmlTable.Width = "100%";
			htmlTable.Border = 0;
			htmlTableRow = new System.Web.UI.HtmlControls.HtmlTableRow();
			htmlTableRow.Cells.Add(this.GenerateHeaderCell("Custom Status", "100%", 3, "10"));
			htmlTable.Rows.Add(htmlTableRow);
			htmlTableRow = new System.Web.UI.HtmlControls.HtmlTableRow();
			htmlTableRow.Cells.Add(this.GenerateContentCell("Number of Custom Statuses:", "1%", true));
			htmlTableRow.Cells.Add(this.GenerateSpacerCell());
			htmlTableRow.Cells.Add(this.GenerateContentCell(changeStatusCollection.Count.ToString(), "99%"));
			htmlTable.Rows.Add(htmlTableRow);
			htmlTableRow = new System.Web.UI.HtmlControls.HtmlTableRow();
			htmlTableCell = new System.Web.UI.HtmlControls.HtmlTableCell("td");
			htmlTableCell.Attributes.Add("style", "FONT-SIZE: 8pt; FONT-FAMILY: Tahoma, Arial, Helvetica, Sans-Serif");
			htmlTableCell.Controls.Add(htmlTable);
			htmlTableCell.ColSpan = 2;
			htmlTableRow.Cells.Add(htmlTableCell);
			diagnosisReport.Rows.Add(htmlTableRow);
			// With a count of zero, diagnosisReport gets only the summary row, matching the other
			// status reports.
			if (changeStatusCollection.Count > 0)
			{
				htmlTable = new System.Web.UI.HtmlControls.HtmlTable();
				htmlTable.Width = "100%";
				htmlTable.Border = 0;
				htmlTableRow = new System.Web.UI.HtmlControls.HtmlTableRow();
				htmlTableRow.Cells.Add(this.GenerateSpacerCell("5"));
				htmlTableRow.Cells.Add(this.GenerateContentCell("Label", "1%", true, "FONT-WEIGHT: bold; FONT-SIZE: 8pt; MARGIN-BOTTOM: 0px; FONT-FAMILY: Tahoma, Arial, Helvetica, Sans-Serif; TEXT-DECORATION: underline"));
				htmlTableRow.Cells.Add(this.GenerateSpacerCell());
				htmlTableRow.Cells.Add(this.GenerateContentCell("Alternate Label on EUD", "1%", true, "FONT-WEIGHT: bold; FONT-SIZE: 8pt; MARGIN-BOTTOM: 0px; FONT-FAMILY: Tahoma, Arial, Helvetica, Sans-Serif; TEXT-DECORATION: underline"));
				htmlTableRow.Cells.Add(this.GenerateSpacerCell());
				htmlTableRow.Cells.Add(this.GenerateContentCell("Type", "100%", "FONT-WEIGHT: bold; FONT-SIZE: 8pt; MARGIN-BOTTOM: 0px; FONT-FAMILY: Tahoma, Arial, Helvetica, Sans-Serif; TEXT-DECORATION: underline"));
				htmlTable.Rows.Add(htmlTableRow);
				foreach (Fenvolia.cSupport.Entities.ChangeStatus current in changeStatusCollection)
				{
					htmlTableRow = new System.Web.UI.HtmlControls.HtmlTableRow();
					htmlTableRow.Cells.Add(this.GenerateSpacerCell("5"));
					htmlTableRow.Cells.Add(this.GenerateContentCell(current.Label, "1%", true));
					htmlTableRow.Cells.Add(this.GenerateSpacerCell());
					htmlTableRow.Cells.Add(this.GenerateContentCell(current.EudLabel, "1%", true));
					htmlTableRow.Cells.Add(this.GenerateSpacerCell());
					htmlTableRow.Cells.Add(this.GenerateContentCell(current.Type.ToString(), "1%"));
					htmlTable.Rows.Add(htmlTableRow);
				}
				htmlTableRow = new System.Web.UI.HtmlControls.HtmlTableRow();
				htmlTableCell = new System.Web.UI.HtmlControls.HtmlTableCell("td");
				htmlTableCell.Attributes.Add("style", "FONT-SIZE: 8pt; FONT-FAMILY: Tahoma, Arial, Helvetica, Sans-Serif");
				htmlTableCell.Controls.Add(htmlTable);
				htmlTableCell.ColSpan = 3;
				htmlTableRow.Cells.Add(htmlTableCell);
				diagnosisReport.Rows.Add(htmlTableRow);
			}
		}
	}
}
