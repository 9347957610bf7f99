using Fenvolia.cSupport.Entities.LoadSpans.Generated;
 
namespace Fenvolia.cSupport.Entities.LoadSpans
{ 
	/// <summary> 
	/// LdapDefinitionLoadSpan is used to customize the properties you load on a 
	/// given object.  By default only the primary key, a display name and common 
	/// properties for the given object will be populated. 
	/// 
	/// Use this class to load additional properties, by setting properties to true. 
	/// To load all JOINED object properties, use the LoadAllProperties method on this 
	/// class. 
	/// </summary> 
	public class LdapDefinitionLoadSpan : LdapDefinitionLoadSpanBase 
	{
        /// <summary>
        /// Constructor that creates an instance of LdapDefinitionLoadSpan.
        /// </summary>
        public LdapDefinitionLoadSpan() : this(false, null) { }

        /// <summary>
        /// Constructor that controls all settings on LdapDefinitionLoadSpan.
        /// </summary>
        /// <param name="loadAllProperties">If set to true, automatically flag all the properties in the load span to load, including the joined properties.</param>
        public LdapDefinitionLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) { }

        /// <summary>
        /// Constructor intended for use internally by SmartObjects.
        /// </summary>
        /// <param name="loadAllProperties">If set to true, automatically flag all the properties in the load span to load, including the joined properties.</param>
        /// <param name="instantiatingLoadSpan">The parent LoadSpan that this LdapDefinitionLoadSpan instance is rooted on.</param>
        internal LdapDefinitionLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }

        /// <summary>
        /// Internal constructor.
        /// </summary>
        internal LdapDefinitionLoadSpan(LdapDefinitionLoadSpan loadSpan)
            : base(loadSpan 
					)
        {
        }

		LoadSpanProperty _decryptedPassword;

		/// <summary>
		/// Gets the LoadSpanProperty that is used to load the encrypted Password.
		/// </summary>
		public LoadSpanProperty DecryptedPassword
		{
			get
			{
				// The handler is attached only at creation, so it is wired exactly once per span
				// instance.
				if (this._decryptedPassword == null)
				{
					this._decryptedPassword = new LoadSpanProperty(this); 
					// When DecryptedPassword is flagged, the handler flags Password. The stored
					// value is then always requested along with the decrypted one.
					this._decryptedPassword.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(DecryptedPassword_LoadSetTrue);
				}

				return this._decryptedPassword;
			}
		} 

		internal override bool LoadProperties
		{
			get
			{
				// Only base flags are consulted. A DecryptedPassword request shows up here through
				// the Password flag that its handler sets.
				return base.LoadProperties; 
			}
		} 

        /// <summary>
        /// Returns true if any properties on this load span or its children 
        /// are dirty. 
        /// </summary>
		public bool IsDirty
		{
			get
			{
				return base.IsBaseDirty; 
			}
		}

        /// <summary>
        /// Returns true if any properties on this load span are dirty--not including
        /// its children.
        /// </summary>
		private bool IsBaseDirty
		{
			get
			{
				return true;
			}
		} 

		/// <summary> 
		/// Used internally to merge two trees of LdapDefinitionLoadSpan 
		/// objects. 
		/// </summary> 
		/// <param name="loadSpan">The subclassed object whose properties will be pulled in.</param> 
		internal override void Merge(LdapDefinitionLoadSpan loadSpan) 
		{ 
			// The base performs the whole merge. This class declares no joined spans.
			base.Merge(loadSpan); 
		}

        /// <summary>
        /// Loads all properties on an object.
        /// </summary>
        public override void LoadAllProperties()
        {
            // Only the base fields are flagged. No joined span is declared on this type.
            base.LoadAllProperties();

        }

		/// <summary>
		/// Raised by DecryptedPassword's LoadSetTrue. It turns a request for the decrypted value
		/// into a request for Password.
		/// </summary>
		private void DecryptedPassword_LoadSetTrue()
		{
			this.Password.Load = true; 
		} 
    }
}
