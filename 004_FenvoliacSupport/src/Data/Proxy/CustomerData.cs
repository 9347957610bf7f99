/*
 * Plain data-carrier classes for customer records. CustomerData holds one customer's contact,
 * login, company and incident-visibility values as public fields. ForeignCustomerData adds import
 * timestamps, a sync key, a company name and custom fields. CustomerAttachmentData carries one
 * file's name, type, size and bytes.
 */
using System;
using System.Xml.Serialization;
using System.Data;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Data.Proxy
{
	public class CustomerData
	{
		public int ID;
		public Guid GUID;
		public string FirstName;
		public string LastName;
		public string Phone;
		public string Fax;
		public string Cellular;
		public string Location;
		public int SLAID;
		public string Email;
		public string Department;
		public string Address1;
		public string Address2;
		public string Address3;
		public string City;
		public string State;
		public string ZIP;
		public string Country;
		public int CompanyIdentifier;
		public string Title;
		public string Manager;
		public string Comments;
		public string Login;
		public string SecondaryLogin;
		public string Password;
		public bool IsApproved;
		public int Source;
		public string CustomerNumber;
		public bool CanViewCompanyIncidents;
		public bool CanViewDeptIncidents;
		public bool CanViewLocIncidents;
		public bool CanViewGroupIncidents;
    /// <summary>
    /// XmlIgnore makes XmlSerializer skip this collection, so it stays null on an instance built by
    /// XML deserialization.
    /// </summary>
    [XmlIgnore]
    public GroupCollection Groups;
    [XmlIgnore]
    public CustomerCollection OthersToNotify;
		
		public CustomerData()
		{
			// Each new instance gets a fresh random Guid, including instances that XmlSerializer
			// creates; a GUID present in the XML then replaces it.
			GUID = Guid.NewGuid();
		}
	}

	public class CustomerSyncSource
	{
		public int Identifier;
		public int Souce;		//Knowledge Source Identifier
		public int Position;	//Position and priority of this source relative to others in the knowledge base with similar identifiers

		public CustomerSyncSource()
		{
		}
	}

	/// <summary>
	/// Inherits every CustomerData field, and its constructor also runs the base constructor that
	/// assigns a new GUID.
	/// </summary>
	public class ForeignCustomerData : CustomerData
	{
		public DateTime Created;
		public DateTime Modified;
		public DateTime Expires;	//Used on import to cleanly handle customers who have left the source database
		public string SyncKey;
		public string CompanyName;
		public DataSet CustomFields;
		public string GroupName;

		public ForeignCustomerData()
		{
		}
	}

	public class CustomerAttachmentData
	{
		public int ID;
		public string FileName;
		public string FileType;
		public int FileSize;
		public byte[] FileData;
		
		public CustomerAttachmentData()
		{
		}
	}
}
