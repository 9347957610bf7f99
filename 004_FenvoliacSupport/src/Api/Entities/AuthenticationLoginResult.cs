/*
 * Returns the outcome of a rep login to API callers: an authentication state and the rep's
 * identifier.
 */
using System.Runtime.Serialization;

namespace Fenvolia.cSupport.Api.Entities
{
   [DataContract(Namespace = "http://fenvolia.example/")]
   public class AuthenticationLoginResult
   {
      /// <summary>
      /// Defaults to NotAuthenticated, the member numbered 0, when nothing sets it.
      /// </summary>
      private AuthenticationLoginResult.State _repAuthenticationState;
      private int _repIdentifier;

      #region Properties ------------------------------------
      [DataMember]
      public State RepAuthenticationState
      {
         get { return _repAuthenticationState; }
         set { _repAuthenticationState = value; }
      }
      [DataMember]
      public int RepIdentifier
      {
         get { return _repIdentifier; }
         set { _repIdentifier = value; }
      }
      #endregion --------------------------------------------
      #region Nested Classes --------------------------------
      /// <summary>
      /// Each value is numbered explicitly, so its integer form stays fixed if the members are
      /// reordered.
      /// </summary>
      public enum State
      {
         NotAuthenticated = 0,
         Authenticated = 1,
         LicenseSessionsExceeded = 2,
         AccessDenied = 3
      }
      #endregion --------------------------------------------
   }
}
