/*
 * Holds a dashboard entity's stored fields and tracks, per field, whether each is unloaded, loaded
 * or changed, using one slot per field in a NewDashboardLoadSpan. Reading a field of a saved
 * entity whose slot is NotLoaded flags that slot for loading and calls NewDashboardService.Fill on
 * the whole object. Setters mark the slot Loaded while the entity is loading and Dirty otherwise.
 * The Author relation shares a sub-span of this object's span with the related
 * SupportRepresentative and is kept read-only. SetReadOnly passes that state down to it.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// NewDashboardBase implements a strongly typed object for the 
	/// entity which also provides lazy loading, load spanning, as 
	/// well as Dirty state checking. It also provides support for 
	/// the piping of Input Validation into the operations for 
	/// the object.
	/// </summary>
	public abstract class NewDashboardBase : EntityBase
    {
        #region Instance Fields

        /// <summary>
        /// Backing fields for the lazily loaded properties; subclass code that reads them directly
        /// skips the lazy-load check and sees whatever value is present, loaded or not.
        /// </summary>
        protected bool teamDashboard;
        protected bool isViewTab;
        protected bool isDefault;
        protected int repCount;
        /// <summary>
        /// Related representative; stays null until a set or until the Author getter puts a
        /// read-only placeholder here.
        /// </summary>
        protected SupportRepresentative author;

        /// <summary>
        /// <para>This field holds the LoadSpan for the NewDashboard object.</para> 
        /// </summary>
        private NewDashboardLoadSpan loadSpan;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the NewDashboardBase class.
        /// </summary>
        public NewDashboardBase() : this(0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the NewDashboardBase class.
        /// </summary>
        public NewDashboardBase(int identifier) : this(identifier, null)
        {
        }

        /// <summary>
        /// Starts empty rather than null, matching the setter, which turns null into an empty
        /// string.
        /// </summary>
        protected string name = string.Empty;

        /// <summary>
        /// Same empty-string default as name, matching the DashboardLayout setter's normalisation.
        /// </summary>
        protected string dashboardLayout = string.Empty;

        /// <summary>
        /// Initializes a new instance of the NewDashboardBase class.
        /// </summary>
        public NewDashboardBase(int identifier, NewDashboardLoadSpan newDashboardLoadSpan) : base(identifier)
        {                   
            // Setup up the LoadSpan
            if (newDashboardLoadSpan == null)
            {
                // Without a supplied span, the entity builds its own span with false; the
                // parameterless and identifier-only constructors both end here with a null span.
                loadSpan = new NewDashboardLoadSpan(false);
            }
            else
            {
                // A supplied span is not stored as it is: a new span is built from it, so this
                // entity holds a distinct span object from the caller's.
                loadSpan = new NewDashboardLoadSpan(newDashboardLoadSpan);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// This property provides access to the LoadSpan instance for the NewDashboard object.
        /// </summary>
        public NewDashboardLoadSpan LoadSpan
        {
            get
            {
                // Rebuilds a default span when the field is null, so this property never returns
                // null.
                if(loadSpan == null)
                {
                    loadSpan = new NewDashboardLoadSpan(false);
                }
                return loadSpan;
            }
        }
        public virtual string Name
        {
            // Lazy loading applies only to entities that are neither new nor loading and whose
            // Name slot is still NotLoaded. The slot's Load flag is set once, with a log entry, so
            // the fill includes this field. Fill runs on every such read until the slot leaves
            // NotLoaded, which the setter does when it is called while IsLoading.
            get
            {
                // Lazy Loading
                if (!this.IsLoading && !IsNew && this.LoadSpan.Name.State == LoadSpanState.NotLoaded)
                {                    
                    if (!this.LoadSpan.Name.Load)
                    {
                        LogLazyLoad();
                        loadSpan.Name.Load = true;
                    }
                    // Fill works on the whole entity, not only on Name, and the cast needs the
                    // runtime type to be NewDashboard.
                    NewDashboardService.Fill((NewDashboard)this);
                }

                return name; 
            }
            // Trims the input and turns null into empty. During loading the slot is only marked
            // Loaded. Otherwise it becomes Dirty when the slot was never loaded or the trimmed
            // value differs. For example, with a loaded name of "Main", setting " Main " trims to
            // "Main" and leaves the slot as it was, while setting "Ops" marks it Dirty.
            set
            {
                VerifyIsEditable();
                string newValue = value == null ? string.Empty : value.Trim();

	          if(IsLoading)
	          {
		          LoadSpan.Name.SetState(LoadSpanState.Loaded);
	          }
                else if (this.LoadSpan.Name.State == LoadSpanState.NotLoaded || (name != newValue))
                {
	          	LoadSpan.Name.SetState(LoadSpanState.Dirty);
	          }
		  name = newValue; 
            }
        }		

        /// <summary>
        /// Same lazy-load and dirty rules as Name, without trimming; setting true on a loaded slot
        /// that already holds true leaves its state unchanged.
        /// </summary>
        public virtual bool TeamDashboard
        {
            get
            {
                // Lazy Loading
                if (!this.IsLoading && !IsNew && this.LoadSpan.TeamDashboard.State == LoadSpanState.NotLoaded)
                {                    
                    if (!this.LoadSpan.TeamDashboard.Load)
                    {
                        LogLazyLoad();
                        loadSpan.TeamDashboard.Load = true;
                    }
                    NewDashboardService.Fill((NewDashboard)this);
                }

                return teamDashboard; 
            }
            set
            {
                VerifyIsEditable();
                bool newValue = value;

	          if(IsLoading)
	          {
		          LoadSpan.TeamDashboard.SetState(LoadSpanState.Loaded);
	          }
                else if (this.LoadSpan.TeamDashboard.State == LoadSpanState.NotLoaded || (teamDashboard != newValue))
                {
	          	LoadSpan.TeamDashboard.SetState(LoadSpanState.Dirty);
	          }
		  teamDashboard = newValue; 
            }
        }		

        public virtual bool IsViewTab
        {
            get
            {
                // Lazy Loading
                if (!this.IsLoading && !IsNew && this.LoadSpan.IsViewTab.State == LoadSpanState.NotLoaded)
                {                    
                    if (!this.LoadSpan.IsViewTab.Load)
                    {
                        LogLazyLoad();
                        loadSpan.IsViewTab.Load = true;
                    }
                    NewDashboardService.Fill((NewDashboard)this);
                }

                return isViewTab; 
            }
            set
            {
                VerifyIsEditable();
                bool newValue = value;

	          if(IsLoading)
	          {
		          LoadSpan.IsViewTab.SetState(LoadSpanState.Loaded);
	          }
                else if (this.LoadSpan.IsViewTab.State == LoadSpanState.NotLoaded || (isViewTab != newValue))
                {
	          	LoadSpan.IsViewTab.SetState(LoadSpanState.Dirty);
	          }
		  isViewTab = newValue; 
            }
        }		

        public virtual bool IsDefault
        {
            get
            {
                // Lazy Loading
                if (!this.IsLoading && !IsNew && this.LoadSpan.IsDefault.State == LoadSpanState.NotLoaded)
                {                    
                    if (!this.LoadSpan.IsDefault.Load)
                    {
                        LogLazyLoad();
                        loadSpan.IsDefault.Load = true;
                    }
                    NewDashboardService.Fill((NewDashboard)this);
                }

                return isDefault; 
            }
            set
            {
                VerifyIsEditable();
                bool newValue = value;

	          if(IsLoading)
	          {
		          LoadSpan.IsDefault.SetState(LoadSpanState.Loaded);
	          }
                else if (this.LoadSpan.IsDefault.State == LoadSpanState.NotLoaded || (isDefault != newValue))
                {
	          	LoadSpan.IsDefault.SetState(LoadSpanState.Dirty);
	          }
		  isDefault = newValue; 
            }
        }		

        /// <summary>
        /// Follows Name exactly, including trimming and the null-to-empty conversion.
        /// </summary>
        public virtual string DashboardLayout
        {
            get
            {
                // Lazy Loading
                if (!this.IsLoading && !IsNew && this.LoadSpan.DashboardLayout.State == LoadSpanState.NotLoaded)
                {                    
                    if (!this.LoadSpan.DashboardLayout.Load)
                    {
                        LogLazyLoad();
                        loadSpan.DashboardLayout.Load = true;
                    }
                    NewDashboardService.Fill((NewDashboard)this);
                }

                return dashboardLayout; 
            }
            set
            {
                VerifyIsEditable();
                string newValue = value == null ? string.Empty : value.Trim();

	          if(IsLoading)
	          {
		          LoadSpan.DashboardLayout.SetState(LoadSpanState.Loaded);
	          }
                else if (this.LoadSpan.DashboardLayout.State == LoadSpanState.NotLoaded || (dashboardLayout != newValue))
                {
	          	LoadSpan.DashboardLayout.SetState(LoadSpanState.Dirty);
	          }
		  dashboardLayout = newValue; 
            }
        }		

        public virtual int RepCount
        {
            get
            {
                // Lazy Loading
                if (!this.IsLoading && !IsNew && this.LoadSpan.RepCount.State == LoadSpanState.NotLoaded)
                {                    
                    if (!this.LoadSpan.RepCount.Load)
                    {
                        LogLazyLoad();
                        loadSpan.RepCount.Load = true;
                    }
                    NewDashboardService.Fill((NewDashboard)this);
                }

                return repCount; 
            }
            // Settable only during loading; any other set throws InvalidOperationException before
            // the field is written, so the value only comes from a fill.
            internal set
            {
                VerifyIsEditable();
                int newValue = value;

	          if(IsLoading)
	          {
		          LoadSpan.RepCount.SetState(LoadSpanState.Loaded);
	          }
                else
                {
	          	throw new InvalidOperationException("A set operation on the property can only be performed when loading the entity object."); 
	          }
		  repCount = newValue; 
            }
        }		

        public virtual SupportRepresentative Author
        {
            get
            {
                // Lazy Loading
                if (!this.IsLoading && !IsNew && this.LoadSpan.Author.State == LoadSpanState.NotLoaded)
                {                    
                    if (!this.LoadSpan.Author.Load)
                    {
                        LogLazyLoad();
                        LoadSpan.Author.Load = true;
                    }
                    NewDashboardService.Fill((NewDashboard)this);
                }

                // After any fill, a null author is replaced with an empty read-only
                // SupportRepresentative, so this getter never returns null. The new object's span
                // is merged into the Author slot first, and the object is then rebound to that
                // slot, so both share one span.
                if (author == null)
                {      
                	author = new SupportRepresentative();        			                
                	LoadSpan.Author.Merge(author.LoadSpan);                                                                                 		
                	author.SetLoadSpan(LoadSpan.Author); 
		    author.SetReadOnly();
                }            

                return author; 
            }
            // Dirty tracking compares the new reference with the current one using !=. Assigning
            // null is accepted, and the next read then yields a placeholder.
            set
            {
                VerifyIsEditable();
                SupportRepresentative newValue = value;

	          if(IsLoading)
	          {
		          LoadSpan.Author.SetState(LoadSpanState.Loaded);
	          }
                else if (this.LoadSpan.Author.State == LoadSpanState.NotLoaded || (author != newValue))
                {
	          	LoadSpan.Author.SetState(LoadSpanState.Dirty);
	          }
		  	author = newValue;   		  
	        if(author != null)
	        {
		        // A representative already bound to this slot is not merged again. Otherwise its
		        // span is merged into the slot and it is rebound, so a later fill of the author
		        // goes through this dashboard's sub-span.
		        if(author.LoadSpan != LoadSpan.Author)
		        {
			        LoadSpan.Author.Merge(author.LoadSpan);
			        author.SetLoadSpan(LoadSpan.Author);
		        }
			  // The assigned object is made read-only even if it was editable when passed in.
			  author.SetReadOnly();
	        }
            }
        }		


        #endregion		

        #region Other Supporting Methods
        /// <summary>
        /// Replaces the span outright, unlike the constructor, which builds a new one; a null
        /// argument throws ArgumentNullException. This is the same binding step this class applies
        /// to Author through SupportRepresentative.SetLoadSpan.
        /// </summary>
        internal void SetLoadSpan(NewDashboardLoadSpan loadSpan)
        {
            if (loadSpan == null)
            {
                throw new ArgumentNullException("loadSpan");
            }
            this.loadSpan = loadSpan;
        }

        /// <summary>
        /// Marks this entity read-only and cascades to Author when one is set. A null author is
        /// skipped, and a placeholder created later is made read-only by the getter itself.
        /// </summary>
        internal override void SetReadOnly()
        {
            base.SetReadOnly();
		if(author != null)
		{
				author.SetReadOnly();
		}
        }
        #endregion
    }
}
