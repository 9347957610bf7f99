/*
 * Fields of the web-service ChangeStatus; each field other than Identifier is filled only when its
 * load span qualifies.
 */
using System;

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
    public abstract class ChangeStatusBase
    {
        public int Identifier;
        public string Label;
        public int Position;
        public string EudLabel;
        public ChangeStatusTypes Type;

    }
}
