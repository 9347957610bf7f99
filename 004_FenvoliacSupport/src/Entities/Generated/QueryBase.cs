/*
 * Holds a query's stored settings as properties that load lazily and track changes. Each getter
 * checks three things: the entity is not loading, it is not new, and the property's entry in the
 * QueryLoadSpan is Unloaded. If all hold, the getter flags the entry, logs the lazy load the first
 * time, and calls QueryService.Fill on the entity cast to Query, then returns the backing field.
 * Each setter calls VerifyIsEditable first. It then marks the entry Loaded while the entity is
 * loading, or Dirty when the value changes or was never loaded. The Author entry is shared with
 * the author's own load span, and SetReadOnly is passed on to the author.
 */
namespace Fenvolia.cSupport.Entities.Generated
{
	using System;

	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Services;

	/// <summary>
	/// The getters cast this to Query, so the lazy-load path works only when the runtime type is
	/// Query or derives from it.
	/// </summary>
	public abstract class QueryBase : EntityBase
	{
		/// <summary>
		/// A new entity, or one still loading, returns these false values unless they were set,
		/// because the getters skip Fill in those cases.
		/// </summary>
		protected Boolean categorized = false;
		protected Boolean teamQuery = false;
		protected Boolean isCustom = false;
		protected Boolean enabled = false;
		
		/// <summary>
		/// Null until set or until the Author getter replaces it with an empty read-only
		/// SupportRepresentative, so that getter never returns null.
		/// </summary>
		protected SupportRepresentative author = null;
		
		/// <summary>
		/// Holds the load and change state of each property. It is read through LoadSpan, which
		/// rebuilds it if null, and only SetLoadSpan replaces it wholesale.
		/// </summary>
		private QueryLoadSpan loadSpan;


		/// <summary>
		/// Chains to identifier 0 with no load span, so the default span built with false is used.
		/// </summary>
		public QueryBase() : this(0)
		{ }

		public QueryBase(Int32 identifier) : this(identifier, null)
		{ }

		/// <summary>
		/// A non-null span is not stored as given: a new QueryLoadSpan is built from it, so later
		/// state changes on this entity go to that new instance rather than to the caller's object.
		/// </summary>
		public QueryBase(Int32 identifier, QueryLoadSpan queryLoadSpan) : base(identifier)
		{
			if (queryLoadSpan == null)
			{
				this.loadSpan = new QueryLoadSpan(false);
			}
			else
			{
				this.loadSpan = new QueryLoadSpan(queryLoadSpan);
			}
		}

	
		/// <summary>
		/// Never returns null, so the property accessors below can reach each entry without checks;
		/// a default span is recreated if the field is empty.
		/// </summary>
		public QueryLoadSpan LoadSpan
		{
			get
			{
				if (this.loadSpan == null)
				{
					this.loadSpan = new QueryLoadSpan(false);
				}

				return this.loadSpan;
			}
		}

		/// <summary>
		/// String fields start as String.Empty rather than null, matching the setters, which store
		/// a null assignment as String.Empty.
		/// </summary>
		protected String viewName = String.Empty;
		protected String baseViewName = String.Empty;
		protected String displayName = String.Empty;
		protected String query = String.Empty;
		protected String permissionsAssigneeColumnName = String.Empty;
		protected String permissionsAuthorColumnName = String.Empty;
		protected String permissionsGroupColumnName = String.Empty;
		protected String permissionsLocationColumnName = String.Empty;
		protected String rowHighlightColumn = String.Empty;
		protected String rowHighlightCondition = String.Empty;
		protected String rowHighlightColor = String.Empty;
		protected String staticQuickSearchFields = String.Empty;
		protected String repGroupAccessTable = String.Empty;
		protected String categoryGroupAccessColumnName = String.Empty;

