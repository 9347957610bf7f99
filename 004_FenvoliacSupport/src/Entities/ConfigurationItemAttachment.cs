/*
 * Concrete attachment entity for configuration items; its constructors pass an identifier and an
 * optional load span to ConfigurationItemAttachmentBase, which holds the file fields and their
 * lazy loading.
 */
using System;
using System.Data.Common;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
	public class ConfigurationItemAttachment: ConfigurationItemAttachmentBase
	{
		#region ConfigurationItemAttachment()
		/// <summary>
		/// constructor
		/// </summary>
		public ConfigurationItemAttachment() : base(0)
		{ }
		/// <summary>
		/// constructor
		/// </summary>
		public ConfigurationItemAttachment(Int32 identifier) : base(identifier, new ConfigurationItemAttachmentLoadSpan(false))
		{ }
		/// <summary>
		/// constructor
		/// </summary>
		public ConfigurationItemAttachment(Int32 identifier, ConfigurationItemAttachmentLoadSpan configurationItemAttachmentLoadSpan) : base(identifier, configurationItemAttachmentLoadSpan)
		{ }
		#endregion

		/// <summary>
		/// Adds nothing to the base read-only handling, since this type holds no collections of its
		/// own.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}
	}
}
