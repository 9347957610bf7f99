/*
 * Exposes a company record as a WCF data contract and converts the internal company entity into
 * it. The explicit conversion always copies Identifier. It then walks the entity's LoadSpan field
 * by field and copies a value only when that field was requested or is no longer NotLoaded;
 * anything else keeps its default, which is null for every other property here. The primary
 * contact and primary group are cast to the API Customer and Group types rather than being exposed
 * as entity types.
 */
using System.Runtime.Serialization;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Api.Entities {
    [DataContract(Namespace="http://fenvolia.com/")]
    public class Company {
        /// <summary>
        /// This is the only member the conversion copies without a LoadSpan check, so a converted
        /// company always carries its key even when nothing else was loaded.
        /// </summary>
        private int _identifier;

        [DataMember]
        public int Identifier {
            get { return _identifier; }
            set { _identifier = value; }
        }
        private string _name;


        [DataMember]
        public string Name {
            get { return _name; }
            set { _name = value; }
        }

        private string _number;


        [DataMember]
        public string Number {
            get { return _number; }
            set { _number = value; }
        }


        private string _phone;

        [DataMember]
        public string Phone {
            get { return _phone; }
            set { _phone = value; }
        }

        private string _location;

        [DataMember]
        public string Location {
            get { return _location; }
            set { _location = value; }
        }

        private string _industry;

        [DataMember]
        public string Industry {
            get { return _industry; }
            set { _industry = value; }
        }

        private string _region;

        [DataMember]
        public string Region {
            get { return _region; }
            set { _region = value; }
        }
        
        private string _comments;

        [DataMember]
        public string Comments {
            get { return _comments; }
            set { _comments = value; }
        }

        private string _streetAddress1;

        [DataMember]
        public string StreetAddress1 {
            get { return _streetAddress1; }
            set { _streetAddress1 = value; }
        }

        private string _streetAddress2;

        [DataMember]
        public string StreetAddress2 {
            get { return _streetAddress2; }
            set { _streetAddress2 = value; }
        }

        private string _streetAddress3;

        [DataMember]
        public string StreetAddress3 {
            get { return _streetAddress3; }
            set { _streetAddress3 = value; }
        }

        private string _streetAddressCity;

        [DataMember]
        public string StreetAddressCity {
            get { return _streetAddressCity; }
            set { _streetAddressCity = value; }
        }

        private string _streetAddressState;

        [DataMember]
        public string StreetAddressState {
            get { return _streetAddressState; }
            set { _streetAddressState = value; }
        }

        private string _streetAddressPostalCode;

        [DataMember]
        public string StreetAddressPostalCode {
            get { return _streetAddressPostalCode; }
            set { _streetAddressPostalCode = value; }
        }

        private string _streetAddressCountry;

        [DataMember]
        public string StreetAddressCountry {
            get { return _streetAddressCountry; }
            set { _streetAddressCountry = value; }
        }

        /// <summary>
        /// Holds an API Customer, not the entity type. The conversion fills it through a cast and
        /// leaves it null when the contact's span is neither requested nor loaded.
        /// </summary>
        private Customer _primaryContact;

        [DataMember]
        public Customer PrimaryContact {
            get { return _primaryContact; }
            set { _primaryContact = value; }
        }

		/// <summary>
		/// Like PrimaryContact, the conversion fills this by a cast and leaves it null when the
		/// group's span is neither requested nor loaded.
		/// </summary>
		private Group _primaryGroup;

		[DataMember]
		public Group PrimaryGroup {
			get { return _primaryGroup; }
			set { _primaryGroup = value; }
		}

        /// <summary>
        /// Requires a non-null entity and LoadSpan, because both are read before any test. Each if
        /// passes when the span entry's Load flag is true or its State is anything other than
        /// NotLoaded; either one is enough. Example: Phone with Load false and State NotLoaded is
        /// skipped, so company.Phone stays null, while Name with Load true is copied even if its
        /// State is still NotLoaded.
        /// </summary>
        public static explicit operator Company(Fenvolia.cSupport.Entities.Company companyEntity) {
			Company company = new Company();

			company.Identifier = companyEntity.Identifier;

			if (companyEntity.LoadSpan.Name.Load || companyEntity.LoadSpan.Name.State != LoadSpanState.NotLoaded) {
				company.Name = companyEntity.Name;
			}

			if (companyEntity.LoadSpan.Number.Load || companyEntity.LoadSpan.Number.State != LoadSpanState.NotLoaded) {
				company.Number = companyEntity.Number;
			}

			if (companyEntity.LoadSpan.Phone.Load || companyEntity.LoadSpan.Phone.State != LoadSpanState.NotLoaded) {
				company.Phone = companyEntity.Phone;
			}

			if (companyEntity.LoadSpan.Location.Load || companyEntity.LoadSpan.Location.State != LoadSpanState.NotLoaded) {
				company.Location = companyEntity.Location;
			}

			if (companyEntity.LoadSpan.Industry.Load || companyEntity.LoadSpan.Industry.State != LoadSpanState.NotLoaded) {
				company.Industry = companyEntity.Industry;
			}

			if (companyEntity.LoadSpan.Region.Load || companyEntity.LoadSpan.Region.State != LoadSpanState.NotLoaded) {
				company.Region = companyEntity.Region;
			}

			if (companyEntity.LoadSpan.Comments.Load || companyEntity.LoadSpan.Comments.State != LoadSpanState.NotLoaded) {
				company.Comments = companyEntity.Comments;
			}
			
			// The address fields follow the same rule one by one, so a partly loaded address can
			// arrive with some lines set and others null.
			if (companyEntity.LoadSpan.StreetAddress1.Load || companyEntity.LoadSpan.StreetAddress1.State != LoadSpanState.NotLoaded) {
				company.StreetAddress1 = companyEntity.StreetAddress1;
			}
			
			if (companyEntity.LoadSpan.StreetAddress2.Load || companyEntity.LoadSpan.StreetAddress2.State != LoadSpanState.NotLoaded) {
				company.StreetAddress2 = companyEntity.StreetAddress2;
			}
			
			if (companyEntity.LoadSpan.StreetAddress3.Load || companyEntity.LoadSpan.StreetAddress3.State != LoadSpanState.NotLoaded) {
				company.StreetAddress3 = companyEntity.StreetAddress3;
			}
			
			if (companyEntity.LoadSpan.StreetAddressCity.Load || companyEntity.LoadSpan.StreetAddressCity.State != LoadSpanState.NotLoaded) {
				company.StreetAddressCity = companyEntity.StreetAddressCity;
			}
			
			if (companyEntity.LoadSpan.StreetAddressState.Load || companyEntity.LoadSpan.StreetAddressState.State != LoadSpanState.NotLoaded) {
				company.StreetAddressState = companyEntity.StreetAddressState;
			}
			
			if (companyEntity.LoadSpan.StreetAddressPostalCode.Load || companyEntity.LoadSpan.StreetAddressPostalCode.State != LoadSpanState.NotLoaded) {
				company.StreetAddressPostalCode = companyEntity.StreetAddressPostalCode;
			}
			
			if (companyEntity.LoadSpan.StreetAddressCountry.Load || companyEntity.LoadSpan.StreetAddressCountry.State != LoadSpanState.NotLoaded) {
				company.StreetAddressCountry = companyEntity.StreetAddressCountry;
			}

			// The cast sits inside the check, so a contact whose span is neither requested nor
			// loaded is never read from the entity or converted.
			if (companyEntity.LoadSpan.PrimaryContact.Load || companyEntity.LoadSpan.PrimaryContact.State != LoadSpanState.NotLoaded) {
				company.PrimaryContact = (Customer)companyEntity.PrimaryContact;
			}

			if (companyEntity.LoadSpan.PrimaryGroup.Load || companyEntity.LoadSpan.PrimaryGroup.State != LoadSpanState.NotLoaded) {
				company.PrimaryGroup = (Group)companyEntity.PrimaryGroup;
			}

            // A new property on this class needs both a DataMember attribute to be serialized and
            // a matching guarded copy above to be filled from the entity.
            return company;
        }
    }
}
