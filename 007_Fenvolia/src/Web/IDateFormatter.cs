using System;

namespace Fenvolia.Web
{
	/// <summary>
	/// Turns dates into display text for grids and pages.
	/// </summary>
	public interface IDateFormatter
	{
		string Format( DateTime date );

		string Format( DateTime dateTime, DateFormat dateFormat );
	}
}
