
/*
 * Defines the service-level-agreement shape the API serializes, plus an explicit conversion from
 * the internal entity. The conversion always copies the identifier and copies the name only when
 * the entity's load span has it requested or in a state other than NotLoaded.
 */
namespace Fenvolia.cSupport.Api.Entities
{
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://fenvolia.com/")]
    public class ServiceLevelAgreement
    {
        private int _identifier;
        [System.Runtime.Serialization.DataMemberAttribute]
        public int Identifier
        {
            get { return _identifier; }
            set { _identifier = value; }
        }

        private string _name;
        [System.Runtime.Serialization.DataMemberAttribute]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public static explicit operator ServiceLevelAgreement(Fenvolia.cSupport.Entities.ServiceLevelAgreement serviceLevelAgreementEntity)
        {
            ServiceLevelAgreement serviceLevelAgreement = new ServiceLevelAgreement();
            serviceLevelAgreement.Identifier = serviceLevelAgreementEntity.Identifier;
            // If neither condition holds, Name stays null in the result.
            if ((serviceLevelAgreementEntity.LoadSpan.Name.Load == true) || (serviceLevelAgreementEntity.LoadSpan.Name.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
            {
                serviceLevelAgreement.Name = serviceLevelAgreementEntity.Name;
            }
            return serviceLevelAgreement;
        }
    }
}
