/*
 * Adds constructors, Base64 decoding of the stored connection password and a SetReadOnly override
 * to the generated LDAP definition entity.
 */
using System;
using System.Text;

using Fenvolia.cSupport.WebServices.Entities;

namespace Fenvolia.cSupport.Entities 
{
    public class LdapDefinition : Generated.LdapDefinitionBase
    {
        #region Contructors
        public LdapDefinition() : base(default(int))
        {
        }

        /// <summary>
        /// Supplies a new load span built with false when only an identifier is given.
        /// </summary>
        public LdapDefinition(int identifier)
            : base(identifier, new LoadSpans.LdapDefinitionLoadSpan(false))
        {
        }

        public LdapDefinition(int identifier, Fenvolia.cSupport.Entities.LoadSpans.LdapDefinitionLoadSpan ldapDefinitionLoadSpan)
            : base(identifier, ldapDefinitionLoadSpan)
        {
        }

        #endregion

        #region Public Custom Methods
        /// <summary>
        /// Decrypts the stored connection pass word.
        /// </summary>
        /// <value></value>
        public string DecryptedPassword
        {
            get
            {
                // Reads Password as Base64 and turns the bytes into UTF-8 text; invalid Base64
                // throws FormatException and a null Password throws ArgumentNullException.
                return Encoding.UTF8.GetString(Convert.FromBase64String(this.Password));
            }
        }
        #endregion

        #region Overrides / Overloads

        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }

        #endregion
    }
}
