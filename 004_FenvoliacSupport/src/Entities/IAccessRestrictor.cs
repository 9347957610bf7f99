namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// Provides an interface to the access restrictors of work items.
    /// </summary>
    public interface IAccessRestrictor
    {
        /// <summary>
        /// Gets the display name of this access restrictor.
        /// </summary>
        string DisplayName { get; }
        /// <summary>
        /// Gets the access restrictor type.
        /// </summary>
        string RestrictorType { get; }
        /// <summary>
        /// Gets the combined identifier type.
        /// </summary>
        string IdentifierAndType { get; }
    }
}
