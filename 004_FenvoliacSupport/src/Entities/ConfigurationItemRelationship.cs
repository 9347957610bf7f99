using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using System;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Entities {

	/// <summary>
	/// It is sometimes times useful to define a group relationship where both entities can
	/// have multiple labels describing the relationship between the two entities. An example is
	/// consider how two sites are related. The label for the first site should be
	/// "parent-child", while the second site's label would be "child-parent". Here is what the values
	/// would be in the ConfigurationItemRelationship object to facilitate that relationship:
	/// RelationshipID	Label	OppositeLabel	LineColor	OppositeLineColor	LineStyle	OppositeLineStyle	PendingDelete
	/// 1	parent-child	child-parent	white	white	1	0	false
	///  A line style value of zero indicates not to draw the line.
	/// </summary>
	public class ConfigurationItemRelationship : ConfigurationItemRelationshipBase {
		#region MEMBERS
		protected ConfigurationItemTypeCollection members;
		/// <summary>
		/// Position is a plain field. It is not part of the load span and is never lazily loaded or
		/// marked dirty. Its setter skips VerifyIsEditable, so it can change on a read-only
		/// relationship.
		/// </summary>
		private Int32 _position;
		public Int32 Position
		{
			get { return this._position; }
			set { this._position = value; }
		}
		#endregion

		#region CUSTOM PROPERTIES


		/// <summary>
		/// This is the list of ConfigurationItemTypes that belong to a RelationshipID.
		/// </summary>
		/// <remarks>
		/// This list of ConfigurationItemTypes will ALWAYS have a count of 2, one detailing each direction. Meaning that Position 1 will be the ConfigurationItemType if
		/// you visited the parent tier.  Position 2 will be the ConfigurationItemType if you visited the child tier.
		/// </remarks>
		public ConfigurationItemTypeCollection Members
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Members.State == LoadSpanState.NotLoaded) {
					if (!LoadSpan.Members.Load) {
						LogLazyLoad();
						LoadSpan.Members.Load = true;
					}
					// No cast is needed here because this is already the concrete type.
					Fenvolia.cSupport.Services.ConfigurationItemRelationshipService.Fill(this);
				}
				// This getter never returns null. A placeholder collection shares this entity's
				// Members span and starts empty, so a new relationship has no members until they
				// are added. Items are always read-only; the collection itself is locked only if
				// this entity already is.
				if (members == null) {
					this.members = new ConfigurationItemTypeCollection();
					LoadSpan.Members.Merge(this.members.LoadSpan);
					this.members.LoadSpan = LoadSpan.Members;
					this.members.IsListItemsReadOnly = true;
					if (IsReadOnly) {
						this.members.IsReadOnly = true;
					}
				}
				return members;
			}
			set
			{
				VerifyIsEditable();
				ConfigurationItemTypeCollection compareValue = value;
				if (IsLoading) {
					LoadSpan.Members.SetState(LoadSpanState.Loaded);
				} else if (LoadSpan.Members.State == LoadSpanState.NotLoaded || members != compareValue) {
					LoadSpan.Members.SetState(LoadSpanState.Dirty);
				}
				members = compareValue;
				if (members != null) {
					if (members.LoadSpan != LoadSpan.Members) {
						LoadSpan.Members.Merge(members.LoadSpan);
						members.LoadSpan = LoadSpan.Members;
					}
					// An assigned collection gets the same treatment, so its items cannot be
					// edited through this relationship.
					members.IsListItemsReadOnly = true;
					if (IsReadOnly) {
						members.IsReadOnly = true;
					}
				}
			}
		}

		#endregion

		#region CONSTRUCTORS

		/// <summary>
		/// Initializes a new instance of the <see cref="ConfigurationItemRelationship"/> class.
		/// </summary>
		public ConfigurationItemRelationship() : base(0) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="ConfigurationItemRelationship"/> class.
		/// </summary>
		/// <param name="identifier">The primary key value.</param>
		public ConfigurationItemRelationship(Int32 identifier) : base(identifier, new ConfigurationItemRelationshipLoadSpan(false)) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="ConfigurationItemRelationship"/> class.
		/// </summary>
		/// <param name="identifier">The primary key value.</param>
		/// <param name="configurationItemRelationshipLoadSpan">The load span.</param>
		public ConfigurationItemRelationship(Int32 identifier, ConfigurationItemRelationshipLoadSpan configurationItemRelationshipLoadSpan) : base(identifier, configurationItemRelationshipLoadSpan) { }


		#endregion

		#region METHODS

		/// <summary>
		/// This operation sets the entity in a read only state.  This means that the entity's properties and properties
		/// of any entity's that it contains cannot be modified.
		/// </summary>
		internal override void SetReadOnly() {
			base.SetReadOnly();
			// The collection is locked only once it exists. One created later is locked by the
			// getter's IsReadOnly check.
			if (this.members != null) this.members.IsReadOnly = true;
		}

		#endregion
	}
}
