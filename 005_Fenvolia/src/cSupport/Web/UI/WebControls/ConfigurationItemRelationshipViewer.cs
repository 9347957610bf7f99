using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Entities;
using System.IO;

namespace Fenvolia.cSupport.Web.UI.WebControls
{
	/// <summary>
	/// Represents a control used to display ConfigurationItem Relationships
	/// </summary>
	[ToolboxData("<{0}:ConfigurationItemRelationshipViewer runat=server></{0}:CIViewer>")]
	public class ConfigurationItemRelationshipViewer : WebControl, IPostBackEventHandler, ICallbackEventHandler
	{
		/// <summary>
		/// Gets and returns the CI with which to focus the view (display the specified CI)
		/// </summary>
		[Description("The focused CI for the relationship viewer."), Bindable(true), Category("Appearance")]
		public ConfigurationItem FocusedConfigurationItem { get; set; }

		/// <summary>
		/// Gets and returns the starting CI of the view
		/// </summary>
		[Description("The starting CI for the relationship viewer."), Bindable(true), Category("Appearance")]
		public ConfigurationItem CurrentConfigurationItem { get; set; }

		/// <summary>
		/// Gets and sets the mode for SelectionChanged/SelectedItemChanged behavior
		/// </summary>
		public SelectionChangedModeType SelectionChangedMode { get; set; }

		/// <summary>
		/// Gets and sets the flag for enabling related item links
		/// </summary>
		public Boolean EnableRelatedItemLinks { get; set; }

		/// <summary>
		/// Gets and sets the client-side function to execute when a related item link is clicked
		/// </summary>
		public String OnClientRelatedItemLinkClick { get; set; }

		/// <summary>
		/// Gets and sets the client-side function to execute when a callback has completed
		/// </summary>
		public String OnClientCallbackCompleted { get; set; }

		/// <summary>
		/// Gets and sets the flag to enable animation
		/// </summary>
		public Boolean EnableAnimation { get; set; }

		/// <summary>
		/// Raised when the SelectedItem is changed
		/// </summary>
		public event ConfigurationItemRelationshipViewerEventHandler SelectedConfigurationItemChanged;

