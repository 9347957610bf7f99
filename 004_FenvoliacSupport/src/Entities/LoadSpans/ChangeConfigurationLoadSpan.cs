using System.Linq;
using System.Linq.Expressions;
using System.Net.Sockets;
using System.Transactions;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
    /// <summary>
    /// An abstraction of ChangeConfiguration designed to restrict what properties
    /// are or are not populated. Used to mitigate server load and network traffic generated
    /// by XmlSerialization
    /// </summary>
    public class ChangeConfigurationLoadSpan : ChangeConfigurationLoadSpanBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeConfigurationLoadSpan"/> class
        /// </summary>
        public ChangeConfigurationLoadSpan()
            : this(false, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeConfigurationLoadSpan"/> class
        /// </summary>
        /// <param name="loadAllProperties">if set to <c>true</c> all properties will be loaded
        /// otherwise none will be</param>
        public ChangeConfigurationLoadSpan(bool loadAllProperties)
            : this(loadAllProperties, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeConfigurationLoadSpan"/> class
        /// </summary>
        /// <param name="loadAllProperties">if set to <c>true</c> all properties will be loaded
        /// otherwise none will be</param>
        /// <param name="instantiatingLoadSpan">The instantiating load span.</param>
        internal ChangeConfigurationLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeConfigurationLoadSpan"/> class
        /// from a given instance of <see cref="ChangeConfigurationLoadSpan"/>
        /// </summary>
        /// <param name="loadSpan">The instance to copy</param>
        internal ChangeConfigurationLoadSpan(ChangeConfigurationLoadSpan loadSpan)
            : base(loadSpan)
        {
        }

        /// <summary>
        /// Gets a value indicating whether any property on this instance, or any of the
        /// instances it references, are set to load
        /// </summary>
        /// <value><c>true</c> if [load properties]; otherwise, <c>false</c>.</value>
        internal override bool LoadProperties
        {
            get
            {
                // Defers entirely to the base check; this type adds no members of its own to
                // consider.
                return base.LoadProperties;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance (or a reference) is dirty, meaning a property
        /// on this instance or the reference has been modified
        /// </summary>
        /// <value><c>true</c> if this instance is dirty; otherwise, <c>false</c>.</value>
        public bool IsDirty
        {
            get
            {
                // Only this instance's direct members are checked. A Dirty field nested inside a
                // reference such as DefaultSla leaves this false unless that reference's own State
                // is Dirty.
                if (this.IsBaseDirty)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance only (not including references under this one)
        /// is dirty, meaning a property has been modified
        /// </summary>
        /// <value><c>true</c> if this instance is dirty; otherwise, <c>false</c>.</value>
        private bool IsBaseDirty
        {
            get
            {
                // This private member hides the inherited internal IsBaseDirty inside this class,
                // so IsDirty reads it here. It only forwards to the base.
                return (base.IsBaseDirty);
            }
        }

        /// <summary>
        /// Merges the specified instance of ChangeConfigurationLoadSpan with this instance.
        /// </summary>
        /// <param name="loadSpan">The ChangeConfigurationLoadSpan to merge.</param>
        internal override void Merge(ChangeConfigurationLoadSpan loadSpan)
        {
            // All merge rules live in the base. Only another ChangeConfigurationLoadSpan can be
            // passed, and null throws in the base.
            base.Merge(loadSpan);
        }

        /// <summary>
        /// Loads every property in this load span and references
        /// </summary>
        public override void LoadAllProperties()
        {
            // Forwards to the base, which flags every direct member and each reference's own flag,
            // but not members inside the references.
            base.LoadAllProperties();
        }
    }
}
