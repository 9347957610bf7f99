using System;
using System.ComponentModel;

namespace Fenvolia.Web.UI.WebControls
{
	/// <summary>
	/// A designer description named by its resource key; the key is shown as the text.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	internal sealed class ResDescriptionAttribute : DescriptionAttribute
	{
		public ResDescriptionAttribute(string key) : base(key)
		{
		}
	}

	/// <summary>
	/// A designer category named by its resource key; the key is shown as the text.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	internal sealed class ResCategoryAttribute : CategoryAttribute
	{
		public ResCategoryAttribute(string key) : base(key)
		{
		}
	}
}
