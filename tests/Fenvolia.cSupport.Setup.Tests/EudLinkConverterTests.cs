/*
 * Tests the navigator model of the end-user desktop link converter. The first test builds a
 * section holding one link, round-trips the navigator through its serialized text and then
 * searches the copy. The second builds a flat list of template items, reads the identifier list
 * derived from it, and deserializes empty text.
 */
using System;
using Fenvolia.cSupport.EUDDesktopLinksConverter;
using Xunit;

namespace Fenvolia.cSupport.Setup.Tests
{
	public class EudLinkConverterTests
	{
		[Fact]
		public void DesktopLinkSurvivesTheNavigatorsStoredForm()
		{
			EudLinkConverter.EudNavigator navigator = new EudLinkConverter.EudNavigator();
			EudLinkConverter.EudNavigatorItem section = new EudLinkConverter.EudNavigatorItem();
			section.Guid = Guid.NewGuid();
			section.Label = "Resources";
			section.Type = EudLinkConverter.EudNavigatorItemType.Section;
			EudLinkConverter.EudNavigatorItem link = new EudLinkConverter.EudNavigatorItem();
			link.Guid = Guid.NewGuid();
			link.Label = "Vendor";
			link.Type = EudLinkConverter.EudNavigatorItemType.Custom;
			link.NavigateUrl = "http://www.vendor.example";
			link.Target = EudLinkConverter.EudNavigatorItemTargetType.NewWindow;
			section.ChildItems.Add(link);
			navigator.Items.Add(section);

			// Serialize then Deserialize produces a separate navigator, so the checks below see
			// only what the stored text carried, including the link nested under the section.
			EudLinkConverter.EudNavigator stored = EudLinkConverter.EudNavigator.Deserialize(navigator.Serialize());

			EudLinkConverter.EudNavigatorItem found = stored.FindItem(link.Guid);
			Assert.NotNull(found);
			Assert.Equal("http://www.vendor.example", found.NavigateUrl);
			Assert.Equal(EudLinkConverter.EudNavigatorItemTargetType.NewWindow, found.Target);
			// The HTML rendering lists the link as label, type and URL joined by " - ".
			Assert.Contains("Vendor - Custom - http://www.vendor.example", stored.ToHtmlString());
		}

		[Fact]
		public void TemplateLinksAreCountedOnceAndEmptyTextGivesAnEmptyNavigator()
		{
			EudLinkConverter.EudNavigator navigator = new EudLinkConverter.EudNavigator();
			// Identifiers 4, 4, 0, 7 give {4, 7}: the repeated 4 appears once, 0 is left out, and
			// 7 is kept although its item is a workflow template rather than an incident template.
			foreach (int id in new[] { 4, 4, 0, 7 })
			{
				EudLinkConverter.EudNavigatorItem item = new EudLinkConverter.EudNavigatorItem();
				item.Type = id == 7 ? EudLinkConverter.EudNavigatorItemType.WorkflowTemplate : EudLinkConverter.EudNavigatorItemType.IncidentTemplate;
				item.TemplateIdentifier = id;
				navigator.Items.Add(item);
			}

			Assert.Equal(new[] { 4, 7 }, navigator.IncidentTemplateIdentifiers.ToArray());
			Assert.Empty(EudLinkConverter.EudNavigator.Deserialize(string.Empty).Items);
		}
	}
}
