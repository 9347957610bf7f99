/*
 * Reads, saves and deletes configuration item type images through
 * ConfigurationItemTypeImageProvider, opening a fresh provider for each call. Get returns the
 * provider's result as is, and Fill re-reads properties only when LoadProperties is on. Save
 * requires Name and ImageData on insert and rejects a null or empty Name whenever it is assigned.
 * It then looks for another image with the same Name before inserting or updating.
 */
namespace Fenvolia.cSupport.Services
{
	public class ConfigurationItemTypeImageService : ServiceBase
	{
		/// <summary>
		/// Private, so the class is reached only through its static methods.
		/// </summary>
		private ConfigurationItemTypeImageService()
			: base()
		{
		}

		/// <summary>
		/// No related entities are filled after the read.
		/// </summary>
		public static Fenvolia.cSupport.Entities.ConfigurationItemTypeImage Get(int identifier, Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemTypeImageLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			Fenvolia.cSupport.Entities.ConfigurationItemTypeImage configurationItemTypeImage = null;
			using (Fenvolia.cSupport.Providers.ConfigurationItemTypeImageProvider provider = new Fenvolia.cSupport.Providers.ConfigurationItemTypeImageProvider())
			{
				configurationItemTypeImage = provider.Get(identifier, loadSpan);
			}

			return configurationItemTypeImage;
		}

		internal static void Fill(Fenvolia.cSupport.Entities.ConfigurationItemTypeImage configurationItemTypeImage)
		{
			ValidateEntity(configurationItemTypeImage, "configurationItemTypeImage");

			if (configurationItemTypeImage.LoadSpan.LoadProperties)
			{
				using (Fenvolia.cSupport.Providers.ConfigurationItemTypeImageProvider provider = new Fenvolia.cSupport.Providers.ConfigurationItemTypeImageProvider())
				{
					provider.Fill(configurationItemTypeImage);
				}
			}
		}

		public static void Save(Fenvolia.cSupport.Entities.ConfigurationItemTypeImage configurationItemTypeImage)
		{
			ValidateEntity(configurationItemTypeImage, "configurationItemTypeImage", false);

			// Returns without touching the store when nothing in the load span is dirty.
			if (!configurationItemTypeImage.LoadSpan.IsDirty)
			{
				return;
			}

			// The duplicate lookup runs for every new image and for an update that changes Name;
			// an update of ImageData alone skips it.
			bool checkDuplicate = configurationItemTypeImage.IsNew;

			Fenvolia.cSupport.Entities.ConfigurationItemTypeImage duplicateConfigurationItemTypeImage = null;

			if (configurationItemTypeImage.IsNew && configurationItemTypeImage.LoadSpan.Name.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "configurationItemTypeImage.Name");
			}

			// A null Name throws ArgumentNullException and an empty Name throws
			// ArgumentOutOfRangeException.
			if (configurationItemTypeImage.LoadSpan.Name.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				if (configurationItemTypeImage.Name == null)
				{
					throw new System.ArgumentNullException("configurationItemTypeImage.Name", "The parameter cannot be null.");
				}

				if (configurationItemTypeImage.Name == string.Empty)
				{
					throw new System.ArgumentOutOfRangeException("configurationItemTypeImage.Name", configurationItemTypeImage.Name, "The value is not valid.");
				}
			}

			if (configurationItemTypeImage.LoadSpan.Name.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				checkDuplicate = true;
			}

			// On insert ImageData must have been assigned; its content is not checked here.
			if (configurationItemTypeImage.IsNew && configurationItemTypeImage.LoadSpan.ImageData.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "configurationItemTypeImage.ImageData");
			}

			using (Fenvolia.cSupport.Providers.ConfigurationItemTypeImageProvider provider = new Fenvolia.cSupport.Providers.ConfigurationItemTypeImageProvider())
			{
				if (checkDuplicate)
				{
					// Name is marked for loading on the entity's own span. Any match is read with
					// an empty span, since only whether it is null is checked.
					configurationItemTypeImage.LoadSpan.Name.Load = true;
					Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemTypeImageLoadSpan loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemTypeImageLoadSpan(false);
					duplicateConfigurationItemTypeImage = provider.GetDuplicateEntity(configurationItemTypeImage, loadSpan);
				}

				if (duplicateConfigurationItemTypeImage != null)
				{
					Fenvolia.Exceptions.DuplicateEntryException duplicateException = new Fenvolia.Exceptions.DuplicateEntryException("Duplicate entry found.");
					// The exception carries the offending name under the key Name.
					duplicateException.Parameters.Add("Name", configurationItemTypeImage.Name.ToString());
					throw duplicateException;
				}

				if (configurationItemTypeImage.IsNew)
				{
					provider.Insert(configurationItemTypeImage);
				}
				else
				{
					provider.Update(configurationItemTypeImage);
				}
			}

			// Any exception above skips this call, so the span keeps its dirty states.
			UpdateDirtyLoadSpanStatuses(configurationItemTypeImage.LoadSpan);
		}

		/// <summary>
		/// Deletes straight through the provider, with no check on other records.
		/// </summary>
		public static void Delete(Fenvolia.cSupport.Entities.ConfigurationItemTypeImage configurationItemTypeImage)
		{
			ValidateEntity(configurationItemTypeImage, "configurationItemTypeImage");

			using (Fenvolia.cSupport.Providers.ConfigurationItemTypeImageProvider provider = new Fenvolia.cSupport.Providers.ConfigurationItemTypeImageProvider())
			{
				provider.Delete(configurationItemTypeImage);
			}
		}
	}
}
