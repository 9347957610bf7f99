/*
 * Holds knowledge base settings in internal fields set elsewhere in the assembly and returns them
 * through read-only properties with no extra logic. String fields start empty rather than null.
 * Some property names differ from their fields: UsefulnessQuestion returns usefulnessQuestionText,
 * LabelComments returns labelCommentsTextbox.
 */
namespace Fenvolia.cSupport.Data.Proxy.Config
{
	public class KnowledgeConfig
	{
		#region Private Members
		internal bool useApproval;

		internal bool useRightAnswers;
		/// <summary>
		/// Returned unchanged by RightAnswersSearchOptions; its meaning depends on the
		/// RightAnswersSearchOption type.
		/// </summary>
		internal RightAnswersSearchOption rightAnswersSearchOptions;

		internal bool useFeedback;

		internal bool useUsefulness;
		internal string usefulnessQuestionText = "";

		internal bool showComments;
		internal string labelCommentsTextbox = "";

		internal bool useCustomFields;
		internal string customFieldsTabName = string.Empty;
		#endregion

		#region Public Accessors
		public bool UseApproval
		{
			get
			{
				return useApproval;
			}
		}

		public bool UseRightAnswers
		{
			get
			{
				return useRightAnswers;
			}
		}

		public RightAnswersSearchOption RightAnswersSearchOptions
		{
			get
			{
				return rightAnswersSearchOptions;
			}
		}

		public bool UseFeedback
		{
			get
			{
				return useFeedback;
			}
		}

		public bool UseUsefulness
		{
			get
			{
				return useUsefulness;
			}
		}

		public bool ShowComments
		{
			get
			{
				return showComments;
			}
		}

		public string UsefulnessQuestion
		{
			get
			{
				return usefulnessQuestionText;
			}
		}

		public string LabelComments
		{
			get
			{
				return labelCommentsTextbox;
			}
		}

		public bool UseCustomFields
		{
			get
			{
				return useCustomFields;
			}
		}

		public string CustomFieldsTabName
		{
			get
			{
				return customFieldsTabName;
			}
		}
		#endregion
	}
}
