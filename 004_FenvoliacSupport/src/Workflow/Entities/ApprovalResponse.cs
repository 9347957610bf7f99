using System;
using System.Runtime.Serialization;

namespace Fenvolia.cSupport.Workflow.Entities
{
	/// <summary>
	/// An answer given in an approval cycle: who answered, the representative who overrode the
	/// approver if any, and the comment.
	/// </summary>
	[Serializable]
	[DataContract(Namespace = "http://fenvolia.example/workflow/")]
	public class ApprovalResponse
	{
		private Approver approver;
		private Approver overrider;
		private string comment = string.Empty;

		#region Constructors

		/// <summary>
		/// Creates a response with no approver, no overrider and an empty comment.
		/// </summary>
		public ApprovalResponse()
		{
		}

		/// <summary>
		/// Creates a response with no overrider.
		/// </summary>
		/// <param name="approver">The approver who answered.</param>
		/// <param name="comment">The comment; null is stored as empty.</param>
		public ApprovalResponse(Approver approver, string comment)
			: this(approver, null, comment)
		{
		}

		/// <summary>
		/// Creates a response.
		/// </summary>
		/// <param name="approver">The approver who answered, or on whose behalf the overrider answered.</param>
		/// <param name="overrider">The representative who answered for the approver, or null.</param>
		/// <param name="comment">The comment; null is stored as empty.</param>
		public ApprovalResponse(Approver approver, Approver overrider, string comment)
		{
			this.approver = approver;
			this.overrider = overrider;
			this.Comment = comment;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the approver who answered. Null when the response has no approver.
		/// </summary>
		[DataMember]
		public Approver Approver
		{
			get { return approver; }
			set { approver = value; }
		}

		/// <summary>
		/// Gets or sets the representative who answered for the approver. Null when nobody
		/// overrode the approver.
		/// </summary>
		[DataMember]
		public Approver Overrider
		{
			get { return overrider; }
			set { overrider = value; }
		}

		/// <summary>
		/// Gets or sets the comment. Null is stored as empty.
		/// </summary>
		[DataMember]
		public string Comment
		{
			get { return comment == null ? string.Empty : comment; }
			set { comment = value == null ? string.Empty : value; }
		}

		#endregion
	}
}
