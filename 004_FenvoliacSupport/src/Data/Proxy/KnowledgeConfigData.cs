/*
 * Holds knowledge base settings as public fields: approval and feedback switches, RightAnswers
 * search options, the usefulness question, the comments box label and the custom field tab name.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
    public class KnowledgeConfigData
    {
        public bool UseApproval;
        public bool UseRightAnswers;
        public Config.RightAnswersSearchOption RightAnswersSearchOptions;
        public bool UseFeedback;
        public bool useUsefulness;
        public string usefulnessQuestion;
        public bool showCommentsTextbox;
        public string labelCommentsTextBox;
        public bool useCustomFields;
        public string customFieldTabName;
    }
}
