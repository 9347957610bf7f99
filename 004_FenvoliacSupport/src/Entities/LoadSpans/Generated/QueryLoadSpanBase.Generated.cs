/*
 * Describes which fields of a query record should be loaded, and tracks a change state for each,
 * through one LoadSpanProperty per field plus a nested SupportRepresentativeLoadSpan for the
 * author. Each property object is created on first access and bound to this span, so a fresh span
 * holds nulls until something touches them. Callers set Load flags directly or through
 * LoadAllProperties, combine two spans with Merge, and ask LoadProperties and IsBaseDirty whether
 * anything is requested or changed. The copy constructor carries over Load flags only, never
 * states.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	public abstract class QueryLoadSpanBase : LoadSpanBase
	{
		/// <summary>
		/// Each backing field stays null until its getter runs. Code in this class goes through the
		/// getters, except where null is meant to mean nothing requested yet, as the copy
		/// constructor does for author.
		/// </summary>
		private LoadSpanProperty viewName;
		private LoadSpanProperty baseViewName;
		private LoadSpanProperty displayName;
		private LoadSpanProperty query;
		private LoadSpanProperty categorized;
		private LoadSpanProperty teamQuery;
		private LoadSpanProperty permissionsAssigneeColumnName;
		private LoadSpanProperty permissionsAuthorColumnName;
		private LoadSpanProperty permissionsGroupColumnName;
		private LoadSpanProperty permissionsLocationColumnName;
		private LoadSpanProperty isCustom;
		private LoadSpanProperty rowHighlightColumn;
		private LoadSpanProperty rowHighlightCondition;
		private LoadSpanProperty rowHighlightColor;
		private LoadSpanProperty staticQuickSearchFields;
		private LoadSpanProperty enabled;
		private LoadSpanProperty repGroupAccessTable;
		private LoadSpanProperty categoryGroupAccessColumnName;
		private LoadSpanProperty modifiedDate;
		private LoadSpanProperty subfolder;
		private LoadSpanProperty module;
		/// <summary>
		/// Unlike the other fields, this holds a whole nested span, so the author's own fields
		/// carry their own Load flags and states inside it.
		/// </summary>
		private SupportRepresentativeLoadSpan author;

		/// <summary>
		/// Chains to the protected constructor with loadAllProperties false and no instantiating
		/// span. It then copies the span's own Load and each property's Load one by one. States are
		/// not copied, so every property keeps the state a new LoadSpanProperty starts with.
		/// Reading loadSpan's properties here creates them on the source if they were still null.
		/// </summary>
		protected QueryLoadSpanBase(QueryLoadSpanBase loadSpan) : this(false, null)
		{
			this.Load = loadSpan.Load;
			this.ViewName.Load = loadSpan.ViewName.Load;
			this.BaseViewName.Load = loadSpan.BaseViewName.Load;
			this.DisplayName.Load = loadSpan.DisplayName.Load;
			this.Query.Load = loadSpan.Query.Load;
			this.Categorized.Load = loadSpan.Categorized.Load;
			this.TeamQuery.Load = loadSpan.TeamQuery.Load;
			this.PermissionsAssigneeColumnName.Load = loadSpan.PermissionsAssigneeColumnName.Load;
			this.PermissionsAuthorColumnName.Load = loadSpan.PermissionsAuthorColumnName.Load;
			this.PermissionsGroupColumnName.Load = loadSpan.PermissionsGroupColumnName.Load;
			this.PermissionsLocationColumnName.Load = loadSpan.PermissionsLocationColumnName.Load;
			this.IsCustom.Load = loadSpan.IsCustom.Load;
			this.RowHighlightColumn.Load = loadSpan.RowHighlightColumn.Load;
			this.RowHighlightCondition.Load = loadSpan.RowHighlightCondition.Load;
			this.RowHighlightColor.Load = loadSpan.RowHighlightColor.Load;
			this.StaticQuickSearchFields.Load = loadSpan.StaticQuickSearchFields.Load;
			this.Enabled.Load = loadSpan.Enabled.Load;
			this.RepGroupAccessTable.Load = loadSpan.RepGroupAccessTable.Load;
			this.CategoryGroupAccessColumnName.Load = loadSpan.CategoryGroupAccessColumnName.Load;
			this.ModifiedDate.Load = loadSpan.ModifiedDate.Load;
			this.Subfolder.Load = loadSpan.Subfolder.Load;
			this.Module.Load = loadSpan.Module.Load;

			// The author span is rebuilt from the source only when the source asks to load it.
			// Otherwise the field stays null, and the Author getter later creates an empty one
			// bound to this span. The rebuilt span is a new object, so this span never holds the
			// same author instance as the source.
			if (loadSpan.Author.Load)
			{
				this.author = new SupportRepresentativeLoadSpan(loadSpan.Author);
			}
		}

		/// <summary>
		/// Passes both arguments straight to LoadSpanBase, which decides what loadAllProperties and
		/// the instantiating span do. No property objects are created here.
		/// </summary>
		protected QueryLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }

		/// <summary>
		/// Created on first read with this span as owner. Every later read returns the same
		/// instance, so flags set through it persist. The getters below follow the same pattern.
		/// </summary>
		public LoadSpanProperty ViewName
		{
			get
			{
				if (this.viewName == null)
				{
					this.viewName = new LoadSpanProperty(this);
				}

				return this.viewName;
			}
		}

		public LoadSpanProperty BaseViewName
		{
			get
			{
				if (this.baseViewName == null)
				{
					this.baseViewName = new LoadSpanProperty(this);
				}

				return this.baseViewName;
			}
		}

		public LoadSpanProperty DisplayName
		{
			get
			{
				if (this.displayName == null)
				{
					this.displayName = new LoadSpanProperty(this);
				}

				return this.displayName;
			}
		}

		public LoadSpanProperty Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new LoadSpanProperty(this);
				}

				return this.query;
			}
		}

		public LoadSpanProperty Categorized
		{
			get
			{
				if (this.categorized == null)
				{
					this.categorized = new LoadSpanProperty(this);
				}

				return this.categorized;
			}
		}

		public LoadSpanProperty TeamQuery
		{
			get
			{
				if (this.teamQuery == null)
				{
					this.teamQuery = new LoadSpanProperty(this);
				}

				return this.teamQuery;
			}
		}

		public LoadSpanProperty PermissionsAssigneeColumnName
		{
			get
			{
				if (this.permissionsAssigneeColumnName == null)
				{
					this.permissionsAssigneeColumnName = new LoadSpanProperty(this);
				}

				return this.permissionsAssigneeColumnName;
			}
		}

		public LoadSpanProperty PermissionsAuthorColumnName
		{
			get
			{
				if (this.permissionsAuthorColumnName == null)
				{
					this.permissionsAuthorColumnName = new LoadSpanProperty(this);
				}

				return this.permissionsAuthorColumnName;
			}
		}

		public LoadSpanProperty PermissionsGroupColumnName
		{
			get
			{
				if (this.permissionsGroupColumnName == null)
				{
					this.permissionsGroupColumnName = new LoadSpanProperty(this);
				}

				return this.permissionsGroupColumnName;
			}
		}

		public LoadSpanProperty PermissionsLocationColumnName
		{
			get
			{
				if (this.permissionsLocationColumnName == null)
				{
					this.permissionsLocationColumnName = new LoadSpanProperty(this);
				}

				return this.permissionsLocationColumnName;
			}
		}

		public LoadSpanProperty IsCustom
		{
			get
			{
				if (this.isCustom == null)
				{
					this.isCustom = new LoadSpanProperty(this);
				}

				return this.isCustom;
			}
		}

		public LoadSpanProperty RowHighlightColumn
		{
			get
			{
				if (this.rowHighlightColumn == null)
				{
					this.rowHighlightColumn = new LoadSpanProperty(this);
				}

				return this.rowHighlightColumn;
			}
		}

		public LoadSpanProperty RowHighlightCondition
		{
			get
			{
				if (this.rowHighlightCondition == null)
				{
					this.rowHighlightCondition = new LoadSpanProperty(this);
				}

				return this.rowHighlightCondition;
			}
		}

		public LoadSpanProperty RowHighlightColor
		{
			get
			{
				if (this.rowHighlightColor == null)
				{
					this.rowHighlightColor = new LoadSpanProperty(this);
				}

				return this.rowHighlightColor;
			}
		}

		public LoadSpanProperty StaticQuickSearchFields
		{
			get
			{
				if (this.staticQuickSearchFields == null)
				{
					this.staticQuickSearchFields = new LoadSpanProperty(this);
				}

				return this.staticQuickSearchFields;
			}
		}

		public LoadSpanProperty Enabled
		{
			get
			{
				if (this.enabled == null)
				{
					this.enabled = new LoadSpanProperty(this);
				}

				return this.enabled;
			}
		}

		public LoadSpanProperty RepGroupAccessTable
		{
			get
			{
				if (this.repGroupAccessTable == null)
				{
					this.repGroupAccessTable = new LoadSpanProperty(this);
				}

				return this.repGroupAccessTable;
			}
		}

		public LoadSpanProperty CategoryGroupAccessColumnName
		{
			get
			{
				if (this.categoryGroupAccessColumnName == null)
				{
					this.categoryGroupAccessColumnName = new LoadSpanProperty(this);
				}

				return this.categoryGroupAccessColumnName;
			}
		}

		public LoadSpanProperty ModifiedDate
		{
			get
			{
				if (this.modifiedDate == null)
				{
					this.modifiedDate = new LoadSpanProperty(this);
				}

				return this.modifiedDate;
			}
		}

		public LoadSpanProperty Subfolder
		{
			get
			{
				if (this.subfolder == null)
				{
					this.subfolder = new LoadSpanProperty(this);
				}

				return this.subfolder;
			}
		}

		public LoadSpanProperty Module
		{
			get
			{
				if (this.module == null)
				{
					this.module = new LoadSpanProperty(this);
				}

				return this.module;
			}
		}

		/// <summary>
		/// Unless the copy constructor already filled the field, this is created on first read with
		/// loadAllProperties false and this span as the instantiating span.
		/// </summary>
		public SupportRepresentativeLoadSpan Author
		{
			get
			{
				if (this.author == null)
				{
					this.author = new SupportRepresentativeLoadSpan(false, this);
				}

				return this.author;
			}
		}

		/// <summary>
		/// True when at least one field, or the author span itself, is marked for loading. A fresh
		/// span returns false, and a span with only Query.Load set returns true. Each property is
		/// read through its getter, and || stops at the first true flag. So this creates property
		/// objects up to that point and leaves the later ones untouched. Only Author.Load is
		/// checked, not the author's inner field flags.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get
			{
				return this.ViewName.Load ||
				       this.BaseViewName.Load ||
				       this.DisplayName.Load ||
				       this.Query.Load ||
				       this.Categorized.Load ||
				       this.TeamQuery.Load ||
				       this.PermissionsAssigneeColumnName.Load ||
				       this.PermissionsAuthorColumnName.Load ||
				       this.PermissionsGroupColumnName.Load ||
				       this.PermissionsLocationColumnName.Load ||
				       this.IsCustom.Load ||
				       this.RowHighlightColumn.Load ||
				       this.RowHighlightCondition.Load ||
				       this.RowHighlightColor.Load ||
				       this.StaticQuickSearchFields.Load ||
				       this.Enabled.Load ||
				       this.RepGroupAccessTable.Load ||
				       this.CategoryGroupAccessColumnName.Load ||
				       this.ModifiedDate.Load ||
				       this.Subfolder.Load ||
				       this.Module.Load ||
				       this.Author.Load;
			}
		}

		/// <summary>
		/// True when any property or the author span reports LoadSpanState.Dirty. Like
		/// LoadProperties, it reads through the getters, creating property objects as it goes, and
		/// stops at the first dirty one. It reads the author span's State as a whole and does not
		/// inspect the author's fields itself.
		/// </summary>
		internal bool IsBaseDirty
		{
			get
			{
				return this.ViewName.State.Equals(LoadSpanState.Dirty) ||
				       this.BaseViewName.State.Equals(LoadSpanState.Dirty) ||
				       this.DisplayName.State.Equals(LoadSpanState.Dirty) ||
				       this.Query.State.Equals(LoadSpanState.Dirty) ||
				       this.Categorized.State.Equals(LoadSpanState.Dirty) ||
				       this.TeamQuery.State.Equals(LoadSpanState.Dirty) ||
				       this.PermissionsAssigneeColumnName.State.Equals(LoadSpanState.Dirty) ||
				       this.PermissionsAuthorColumnName.State.Equals(LoadSpanState.Dirty) ||
				       this.PermissionsGroupColumnName.State.Equals(LoadSpanState.Dirty) ||
				       this.PermissionsLocationColumnName.State.Equals(LoadSpanState.Dirty) ||
				       this.IsCustom.State.Equals(LoadSpanState.Dirty) ||
				       this.RowHighlightColumn.State.Equals(LoadSpanState.Dirty) ||
				       this.RowHighlightCondition.State.Equals(LoadSpanState.Dirty) ||
				       this.RowHighlightColor.State.Equals(LoadSpanState.Dirty) ||
				       this.StaticQuickSearchFields.State.Equals(LoadSpanState.Dirty) ||
				       this.Enabled.State.Equals(LoadSpanState.Dirty) ||
				       this.RepGroupAccessTable.State.Equals(LoadSpanState.Dirty) ||
				       this.CategoryGroupAccessColumnName.State.Equals(LoadSpanState.Dirty) ||
				       this.ModifiedDate.State.Equals(LoadSpanState.Dirty) ||
				       this.Subfolder.State.Equals(LoadSpanState.Dirty) ||
				       this.Module.State.Equals(LoadSpanState.Dirty) ||
				       this.Author.State.Equals(LoadSpanState.Dirty);
			}
		}

		/// <summary>
		/// Folds another query span into this one. Each Load flag becomes the OR of both, so
		/// merging can turn loading on but never off. With ViewName.Load false here and true in
		/// loadSpan, it ends true; with true here and false there, it stays true.
		/// </summary>
		internal virtual void Merge(QueryLoadSpan loadSpan)
		{
			this.ViewName.Load = this.ViewName.Load || loadSpan.ViewName.Load;
			this.BaseViewName.Load = this.BaseViewName.Load || loadSpan.BaseViewName.Load;
			this.DisplayName.Load = this.DisplayName.Load || loadSpan.DisplayName.Load;
			this.Query.Load = this.Query.Load || loadSpan.Query.Load;
			this.Categorized.Load = this.Categorized.Load || loadSpan.Categorized.Load;
			this.TeamQuery.Load = this.TeamQuery.Load || loadSpan.TeamQuery.Load;
			this.PermissionsAssigneeColumnName.Load = this.PermissionsAssigneeColumnName.Load || loadSpan.PermissionsAssigneeColumnName.Load;
			this.PermissionsAuthorColumnName.Load = this.PermissionsAuthorColumnName.Load || loadSpan.PermissionsAuthorColumnName.Load;
			this.PermissionsGroupColumnName.Load = this.PermissionsGroupColumnName.Load || loadSpan.PermissionsGroupColumnName.Load;
			this.PermissionsLocationColumnName.Load = this.PermissionsLocationColumnName.Load || loadSpan.PermissionsLocationColumnName.Load;
			this.IsCustom.Load = this.IsCustom.Load || loadSpan.IsCustom.Load;
			this.RowHighlightColumn.Load = this.RowHighlightColumn.Load || loadSpan.RowHighlightColumn.Load;
			this.RowHighlightCondition.Load = this.RowHighlightCondition.Load || loadSpan.RowHighlightCondition.Load;
			this.RowHighlightColor.Load = this.RowHighlightColor.Load || loadSpan.RowHighlightColor.Load;
			this.StaticQuickSearchFields.Load = this.StaticQuickSearchFields.Load || loadSpan.StaticQuickSearchFields.Load;
			this.Enabled.Load = this.Enabled.Load || loadSpan.Enabled.Load;
			this.RepGroupAccessTable.Load = this.RepGroupAccessTable.Load || loadSpan.RepGroupAccessTable.Load;
			this.CategoryGroupAccessColumnName.Load = this.CategoryGroupAccessColumnName.Load || loadSpan.CategoryGroupAccessColumnName.Load;
			this.ModifiedDate.Load = this.ModifiedDate.Load || loadSpan.ModifiedDate.Load;
			this.Subfolder.Load = this.Subfolder.Load || loadSpan.Subfolder.Load;
			this.Module.Load = this.Module.Load || loadSpan.Module.Load;

			// The author is merged only when the other span wants it loaded. When it does not,
			// this span's author flags are left as they are, though the author's state is still
			// passed below.
			if (loadSpan.Author.Load)
			{
				this.Author.Merge(loadSpan.Author);
			}

			// Runs only after every Load flag is merged. It hands each property, and the author
			// span, the other span's state through SetState, even when the author's flags were not
			// merged.
			this.ViewName.SetState(loadSpan.ViewName.State);
			this.BaseViewName.SetState(loadSpan.BaseViewName.State);
			this.DisplayName.SetState(loadSpan.DisplayName.State);
			this.Query.SetState(loadSpan.Query.State);
			this.Categorized.SetState(loadSpan.Categorized.State);
			this.TeamQuery.SetState(loadSpan.TeamQuery.State);
			this.PermissionsAssigneeColumnName.SetState(loadSpan.PermissionsAssigneeColumnName.State);
			this.PermissionsAuthorColumnName.SetState(loadSpan.PermissionsAuthorColumnName.State);
			this.PermissionsGroupColumnName.SetState(loadSpan.PermissionsGroupColumnName.State);
			this.PermissionsLocationColumnName.SetState(loadSpan.PermissionsLocationColumnName.State);
			this.IsCustom.SetState(loadSpan.IsCustom.State);
			this.RowHighlightColumn.SetState(loadSpan.RowHighlightColumn.State);
			this.RowHighlightCondition.SetState(loadSpan.RowHighlightCondition.State);
			this.RowHighlightColor.SetState(loadSpan.RowHighlightColor.State);
			this.StaticQuickSearchFields.SetState(loadSpan.StaticQuickSearchFields.State);
			this.Enabled.SetState(loadSpan.Enabled.State);
			this.RepGroupAccessTable.SetState(loadSpan.RepGroupAccessTable.State);
			this.CategoryGroupAccessColumnName.SetState(loadSpan.CategoryGroupAccessColumnName.State);
			this.ModifiedDate.SetState(loadSpan.ModifiedDate.State);
			this.Subfolder.SetState(loadSpan.Subfolder.State);
			this.Module.SetState(loadSpan.Module.State);
			this.Author.SetState(loadSpan.Author.State);
		}

		/// <summary>
		/// Sets every field's Load to true, along with the author span's own Load flag. It does not
		/// itself touch the author's field flags, clears nothing and leaves states unchanged.
		/// </summary>
		public override void LoadAllProperties()
		{
			this.ViewName.Load = true;
			this.BaseViewName.Load = true;
			this.DisplayName.Load = true;
			this.Query.Load = true;
			this.Categorized.Load = true;
			this.TeamQuery.Load = true;
			this.PermissionsAssigneeColumnName.Load = true;
			this.PermissionsAuthorColumnName.Load = true;
			this.PermissionsGroupColumnName.Load = true;
			this.PermissionsLocationColumnName.Load = true;
			this.IsCustom.Load = true;
			this.RowHighlightColumn.Load = true;
			this.RowHighlightCondition.Load = true;
			this.RowHighlightColor.Load = true;
			this.StaticQuickSearchFields.Load = true;
			this.Enabled.Load = true;
			this.RepGroupAccessTable.Load = true;
			this.CategoryGroupAccessColumnName.Load = true;
			this.ModifiedDate.Load = true;
			this.Subfolder.Load = true;
			this.Module.Load = true;
			this.Author.Load = true;
		}
	}
}
