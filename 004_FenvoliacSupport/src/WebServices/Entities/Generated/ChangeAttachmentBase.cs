/*
 * Fields of a change attachment. The conversion operator leaves Number null and CreatedDate at
 * DateTime.MinValue.
 */
using System;

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
    public abstract class ChangeAttachmentBase
    {
        public int Identifier;
        public string FileName;
        public string FileType;
        public int FileSize;
        public string Number;
        public byte[] FileData;
        public DateTime CreatedDate = DateTime.MinValue;

    }
}
