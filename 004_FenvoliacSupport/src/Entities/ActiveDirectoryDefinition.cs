using System;
using System.Text;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// This class represents a single Active Directory Definition to used for
	/// synchronizing users of cSupport with a domain.
	/// <para>
	/// ActiveDirectoryDefinition instances MUST BE retrieved via the
	/// <see cref="Fenvolia.cSupport.Services.ActiveDirectoryDefinitionService"/>
	/// </para>
	/// </summary>
	public class ActiveDirectoryDefinition : Entities.Generated.ActiveDirectoryDefinitionBase
	{
		#region Constructors and Destructors
		/// <summary>
		/// Instantiates a new object.
		/// </summary>
		public ActiveDirectoryDefinition() : base(0) { }

		/// <summary>
		/// Instantiates a new object with the given identifier.
		/// </summary>
		public ActiveDirectoryDefinition(int identifier) : base(identifier, new ActiveDirectoryDefinitionLoadSpan(false)) { }

		public ActiveDirectoryDefinition(int identifier, ActiveDirectoryDefinitionLoadSpan activeDirectoryDefinitionLoadSpan)
			: base(identifier, activeDirectoryDefinitionLoadSpan) { }



		#endregion

		public string DecryptedPassword
		{
			get
			{
				return System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(Password));
			}
		}

		#region Internal Methods
		/// <summary>
		/// This marks the Entity as ReadOnly to prevent it from being modified.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}
		#endregion


	}
}
