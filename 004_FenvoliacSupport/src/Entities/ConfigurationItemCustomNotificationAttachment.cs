/*
 * Concrete attachment entity with no state of its own: its constructors pass an identifier, and
 * optionally a load span, to the generated base, and SetReadOnly simply calls the base.
 */
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Generated;


using Fenvolia.cSupport.Entities.LoadSpans;
namespace Fenvolia.cSupport.Entities
{
public class ConfigurationItemCustomNotificationAttachment : Fenvolia.cSupport.Entities.Generated.ConfigurationItemCustomNotificationAttachmentBase
{
	/// <summary>
	/// Uses identifier 0 and no load span, so the base constructors build a default span with
	/// false.
	/// </summary>
	public ConfigurationItemCustomNotificationAttachment() : base(0)
	{
	}
	
	public ConfigurationItemCustomNotificationAttachment(int identifier) : base(identifier, new Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemCustomNotificationAttachmentLoadSpan(false))
	{
	}

	public ConfigurationItemCustomNotificationAttachment(int identifier, Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemCustomNotificationAttachmentLoadSpan configurationItemCustomNotificationAttachmentLoadSpan) : base(identifier, configurationItemCustomNotificationAttachmentLoadSpan)
	{
	}
	internal override void SetReadOnly()
	{
		base.SetReadOnly();
	}
}
}
