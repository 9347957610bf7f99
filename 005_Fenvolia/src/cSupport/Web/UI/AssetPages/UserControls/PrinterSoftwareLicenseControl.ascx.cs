/*
 * Fills a print view of one software license. Page_Load loads the license named by
 * SourceEntryIdentifier, HTML-encodes its text fields into literals, and writes its software
 * titles as three parallel line-per-title columns. It then appends the license's audit history. If
 * the loaded license reports IsNew, nothing from the entity is written.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI.Common.UserControls;

namespace Fenvolia.cSupport.Web.UI.AssetPages.UserControls
{
  public partial class PrintSoftwareLicenseControl : PrintControl
  {
    /// <summary>
    /// Set at the start of each Page_Load, and read by every step after it.
    /// </summary>
    private SoftwareLicense currentLicense;

    protected void Page_Load(object sender, EventArgs e)
    {
      SoftwareLicenseLoadSpan loadSpan = new SoftwareLicenseLoadSpan(true);
      // All title properties are requested so that the loop below can read Title, Publisher and
      // Version.
      loadSpan.SoftwareTitles.LoadAllProperties();

      // Int32.Parse throws if SourceEntryIdentifier is null or not an integer, so a bad identifier
      // fails the page instead of showing an empty view.
      currentLicense = new SoftwareLicense(Int32.Parse(this.SourceEntryIdentifier), loadSpan);

      if (currentLicense.IsNew)
      {
        // The early return leaves every literal with the text it has in the markup.
        return;
      }
      this.uxLiteral_Name.Text = HttpUtility.HtmlEncode(currentLicense.Name);
      this.uxLiteral_Description.Text = HttpUtility.HtmlEncode(currentLicense.Description);
      this.uxLiteral_Comments.Text = HttpUtility.HtmlEncode(currentLicense.Comments);
      this.uxLiteral_Condition.Text = currentLicense.Condition.ToString();
      this.uxLiteral_Quantity.Text = currentLicense.Quantity.ToString();
      this.uxLiteral_ActualQuantity.Text = currentLicense.AcualQuantity.ToString();
      this.uxLitera_LastEvaluationDate.Text = DateFormatter.FormatDate(currentLicense.LastEvaluationDate, Fenvolia.Web.DateFormat.LongDate);
      this.uxLiteral_NotificationEnabled.Text = (currentLicense.NotificationEnabled ? "Yes" : "No");
      this.uxLiteral_NotificationTo.Text = HttpUtility.HtmlEncode(currentLicense.NotificationToAddresses);
      this.uxLiteral_NotificationCc.Text = HttpUtility.HtmlEncode(currentLicense.NotificationCcAddresses);
      this.uxLiteral_NotificationBcc.Text = HttpUtility.HtmlEncode(currentLicense.NotificationBccAddresses);
      this.uxLiteral_NotificationPriority.Text = currentLicense.NofificationPriority.ToString();
      this.uxLiteral_NotificationSubject.Text = HttpUtility.HtmlEncode(currentLicense.NotificationSubject);
      this.uxLiteral_NotificationBody.Text = HttpUtility.HtmlEncode(currentLicense.NotificationBody);
      
      // software titles
      StringBuilder title = new StringBuilder();
      StringBuilder publisher = new StringBuilder();
      StringBuilder version = new StringBuilder();
      // Sorting first puts all three columns in the same title order.
      currentLicense.SoftwareTitles.Sort("Title");      
      foreach (SoftwareTitle t in currentLicense.SoftwareTitles )
      {
        // For example, titles "A" with version "2" and "B" with no version give version text "2<br
        // />&nbsp;<br />".
        title.AppendFormat("{0}<br />", HttpUtility.HtmlEncode(t.Title));
        // Each title adds exactly one line to all three columns, so an empty publisher or version
        // still writes &nbsp; to keep rows aligned.
        publisher.AppendFormat("{0}<br />", (t.Publisher != string.Empty? HttpUtility.HtmlEncode(t.Publisher) : "&nbsp;"));
        version.AppendFormat("{0}<br />", (t.Version != string.Empty ? HttpUtility.HtmlEncode(t.Version) : "&nbsp;"));
      }
      this.uxLiteral_SoftwareTitle.Text = title.ToString();
      this.uxLiteral_SoftwarePublisher.Text = publisher.ToString();
      this.uxLiteral_SoftwareVersion.Text = version.ToString();

      // audit history
      SoftwareLicenseAuditHistoryLoadSpan loadSpanAudit
        = new SoftwareLicenseAuditHistoryLoadSpan(false);

      // The span was created with false, so only these three fields are set to load, and they are
      // the only ones the loop reads.
      loadSpanAudit.CreatedDate.Load = true;
      loadSpanAudit.Entry.Load = true;
      loadSpanAudit.Owner.DisplayName.Load = true;
      SoftwareLicenseAuditHistoryCollection softlicenseahist = SoftwareLicenseAuditHistoryCollectionService.Get(loadSpanAudit, currentLicense.Identifier);

      foreach (SoftwareLicenseAuditHistory sl in softlicenseahist)
      {
        this.txtAuditHistory.Text += DateFormatter.FormatDate(sl.CreatedDate);
        this.txtAuditHistory.Text += " - ";
        this.txtAuditHistory.Text += HttpUtility.HtmlEncode(sl.Owner.DisplayName);
        this.txtAuditHistory.Text += "<br />";
        // Encoding comes before the replacements so the inserted tags are not escaped. "\r\n" is
        // replaced before "\r" so each CRLF becomes one break, not two. A lone "\n" is left
        // unchanged.
        this.txtAuditHistory.Text += HttpUtility.HtmlEncode(sl.Entry).Replace("\r\n", "<br />").Replace("\r", "<br />");
        this.txtAuditHistory.Text += "<br /><br />";
      }
    }
  }
}
