/*
 * Fills a printable view of a headline or an FAQ with the fields the user picked. Each loader
 * parses SourceEntryIdentifier into the record id, reads SelectedOptions as a bit mask, fetches
 * the entity through its service with a load span, and then, flag by flag, shows the matching
 * table row and copies the entity value into its text control. The section header row appears as
 * soon as any one of its fields is selected. Group access and history share their placeholders and
 * helpers (FillGroupAccessTable, LoadHistoryFieldValues) between both loaders.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
  public partial class PrintWorkItemControl : PrintControl
  {
    private void LoadHeadlineFieldValues()
    {
      // int.Parse throws a FormatException when the identifier is not an integer string, so this
      // must hold a numeric id, e.g. "42" becomes 42.
      int headlineId = int.Parse(SourceEntryIdentifier);
      long headlineFields = SelectedOptions;

      // The section turns visible only when the mask is greater than WorkItemPrintOptions.None;
      // otherwise its visibility is left as it was.
      if (headlineFields > WorkItemPrintOptions.None)
        uxPlaceHolder_Headline.Visible = true;

      // Group name and type are flagged for loading on top of the span so the group access table
      // printed below has them.
      Fenvolia.cSupport.Entities.LoadSpans.HeadlineLoadSpan headlineLoadSpan = new Fenvolia.cSupport.Entities.LoadSpans.HeadlineLoadSpan(true);
      headlineLoadSpan.GroupsWithAccess.Name.Load = true;
      headlineLoadSpan.GroupsWithAccess.GroupType.Load = true;

      Headline headlineEntity = HeadlineService.Get(headlineId, headlineLoadSpan);

      // A nonzero AND means the bit is set; with the audience and message bits both set, both rows
      // show and the header is simply made visible twice.
      if ((headlineFields & WorkItemPrintOptions.HeadlineAudience) > 0)
      {
        uxTableRow_HeadlineHeader.Visible = true;
        uxTableRow_HeadlineAudience.Visible = true;
        txtHeadlineAudience.Text = headlineEntity.Audience.ToString();
      }

      if ((headlineFields & WorkItemPrintOptions.HeadlineExpiration) > 0)
      {
        uxTableRow_HeadlineHeader.Visible = true; 
        uxTableRow_HeadlineExpiration.Visible = true;
        // ToShortDateString formats the date by the current thread culture.
        txtHeadlineExpiration.Text = headlineEntity.ExpirationDate.ToShortDateString();
      }

      if ((headlineFields & WorkItemPrintOptions.HeadlineMessage) > 0)
      {
        uxTableRow_HeadlineHeader.Visible = true;
        uxTableRow_HeadlineMessage.Visible = true;
        txtHeadlineMessage.Text = headlineEntity.Message;
      }

      if ((headlineFields & WorkItemPrintOptions.HeadlineDetails) > 0)
      {
        uxTableRow_HeadlineHeader.Visible = true;
        uxTableRow_HeadlineDetails.Visible = true;
        txtHeadlineDetails.Text = headlineEntity.Details;
      }

      if ((headlineFields & WorkItemPrintOptions.GroupAccess) > 0)
      {
        uxPlaceHolder_Group_Access.Visible = true;
        // Headline and FAQ both write into the same tableGroupAccess.
        this.FillGroupAccessTable(this.tableGroupAccess, headlineEntity.GroupsWithAccess);
      }

      if ((headlineFields & WorkItemPrintOptions.History) > 0)
      {
        uxPlaceHolder_History.Visible = true;
        this.LoadHistoryFieldValues(headlineEntity);
      }
    }

    private void LoadFAQFieldValues()
    {
      int faqId = int.Parse(SourceEntryIdentifier);
      long faqFields = SelectedOptions;

      if (faqFields > WorkItemPrintOptions.None)
        uxPlaceHolder_FAQ.Visible = true;

      // Same pattern as the headline loader; the topic label is also requested because the topic
      // is printed below.
      Fenvolia.cSupport.Entities.LoadSpans.FrequentlyAskedQuestionLoadSpan faqLoadSpan = new Fenvolia.cSupport.Entities.LoadSpans.FrequentlyAskedQuestionLoadSpan(true);
      faqLoadSpan.GroupsWithAccess.Name.Load = true;
      faqLoadSpan.GroupsWithAccess.GroupType.Load = true;
      faqLoadSpan.Topic.Label.Load = true;

      FrequentlyAskedQuestion faqEntity = FrequentlyAskedQuestionService.Get(faqId, faqLoadSpan);

      if ((faqFields & WorkItemPrintOptions.FAQTopic) > 0)
      {
        uxTableRow_FAQHeader.Visible = true;
        uxTableRow_FAQTopic.Visible = true;

        // An empty or null topic text prints the literal "None" instead of a blank cell.
        if (!String.IsNullOrEmpty(faqEntity.Topic.ToString()))
        {
          txtFAQTopic.Text = faqEntity.Topic.ToString();
        }
        else
        {
          txtFAQTopic.Text = "None";
        }
      }

      if ((faqFields & WorkItemPrintOptions.FAQPostion) > 0)
      {
        uxTableRow_FAQHeader.Visible = true;
        uxTableRow_FAQPosition.Visible = true;
        txtFAQPosition.Text = faqEntity.Position.ToString();
      }

      if ((faqFields & WorkItemPrintOptions.FAQAvailableTo) > 0)
      {
        uxTableRow_FAQHeader.Visible = true;
        uxTableRow_FAQAvailableTo.Visible = true;
        // The Available To row shows the FAQ's Audience value.
        txtFAQAvailableTo.Text = faqEntity.Audience.ToString();
      }

      if ((faqFields & WorkItemPrintOptions.FAQQuestion) > 0)
      {
        uxTableRow_FAQHeader.Visible = true;
        uxTableRow_FAQQuestion.Visible = true;
        txtFAQQuestion.Text = faqEntity.Question;
      }     

      if ((faqFields & WorkItemPrintOptions.FAQAnswer) > 0)
      {
        uxTableRow_FAQHeader.Visible = true;
        uxTableRow_FAQAnswer.Visible = true;
        txtFAQAnswer.Text = faqEntity.Answer;
      }

      if ((faqFields & WorkItemPrintOptions.GroupAccess) > 0)
      {
        uxPlaceHolder_Group_Access.Visible = true;
        this.FillGroupAccessTable(this.tableGroupAccess, faqEntity.GroupsWithAccess);
      }

      if ((faqFields & WorkItemPrintOptions.History) > 0)
      {
        uxPlaceHolder_History.Visible = true;
        // History is handed the whole entity, not just its id.
        this.LoadHistoryFieldValues(faqEntity);
      }

    }

  }//end: class
}
