using System;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.DomainObjects.Collections;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.DomainObjects
{
	/// <summary>
	/// Represents the state of a Support.DomainObjects.Category.
	/// </summary>
	public class Category : EntityBase
	{
		#region Fields

		private int _customFieldCollectionIdentifier;
		private int _parentIdentifier;
		private int _slaIdentifier;
		/// <summary>
		/// HasChildren is a stored flag, not computed from any collection, so whoever loads the
		/// category must keep it in step.
		/// </summary>
		private bool _hasChildren;
		private bool _isAvailableToCustomers;
		/// <summary>
		/// This is only a flag and nothing here removes the category.
		/// </summary>
		private bool _isPendingDeletion;
		private string _entry = string.Empty;
		private string _script = string.Empty;

		#endregion

		#region Constructors

		public Category()
		{
		}

		public Category(int identifier)
		{
			// The identifier is set through SetIdentifier rather than a base constructor.
			SetIdentifier(identifier);
		}

		#endregion

		#region Properties

		/// <summary>
		/// The category label.
		/// </summary>
		public string Entry
		{
			get { return _entry; }
			// The value is trimmed, and null stays null, so Entry and CallScript can be null
			// despite starting empty.
			set { _entry = value == null ? value : value.Trim(); }
		}


		/// <summary>
		/// The parent category's unique ID
		/// </summary>
		public int ParentIdentifier
		{
			get { return _parentIdentifier; }
			set { _parentIdentifier = value; }
		}

		/// <summary>
		/// The category's service level unique ID
		/// </summary>
		public int SlaIdentifier
		{
			get { return _slaIdentifier; }
			set { _slaIdentifier = value; }
		}

		/// <summary>
		/// Has sub-categories
		/// </summary>
		public bool HasChildren
		{
			get { return _hasChildren; }
			set { _hasChildren = value; }
		}

		/// <summary>
		/// The category's call script.
		/// </summary>
		public string CallScript
		{
			get { return _script; }
			set { _script = value == null ? value : value.Trim(); }
		}

		/// <summary>
		/// The category's custom field collection unique ID
		/// </summary>
		public int CustomFieldCollectionIdentifier
		{
			get { return _customFieldCollectionIdentifier; }
			set { _customFieldCollectionIdentifier = value; }
		}

		/// <summary>
		/// Category Appears on Customer Portal
		/// </summary>
		public bool AvailableToCustomers
		{
			get { return _isAvailableToCustomers; }
			set { _isAvailableToCustomers = value; }
		}

		/// <summary>
		/// Marked for deletion, not saved yet.
		/// </summary>
		public bool PendingDeletion
		{
			get { return _isPendingDeletion; }
			set { _isPendingDeletion = value; }
		}

		#endregion
	}
}
