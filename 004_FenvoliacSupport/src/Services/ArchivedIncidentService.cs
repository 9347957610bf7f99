using System;

using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Services
{
  /// <summary>Class used for managing the <see cref="ArchivedIncident"/> object.</summary>
	public class ArchivedIncidentService : ServiceBase
	{
		/// <summary>This class provides static methods only.</summary>
		private ArchivedIncidentService()
		{
		}

    /// <summary>
    /// This method is used to select the row that correspond to the specified <paramref name="identifier"/> and 
    /// <paramref name="loadSpan"/> and then transforms the result into a <see cref="ArchivedIncident"/> object.
    /// </summary>
    /// <param name="identifier">The archived incident unique identifier, which refers to a record in the <c>ArchivedIncident</c> table.</param>
    /// <param name="loadSpan">The <see cref="ArchivedIncident"/> properties span used to determine what properties are loaded.</param>
    /// <returns>The <see cref="ArchivedIncident"/> object associated with the record.</returns>	
    /// <exception cref="ApplicationException">Thrown if <paramref name="loadSpan"/> is <c>null</c>.</exception> 
    /// <exception cref="ArgumentOutOfRangeException">Thrown if <paramref name="identifier"/> is not a positive number greater than zero.</exception>
    public static ArchivedIncident Get(int identifier, ArchivedIncidentLoadSpan loadSpan)
    {
      // Both checks run before a provider is opened; the result is returned as the provider built
      // it.
      ValidateIdentifier(identifier);
      ValidateLoadSpan(loadSpan, "loadSpan");
      ArchivedIncident obj = null;
      
      // Get the archived incident using the provider.
      using (ArchivedIncidentProvider p = new ArchivedIncidentProvider())
        obj = p.Get(identifier, loadSpan);
     
      return obj;
    }

    /// <summary>
    /// Reloads the entity only when its load span asks for properties; otherwise it is left as it
    /// is.
    /// </summary>
    internal static void Fill(ArchivedIncident archivedIncident)
		{
			ValidateEntity(archivedIncident, "archivedIncident");

      if (archivedIncident.LoadSpan.LoadProperties)
      {
        // Fill the archived incident using the provider.
			  using (ArchivedIncidentProvider p = new ArchivedIncidentProvider())
          p.Fill(archivedIncident);
      }
		}

    /// <summary>
    /// This method is used to save the specified <paramref name="archivedIncident"/> to the persistent data store.
    /// </summary>
    /// <param name="archivedIncident">The <see cref="ArchivedIncident"/> instance to be saved.</param>
    /// <exception cref="ApplicationException">Thrown if <paramref name="archivedIncident"/> is <c>null</c>.</exception>
    public static void Save(ArchivedIncident archivedIncident)
		{
			ValidateEntity(archivedIncident, "archivedIncident", false);

      // Nothing is written when no field changed. No field is required or range-checked here
      // before insert or update.
      if (archivedIncident.LoadSpan.IsDirty == false) return;

      // Save the archived incident using the provider.
      using (ArchivedIncidentProvider p = new ArchivedIncidentProvider())
        if (archivedIncident.IsNew)
          p.Insert(archivedIncident);
        else
          p.Update(archivedIncident);

      // Reached only when the write did not throw, so a failed save leaves the fields dirty.
      UpdateDirtyLoadSpanStatuses(archivedIncident.LoadSpan);
		}

    /// <summary>
    /// This method is used to delete the row/record identified by the <paramref name="archivedIncident"/> from
    /// the persistent data store.
    /// </summary>
    /// <param name="archivedIncident">The <see cref="ArchivedIncident"/> instance to be deleted.</param>
    /// <exception cref="ApplicationException">Thrown if <paramref name="archivedIncident"/> is <c>null</c>.</exception> 
    public static void Delete(ArchivedIncident archivedIncident)
		{
			// The load span is not consulted; any entity that passes ValidateEntity goes straight
			// to the provider.
			ValidateEntity(archivedIncident, "archivedIncident");

			// Deletes the archived incident using the provider.
      using (ArchivedIncidentProvider p = new ArchivedIncidentProvider())
        p.Delete(archivedIncident);
		}
	}
}
