/*
 * Base for the query engine's toolbar actions, plus the action that opens the add-parent-company
 * dialog. A subclass supplies the tooltip, the client click script and the image. ActionControl
 * turns these into an ImageButton whose ID and CommandName both come from CommandName.
 * AddParentCompanyAction sets Path for the Company module and builds the doViewAction call from
 * it.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Web.Desktop.UserControls.QueryEngine.Actions;

namespace Fenvolia.cSupport.Web.UI.Desktop.UserControls.QueryEngine.Actions
{
    public abstract class ActionBase
    {
        private Control _container;
        private QueryEngineModule _module;

        /// <summary>
        /// These window settings and Path are public fields that this class itself never reads,
        /// apart from Path in the subclass.
        /// </summary>
        public int DialogWidth;
        public int DialogHeight;
        public bool Location = false;
        public bool MenuBar = false;
        public bool Resizable = false;
        public bool Status = false;
        public bool TitleBar;
        public bool ToolBar = false;
        public bool ScrollBars;
        public bool FullScreen = false;
        public string Path = string.Empty;

        public ActionBase(Control container, QueryEngineModule module)
        {
            _container = container;
            _module = module;
        }

        public Control Container
        {
            get { return _container; }
        }

        public QueryEngineModule Module
        {
            get { return _module; }
        }

        public abstract string ToolTip { get; }
        public abstract string ClientClick { get; }
        public abstract string ImageUrl { get; }

        public virtual string Float
        {
            get { return "left"; }
        }
        public virtual Unit Height
        {
            get { return Unit.Pixel(24); }
        }
        public virtual Unit Width
        {
            get { return Unit.Pixel(24); }
        }
        public virtual string CommandName
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Builds a new button on each access. The image URL is resolved against the container, and
        /// margins and float are set as inline style.
        /// </summary>
        public ImageButton ActionControl
        {
            get
            {
                ImageButton imgButton = new ImageButton();
                imgButton.ToolTip = this.ToolTip;
                imgButton.CommandName = this.CommandName;
                imgButton.ID = this.CommandName;
                imgButton.ImageUrl = _container.ResolveUrl(ImageUrl);
                imgButton.Height = Height;
                imgButton.Width = Width;
                imgButton.OnClientClick = ClientClick;
                imgButton.Style[HtmlTextWriterStyle.MarginRight] = "5px";
                imgButton.Style[HtmlTextWriterStyle.MarginLeft] = "5px";
                imgButton.Style["float"] = Float;
                return imgButton;
            }
        }
    }

	class AddParentCompanyAction : ActionBase
	{
		internal AddParentCompanyAction(Control container, QueryEngineModule module)
			: base(container, module)
		{ }

		public override string ToolTip
		{
			get
			{
				return "Add Parent Company";
			}
		}

		public override string CommandName
		{
			get
			{
				return "AddParentCompany";
			}
		}

		public override string ClientClick
		{
			get
			{
				// Path is set only for the Company module. Any other module keeps the previous
				// Path, which is empty by default.
				switch ((int)this.Module)
				{
					case QueryEngineModule.Company:
						this.Path = "~/Company/dialogs/AddParentCompany.aspx";
						break;
				}
				// Arguments are placed by index: {1}=660, {2}=480, {3}=0 and {0} is the resolved
				// path. The trailing "return false;" keeps the button from posting back.
				return string.Format("doViewAction('', '{1}', '{2}', {3}, '{0}'); return false;", Container.ResolveClientUrl(this.Path), 660, 480, 0);
			}
		}

		public override string ImageUrl
		{
			get
			{
				return "~/Desktop/Images/QueryEngine/AddParentCompany.png";
			}
		}
	}

}
