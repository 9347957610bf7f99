using System;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.DomainObjects
{
	/// <summary>
	/// Represents the state of an Attachment.
	/// </summary>
	public class Attachment : EntityBase
	{
		#region Fields

		private string name = string.Empty;
		private string type = string.Empty;
		/// <summary>
		/// Size is stored separately from Data. Neither setter keeps it equal to Data.Length.
		/// </summary>
		private int size;
		private byte[] data;

		#endregion

		#region Constructors

		public Attachment()
		{
		}

		public Attachment(int identifier) : base(identifier)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// File name for attachment
		/// </summary>
		public string Name
		{
			get { return name; }
			// Surrounding whitespace is trimmed. Null is stored as null, so Name can be null even
			// though it starts empty.
			set { name = value == null ? value : value.Trim(); }
		}

		/// <summary>
		/// File type for attachment
		/// </summary>
		public string Type
		{
			get { return type; }
			set { type = value == null ? value : value.Trim(); }
		}

		/// <summary>
		/// Size of attachment (in bytes).
		/// </summary>
		public int Size
		{
			get { return size; }
			set { size = value; }
		}

		/// <summary>
		/// Binary attachment data for a file.
		/// </summary>
		public byte[] Data
		{
			get { return data; }
			set { data = value; }
		}

		#endregion

		public override string ToString()
		{
			// This returns null when Name was set to null.
			return Name;
		}
	}
}