		//---------------------------------------------------------------------------
		/// <summary>
		/// Returns the html tag that denotes the control
		/// </summary>
		protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Div; } }
		//---------------------------------------------------------------------------
		protected override void OnPreRender(EventArgs e)
		{
			// RegisterClientScriptResource is called by every viewer instance, but
			// ClientScriptManager emits one script include per type and resource, so several
			// viewers on a page share one copy.
			base.OnPreRender(e);

			//register the javascript
			this.Page.ClientScript.RegisterClientScriptResource(
				this.GetType(),
				"Fenvolia.cSupport.Web.Framework.UI.WebControls.Resources.ConfigurationItemRelationshipViewer.js");

			// This guard makes only the first viewer on the page add the stylesheet link and the
			// callback registration below; both apply to the whole page.
			if(!this.Page.ClientScript.IsClientScriptBlockRegistered("ConfigurationItemRelationshipViewer.css"))
			{
				//register the stylesheet
				this.Page.ClientScript.RegisterClientScriptBlock(
					this.GetType(),
					"ConfigurationItemRelationshipViewer.css",
					String.Format(@"<link href=""{0}"" type=""text/css"" rel=""Stylesheet"" />",
						this.Page.ClientScript.GetWebResourceUrl(
							this.GetType(),
							"Fenvolia.cSupport.Web.Framework.UI.WebControls.Resources.ConfigurationItemRelationshipViewer.css")),
					false);

				// The returned reference is discarded; the call is made because it makes ASP.NET
				// include its client callback script on the page.
				this.Page.ClientScript.GetCallbackEventReference(string.Empty, null, null, null, null, false);
			}
		}
		//---------------------------------------------------------------------------
		protected override void Render(HtmlTextWriter writer)
		{
			// Base rendering writes the outer div from TagKey, then calls RenderContents.
			base.Render(writer);
		}
		//---------------------------------------------------------------------------
		protected override void RenderContents(HtmlTextWriter writer)
		{
			// With no focused item only the empty outer div is rendered. With a focused item but
			// no relationships, the legend is skipped but the item, separator and an empty
			// relationships area still render.
			if(FocusedConfigurationItem != null)
			{
				//render the legend
				if(FocusedConfigurationItem.Relationships.Count > 0)
				{
					//---------------------------------------------------------------------------
					// Start the legend fieldset tag
					writer.AddAttribute(HtmlTextWriterAttribute.Class, "ciLegend");
					writer.RenderBeginTag(HtmlTextWriterTag.Fieldset);
					
					//---------------------------------------------------------------------------
					// Open the Legend header
					writer.RenderBeginTag(HtmlTextWriterTag.Legend);	//Start Legend Definition
					
					writer.Write("Legend");
					
					writer.RenderEndTag(); 					//End Legend
					writer.WriteLine();

					//---------------------------------------------------------------------------
					// Start legend contents
					writer.AddAttribute(HtmlTextWriterAttribute.Class, "ciLegendContents");
					writer.RenderBeginTag(HtmlTextWriterTag.Div);

					//---------------------------------------------------------------------------
					// Populate the Legend contents
					List<String> renderedLegend = new List<String>();
					foreach(ConfigurationItemRelationshipMap relationshipMap in FocusedConfigurationItem.Relationships)
					{
						// The legend key joins label, style and colour, so two relationship kinds
						// with the same label but a different colour or style get separate
						// entries. Entries follow the order each key is first seen.
						String legendUniqueKey = String.Format("{0}:{1}:{2}",
							relationshipMap.ResolvedRelationshipLabel,
							relationshipMap.ResolvedRelationshipStyle,
							relationshipMap.ResolvedRelationshipColor);

						if(!renderedLegend.Contains(legendUniqueKey))
						{
							renderedLegend.Add(legendUniqueKey);


							//---------------------------------------------------------------------------
							// Start the Wrapper for each Legend entry
							writer.AddAttribute(HtmlTextWriterAttribute.Class, "ciLegendBarWrapper");
							writer.RenderBeginTag(HtmlTextWriterTag.Div);
							
							//---------------------------------------------------------------------------
							// Display the Legend color, style, and Bar
							writer.AddAttribute(HtmlTextWriterAttribute.Class, "ciLegendBarStyle");
							// The numeric style is cast to BorderStyle and its enum name is used
							// as the CSS keyword. For example, a value that maps to
							// BorderStyle.Dashed with colour "#c00" gives "border-bottom: Dashed
							// 5px #c00". The arm bars below use the same format, so the legend
							// matches them.
							writer.AddStyleAttribute("border-bottom",
								String.Format("{0} 5px {1}",
									((BorderStyle)relationshipMap.ResolvedRelationshipStyle).ToString(),
									relationshipMap.ResolvedRelationshipColor));
							
							writer.RenderBeginTag(HtmlTextWriterTag.Div);
							writer.Write(@"&nbsp;");
							writer.RenderEndTag();
							writer.WriteLine();

							//---------------------------------------------------------------------------
							// Display the relationship Name
							writer.AddAttribute(HtmlTextWriterAttribute.Class, "ciLegendBarValue");
							writer.RenderBeginTag(HtmlTextWriterTag.Div);
							writer.Write(@"&nbsp;&nbsp;-&nbsp;&nbsp;");
							writer.WriteEncodedText(relationshipMap.ResolvedRelationshipLabel);
							writer.RenderEndTag();
							writer.WriteLine();

							//---------------------------------------------------------------------------
							// End the Wrapper for each Legend entry
							writer.RenderEndTag(); 
							writer.WriteLine();
						}
					}

					// End the legend content tag
					writer.RenderEndTag();
					writer.WriteLine();

					// End the legend fieldset tag
					writer.RenderEndTag();
					writer.WriteLine();
				}

				//---------------------------------------------------------------------------
				//---------------------------------------------------------------------------
				// Start the CI Container Tag
				writer.AddAttribute(HtmlTextWriterAttribute.Class, String.Format("ciContainer{0}{1}",
					this.SelectionChangedMode == SelectionChangedModeType.ServerSideCallback ? " ciUseCallback" : String.Empty,
					this.EnableAnimation ? " ciAnimated" : String.Empty));
				// UniqueID is the name ASP.NET uses to route a postback or callback to this
				// control's RaisePostBackEvent or RaiseCallbackEvent. The ciUseCallback and
				// ciAnimated classes are added only for callback mode and for animation.
				writer.AddAttribute(HtmlTextWriterAttribute.Name, this.UniqueID);
				writer.RenderBeginTag(HtmlTextWriterTag.Div);

				//Start focused CI tag
				writer.AddAttribute(HtmlTextWriterAttribute.Class, "ci");
				writer.RenderBeginTag(HtmlTextWriterTag.Div);


				//render the focused CI avatar (if it exists)
				if (!FocusedConfigurationItem.AssociatedCustomer.AvatarImage.IsNew)
				{
					// Image precedence: customer avatar, then rep avatar, then the type's default
					// relationship image. An avatar whose IsNew is set is passed over for the next
					// source.
					writer.AddAttribute(HtmlTextWriterAttribute.Src, this.ResolveClientUrl("~/Handlers/AvatarHandler.ashx?ID=" + FocusedConfigurationItem.AssociatedCustomer.AvatarImage.Identifier.ToString()));
					writer.AddAttribute(HtmlTextWriterAttribute.Height, "80px");
					writer.AddAttribute(HtmlTextWriterAttribute.Width, "80px");
					writer.AddAttribute(HtmlTextWriterAttribute.Alt, FocusedConfigurationItem.Name);
					writer.RenderBeginTag(HtmlTextWriterTag.Img);
					writer.RenderEndTag();
				}
				//render the focused CI's support rep avatar (if it exists)
				else if (!FocusedConfigurationItem.AssociatedRep.AvatarImage.IsNew)
				{
					writer.AddAttribute(HtmlTextWriterAttribute.Src, this.ResolveClientUrl("~/Handlers/AvatarHandler.ashx?ID=" + FocusedConfigurationItem.AssociatedRep.AvatarImage.Identifier.ToString()));
					writer.AddAttribute(HtmlTextWriterAttribute.Height, "80px");
					writer.AddAttribute(HtmlTextWriterAttribute.Width, "80px");
					writer.AddAttribute(HtmlTextWriterAttribute.Alt, FocusedConfigurationItem.Name);
					writer.RenderBeginTag(HtmlTextWriterTag.Img);
					writer.RenderEndTag();
				}
				//render the focused CIs type image (if it exists)
				else
				{
					writer.AddAttribute(HtmlTextWriterAttribute.Src, this.ResolveClientUrl("~/Handlers/ConfigurationItemTypeImageHandler.ashx?ID=" + FocusedConfigurationItem.Type.DefaultRelationshipImage.Identifier.ToString()));
					writer.AddAttribute(HtmlTextWriterAttribute.Height, "80px");
					writer.AddAttribute(HtmlTextWriterAttribute.Width, "80px");
					writer.AddAttribute(HtmlTextWriterAttribute.Alt, FocusedConfigurationItem.Name);
					writer.RenderBeginTag(HtmlTextWriterTag.Img);
					writer.RenderEndTag();
				}
				writer.WriteLine();


				//---------------------------------------------------------------------------
				writer.AddAttribute(HtmlTextWriterAttribute.Class, "ciName");
				writer.RenderBeginTag(HtmlTextWriterTag.Div);

				// If drill-down links are enabled...
				if (this.EnableRelatedItemLinks)
				{
					// and the item being displayed is not the original focused one...
					if (this.CurrentConfigurationItem == null || this.FocusedConfigurationItem != this.CurrentConfigurationItem)
					{
						// displau the contained focused CI name as a link
						writer.AddAttribute(HtmlTextWriterAttribute.Href, "javascript:void(0);");
						// The client function named by OnClientRelatedItemLinkClick gets the
						// identifier as a quoted string. For example, "showCi" and identifier 42
						// give onclick="showCi('42')". The name is a link when no starting item is
						// set or when the focused item is not the starting item.
						writer.AddAttribute(HtmlTextWriterAttribute.Onclick, string.Format("{0}('{1}')", this.OnClientRelatedItemLinkClick, this.FocusedConfigurationItem.Identifier));
						writer.RenderBeginTag(HtmlTextWriterTag.A);
						writer.WriteEncodedText(this.FocusedConfigurationItem.Name);
						writer.RenderEndTag();
					}	
					else // otherwise
					{
						// its the root item so don't display link
						writer.WriteEncodedText(this.FocusedConfigurationItem.Name);
					}
				}
				else // otherwise just render the name
				{
					writer.WriteEncodedText(this.FocusedConfigurationItem.Name);
				}
				writer.RenderEndTag();

				// End focused CI tag
				writer.RenderEndTag();
				writer.WriteLine();

				//write out a separator markup node (needed for CSS3 rotational arrangement support in showing the leftside tops of the relationship arms)
				writer.AddAttribute(HtmlTextWriterAttribute.Class, "ciSeparator");
				writer.RenderBeginTag(HtmlTextWriterTag.Div);
				writer.Write("&nbsp;");
				writer.RenderEndTag();
				writer.WriteLine();

				//---------------------------------------------------------------------------
				//---------------------------------------------------------------------------
				
				//start the relationships container tag
				writer.AddAttribute(HtmlTextWriterAttribute.Class, "ciRelationshipsContainer");
				writer.RenderBeginTag(HtmlTextWriterTag.Div);

				//---------------------------------------------------------------------------
				const Int32 relationshipWidth = 110;
				// Each relationship arm is allotted 110px. For example, 3 relationships give a
				// 330px relationships div and a top bar of 330 - 110 + 5 = 225px.
				var totalRelCount = FocusedConfigurationItem.Relationships.Count;
				var maximumRelationshipsWidth = totalRelCount * relationshipWidth;

				//---------------------------------------------------------------------------
				//Open the relationships tag
				writer.AddAttribute(HtmlTextWriterAttribute.Class, "ciRelationships");
				writer.AddStyleAttribute(HtmlTextWriterStyle.Width, string.Format("{0}px", maximumRelationshipsWidth));
				writer.RenderBeginTag(HtmlTextWriterTag.Div);

				//Open the relationship top bar
				writer.AddAttribute(HtmlTextWriterAttribute.Class, "ciRelationshipTopBar");
				writer.AddStyleAttribute(HtmlTextWriterStyle.Width, string.Format("{0}px", maximumRelationshipsWidth - relationshipWidth + 5));
				// With no relationships the width is 0 and the bar would be -105px, so its border
				// is switched off and no line is drawn.
				if(maximumRelationshipsWidth == 0)
				{
					writer.AddStyleAttribute(HtmlTextWriterStyle.BorderStyle, "none");
				}
				writer.RenderBeginTag(HtmlTextWriterTag.Div);
				writer.Write(@"&nbsp;");
				writer.RenderEndTag();


				//---------------------------------------------------------------------------
				foreach (ConfigurationItemRelationshipMap relationshipMap in FocusedConfigurationItem.Relationships)
				{
					writer.WriteLine();

					// Create the title which shows up when hovering over a relationship element
					String title = String.Format("{0} {1} {2}", FocusedConfigurationItem.Name, relationshipMap.ResolvedRelationshipLabel, relationshipMap.ResolvedRelatedConfigurationItem.Name);

					//---------------------------------------------------------------------------
					// Begin CI Relationship
					writer.AddAttribute(HtmlTextWriterAttribute.Class, "ciRelatedItem");
					// The hover text reads "<focused name> <label> <related name>", and the same
					// text is used as the alt text when a related item falls back to its type
					// image.
					writer.AddAttribute(HtmlTextWriterAttribute.Title, title);
					writer.RenderBeginTag(HtmlTextWriterTag.Div);

					//---------------------------------------------------------------------------
					//Draw the color bar for the relationship
					writer.AddAttribute(HtmlTextWriterAttribute.Class, "ciRelationship");
					writer.AddStyleAttribute("border-left",
						String.Format("{0} 5px {1}",
							((BorderStyle)relationshipMap.ResolvedRelationshipStyle).ToString(),
							relationshipMap.ResolvedRelationshipColor));

					writer.RenderBeginTag(HtmlTextWriterTag.Div);
					writer.Write(@"&nbsp;");
					writer.RenderEndTag();
					writer.WriteLine();

					//---------------------------------------------------------------------------
					// Begin Related CI container node
					writer.AddAttribute(HtmlTextWriterAttribute.Class, "ci");
					// The element id is the related item's raw identifier, without the control's
					// ClientID prefix.
					writer.AddAttribute(HtmlTextWriterAttribute.Id, relationshipMap.ResolvedRelatedConfigurationItem.Identifier.ToString());
					writer.RenderBeginTag(HtmlTextWriterTag.Div);

					//render the related CI's customer avatar (if it exists)
					if (!relationshipMap.ResolvedRelatedConfigurationItem.AssociatedCustomer.AvatarImage.IsNew)
					{
						writer.AddAttribute(HtmlTextWriterAttribute.Src, this.ResolveClientUrl("~/Handlers/AvatarHandler.ashx?ID=" + relationshipMap.ResolvedRelatedConfigurationItem.AssociatedCustomer.AvatarImage.Identifier.ToString()));
						writer.AddAttribute(HtmlTextWriterAttribute.Height, "80px");
						writer.AddAttribute(HtmlTextWriterAttribute.Width, "80px");
						writer.AddAttribute(HtmlTextWriterAttribute.Alt, FocusedConfigurationItem.Name);
						writer.RenderBeginTag(HtmlTextWriterTag.Img);
						writer.RenderEndTag();
					}
					//render the related CI's support rep avatar (if it exists)
					else if (!relationshipMap.ResolvedRelatedConfigurationItem.AssociatedRep.AvatarImage.IsNew)
					{
						writer.AddAttribute(HtmlTextWriterAttribute.Src, this.ResolveClientUrl("~/Handlers/AvatarHandler.ashx?ID=" + relationshipMap.ResolvedRelatedConfigurationItem.AssociatedRep.AvatarImage.Identifier.ToString()));
						writer.AddAttribute(HtmlTextWriterAttribute.Height, "80px");
						writer.AddAttribute(HtmlTextWriterAttribute.Width, "80px");
						writer.AddAttribute(HtmlTextWriterAttribute.Alt, FocusedConfigurationItem.Name);
						writer.RenderBeginTag(HtmlTextWriterTag.Img);
						writer.RenderEndTag();
					}
					//render the related CIs type image (if it exists)
					else
					{
						writer.AddAttribute(HtmlTextWriterAttribute.Src, this.ResolveClientUrl("~/Handlers/ConfigurationItemTypeImageHandler.ashx?ID=" + relationshipMap.ResolvedRelatedConfigurationItem.Type.DefaultRelationshipImage.Identifier.ToString()));
						writer.AddAttribute(HtmlTextWriterAttribute.Height, "80px");
						writer.AddAttribute(HtmlTextWriterAttribute.Width, "80px");
						writer.AddAttribute(HtmlTextWriterAttribute.Alt, title);
						writer.RenderBeginTag(HtmlTextWriterTag.Img);
						writer.RenderEndTag();
					}
					writer.WriteLine();
					//---------------------------------------------------------------------------

					writer.AddAttribute(HtmlTextWriterAttribute.Class, "ciName");
					writer.RenderBeginTag(HtmlTextWriterTag.Div);
					if (this.EnableRelatedItemLinks)
					{
						// This follows the same rule as the focused name: the starting item is
						// never rendered as a link, wherever it appears.
						if (this.CurrentConfigurationItem != null && this.CurrentConfigurationItem == relationshipMap.ResolvedRelatedConfigurationItem)
						{
							writer.WriteEncodedText(relationshipMap.ResolvedRelatedConfigurationItem.Name);
						}
						else
						{
							writer.AddAttribute(HtmlTextWriterAttribute.Href, "javascript:void(0);");
							writer.AddAttribute(HtmlTextWriterAttribute.Onclick, string.Format("{0}('{1}')", this.OnClientRelatedItemLinkClick, relationshipMap.ResolvedRelatedConfigurationItem.Identifier));
							writer.RenderBeginTag(HtmlTextWriterTag.A);
							writer.WriteEncodedText(relationshipMap.ResolvedRelatedConfigurationItem.Name);
							writer.RenderEndTag();
						}
					}
					else
					{
						writer.WriteEncodedText(relationshipMap.ResolvedRelatedConfigurationItem.Name);
					}
					// This closes ciName, the next line closes the related ci div, and the end tag
					// after that closes ciRelatedItem.
					writer.RenderEndTag();
					writer.RenderEndTag();
					//---------------------------------------------------------------------------

					//End CI Relationship
					writer.RenderEndTag();

					//---------------------------------------------------------------------------
					//---------------------------------------------------------------------------
				}

				//End relationships tag
				writer.RenderEndTag();

				//end the relationships container tag
				writer.RenderEndTag();

				//end the CI container tag
				writer.RenderEndTag();
			}
		}
		//---------------------------------------------------------------------------
		protected virtual void OnSelectedItemChanged(ConfigurationItemRelationshipViewerEventArgs e)
		{
			// With no subscribers the selection change is dropped.
			if(this.SelectedConfigurationItemChanged != null)
				this.SelectedConfigurationItemChanged(this, e);
		}
		//---------------------------------------------------------------------------
		public void RaisePostBackEvent(String eventArgument)
		{
			// The postback argument must be an integer CI identifier. int.Parse throws
			// FormatException on empty or non-numeric text and OverflowException outside the Int32
			// range.
			OnSelectedItemChanged(new ConfigurationItemRelationshipViewerEventArgs(int.Parse(eventArgument)));
		}
		//---------------------------------------------------------------------------
		public string GetCallbackResult()
		{
			// ASP.NET calls this after RaiseCallbackEvent, so the markup reflects any change
			// handlers made to FocusedConfigurationItem. Only RenderContents runs, so the outer
			// div and its attributes are not in the result.
			StringBuilder sb = new StringBuilder();
			StringWriter sw = new StringWriter(sb);
			HtmlTextWriter htw = new HtmlTextWriter(sw);
			this.RenderContents(htw);

			// The result is "<script or null>:<html>". For example, "done" and identifier 7 give
			// "done('7'):<fieldset ...". The first colon splits the two parts as long as the
			// function name contains none.
			return String.Format("{0}:{1}",
				String.IsNullOrEmpty(this.OnClientCallbackCompleted) ? "null" : String.Format("{0}('{1}')", this.OnClientCallbackCompleted, FocusedConfigurationItem.Identifier),
				sb.ToString());
		}
		//---------------------------------------------------------------------------
		public void RaiseCallbackEvent(string eventArgument)
		{
			// Same parsing rule as RaisePostBackEvent: a non-integer argument throws before any
			// handler runs.
			OnSelectedItemChanged(new ConfigurationItemRelationshipViewerEventArgs(int.Parse(eventArgument)));
		}
		//---------------------------------------------------------------------------
		public delegate void ConfigurationItemRelationshipViewerEventHandler(object sender, ConfigurationItemRelationshipViewerEventArgs e);
		/// <summary>
		/// ServerSide is the zero value, so SelectionChangedMode defaults to it and ciUseCallback
		/// is only added when ServerSideCallback is set explicitly.
		/// </summary>
		public enum SelectionChangedModeType
		{
			ServerSide,
			ServerSideCallback
		}
	}
}
