/*
 * Carries an error message and a category across the service boundary as a plain data contract
 * rather than a thrown exception; both members are serialized and can be set after construction.
 */
using System.Runtime.Serialization;

namespace Fenvolia.cSupport.Api.Contracts
{
   [DataContract(Namespace = "http://fenvolia.example/")]
   public class FenvoliaApiServiceException
   {
      public FenvoliaApiServiceException(string message)
      {
         _message = message;
      }

      private string _message;
      /// <summary>
      /// Holds Unexpected, the first member with value 0, until Type is set.
      /// </summary>
      private FenvoliaApiServiceException.Types _type;

      #region Properties ------------------------------------
      [DataMember]
      public string Message
      {
         get { return _message; }
         set { _message = value; }
      }
      [DataMember]
      public FenvoliaApiServiceException.Types Type
      {
         get { return _type; }
         set { _type = value; }
      }
      #endregion --------------------------------------------

      #region Nested Classes --------------------------------
      /// <summary>
      /// Each member is marked EnumMember so the serializer writes it by name.
      /// </summary>
      [DataContract(Namespace = "http://fenvolia.example/")]
      public enum Types
      {
         [EnumMember]
         Unexpected,
         [EnumMember]
         DuplicateEntry,
         [EnumMember]
         EntryNotFound
      }
      #endregion --------------------------------------------
   }
}
