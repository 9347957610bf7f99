/*
 * Pairs a message's numeric UID with its parsed MIME content.
 */
using Fenvolia.Net.Mime;

namespace Fenvolia.cSupport.Facade.AgentServices.EmailProcessing
{
    class IMAPMessage
    {
        public long MessageUID { get; set; }
        public Mime MessageMime { get; set; }
    }
}