		/// <summary>
		/// A new entity, or one still loading, returns DateTime.MinValue here unless a date was
		/// set, since no Fill happens then.
		/// </summary>
		protected DateTime modifiedDate = DateTime.MinValue;
		protected String subfolder = String.Empty;
		/// <summary>
		/// Module starts at QueryEngineModule.None under the same terms as the other fields.
		/// </summary>
		protected QueryEngineModule module = QueryEngineModule.None;

		public virtual String ViewName
		{
			get
			{
				// Every getter below follows this rule. The Load flag gates only the logging, so
				// if Fill leaves the entry Unloaded, a later read calls Fill again but logs
				// nothing.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.ViewName.State == LoadSpanState.Unloaded)
				{
					// First lazy read of this property: the load is logged once and the Load flag
					// is set, so later reads skip the log.
					if (!this.LoadSpan.ViewName.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ViewName.Load = true;
					}

					// The field is returned whatever Fill did; if Fill leaves viewName unset, the
					// current value, String.Empty at first, comes back.
					QueryService.Fill((Query)this);
				}

				return this.viewName;
			}
			set
			{
			   // Runs ahead of any change to the value or its state, so if it throws, neither is
			   // touched.
			   this.VerifyIsEditable();

				// Null becomes String.Empty and whitespace is trimmed, so " Open " and "Open"
				// count as the same value for change tracking.
				var newValue = value == null ? String.Empty : value.Trim();
				// While loading, the value comes from storage, so the entry becomes Loaded, never
				// Dirty, even if it differs from the old field.
				if (this.IsLoading)
				{
				   this.LoadSpan.ViewName.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ViewName.State == LoadSpanState.Unloaded | this.viewName != newValue)
				{
				   // Example: the entry is Loaded with viewName "Open"; setting " Open " trims to
				   // "Open", which is equal and not Unloaded, so it stays Loaded, while setting
				   // "Closed" makes it Dirty. An Unloaded entry turns Dirty whatever the value, as
				   // there is no loaded value to compare with.
				   this.LoadSpan.ViewName.SetState(LoadSpanState.Dirty);
				}
				// The field is assigned on every path, including loading and unchanged values.
				this.viewName = newValue;
			}
		}

		public virtual String BaseViewName
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.BaseViewName.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.BaseViewName.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.BaseViewName.Load = true;
					}

