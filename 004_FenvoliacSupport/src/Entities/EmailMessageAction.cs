/*
 * Concrete email message action entity that adds only constructors to its generated base and
 * implements IAction from the rule processing library; the parameterless constructor gives
 * identifier 0.
 */
using Fenvolia.Util.RuleProcessing.Interfaces;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities
{
	public class EmailMessageAction : Generated.EmailMessageActionBase, IAction
	{
		public EmailMessageAction()
			: base( 0 )
		{
		}

		public EmailMessageAction( int identifier )
			: base( identifier, new EmailMessageActionLoadSpan( false ) )
		{
		}

		public EmailMessageAction( int identifier, EmailMessageActionLoadSpan emailMessageActionLoadSpan )
			: base( identifier, emailMessageActionLoadSpan )
		{
		}

		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}
	}
}
