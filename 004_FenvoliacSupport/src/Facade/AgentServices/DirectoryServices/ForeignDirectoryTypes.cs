namespace Fenvolia.cSupport.Facade.AgentServices.DirectoryServices
{
  /// <summary>
  /// The directories a ForeignDirectory synchronises customers from. A synchronised customer's
  /// Source is set to (int)Type, so the values are those of CustomerSource.
  /// </summary>
  public enum ForeignDirectoryTypes
  {
    AD = 1000,
    LDAP = 1001,
    NAB = 1002,
    CRM = 1004,
    RDB = 1006,

    /// <summary>The agents and directory pages' names for the same directories.</summary>
    Ldap = LDAP,
    LotusNotes = NAB,
    MicrosoftCRM = CRM,
    RelationalDatabase = RDB
  }
}
