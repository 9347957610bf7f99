using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Web.UI;
using Fenvolia.cSupport.Web.UI.WebControls;
using Fenvolia.Web.UI.WebControls;
using Jint;
using Xunit;

namespace Fenvolia.cSupport.Web.Tests
{
	/// <summary>
	/// The scripts, styles and images that the web controls of 005 and 007 register through WebResource.axd,
	/// and the controls' scripts run in Jint.
	/// </summary>
	public class WebResourceTests
	{
		/// <summary>
		/// A Section (errorSection, saving its state) as Section.cs renders it, on a page whose cookie is given;
		/// the handlers that the script adds are kept in handlers['document.click'] and handlers['window.load'].
		/// </summary>
		private static ClientScript SectionPage(string cookie)
		{
			return new ClientScript(@"
var handlers = {};
function node(tag, cls, id, value, kids) {
	var n = { tagName: tag, className: cls, id: id, value: value, style: {}, childNodes: kids || [] };
	n.getElementsByTagName = function () { var r = []; (function walk(p) { for (var i = 0; i < p.childNodes.length; i++) { if (p.childNodes[i].tagName === 'INPUT') { r.push(p.childNodes[i]); } walk(p.childNodes[i]); } })(n); return r; };
	for (var i = 0; i < n.childNodes.length; i++) { n.childNodes[i].parentNode = n; }
	return n;
}
var image = node('IMG', 'SectionHeaderImage AllowCollapse', '');
var header = node('H2', 'SectionHeader AllowCollapse', '', '', [node('SPAN', 'SectionHeaderTitle AllowCollapse', ''), image]);
var state = node('INPUT', '', 'errorSection_SectionCollapsedState', 'False');
var content = node('DIV', 'SectionContent AllowCollapse', '', '', [state, node('INPUT', '', 'errorSection_SectionSaveState', 'True')]);
var bottom = node('DIV', 'SectionPanelBottom AllowCollapse', '');
var form = node('FORM', '', 'form1', '', [node('DIV', '', 'errorSection', '', [node('DIV', 'SectionPanelTop', ''), node('DIV', 'SectionArea', '', '', [header, content]), bottom])]);
var document = { cookie: '" + cookie + @"', getElementsByTagName: form.getElementsByTagName, addEventListener: function (type, f) { handlers['document.' + type] = f; } };
window.addEventListener = function (type, f) { handlers['window.' + type] = f; };
var section_CollapsePath = 'collapse.gif', section_ExpandPath = 'expand.gif', section_CookieName = 'Fenvolia.cSupport.Web.UI.ErrorPages.LicenseError';",
				"005_Fenvolia/src/cSupport/Web/UI/WebControls/Resources/Section.js");
		}

		private const string SectionState = "[content.style.display, bottom.style.display, state.value, image.src, image.title].join('|')";

		/// <summary>
		/// Every resource that 005 and 007 declare is embedded in the assembly under its name, and every name
		/// that their controls ask GetWebResourceUrl or RegisterClientScriptResource for is declared.
		/// </summary>
		[Fact]
		public void ResourcesThatTheControlsAskForAreDeclaredAndEmbedded()
		{
			foreach (var part in new[] { new { Source = "005_Fenvolia/src", Assembly = typeof(Section).Assembly }, new { Source = "007_Fenvolia/src", Assembly = typeof(FenvoliaDialog).Assembly } })
			{
				string[] declared = part.Assembly.GetCustomAttributes<WebResourceAttribute>().Select(a => a.WebResource).ToArray();
				string[] embedded = part.Assembly.GetManifestResourceNames();
				Assert.All(declared, name => Assert.Contains(name, embedded));
				string[] asked = Directory.GetFiles(Path.Combine(ClientScript.Repo, part.Source), "*.cs", SearchOption.AllDirectories)
					.SelectMany(file => Regex.Matches(File.ReadAllText(file), "(?:GetWebResourceUrl|RegisterClientScriptResource)\\(\\s*[^,;]+,\\s*\"([^\"]+)\"").Cast<Match>())
					.Select(m => m.Groups[1].Value).Distinct().ToArray();
				Assert.NotEmpty(asked);
				Assert.All(asked, name => Assert.Contains(name, declared));
			}
		}

		/// <summary>
		/// A click on the header's image collapses the section (content and bottom hidden, the image to expand,
		/// True in the field the server reads, the state in the page's cookie); a click on the header expands it.
		/// </summary>
		[Fact]
		public void SectionCollapsesAndExpandsOnItsHeader()
		{
			ClientScript page = SectionPage(string.Empty);

			page.Run("handlers['document.click']({ target: image })");
			Assert.Equal("none|none|True|expand.gif|Expand Section", page.Run(SectionState).AsString());
			Assert.StartsWith("Fenvolia.cSupport.Web.UI.ErrorPages.LicenseError=errorSection%3ATrue;", page.Run("document.cookie").AsString());

			page.Run("handlers['document.click']({ target: header })");
			Assert.Equal("||False|collapse.gif|Collapse Section", page.Run(SectionState).AsString());
		}

		/// <summary>A section that saves its state opens collapsed when the page's cookie keeps it so.</summary>
		[Fact]
		public void SectionOpensAsItsCookieKeepsIt()
		{
			ClientScript page = SectionPage("cSupportSession=1; Fenvolia.cSupport.Web.UI.ErrorPages.LicenseError=errorSection%3ATrue");

			page.Run("handlers['window.load']()");
			Assert.Equal("none|none|True|expand.gif|Expand Section", page.Run(SectionState).AsString());
		}

		/// <summary>
		/// A click on a related item of the relationship viewer posts back the viewer's name and the item's
		/// identifier; with a callback, the server's answer takes the viewer's place and its script runs.
		/// </summary>
		[Fact]
		public void RelationshipViewerFocusesTheClickedItem()
		{
			ClientScript page = new ClientScript(@"
var click, posted, done;
function node(tag, cls, id, kids) {
	var n = { tagName: tag, className: cls, id: id, childNodes: kids || [], getAttribute: function () { return 'uxViewer'; } };
	for (var i = 0; i < n.childNodes.length; i++) { n.childNodes[i].parentNode = n; }
	return n;
}
var image = node('IMG', '', '');
var container = node('DIV', 'ciContainer', '', [node('DIV', 'ciRelationshipsContainer', '', [node('DIV', 'ciRelationships', '', [node('DIV', 'ciRelatedItem', '', [node('DIV', 'ci', '42', [image])])])])]);
var viewer = node('DIV', '', 'uxViewer', [container]);
var document = viewer.parentNode = { addEventListener: function (type, f) { click = f; } };
function __doPostBack(target, argument) { posted = target + ' ' + argument; }
function WebForm_DoCallback(target, argument, show, context) { posted = target + ' ' + argument; show('focused(\'42\'):<div>item 42</div>', context); }
function focused(id) { done = id; }",
				"005_Fenvolia/src/cSupport/Web/UI/WebControls/Resources/ConfigurationItemRelationshipViewer.js");

			page.Run("click({ target: image })");
			Assert.Equal("uxViewer 42", page.Run("posted").AsString());

			page.Run("container.className = 'ciContainer ciUseCallback'; posted = null; click({ target: image })");
			Assert.Equal("uxViewer 42|<div>item 42</div>|42", page.Run("[posted, viewer.innerHTML, done].join('|')").AsString());
		}
	}
}
