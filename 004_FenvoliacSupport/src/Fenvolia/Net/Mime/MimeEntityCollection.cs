using System.Collections.Generic;

namespace Fenvolia.Net.Mime
{
	/// <summary>
	/// The child entities of a multipart entity, in order.
	/// </summary>
	public class MimeEntityCollection
	{
		#region Fields

		private readonly MimeEntity owner;
		private readonly List<MimeEntity> entities = new List<MimeEntity>();

		#endregion

		#region Constructors

		internal MimeEntityCollection(MimeEntity owner)
		{
			this.owner = owner;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the child entities, in order.
		/// </summary>
		internal IList<MimeEntity> Entities
		{
			get { return this.entities; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Adds a new, empty text/plain entity at the end. An owner that is not multipart
		/// becomes multipart/mixed first, since only a multipart entity holds children.
		/// </summary>
		/// <returns>The new entity, for the caller to fill.</returns>
		public MimeEntity Add()
		{
			if (!(this.owner.Entity is MimeKit.Multipart))
			{
				this.owner.ContentType = MediaType_enum.Multipart_mixed;
			}

			MimeKit.MimePart part = new MimeKit.MimePart("text", "plain");
			((MimeKit.Multipart)this.owner.Entity).Add(part);
			MimeEntity child = new MimeEntity(part, this.owner);
			this.entities.Add(child);
			return child;
		}

		/// <summary>
		/// Adds a child entity read from a parsed message, whose MimeKit part is already in place.
		/// </summary>
		internal void Attach(MimeEntity child)
		{
			this.entities.Add(child);
		}

		#endregion
	}
}
