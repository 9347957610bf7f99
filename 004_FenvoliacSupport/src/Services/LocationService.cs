/*
 * Reads and fills locations through LocationProvider. Get validates its inputs and returns the
 * provider's result without loading any children.
 */
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	public class LocationService : ServiceBase
	{
		private LocationService()
		{
		}

		public static Location Get(int identifier, LocationLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			Location location = null;
			using (LocationProvider provider = new LocationProvider())
			{
				location = provider.Get(identifier, loadSpan);
			}

			return location;
		}

		internal static void Fill(Location location)
		{
			ValidateEntity(location, "location");

			// The provider is called only when the span asks for properties; otherwise the
			// location is left as it is.
			if (location.LoadSpan.LoadProperties)
			{
				using (LocationProvider provider = new LocationProvider())
				{
					provider.Fill(location);
				}
			}
		}
	}
}