					// Each getter tests only its own entry, yet calls the same Fill with the whole
					// entity.
					QueryService.Fill((Query)this);
				}

				return this.baseViewName;
			}
			set
			{
			   this.VerifyIsEditable();

				var newValue = value == null ? String.Empty : value.Trim();
				if (this.IsLoading)
				{
				   this.LoadSpan.BaseViewName.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.BaseViewName.State == LoadSpanState.Unloaded | this.baseViewName != newValue)
				{
				   this.LoadSpan.BaseViewName.SetState(LoadSpanState.Dirty);
				}
				this.baseViewName = newValue;
			}
		}

		public virtual String DisplayName
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.DisplayName.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.DisplayName.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.DisplayName.Load = true;
					}

					QueryService.Fill((Query)this);
				}

				return this.displayName;
			}
			set
			{
			   this.VerifyIsEditable();

				var newValue = value == null ? String.Empty : value.Trim();
				if (this.IsLoading)
				{
				   this.LoadSpan.DisplayName.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.DisplayName.State == LoadSpanState.Unloaded | this.displayName != newValue)
				{
				   this.LoadSpan.DisplayName.SetState(LoadSpanState.Dirty);
				}
				this.displayName = newValue;
			}
		}

		public virtual String Query
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Query.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.Query.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.Query.Load = true;
					}

					QueryService.Fill((Query)this);
				}

				return this.query;
			}
			set
			{
			   this.VerifyIsEditable();

				// The query text is trimmed like every other string property, so leading and
				// trailing whitespace is never kept.
				var newValue = value == null ? String.Empty : value.Trim();
				if (this.IsLoading)
				{
				   this.LoadSpan.Query.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Query.State == LoadSpanState.Unloaded | this.query != newValue)
				{
				   this.LoadSpan.Query.SetState(LoadSpanState.Dirty);
				}
				this.query = newValue;
			}
		}

		public virtual Boolean Categorized
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Categorized.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.Categorized.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.Categorized.Load = true;
					}

					QueryService.Fill((Query)this);
				}

				return this.categorized;
			}
			set
			{
			   this.VerifyIsEditable();

				// Booleans need no normalizing; the value is used as given and compared directly.
				var newValue = value;
				if (this.IsLoading)
				{
				   this.LoadSpan.Categorized.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Categorized.State == LoadSpanState.Unloaded | this.categorized != newValue)
				{
				   // Setting false on an entry that is still Unloaded marks it Dirty even though
				   // the field already holds false.
				   this.LoadSpan.Categorized.SetState(LoadSpanState.Dirty);
				}
				this.categorized = newValue;
			}
		}

		public virtual Boolean TeamQuery
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.TeamQuery.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.TeamQuery.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.TeamQuery.Load = true;
					}

					QueryService.Fill((Query)this);
				}

				return this.teamQuery;
			}
			set
			{
			   this.VerifyIsEditable();

				var newValue = value;
				if (this.IsLoading)
				{
				   this.LoadSpan.TeamQuery.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.TeamQuery.State == LoadSpanState.Unloaded | this.teamQuery != newValue)
				{
				   this.LoadSpan.TeamQuery.SetState(LoadSpanState.Dirty);
				}
				this.teamQuery = newValue;
			}
		}

		public virtual String PermissionsAssigneeColumnName
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.PermissionsAssigneeColumnName.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.PermissionsAssigneeColumnName.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.PermissionsAssigneeColumnName.Load = true;
					}

					QueryService.Fill((Query)this);
				}

				return this.permissionsAssigneeColumnName;
			}
			set
			{
			   this.VerifyIsEditable();

				// A null assignment and an unloaded new entity both leave this column name as
				// String.Empty, so the two cases look alike to readers of the property.
				var newValue = value == null ? String.Empty : value.Trim();
				if (this.IsLoading)
				{
				   this.LoadSpan.PermissionsAssigneeColumnName.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.PermissionsAssigneeColumnName.State == LoadSpanState.Unloaded | this.permissionsAssigneeColumnName != newValue)
				{
				   this.LoadSpan.PermissionsAssigneeColumnName.SetState(LoadSpanState.Dirty);
				}
				this.permissionsAssigneeColumnName = newValue;
			}
		}

		public virtual String PermissionsAuthorColumnName
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.PermissionsAuthorColumnName.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.PermissionsAuthorColumnName.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.PermissionsAuthorColumnName.Load = true;
					}

					QueryService.Fill((Query)this);
				}

				return this.permissionsAuthorColumnName;
			}
			set
			{
			   this.VerifyIsEditable();

				var newValue = value == null ? String.Empty : value.Trim();
				if (this.IsLoading)
				{
				   this.LoadSpan.PermissionsAuthorColumnName.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.PermissionsAuthorColumnName.State == LoadSpanState.Unloaded | this.permissionsAuthorColumnName != newValue)
				{
				   this.LoadSpan.PermissionsAuthorColumnName.SetState(LoadSpanState.Dirty);
				}
				this.permissionsAuthorColumnName = newValue;
			}
		}

		public virtual String PermissionsGroupColumnName
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.PermissionsGroupColumnName.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.PermissionsGroupColumnName.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.PermissionsGroupColumnName.Load = true;
					}

					QueryService.Fill((Query)this);
				}

				return this.permissionsGroupColumnName;
			}
			set
			{
			   this.VerifyIsEditable();

				var newValue = value == null ? String.Empty : value.Trim();
				if (this.IsLoading)
				{
				   this.LoadSpan.PermissionsGroupColumnName.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.PermissionsGroupColumnName.State == LoadSpanState.Unloaded | this.permissionsGroupColumnName != newValue)
				{
				   this.LoadSpan.PermissionsGroupColumnName.SetState(LoadSpanState.Dirty);
				}
				this.permissionsGroupColumnName = newValue;
			}
		}

		public virtual String PermissionsLocationColumnName
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.PermissionsLocationColumnName.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.PermissionsLocationColumnName.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.PermissionsLocationColumnName.Load = true;
					}

					QueryService.Fill((Query)this);
				}

				return this.permissionsLocationColumnName;
			}
			set
			{
			   this.VerifyIsEditable();

				var newValue = value == null ? String.Empty : value.Trim();
				if (this.IsLoading)
				{
				   this.LoadSpan.PermissionsLocationColumnName.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.PermissionsLocationColumnName.State == LoadSpanState.Unloaded | this.permissionsLocationColumnName != newValue)
				{
				   this.LoadSpan.PermissionsLocationColumnName.SetState(LoadSpanState.Dirty);
				}
				this.permissionsLocationColumnName = newValue;
			}
		}

		public virtual Boolean IsCustom
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.IsCustom.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.IsCustom.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.IsCustom.Load = true;
					}

					QueryService.Fill((Query)this);
				}

				return this.isCustom;
			}
			set
			{
			   this.VerifyIsEditable();

				var newValue = value;
				if (this.IsLoading)
				{
				   this.LoadSpan.IsCustom.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.IsCustom.State == LoadSpanState.Unloaded | this.isCustom != newValue)
				{
				   this.LoadSpan.IsCustom.SetState(LoadSpanState.Dirty);
				}
				this.isCustom = newValue;
			}
		}

		public virtual String RowHighlightColumn
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.RowHighlightColumn.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.RowHighlightColumn.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.RowHighlightColumn.Load = true;
					}

					QueryService.Fill((Query)this);
				}

				return this.rowHighlightColumn;
			}
			set
			{
			   this.VerifyIsEditable();

				var newValue = value == null ? String.Empty : value.Trim();
				if (this.IsLoading)
				{
				   this.LoadSpan.RowHighlightColumn.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.RowHighlightColumn.State == LoadSpanState.Unloaded | this.rowHighlightColumn != newValue)
				{
				   this.LoadSpan.RowHighlightColumn.SetState(LoadSpanState.Dirty);
				}
				this.rowHighlightColumn = newValue;
			}
		}

		public virtual String RowHighlightCondition
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.RowHighlightCondition.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.RowHighlightCondition.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.RowHighlightCondition.Load = true;
					}

					QueryService.Fill((Query)this);
				}

				return this.rowHighlightCondition;
			}
			set
			{
			   this.VerifyIsEditable();

				var newValue = value == null ? String.Empty : value.Trim();
				if (this.IsLoading)
				{
				   this.LoadSpan.RowHighlightCondition.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.RowHighlightCondition.State == LoadSpanState.Unloaded | this.rowHighlightCondition != newValue)
				{
				   this.LoadSpan.RowHighlightCondition.SetState(LoadSpanState.Dirty);
				}
				this.rowHighlightCondition = newValue;
			}
		}

		public virtual String RowHighlightColor
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.RowHighlightColor.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.RowHighlightColor.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.RowHighlightColor.Load = true;
					}

					QueryService.Fill((Query)this);
				}

				return this.rowHighlightColor;
			}
			set
			{
			   this.VerifyIsEditable();

				var newValue = value == null ? String.Empty : value.Trim();
				if (this.IsLoading)
				{
				   this.LoadSpan.RowHighlightColor.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.RowHighlightColor.State == LoadSpanState.Unloaded | this.rowHighlightColor != newValue)
				{
				   this.LoadSpan.RowHighlightColor.SetState(LoadSpanState.Dirty);
				}
				this.rowHighlightColor = newValue;
			}
		}

		public virtual String StaticQuickSearchFields
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.StaticQuickSearchFields.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.StaticQuickSearchFields.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.StaticQuickSearchFields.Load = true;
					}

					QueryService.Fill((Query)this);
				}

				return this.staticQuickSearchFields;
			}
			set
			{
			   this.VerifyIsEditable();

				var newValue = value == null ? String.Empty : value.Trim();
				if (this.IsLoading)
				{
				   this.LoadSpan.StaticQuickSearchFields.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.StaticQuickSearchFields.State == LoadSpanState.Unloaded | this.staticQuickSearchFields != newValue)
				{
				   this.LoadSpan.StaticQuickSearchFields.SetState(LoadSpanState.Dirty);
				}
				this.staticQuickSearchFields = newValue;
			}
		}

		/// <summary>
		/// Enabled follows the Boolean pattern: false until loaded or set, with Dirty marking as in
		/// Categorized.
		/// </summary>
		public virtual Boolean Enabled
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Enabled.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.Enabled.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.Enabled.Load = true;
					}

					QueryService.Fill((Query)this);
				}

				return this.enabled;
			}
			set
			{
			   this.VerifyIsEditable();

				var newValue = value;
				if (this.IsLoading)
				{
				   this.LoadSpan.Enabled.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Enabled.State == LoadSpanState.Unloaded | this.enabled != newValue)
				{
				   this.LoadSpan.Enabled.SetState(LoadSpanState.Dirty);
				}
				this.enabled = newValue;
			}
		}

		public virtual String RepGroupAccessTable
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.RepGroupAccessTable.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.RepGroupAccessTable.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.RepGroupAccessTable.Load = true;
					}

					QueryService.Fill((Query)this);
				}

				return this.repGroupAccessTable;
			}
			set
			{
			   this.VerifyIsEditable();

				var newValue = value == null ? String.Empty : value.Trim();
				if (this.IsLoading)
				{
				   this.LoadSpan.RepGroupAccessTable.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.RepGroupAccessTable.State == LoadSpanState.Unloaded | this.repGroupAccessTable != newValue)
				{
				   this.LoadSpan.RepGroupAccessTable.SetState(LoadSpanState.Dirty);
				}
				this.repGroupAccessTable = newValue;
			}
		}

		public virtual String CategoryGroupAccessColumnName
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.CategoryGroupAccessColumnName.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.CategoryGroupAccessColumnName.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.CategoryGroupAccessColumnName.Load = true;
					}

					QueryService.Fill((Query)this);
				}

				return this.categoryGroupAccessColumnName;
			}
			set
			{
			   this.VerifyIsEditable();

				var newValue = value == null ? String.Empty : value.Trim();
				if (this.IsLoading)
				{
				   this.LoadSpan.CategoryGroupAccessColumnName.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.CategoryGroupAccessColumnName.State == LoadSpanState.Unloaded | this.categoryGroupAccessColumnName != newValue)
				{
				   this.LoadSpan.CategoryGroupAccessColumnName.SetState(LoadSpanState.Dirty);
				}
				this.categoryGroupAccessColumnName = newValue;
			}
		}

		public virtual DateTime ModifiedDate
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.ModifiedDate.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.ModifiedDate.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ModifiedDate.Load = true;
					}

					QueryService.Fill((Query)this);
				}

				return this.modifiedDate;
			}
			set
			{
			   this.VerifyIsEditable();

				// The date is stored as given, with no normalizing.
				var newValue = value;
				if (this.IsLoading)
				{
				   this.LoadSpan.ModifiedDate.SetState(LoadSpanState.Loaded);
				}
				else
				{
				   // Unlike the other setters, there is no equality test: outside loading, every
				   // assignment, even of the same date, marks the entry Dirty.
				   this.LoadSpan.ModifiedDate.SetState(LoadSpanState.Dirty);
				}
				this.modifiedDate = newValue;
			}
		}

		public virtual String Subfolder
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Subfolder.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.Subfolder.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.Subfolder.Load = true;
					}

					QueryService.Fill((Query)this);
				}

				return this.subfolder;
			}
			set
			{
			   this.VerifyIsEditable();

				// Subfolder is trimmed too, so a value made only of spaces is stored as
				// String.Empty.
				var newValue = value == null ? String.Empty : value.Trim();
				if (this.IsLoading)
				{
				   this.LoadSpan.Subfolder.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Subfolder.State == LoadSpanState.Unloaded | this.subfolder != newValue)
				{
				   this.LoadSpan.Subfolder.SetState(LoadSpanState.Dirty);
				}
				this.subfolder = newValue;
			}
		}

		public virtual QueryEngineModule Module
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Module.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.Module.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.Module.Load = true;
					}

					QueryService.Fill((Query)this);
				}

				return this.module;
			}
			set
			{
			   this.VerifyIsEditable();

				var newValue = value;
				if (this.IsLoading)
				{
				   this.LoadSpan.Module.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Module.State == LoadSpanState.Unloaded | this.module != newValue)
				{
				   this.LoadSpan.Module.SetState(LoadSpanState.Dirty);
				}
				this.module = newValue;
			}
		}

		public virtual SupportRepresentative Author
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Author.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.Author.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.Author.Load = true;
					}

					QueryService.Fill((Query)this);
				}

				// This check also runs after Fill. If no author was loaded, an empty
				// SupportRepresentative takes its place, so callers always get an object.
				if ((Object)this.author == null)
				{
					this.author = new SupportRepresentative();
					// The new author's span is merged into this query's Author entry, and the
					// author is then pointed at that entry, so both read and update one span.
					// SetReadOnly keeps the placeholder from being edited.
					this.LoadSpan.Author.Merge(this.author.LoadSpan);
					this.author.SetLoadSpan(this.LoadSpan.Author);
					this.author.SetReadOnly();
				}

				return this.author;
			}

			set
			{
			   this.VerifyIsEditable();

				var newValue = value;

				if (this.IsLoading)
				{
					this.LoadSpan.Author.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Author.State == LoadSpanState.Unloaded | !Object.ReferenceEquals(this.author, newValue))
				{
					// Authors compare by reference, so an equal but distinct SupportRepresentative
					// still marks the entry Dirty.
					this.LoadSpan.Author.SetState(LoadSpanState.Dirty);
				}

				// Null is stored as given; a later read of Author swaps it for an empty read-only
				// author.
				this.author = newValue;

				if ((Object)this.author != null)
				{
					// Re-linking is skipped when the author already uses this query's Author
					// entry, which avoids merging that entry into itself.
					if (!Object.ReferenceEquals(this.author.LoadSpan, this.LoadSpan.Author))
					{
						this.LoadSpan.Author.Merge(this.author.LoadSpan);
						this.author.SetLoadSpan(this.LoadSpan.Author);
					}
					// This runs whether or not the span was re-linked, so any author held by this
					// query is read-only.
					this.author.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Unlike the constructor, this stores the given span as is, so the caller and this entity
		/// share one instance. The Author property does the same with
		/// SupportRepresentative.SetLoadSpan.
		/// </summary>
		internal void SetLoadSpan(QueryLoadSpan loadSpan)
		{
			if (loadSpan == null)
			{
				// Rejecting null keeps the field set, so the LoadSpan getter's fallback is not
				// needed after this call.
				throw new ArgumentNullException("loadSpan");
			}

			this.loadSpan = loadSpan;
		}

		/// <summary>
		/// Makes the base entity read-only, then the author if one is held. A null author is
		/// skipped, because the Author getter marks any placeholder it creates read-only itself.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
			if ((Object)this.author != null)
			{
				this.author.SetReadOnly();
			}
		}
	}
}
