/*
 * Exposes spell-checking options as read-only properties that read WebConfigProxyService fields on
 * every access. The class holds no state of its own, so any instance reflects whatever those
 * fields currently contain.
 */
namespace Fenvolia.cSupport.Data.Proxy.Config
{
	public class SpellCheckingConfig
	{
		#region Properties
		public int ConsiderationRange
		{
			get
			{
				return WebConfigProxyService.considerationRange;
			}
		}

		public bool IgnoreCapitalizedWords
		{
			get
			{
				return WebConfigProxyService.ignoreCapitalizedWords;
			}
		}

		public bool IncludeUserDictionaryInSuggestions
		{
			get
			{
				return WebConfigProxyService.includeUserDictionaryInSuggestions;
			}
		}

		public bool IgnoreXML
		{
			get
			{
				return WebConfigProxyService.ignoreXML;
			}
		}

		public bool SeparateHyphenWords
		{
			get
			{
				return WebConfigProxyService.separateHyphenWords;
			}
		}

		public string SuggestionsMethod
		{
			get
			{
				return WebConfigProxyService.suggestionsMethod;
			}
		}
		#endregion
	}
}
