/*
 * Drives a page for editing end-user desktop themes: it lists stored themes in a drop-down, copies
 * the selected theme's colors, fonts, sizes and image flags into text boxes, color pickers and
 * lists, and renders a live preview in two layouts (left navigation and top navigation). Color
 * edits keep each text box and its paired picker in step, and every edit re-styles the preview
 * from the current control values rather than from the stored theme. Save, save-as and delete
 * first write through EudThemeService, then call a WCF file upload service on the desktop named by
 * the ID query parameter, then rebuild the drop-down and run a client script that refreshes the
 * parent window's theme list. CurrentTheme is the state the handlers share; it is loaded lazily
 * within a request and replaced by each save or delete handler before use.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Text.RegularExpressions;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Services;
using Fenvolia.cSupport.Entities;
using Telerik.Web.UI;
using Fenvolia.cSupport;
using Fenvolia.cSupport.DomainObjects;
using Fenvolia.cSupport.Web;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Web.UI.Configuration;
using Fenvolia.cSupport.Web.UI.WebControls;
using Fenvolia.Framework.UI.WebControls;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Web.FileUploadService;
using System.ServiceModel;

namespace Fenvolia.Desktop.TabbedPages.Configuration.CustomerManagement
{
	public partial class EudThemeBuilder : LicensedPageBase
	{
		/// <summary>
		/// Backing field for CurrentTheme. A new page instance is created for every request, so it
		/// starts null each time and nothing carries it across postbacks.
		/// </summary>
		EudTheme _theme;
		/// <summary>
		/// Used only by InitializeThemeAndDropDown to read the list items that fill the theme
		/// drop-down.
		/// </summary>
		Fenvolia.cSupport.Web.UI.Configuration.Utilities _utilities = new Fenvolia.cSupport.Web.UI.Configuration.Utilities();

		/// <summary>
		/// On a postback this is the value the browser posted for the drop-down; after
		/// InitializeThemeAndDropDown it is the item that method selected.
		/// </summary>
		string ThemeName
		{
			get { return uxDropDownList_ThemeName.SelectedValue; }
		}

		/// <summary>
		/// Lazily loaded theme that handlers read and edit during one request. The first read loads
		/// it by the selected name; later reads return the same object until a handler assigns a
		/// new one, so values written by ColorChanged or HandleSave stay on one object for the rest
		/// of the request.
		/// </summary>
		public EudTheme CurrentTheme
		{
			get
			{
                // FindTheme never returns null (it builds an unsaved theme when no single match
                // exists), so after this block the getter always returns an object.
                if (_theme == null)
                {					
                    _theme = FindTheme(ThemeName);					
				}                				
				return _theme;
			}
			set
			{
				_theme = value;
			}
		}

		/// <summary>
		/// Sets up the page on the first request and rebuilds the menu on every request.
		/// </summary>
		protected void Page_Load( object sender, EventArgs e )
		{
			// First-request setup only; on postbacks the drop-down and other controls are restored
			// from the posted form and view state.
			if ( !Page.IsPostBack )
			{
                // The desktop ID is required because GetUploadServiceUrl builds the file service
                // address from it; throwing here stops the page before any control is filled.
                if (string.IsNullOrEmpty(Request["ID"]))  {
                    throw new Exception("Theme builder query string ID parameter not passed.");
                }
                // Shows the resolved upload service address on the page; it is the same address
                // HandleSave and HandleDelete call.
                EudUrl.Text = GetUploadServiceUrl();
                // Passing an empty string makes InitializeThemeAndDropDown fall back to the
                // SelectedTheme query value, and failing that to the drop-down's first item.
                InitializeThemeAndDropDown(string.Empty);
			}

			// Runs on every request. Postback event handlers run after Load, so on a postback the
			// menu is built from the selection the browser posted, before any save or delete
			// handler changes it.
			InitMenus();
		}

		/// <summary>
		/// Builds the file service address from the desktop record whose numeric ID is in the
		/// request.
		/// </summary>
		private string GetUploadServiceUrl()
		{
			// Request[...] looks the key up across the query string, form, cookies and server
			// variables with case-insensitive keys, so "id" finds the "ID" parameter Page_Load
			// checked. int.Parse throws FormatException for a value that is not an integer.
			int id = int.Parse(Request["id"].ToString());
			EndUserDesktop endUserDesktop = EndUserDesktopService.Get(id);
			// The result is the desktop's URL with "/Services/FileUploadService.svc" appended; the
			// EndpointNotFoundException handlers strip that same suffix off again to show the base
			// URL.
			return endUserDesktop.URL + "/Services/FileUploadService.svc";
		}

		/// <summary>
		/// Rebuilds the single "Selection" menu group and sets the save and delete toolbar buttons
		/// to match the selected theme. The menu is cleared first so each call starts from an empty
		/// item list.
		/// </summary>
		private void InitMenus()
		{
			uxRadMenu.Items.Clear();
			string groupName = "Selection";
			var collectionName = uxRadMenu.ClientID;
			//
			var file_items = new FenvoliaRadMenuItem( groupName );
			//
			if ( uxDropDownList_ThemeName.SelectedValue != "Blue"
				&& uxDropDownList_ThemeName.SelectedValue != "Classic"
				&& uxDropDownList_ThemeName.SelectedValue != "Fall"
				&& uxDropDownList_ThemeName.SelectedValue != "Green"
				&& uxDropDownList_ThemeName.SelectedValue != "Pastel"
				&& uxDropDownList_ThemeName.SelectedValue != "SkyAndGrass"
				&& uxDropDownList_ThemeName.SelectedValue != "Spring"
				&& uxDropDownList_ThemeName.SelectedValue != "Summer"
				&& uxDropDownList_ThemeName.SelectedValue != "TEMPLATE"
				&& uxDropDownList_ThemeName.SelectedValue != "Turquoise"
				&& uxDropDownList_ThemeName.SelectedValue != "Winter" )
			{
				// This branch runs only for a name outside the eleven built-in names listed in the
				// condition; such themes get the Save and Save-and-Close entries plus visible save
				// and delete toolbar buttons. Items created with 'true' are the "and Close Window"
				// variants.
				file_items.Items.Add( new FenvoliaRadMenuItem( "Save...", "javascript:HandleSave('false')", groupName, collectionName  ) );
				uxToolbar_Save.Visible = true;
				file_items.Items.Add( new FenvoliaRadMenuItem( "Save and Close Window...", "javascript:HandleSave('true')", groupName, collectionName ) );
				uxToolbar_SaveAndClose.Visible = true;
				uxToolbar_SaveSeparator.Visible = true;
				uxToolbar_Delete.Visible = true;
				uxToolbar_DeleteSeparator.Visible = true;
				file_items.Items.Add( new FenvoliaRadMenuSeparatorItem() );
			}
			else
			{
				// For any of the eleven built-in names, all five save and delete toolbar controls
				// are hidden in one chained assignment.
				uxToolbar_Save.Visible = uxToolbar_SaveAndClose.Visible = uxToolbar_SaveSeparator.Visible = uxToolbar_Delete.Visible = uxToolbar_DeleteSeparator.Visible = false;
			}
			// Save-as entries are added for every theme, built-in ones included, since
			// SaveAsNewTheme always creates a separate theme under a new name.
			file_items.Items.Add( new FenvoliaRadMenuItem( "Save as New Theme...", "javascript:HandleSaveAs('false')", groupName, collectionName ) );
			file_items.Items.Add( new FenvoliaRadMenuItem( "Save as New Theme and Close Window...", "javascript:HandleSaveAs('true')", groupName, collectionName ) );
			file_items.Items.Add( new FenvoliaRadMenuSeparatorItem() );
			file_items.Items.Add( new FenvoliaRadMenuItem( "Discard Changes...", "javascript:HandleDiscardChanges()", groupName, collectionName ) );
			//
			if ( uxDropDownList_ThemeName.SelectedValue != "TEMPLATE" )
			{
				// Only TEMPLATE loses the delete menu entry; the other built-in names keep it even
				// though their delete toolbar button is hidden, and uxButton_DeleteTheme_Click
				// also refuses only TEMPLATE.
				file_items.Items.Add( new FenvoliaRadMenuSeparatorItem() );
				file_items.Items.Add( new FenvoliaRadMenuItem( "Delete Selected Theme...", "javascript:HandleDelete()", groupName, collectionName ) );
			}
			file_items.Items.Add( new FenvoliaRadMenuSeparatorItem() );
			file_items.Items.Add( new FenvoliaRadMenuItem( "Close Window", "javascript:CloseThemeBuilder()", groupName, collectionName ) );
			//			
			uxRadMenu.Items.Add( file_items );
		}

		/// <summary>
		/// Reads a posted file's whole content into a byte array sized from the stream length.
		/// Returns null when the input control is null, nothing was posted, or the posted file has
		/// zero length.
		/// </summary>
		private byte[] GetImageStream(HtmlInputFile m_File)
		{
			byte[] imgContent = null;
			if ((m_File != null) && (m_File.PostedFile != null) && (m_File.PostedFile.ContentLength > 0))
			{
				string fileName = Path.GetFileName(m_File.PostedFile.FileName);
				try
				{
					Stream stream = m_File.PostedFile.InputStream;
					int length = (int)stream.Length;
					imgContent = new byte[length];
					stream.Read(imgContent, 0, length);
					stream.Close(); ;
				}
				catch (Exception)
				{
					// On an exception, imgContent is returned as it stands at that point.
					return imgContent;
				}
			}
			return imgContent;
		}

        /// <summary>
        /// Strips any directory part from a posted file name. For "C:\dir\logo.png" the greedy
        /// first group runs to the last backslash and the lazy second group matches empty, so
        /// replacing the whole match with group 2 leaves "logo.png". Names without a backslash are
        /// returned unchanged.
        /// </summary>
        private string ParseFileName(string FileName)
        {
            if (FileName.Contains(@"\"))
                return Regex.Replace(FileName, @"(.*)\\(.*?)", "$2");
            return FileName;
        }

		/// <summary>
		/// Turns a stored color string into a Color. "#336699" (7 characters with '#') and "336699"
		/// (6 characters, '#' prepended) both give the same color via ColorTranslator.FromHtml. An
		/// empty string or a length below 6 or above 7 returns Color.White whatever defaultColor
		/// is; a 6- or 7-character string in neither form, such as "1234567", returns defaultColor.
		/// </summary>
		private Color ParseColor( string color, Color defaultColor )
		{
			if ( color == string.Empty || color.Length < 6 || color.Length > 7 )
			{
				return Color.White;
			}
			else if ( color.Contains( "#" ) && color.Length == 7 )
			{
				return ColorTranslator.FromHtml( color );
			}
			else if ( !color.Contains( "#" ) && color.Length == 6 )
			{
				color = "#" + color;
				return ColorTranslator.FromHtml( color );
			}
			return defaultColor;
		}

		/// <summary>
		/// Same as the other ParseColor but takes the text by ref: when a 6-character value has no
		/// leading '#', the '#' is prepended and written back, so ColorChanged's text box and theme
		/// property receive "#336699" after a user types "336699". This version tests StartsWith
		/// rather than Contains for the '#'.
		/// </summary>
		private Color ParseColor( ref string color, Color defaultColor )
		{
			if ( color == string.Empty || color.Length < 6 || color.Length > 7 )
			{
				return Color.White;
			}
			else if ( color.Length == 7 && color.StartsWith( "#" ) )
			{
				return ColorTranslator.FromHtml( color );
			}
			else if ( color.Length == 6 && !color.StartsWith( "#" ) )
			{
				color = "#" + color;
				return ColorTranslator.FromHtml( color );
			}
			return defaultColor;
		}

		/// <summary>
		/// Normalizes a color string to "#rrggbb" text. "#336699" is kept; an 8-character value
		/// starting "ff", as produced by Color.Name for an opaque unnamed color (e.g. "ff336699"),
		/// loses the alpha and becomes "#336699"; "336699" becomes "#336699". Anything else,
		/// including named colors such as "Red", returns defaultColor.
		/// </summary>
		private string ParseColorHex( string color, string defaultColor )
		{
			if ( color.Length == 7 && color.StartsWith( "#" ) )
			{
				return color;
			}
			else if ( color.Length == 8 && color.StartsWith( "ff" ) )
			{
				return "#" + color.Substring( 2 );
			}
			else if ( color.Length == 6 && !color.StartsWith( "#" ) )
			{
				return "#" + color;
			}
			return defaultColor;
		}

		/// <summary>
		/// Reloads the selected theme from the store, then pushes its values into the controls and
		/// the preview. Selections must be cleared before LoadThemeValues marks new items as
		/// selected.
		/// </summary>
		protected void uxButton_LoadTheme_Click( object sender, EventArgs e )
		{
			CurrentTheme = FindTheme( uxDropDownList_ThemeName.SelectedValue );
			ClearDropDownListSelections();
			LoadThemeValues();
		}

		/// <summary>
		/// Changing the theme selection reloads it exactly as the load button does.
		/// </summary>
		protected void uxDropDownList_ThemeName_SelectedIndexChanged( object sender, EventArgs e )
		{
			uxButton_LoadTheme_Click( null, null );
		}

		/// <summary>
		/// LoadThemeValues sets Selected = true on one item per list; without clearing first, the
		/// item selected earlier would stay selected too, and a DropDownList with more than one
		/// selected item throws when it renders.
		/// </summary>
		private void ClearDropDownListSelections()
		{
			uxDropDownList_BreadcrumbFontStyle.ClearSelection();
			uxDropDownList_BreadcrumbFontSize.ClearSelection();
			uxDropDownList_TitleFontStyle.ClearSelection();
			uxDropDownList_TitleFontSize.ClearSelection();
			uxDropDownList_NavContentFontStyle.ClearSelection();
			uxDropDownList_NavContentFontSize.ClearSelection();
			uxDropDownList_NavContentHeaderFontStyle.ClearSelection();
			uxDropDownList_NavContentHeaderFontSize.ClearSelection();
			uxDropDownList_BodyFontStyle.ClearSelection();
			uxDropDownList_BodyFontSize.ClearSelection();
		}

        /// <summary>
        /// Looks a theme up by exact name through an EntityQuery with one "Name Is" filter. Exactly
        /// one match returns that stored theme; zero or several matches return a new, unsaved
        /// EudTheme carrying the requested name. Callers rely on the result never being null.
        /// </summary>
        private EudTheme FindTheme(string themeName)
        {
            EudTheme theme = null;
            var eudeThemes = EudThemeCollectionService.Get(new EntityQuery
            {
                SearchFilters = 
                {
                    new EntityQuery.SearchFilterCriteria( "Name", EntityQuery.SearchFilterCondition.Is, themeName )
                }
            },
            new EudThemeLoadSpan(true));

            if (eudeThemes.Count == 1)
            {
                // The returned stored entity gets its Name set to the name that was searched for.
                eudeThemes[0].Name = themeName;
                return eudeThemes[0];
            }
            else
            {
                // New theme
                theme = new EudTheme();
                theme.Name = themeName;
            }            
            return theme;
        }
		
		/// <summary>
		/// Both save-as buttons share SaveAsNewTheme; the flag only travels on to the client script
		/// that HandleSave registers.
		/// </summary>
		protected void uxButton_SaveAs_Click( object sender, EventArgs e )
		{
			SaveAsNewTheme( false );
		}

		protected void uxButton_SaveAsAndClose_Click( object sender, EventArgs e )
		{
			SaveAsNewTheme( true );
		}

		/// <summary>
		/// Creates a new theme from the current control values under the name posted in the hidden
		/// field, after validating the name. Any failed check shows an alert and returns before
		/// anything is saved.
		/// </summary>
		private void SaveAsNewTheme( bool closeWindow )
		{
			//
			CurrentTheme = new EudTheme();
			// The theme name comes from a hidden field posted with the form, not from the
			// drop-down.
			CurrentTheme.Name = uxHiddenField_NewThemeName.Value;
			if ( string.IsNullOrEmpty( CurrentTheme.Name ) )
			{
				ScriptManager.RegisterStartupScript( Page, Page.GetType(),
									"NameRequired", "alert('A name is required.');", true );
				return;
			}
			// The check lowercases and trims, so " Template " and "TEMPLATE" are both rejected as
			// reserved.
			if ( CurrentTheme.Name.ToLower().Trim() == "template" )
			{
				ScriptManager.RegisterStartupScript( Page, Page.GetType(), "ReservedName", "alert('This is a reserved name.');", true );
				return;
			}
			// Any character matched by the negated class rejects the name; "My Theme" fails on its
			// space, while "Blue_2" and "Sea-Green" pass.
			if ( Regex.IsMatch( CurrentTheme.Name, @"[^a-z,A-Z,0-9,-,_]" ) )
			{
				ScriptManager.RegisterStartupScript( Page, Page.GetType(), "ReservedName","alert('Special characters and spaces are not allowed.');",true );
				return;
			}
			//
            var currentTheme = FindTheme(uxDropDownList_ThemeName.SelectedValue);
            // Image names and bytes are copied from the theme currently selected in the drop-down,
            // so the new theme keeps them unless HandleSave finds a newly posted file; every other
            // value comes from the controls in HandleSave.
            CurrentTheme.HeaderBackgroundImageName = currentTheme.HeaderBackgroundImageName;
            CurrentTheme.HeaderBackgroundImage = currentTheme.HeaderBackgroundImage;
            CurrentTheme.HeaderLogoName = currentTheme.HeaderLogoName;
            CurrentTheme.HeaderLogo = currentTheme.HeaderLogo;			
            // A name that already exists surfaces inside HandleSave as DuplicateEntryException and
            // is reported there.
            HandleSave(closeWindow);

		}

		/// <summary>
		/// Reloads the selected theme so HandleSave writes the control values onto that stored
		/// object. Only the exact name "TEMPLATE" is refused here; the menu hides Save for the
		/// other built-in names.
		/// </summary>
		protected void uxButton_Save_Click( object sender, EventArgs e )
		{
			CurrentTheme = FindTheme( uxDropDownList_ThemeName.SelectedValue );
			if ( CurrentTheme.Name == "TEMPLATE" )
			{
				ScriptManager.RegisterStartupScript( Page, Page.GetType(),
									"defaultTheme", "alert('This is a system theme and cannot be modified.');", true );
				return;
			}
			HandleSave( false );
		}

		/// <summary>
		/// Same as uxButton_Save_Click, except the client script is told to close the window after
		/// a successful save.
		/// </summary>
		protected void uxButton_SaveAndClose_Click( object sender, EventArgs e )
		{
			CurrentTheme = FindTheme( uxDropDownList_ThemeName.SelectedValue );
			if ( CurrentTheme.Name == "TEMPLATE" )
			{
				ScriptManager.RegisterStartupScript( Page, Page.GetType(),
									"defaultTheme", "alert('This is a system theme and cannot be modified.');", true );
				return;
			}
			HandleSave( true );
		}

		/// <summary>
		/// Deletes the selected theme unless it is TEMPLATE. CurrentTheme is set first because
		/// HandleDelete deletes that object rather than looking the name up again.
		/// </summary>
		protected void uxButton_DeleteTheme_Click( object sender, EventArgs e )
		{
			CurrentTheme = FindTheme( uxDropDownList_ThemeName.SelectedValue );
			if ( CurrentTheme.Name == "TEMPLATE" )
			{
				ScriptManager.RegisterStartupScript( Page, Page.GetType(),
									"defaultTheme", "alert('This is a system theme and cannot be deleted.');", true );
				return;
			}
			HandleDelete( CurrentTheme.Name );
		}

		/// <summary>
		/// Copies every editable value from the controls onto CurrentTheme, saves it, asks the file
		/// service to process the theme by name, then reloads the page state. Callers must set
		/// CurrentTheme first; an oversized logo returns before anything is stored.
		/// </summary>
		private void HandleSave( bool closeWindow )
		{
			//Set the save theme values
			byte[] headerBackgroundImage = CurrentTheme.HeaderBackgroundImage;
			// The existing image values are captured before any upload check so the else branches
			// can put them back when no new file was posted.
			string headerBackgroundImageName = CurrentTheme.HeaderBackgroundImageName;
			byte[] headerLogo = CurrentTheme.HeaderLogo;
			string headerLogoName = CurrentTheme.HeaderLogoName;
			// The background image is replaced only when a non-empty file was posted with this
			// request.
			if ((uxFileInput_Background.PostedFile != null) &&
				(uxFileInput_Background.PostedFile.ContentLength > 0))
			{
				CurrentTheme.HeaderBackgroundImageName = ParseFileName( uxFileInput_Background.PostedFile.FileName );
				CurrentTheme.HeaderBackgroundImage = GetImageStream( uxFileInput_Background );
			}
			else
			{
				CurrentTheme.HeaderBackgroundImageName = headerBackgroundImageName;
				CurrentTheme.HeaderBackgroundImage = headerBackgroundImage;
			}
			if ((uxFileInput_Logo.PostedFile != null) &&
				(uxFileInput_Logo.PostedFile.ContentLength > 0))
			{
				// The logo is decoded into a Bitmap only to measure it: a height over 100 or a
				// width over 200 pixels is rejected, so 250×80 fails and 200×100 passes. The early
				// return happens before any value is copied or saved.
				byte[] data = GetImageStream( uxFileInput_Logo );
				MemoryStream ms = new MemoryStream( data );
				Bitmap logoImage = new Bitmap( ms, false );
				if ( logoImage.Height > 100 || logoImage.Width > 200 )
				{
					ScriptManager.RegisterStartupScript( Page, Page.GetType(),
										"defaultTheme", "alert('The logo image must be smaller than 200w x 100h (in pixels).');", true );
					return;
				}
                CurrentTheme.HeaderLogoName = ParseFileName(uxFileInput_Logo.PostedFile.FileName);
				CurrentTheme.HeaderLogo = data;
			}
			else
			{
				CurrentTheme.HeaderLogoName = headerLogoName;
				CurrentTheme.HeaderLogo = headerLogo;
			}
			// Breadcrumb values
			CurrentTheme.BreadcrumbBackgroundColor = uxTextBox_BreadcrumbBG.Text;
			// Text box and list values are copied verbatim; font weights are fixed per element
			// rather than edited: Normal for breadcrumb, navigation content and body, Bold for
			// title, title background and navigation headers.
			CurrentTheme.BreadcrumbFontFamily = uxDropDownList_BreadcrumbFontStyle.SelectedValue;
			CurrentTheme.BreadcrumbFontSize = uxDropDownList_BreadcrumbFontSize.SelectedValue;
			CurrentTheme.BreadcrumbFontColor = uxTextBox_BreadcrumbFont.Text;
			CurrentTheme.BreadcrumbFontWeight = "Normal";
            CurrentTheme.TitleFontColor = uxTextBox_TitleFont.Text;
			CurrentTheme.TitleFontFamily = uxDropDownList_TitleFontStyle.SelectedValue;
			CurrentTheme.TitleFontSize = uxDropDownList_TitleFontSize.SelectedValue;
			CurrentTheme.TitleFontWeight = "Bold";
			CurrentTheme.TitleBackgroundFontColor = uxTextBox_TitleBackgroundFont.Text;
			// The title background text has its own color box but reuses the title's font family
			// and size lists.
			CurrentTheme.TitleBackgroundFontFamily = uxDropDownList_TitleFontStyle.SelectedValue;
			CurrentTheme.TitleBackgroundFontSize = uxDropDownList_TitleFontSize.SelectedValue;
			CurrentTheme.TitleBackgroundFontWeight = "Bold";
			CurrentTheme.HeaderBackgroundImageEnabled = uxCheckBox_IncludeBackground.Checked;			
			CurrentTheme.HeaderLogoEnabled = uxCheckBox_IncludeLogo.Checked;			
			
			// int.Parse throws FormatException for text that is not an integer; ValueChanged
			// normally rewrites these two boxes to integer text on each change.
			CurrentTheme.HeaderHeight = int.Parse(uxTextBox_HeaderHeight.Text);
			CurrentTheme.NavigationWidth = int.Parse(uxTextBox_NavigationWidth.Text);
			CurrentTheme.HeaderBackgroundColor = uxTextBox_HeaderBG.Text;
			CurrentTheme.HeaderLogoBackgroundColor = uxTextBox_HeaderLogoBG.Text;
			CurrentTheme.NavigationBackgroundColor = uxTextBox_NavBG.Text;
			CurrentTheme.NavigationContentBackgroundColor = uxTextBox_NavContentBG.Text;
			
			CurrentTheme.NavigationContentFontFamily = uxDropDownList_NavContentFontStyle.SelectedValue;
			CurrentTheme.NavigationContentFontSize = uxDropDownList_NavContentFontSize.SelectedValue;
			CurrentTheme.NavigationContentFontWeight = "Normal";
			CurrentTheme.NavigationContentFontColor = uxTextBox_NavContentFont.Text;
			CurrentTheme.NavigationContentHeaderFontFamily = uxDropDownList_NavContentHeaderFontStyle.SelectedValue;
			CurrentTheme.NavigationContentHeaderFontSize = uxDropDownList_NavContentHeaderFontSize.SelectedValue;
			CurrentTheme.NavigationContentHeaderFontWeight = "Bold";
			CurrentTheme.NavigationContentHeaderFontColor = uxTextBox_NavContentHeaderFont.Text;

			CurrentTheme.BodyBackgroundColor = uxTextBox_BodyBG.Text;
			CurrentTheme.BodyFontFamily = uxDropDownList_BodyFontStyle.SelectedValue;
			CurrentTheme.BodyFontSize = uxDropDownList_BodyFontSize.SelectedValue;
			CurrentTheme.BodyFontWeight = "Normal";
			CurrentTheme.BodyFontColor = uxTextBox_BodyFont.Text;

            // The client and URL are declared outside the try so every catch block can abort the
            // client and report the URL; the client stays null if EudThemeService.Save throws
            // first.
            FileUploadServiceClient uploadClient = null;
            string serviceUrl = string.Empty;

			try
			{
				// The store write comes before the file service call, so if the service call fails
				// the theme record is already saved and the catch blocks only report the error.
				EudThemeService.Save( CurrentTheme );

                serviceUrl = GetUploadServiceUrl();
                uploadClient = new FileUploadServiceClient("FileUploadServiceEndPoint", serviceUrl);
                // Only the theme name is passed to the upload service.
                uploadClient.UploadFile(CurrentTheme.Name);
                // Close is used on success; the catch blocks call Abort instead, since closing a
                // faulted WCF channel can itself throw.
                uploadClient.Close();

                // Refresh
				InitializeThemeAndDropDown( CurrentTheme.Name );
				uxPanel_SaveThemeError.Visible = true;
				uxLabel_SaveThemeError.Text = "Theme saved successfully.";
				// Refresh the theme selector
				// Have to use javascript here to handle sp2010 having 2 select boxes. the second (hidden)
				// select box is shown when the window is shown modally in Sp2010
				ScriptManager.RegisterStartupScript( Page, Page.GetType(), "updateParent",
					string.Format( "updateParentThemes('{0}', '{1}');", CurrentTheme.Name, closeWindow.ToString() ), true );
			}
			catch ( FaultException fault )
			{
                // Catches run from specific to general: service faults and access errors share the
                // access-denied message, duplicate names and unreachable endpoints get their own
                // messages, and any other exception gets the generic one. Each case is also
                // published to the exception manager.
                if (uploadClient != null) { uploadClient.Abort(); }
                uxPanel_SaveThemeError.Visible = true;
                uxLabel_SaveThemeError.Text = "Access was denied.<br>Verify file and folder permissions and try again.<br>Additional information was saved to the Event Log.";
                ExceptionManager.Publish(fault);
			}
			catch ( UnauthorizedAccessException ec )
			{
                if (uploadClient != null) { uploadClient.Abort(); }
				uxPanel_SaveThemeError.Visible = true;
				uxLabel_SaveThemeError.Text = "Access was denied.<br>Verify file and folder permissions and try again.<br>Additional information was saved to the Event Log.";
				ExceptionManager.Publish( ec );
			}
			catch ( DuplicateEntryException dup_ec )
			{
                if (uploadClient != null) { uploadClient.Abort(); }
				uxPanel_SaveThemeError.Visible = true;
				// Raised when the store already holds a theme with this name, most often through
				// save-as.
				uxLabel_SaveThemeError.Text = string.Format( "A theme with the name \"{0}\" already exists.", CurrentTheme.Name );
				ExceptionManager.Publish( dup_ec );
			}
            catch (EndpointNotFoundException enep_ec)
            {
                if (uploadClient != null) { uploadClient.Abort(); }
                uxPanel_SaveThemeError.Visible = true;
                // Shows the base desktop URL by stripping the service suffix; if the failure came
                // before serviceUrl was assigned, the text shows an empty address.
                uxLabel_SaveThemeError.Text = string.Format("Cannot connect to {0}.<br>Verify that the URL is correct and try again.<br>Additional information was saved to the Event Log.", serviceUrl.Replace("/Services/FileUploadService.svc",string.Empty));
                ExceptionManager.Publish(enep_ec);
            }
		    catch(Exception ex)
			{
                if (uploadClient != null) { uploadClient.Abort(); }
				uxPanel_SaveThemeError.Visible = true;
				uxLabel_SaveThemeError.Text = "An error occurred.<br>Additional information was saved to the Event Log.";
				ExceptionManager.Publish( ex );
			}
		}

		/// <summary>
		/// Deletes CurrentTheme from the store, then asks the file service to delete the files for
		/// themeName; the caller must set CurrentTheme and pass its name. Error handling mirrors
		/// HandleSave apart from the duplicate-name case.
		/// </summary>
		private void HandleDelete( string themeName )
		{
			//Delete the theme
            FileUploadServiceClient uploadClient = null;
            string serviceUrl = string.Empty;

			try
			{				
				EudThemeService.Delete( CurrentTheme );
		
                serviceUrl = GetUploadServiceUrl();
                uploadClient = new FileUploadServiceClient("FileUploadServiceEndPoint", serviceUrl);
                uploadClient.DeleteFile(themeName);
                uploadClient.Close();
				
                // Refresh			
				InitializeThemeAndDropDown(string.Empty);
				uxPanel_SaveThemeError.Visible = true;
				uxLabel_SaveThemeError.Text = "Theme deleted successfully.";
				// Refresh the theme selector
				// Have to use javascript here to handle sp2010 having 2 select boxes. the second (hidden)
				// select box is shown when the window is shown modally in Sp2010
				ScriptManager.RegisterStartupScript( Page, Page.GetType(), "updateParent", "updateParentThemes();", true );
			}
            catch (FaultException fault)
            {
                if (uploadClient != null) { uploadClient.Abort(); }
                uxPanel_SaveThemeError.Visible = true;
                uxLabel_SaveThemeError.Text = "Access was denied.<br>Verify file and folder permissions and try again.<br>Additional information was saved to the Event Log.";
                ExceptionManager.Publish(fault);
            }
			catch ( UnauthorizedAccessException ec )
			{
                if (uploadClient != null) { uploadClient.Abort(); }
				uxPanel_SaveThemeError.Visible = true;
				uxLabel_SaveThemeError.Text = "Access was denied.<br>Verify file and folder permissions and try again.<br>Additional information was saved to the Event Log.";
				ExceptionManager.Publish( ec );
			}
            catch (EndpointNotFoundException enep_ec)
            {
                if (uploadClient != null) { uploadClient.Abort(); }
                uxPanel_SaveThemeError.Visible = true;
                uxLabel_SaveThemeError.Text = string.Format("Cannot connect to {0}.<br>Verify that the URL is correct and try again.<br>Additional information was saved to the Event Log.", serviceUrl.Replace("/Services/FileUploadService.svc", string.Empty));
                ExceptionManager.Publish(enep_ec);
            }
            catch (Exception ex)
            {
                if (uploadClient != null) { uploadClient.Abort(); }
                uxPanel_SaveThemeError.Visible = true;
                uxLabel_SaveThemeError.Text = "An error occurred.<br>Additional information was saved to the Event Log.";
                ExceptionManager.Publish(ex);
            }
        }

		/// <summary>
		/// Refills the theme drop-down, picks a selection, then loads that theme into the controls
		/// and resets the layout preview and the single-section editor.
		/// </summary>
		private void InitializeThemeAndDropDown( string theme )
		{
			// Initialize / reinitialize the dropdown list
			uxDropDownList_ThemeName.Items.Clear();
			foreach ( ListItem item in _utilities.EudThemes() )
			{
				if ( item.Value == "TEMPLATE" )
				{
					// TEMPLATE is shown as "Default" while its value stays TEMPLATE, which is the
					// value every name check in this class compares against.
					item.Text = "Default";
				}
				uxDropDownList_ThemeName.Items.Add( item );
			}
			// Selection order: the requested name if it is listed, else the SelectedTheme query
			// value if it is listed; if neither matches, no item is flagged and the DropDownList
			// reports its first item as selected.
			uxDropDownList_ThemeName.ClearSelection();
			if ( !string.IsNullOrEmpty( theme ) && uxDropDownList_ThemeName.Items.FindByValue( theme ) != null )
			{
				uxDropDownList_ThemeName.Items.FindByValue( theme ).Selected = true;
			}
			else if ( uxDropDownList_ThemeName.Items.FindByValue( Request.QueryString["SelectedTheme"] ) != null )
			{
				uxDropDownList_ThemeName.Items.FindByValue( Request.QueryString["SelectedTheme"] ).Selected = true;
			}
			//
			uxButton_LoadTheme_Click( null, null );
			// The load handler called just above has already filled the controls; the navigation
			// layout preview and the single-section editor view are reset next.
			uxRadioButtonList_NavigationLayout_SelectedIndexChanged( null, null );
			//
			uxLinkButton_ManageSingle_Click( null, null );
		}

		#region Display Methods

		/// <summary>
		/// Copies the stored theme into the controls and then restyles the preview. Each color goes
		/// to its picker through ParseColor and to its text box through ParseColorHex with matching
		/// defaults: white for backgrounds and the title font, black for the other fonts. Each
		/// stored font family and size must equal a list item value, because FindByValue returns
		/// null when no item has that value.
		/// </summary>
		private void LoadThemeValues()
		{
			uxCheckBox_IncludeBackground.Checked = CurrentTheme.HeaderBackgroundImageEnabled;
			uxCheckBox_IncludeLogo.Checked = CurrentTheme.HeaderLogoEnabled;
			// A stored "336699" sets the picker to that color and the text box to "#336699"; an
			// empty value gives a white picker and "#ffffff".
			uxRadColorPicker_HeaderBG.SelectedColor = ParseColor( CurrentTheme.HeaderBackgroundColor, Color.White );
			uxTextBox_HeaderBG.Text = ParseColorHex( CurrentTheme.HeaderBackgroundColor, "#ffffff" );
			uxRadColorPicker_HeaderLogoBG.SelectedColor = ParseColor( CurrentTheme.HeaderLogoBackgroundColor, Color.White );
			uxTextBox_HeaderLogoBG.Text = ParseColorHex( CurrentTheme.HeaderLogoBackgroundColor, "#ffffff" );
			// Header height and navigation width are stored as integers and shown as plain digit
			// text, the form HandleSave parses back.
			uxTextBox_HeaderHeight.Text = CurrentTheme.HeaderHeight.ToString();
			uxTextBox_NavigationWidth.Text = CurrentTheme.NavigationWidth.ToString();
			// Only the image file names are shown; the images themselves appear in the preview
			// through GenerateImage URLs.
			uxLabel_BackgroundName.Text = CurrentTheme.HeaderBackgroundImageName;
			uxLabel_LogoName.Text = CurrentTheme.HeaderLogoName;
			// Breadcrumb
			uxRadColorPicker_BreadcrumbBG.SelectedColor = ParseColor( CurrentTheme.BreadcrumbBackgroundColor, Color.White );
			uxTextBox_BreadcrumbBG.Text = ParseColorHex( CurrentTheme.BreadcrumbBackgroundColor, "#ffffff" );
			uxRadColorPicker_BreadcrumbFont.SelectedColor = ParseColor( CurrentTheme.BreadcrumbFontColor, Color.Black );
			uxTextBox_BreadcrumbFont.Text = ParseColorHex( CurrentTheme.BreadcrumbFontColor, "#000000" );
			// Needs the cleared lists from ClearDropDownListSelections so this is the only
			// selected item.
			uxDropDownList_BreadcrumbFontStyle.Items.FindByValue( CurrentTheme.BreadcrumbFontFamily ).Selected = true;
			uxDropDownList_BreadcrumbFontSize.Items.FindByValue( CurrentTheme.BreadcrumbFontSize ).Selected = true;
			// Title
			uxRadColorPicker_TitleFont.SelectedColor = ParseColor( CurrentTheme.TitleFontColor, Color.White );
			uxTextBox_TitleFont.Text = ParseColorHex( CurrentTheme.TitleFontColor, "#ffffff" );
			uxRadColorPicker_TitleBackgroundFont.SelectedColor = ParseColor( CurrentTheme.TitleBackgroundFontColor, Color.Black );
			uxTextBox_TitleBackgroundFont.Text = ParseColorHex( CurrentTheme.TitleBackgroundFontColor, "#000000" );
			uxDropDownList_TitleFontStyle.Items.FindByValue( CurrentTheme.TitleFontFamily ).Selected = true;
			uxDropDownList_TitleFontSize.Items.FindByValue( CurrentTheme.TitleFontSize ).Selected = true;

			uxRadColorPicker_NavBG.SelectedColor = ParseColor( CurrentTheme.NavigationBackgroundColor, Color.White );
			uxTextBox_NavBG.Text = ParseColorHex( CurrentTheme.NavigationBackgroundColor, "#ffffff" );
			uxRadColorPicker_NavContentBG.SelectedColor = ParseColor( CurrentTheme.NavigationContentBackgroundColor, Color.White );
			uxTextBox_NavContentBG.Text = ParseColorHex( CurrentTheme.NavigationContentBackgroundColor, "#ffffff" );
			
			uxRadColorPicker_NavContentFont.SelectedColor = ParseColor( CurrentTheme.NavigationContentFontColor, Color.Black );
			uxTextBox_NavContentFont.Text = ParseColorHex( CurrentTheme.NavigationContentFontColor, "#000000" );
			uxDropDownList_NavContentFontStyle.Items.FindByValue( CurrentTheme.NavigationContentFontFamily ).Selected = true;
			uxDropDownList_NavContentFontSize.Items.FindByValue( CurrentTheme.NavigationContentFontSize ).Selected = true;
			uxRadColorPicker_NavContentHeaderFont.SelectedColor = ParseColor( CurrentTheme.NavigationContentHeaderFontColor, Color.Black );
			uxTextBox_NavContentHeaderFont.Text = ParseColorHex( CurrentTheme.NavigationContentHeaderFontColor, "#000000" );
			uxDropDownList_NavContentHeaderFontStyle.Items.FindByValue( CurrentTheme.NavigationContentHeaderFontFamily ).Selected = true;
			uxDropDownList_NavContentHeaderFontSize.Items.FindByValue( CurrentTheme.NavigationContentHeaderFontSize ).Selected = true;
			uxRadColorPicker_BodyBG.SelectedColor = ParseColor( CurrentTheme.BodyBackgroundColor, Color.White );
			uxTextBox_BodyBG.Text = ParseColorHex( CurrentTheme.BodyBackgroundColor, "#ffffff" );
			uxRadColorPicker_BodyFont.SelectedColor = ParseColor( CurrentTheme.BodyFontColor, Color.Black );
			uxTextBox_BodyFont.Text = ParseColorHex( CurrentTheme.BodyFontColor, "#000000" );
			uxDropDownList_BodyFontStyle.Items.FindByValue( CurrentTheme.BodyFontFamily ).Selected = true;
			uxDropDownList_BodyFontSize.Items.FindByValue( CurrentTheme.BodyFontSize ).Selected = true;
			//
			ApplyThemeToPage();
		}
		#endregion

		#region Update Event Handlers

		/// <summary>
		/// Handles edits to non-color controls by normalizing the two numeric boxes and
		/// re-rendering the preview. Other senders, such as lists and check boxes, only trigger the
		/// re-render.
		/// </summary>
		protected void ValueChanged( object sender, EventArgs e )
		{
			if ( sender is TextBox )
			{
				string val = ( (TextBox)sender ).Text;
				// The header height and navigation width boxes are rewritten as the parsed
				// integer's text, so " 120 " becomes "120"; other text boxes are written back
				// unchanged.
				if ( sender == uxTextBox_HeaderHeight )
				{
					int heightInput = 183;
					int.TryParse( ( (TextBox)sender ).Text, out heightInput );
					val = heightInput.ToString();
				}
				else if ( sender == uxTextBox_NavigationWidth )
				{
					int widthInput = 175;
					int.TryParse( ( (TextBox)sender ).Text, out widthInput );
					val = widthInput.ToString();
				}
				( (TextBox)sender ).Text = val;
			}
			ApplyThemeToPage();
		}

		/// <summary>
		/// Keeps each color text box and its paired picker in step and records the new value on
		/// CurrentTheme, then re-renders the preview. A typed value is normalized through the ref
		/// ParseColor; a picked color is converted through ParseColorHex.
		/// </summary>
		protected void ColorChanged( object sender, EventArgs e )
		{
			if ( sender is TextBox )
			{
				string val = ( (TextBox)sender ).Text;
				// Typed text route: "abc123" sets the picker to that color, and both the text box
				// and the theme property get "#abc123" written back through the ref argument.
				if ( sender == uxTextBox_HeaderBG )
				{
					uxRadColorPicker_HeaderBG.SelectedColor = ParseColor( ref val, Color.White );
					CurrentTheme.HeaderBackgroundColor = val;
				}
				else if ( sender == uxTextBox_HeaderLogoBG )
				{
					uxRadColorPicker_HeaderLogoBG.SelectedColor = ParseColor( ref val, Color.White );
					CurrentTheme.HeaderLogoBackgroundColor = val;
				}
				else if ( sender == uxTextBox_NavBG )
				{
					uxRadColorPicker_NavBG.SelectedColor = ParseColor( ref val, Color.White );
					CurrentTheme.NavigationBackgroundColor = val;
				}
				else if ( sender == uxTextBox_NavContentBG )
				{
					uxRadColorPicker_NavContentBG.SelectedColor = ParseColor( ref val, Color.White );
					CurrentTheme.NavigationContentBackgroundColor = val;
				}
				else if ( sender == uxTextBox_NavContentFont )
				{
					uxRadColorPicker_NavContentFont.SelectedColor = ParseColor( ref val, Color.Black );
					CurrentTheme.NavigationContentFontColor = val;
				}
				else if ( sender == uxTextBox_NavContentHeaderFont )
				{
					uxRadColorPicker_NavContentHeaderFont.SelectedColor = ParseColor( ref val, Color.Black );
					CurrentTheme.NavigationContentHeaderFontColor = val;
				}
				else if ( sender == uxTextBox_BodyBG )
				{
					uxRadColorPicker_BodyBG.SelectedColor = ParseColor( ref val, Color.White );
					CurrentTheme.BodyBackgroundColor = val;
				}
				else if ( sender == uxTextBox_BodyFont )
				{
					uxRadColorPicker_BodyFont.SelectedColor = ParseColor( ref val, Color.Black );
					CurrentTheme.BodyFontColor = val;
				}
				else if ( sender == uxTextBox_TitleFont )
				{
					uxRadColorPicker_TitleFont.SelectedColor = ParseColor( ref val, Color.White );
					CurrentTheme.TitleFontColor = val;
				}
				else if ( sender == uxTextBox_TitleBackgroundFont )
				{
					uxRadColorPicker_TitleBackgroundFont.SelectedColor = ParseColor( ref val, Color.Black );
					CurrentTheme.TitleBackgroundFontColor = val;
				}
				else if ( sender == uxTextBox_BreadcrumbBG )
				{
					uxRadColorPicker_BreadcrumbBG.SelectedColor = ParseColor( ref val, Color.White );
					CurrentTheme.BodyBackgroundColor = val;
				}
				else if ( sender == uxTextBox_BreadcrumbFont )
				{
					uxRadColorPicker_BreadcrumbFont.SelectedColor = ParseColor( ref val, Color.Black );
					CurrentTheme.BodyFontColor = val;
				}
				( (TextBox)sender ).Text = val;
			}
			else if ( sender is RadColorPicker )
			{
				// Picker route: SelectedColor.Name gives either a hex ARGB name such as
				// "ff336699", which becomes "#336699", or a color name such as "Red", which falls
				// back to the white or black default passed for that field.
				string val = ( (RadColorPicker)sender ).SelectedColor.Name;
				if ( sender == uxRadColorPicker_HeaderBG )
				{
					uxTextBox_HeaderBG.Text = ParseColorHex( val, "#ffffff" );
					CurrentTheme.HeaderBackgroundColor = uxTextBox_HeaderBG.Text;
				}
				else if ( sender == uxRadColorPicker_HeaderLogoBG )
				{
					uxTextBox_HeaderLogoBG.Text = ParseColorHex( val, "#ffffff" );
					CurrentTheme.HeaderLogoBackgroundColor = uxTextBox_HeaderLogoBG.Text;
				}
				else if ( sender == uxRadColorPicker_NavBG )
				{
					uxTextBox_NavBG.Text = ParseColorHex( val, "#ffffff" );
					CurrentTheme.NavigationBackgroundColor = uxTextBox_NavBG.Text;
				}
				else if ( sender == uxRadColorPicker_NavContentBG )
				{
					uxTextBox_NavContentBG.Text = ParseColorHex( val, "#ffffff" );
					CurrentTheme.NavigationContentBackgroundColor = uxTextBox_NavContentBG.Text;
				}
				else if ( sender == uxRadColorPicker_NavContentFont )
				{
					uxTextBox_NavContentFont.Text = ParseColorHex( val, "#000000" );
					CurrentTheme.NavigationContentFontColor = uxTextBox_NavContentFont.Text;
				}
				else if ( sender == uxRadColorPicker_NavContentHeaderFont )
				{
					uxTextBox_NavContentHeaderFont.Text = ParseColorHex( val, "#000000" );
					CurrentTheme.NavigationContentHeaderFontColor = uxTextBox_NavContentHeaderFont.Text;
				}
				else if ( sender == uxRadColorPicker_BodyBG )
				{
					uxTextBox_BodyBG.Text = ParseColorHex( val, "#ffffff" );
					CurrentTheme.BodyBackgroundColor = uxTextBox_BodyBG.Text;
				}
				else if ( sender == uxRadColorPicker_BodyFont )
				{
					uxTextBox_BodyFont.Text = ParseColorHex( val, "#000000" );
					CurrentTheme.BodyFontColor = uxTextBox_BodyFont.Text;
				}
				else if ( sender == uxRadColorPicker_TitleFont )
				{
					uxTextBox_TitleFont.Text = ParseColorHex( val, "#ffffff" );
					CurrentTheme.TitleFontColor = uxTextBox_TitleFont.Text;
				}
				else if ( sender == uxRadColorPicker_TitleBackgroundFont )
				{
					uxTextBox_TitleBackgroundFont.Text = ParseColorHex( val, "#000000" );
					CurrentTheme.TitleBackgroundFontColor = uxTextBox_TitleBackgroundFont.Text;
				}
				else if ( sender == uxRadColorPicker_BreadcrumbBG )
				{
					uxTextBox_BreadcrumbBG.Text = ParseColorHex( val, "#ffffff" );
					CurrentTheme.BreadcrumbBackgroundColor = uxTextBox_BreadcrumbBG.Text;
				}
				else if ( sender == uxRadColorPicker_BreadcrumbFont )
				{
					uxTextBox_BreadcrumbFont.Text = ParseColorHex( val, "#000000" );
					CurrentTheme.BreadcrumbFontColor = uxTextBox_BreadcrumbFont.Text;
				}
			}
			// The preview reads the controls, not CurrentTheme, so it always reflects the text
			// boxes just updated above.
			ApplyThemeToPage();
		}

		/// <summary>
		/// Shows the left-navigation preview or the top-navigation preview. The selected value is
		/// parsed as an integer and cast to EudNavigationLayout; Left shows the left block and
		/// hides the top block, and any other value does the reverse. int.Parse throws if the
		/// selected value is not an integer.
		/// </summary>
		protected void uxRadioButtonList_NavigationLayout_SelectedIndexChanged( object sender, EventArgs e )
		{
			EudNavigationLayout navLayout = (EudNavigationLayout)int.Parse( uxRadioButtonList_NavigationLayout.SelectedValue );
			uxEndUserDesktopTheme_left.Style.Remove( "display" );
			uxEndUserDesktopTheme_left.Style.Add( "display", navLayout == EudNavigationLayout.Left ? "inline" : "none" );
			uxEndUserDesktopTheme_top.Style.Remove( "display" );
			uxEndUserDesktopTheme_top.Style.Add( "display", navLayout == EudNavigationLayout.Left ? "none" : "inline" );
		}

		/// <summary>
		/// Shows every style section at once and hides the section selector.
		/// </summary>
		protected void uxLinkButton_ManageAll_Click( object sender, EventArgs e )
		{
			uxPlaceHolder_ManageStyle.Visible = false;
			uxPlaceHolder_Header.Visible = true;
			uxPlaceHolder_Title.Visible = true;
			uxPlaceHolder_Breadcrumb.Visible = true;
			uxPlaceHolder_Body.Visible = true;
			uxPlaceHolder_NavigationSection.Visible = true;
			uxPlaceHolder_NavigationLink.Visible = true;
			uxPlaceHolder_BreadcrumbBreaks.Visible = true;
		}

		/// <summary>
		/// Switches to one-section-at-a-time editing and shows the section matching the selector's
		/// current index.
		/// </summary>
		protected void uxLinkButton_ManageSingle_Click( object sender, EventArgs e )
		{
			uxPlaceHolder_BreadcrumbBreaks.Visible = false;
			uxPlaceHolder_ManageStyle.Visible = true;
			uxDropDownList_ManageStyles_SelectedIndexChanged( null, null );
		}

		/// <summary>
		/// Index 0 to 5 shows exactly one section (header, title, breadcrumb, body, navigation
		/// section, navigation link); any other index hides all six.
		/// </summary>
		protected void uxDropDownList_ManageStyles_SelectedIndexChanged( object sender, EventArgs e )
		{
			uxPlaceHolder_Header.Visible = uxDropDownList_ManageStyles.SelectedIndex == 0;
			uxPlaceHolder_Title.Visible = uxDropDownList_ManageStyles.SelectedIndex == 1;
			uxPlaceHolder_Breadcrumb.Visible = uxDropDownList_ManageStyles.SelectedIndex == 2;
			uxPlaceHolder_Body.Visible = uxDropDownList_ManageStyles.SelectedIndex == 3;
			uxPlaceHolder_NavigationSection.Visible = uxDropDownList_ManageStyles.SelectedIndex == 4;
			uxPlaceHolder_NavigationLink.Visible = uxDropDownList_ManageStyles.SelectedIndex == 5;
		}
		#endregion

		#region Theme Sample

		/// <summary>
		/// Restyles both preview layouts from the current control values, removing each style key
		/// before adding it again with the new value. Only the theme's Identifier is taken from the
		/// store, for the image URLs.
		/// </summary>
		private void ApplyThemeToPage()
		{
			// Hides any status message; HandleSave and HandleDelete set the panel visible again
			// after their refresh has called this method.
			uxPanel_SaveThemeError.Visible = false;
            Bitmap logoImage = new Bitmap(137, 55);
			// Re-queries the store on every preview. Its Identifier feeds the GenerateImage URLs,
			// so the preview shows the stored header and logo images, not a file the user has only
			// just picked.
			EudTheme theme = FindTheme( uxDropDownList_ThemeName.SelectedValue );
			//
			// Apply the logo to the page
			if ( theme.HeaderLogo != null )
			{
				EudThemeLoadSpan logoLoadSpan = new EudThemeLoadSpan();
				logoLoadSpan.HeaderLogo.Load = true;
				MemoryStream ms = new MemoryStream( theme.HeaderLogo );
				logoImage = new Bitmap( ms, false );
			}
			//Left side menu values
			//Header Background
			if ( !uxCheckBox_IncludeBackground.Checked )
			{
				// The header background image is shown inline only while its check box is checked,
				// in both layouts.
				uxEndUserDesktopTheme_header_background_left.Style.Remove( "display" );
				uxEndUserDesktopTheme_header_background_left.Style.Add( "display", "none" );
			}
			else
			{
				uxEndUserDesktopTheme_header_background_left.Style.Remove( "display" );
				uxEndUserDesktopTheme_header_background_left.Style.Add( "display", "inline" );
			}			
			// Include Logo
			if ( !uxCheckBox_IncludeLogo.Checked )
			{
				uxEndUserDesktopTheme_company_logo_left.Style.Remove( "display" );
				uxEndUserDesktopTheme_company_logo_left.Style.Add( "display", "none" );
			}
			else
			{
				uxEndUserDesktopTheme_company_logo_left.Style.Remove( "display" );
				uxEndUserDesktopTheme_company_logo_left.Style.Add( "display", "inline" );
			}
			// Title
			uxEndUserDesktopTheme_title_left.Style.Remove( "font-family" );
			uxEndUserDesktopTheme_title_left.Style.Remove( "font-size" );
			uxEndUserDesktopTheme_title_left.Style.Remove( "color" );
			// Title and title background share the title font family and size lists but take their
			// colors from separate text boxes.
			uxEndUserDesktopTheme_title_left.Style.Add( "font-family", uxDropDownList_TitleFontStyle.SelectedValue );
			uxEndUserDesktopTheme_title_left.Style.Add( "font-size", uxDropDownList_TitleFontSize.SelectedValue );
			uxEndUserDesktopTheme_title_left.Style.Add( "color", uxTextBox_TitleFont.Text );

			uxEndUserDesktopTheme_title_background_left.Style.Remove( "font-family" );
			uxEndUserDesktopTheme_title_background_left.Style.Remove( "font-size" );
			uxEndUserDesktopTheme_title_background_left.Style.Remove( "color" );
			uxEndUserDesktopTheme_title_background_left.Style.Add( "font-family", uxDropDownList_TitleFontStyle.SelectedValue );
			uxEndUserDesktopTheme_title_background_left.Style.Add( "font-size", uxDropDownList_TitleFontSize.SelectedValue );
			uxEndUserDesktopTheme_title_background_left.Style.Add( "color", uxTextBox_TitleBackgroundFont.Text );
			// Breadcrumb
			uxEudUserDesktopTheme_breadcrumb_left.Style.Remove( "background-color" );
			uxEudUserDesktopTheme_breadcrumb_left.Style.Remove( "font-family" );
			uxEudUserDesktopTheme_breadcrumb_left.Style.Remove( "font-size" );
			uxEudUserDesktopTheme_breadcrumb_left.Style.Remove( "color" );
			// Breadcrumb colors come from the text boxes, so a typed "#336699" applies as soon as
			// ColorChanged has normalized it.
			uxEudUserDesktopTheme_breadcrumb_left.Style.Add( "background-color", uxTextBox_BreadcrumbBG.Text );
			uxEudUserDesktopTheme_breadcrumb_left.Style.Add( "font-family", uxDropDownList_BreadcrumbFontStyle.SelectedValue );
			uxEudUserDesktopTheme_breadcrumb_left.Style.Add( "font-size", uxDropDownList_BreadcrumbFontSize.SelectedValue );
			uxEudUserDesktopTheme_breadcrumb_left.Style.Add( "color", uxTextBox_BreadcrumbFont.Text );
			// End Title
			// Header Logo BG
			uxEndUserDesktopTheme_header_logo_background_left.Style.Remove( "background-color" );
			uxEndUserDesktopTheme_header_logo_background_left.Style.Remove( "color" );
			uxEndUserDesktopTheme_header_logo_background_left.Style.Add( "background-color", uxTextBox_HeaderLogoBG.Text );
			uxEndUserDesktopTheme_header_logo_background_left.Style.Add( "color", "#000000" );
			// While the logo is included, the left header container gets a -105px bottom margin;
			// there is no matching branch that removes it here.
			if ( uxCheckBox_IncludeLogo.Checked )
			{
				uxEndUserDesktopTheme_header_container_left.Style.Remove( "margin-bottom" );
				uxEndUserDesktopTheme_header_container_left.Style.Add( "margin-bottom", "-105px" );
			}
			// Header Logo Height
			uxEndUserDesktopTheme_header_container_left.Style.Remove( "height" );
			// Header height is emitted in pixels, e.g. "183" becomes "183px".
			uxEndUserDesktopTheme_header_container_left.Style.Add( "height", uxTextBox_HeaderHeight.Text + "px" );
			// Header Background
            uxEndUserDesktopTheme_header_background_left.ImageUrl = ResolveUrl("~/Desktop/UserControls/Configuration/Images/GenerateImage.aspx?id=" + theme.Identifier.ToString() + "&type=header");
			uxEndUserDesktopTheme_header_left.Style.Remove( "background" );
			uxEndUserDesktopTheme_header_left.Style.Remove( "color" );
			// The header's background uses the shorthand "background" property with the header
			// color text.
			uxEndUserDesktopTheme_header_left.Style.Add( "background", uxTextBox_HeaderBG.Text );
			uxEndUserDesktopTheme_header_left.Style.Add( "color", "#000000" );
			// Navigation Width
			uxEndUserDesktopTheme_navigation_left.Style.Remove( "width" );
			// The navigation column and the logo background block both get the navigation width,
			// e.g. "175" becomes "175px" on each.
			uxEndUserDesktopTheme_navigation_left.Style.Add( "width", uxTextBox_NavigationWidth.Text + "px" );
			// Header Logo BG
			uxEndUserDesktopTheme_header_logo_background_left.Style.Remove( "width" );
			uxEndUserDesktopTheme_header_logo_background_left.Style.Add( "width", uxTextBox_NavigationWidth.Text + "px" );
			// Logo
            uxEndUserDesktopTheme_company_logo_left.ImageUrl = ResolveUrl("~/Desktop/UserControls/Configuration/Images/GenerateImage.aspx?id=" + theme.Identifier.ToString() + "&type=logo");
			// Navigation Background
			uxEndUserDesktopTheme_navigation_left.Style.Remove( "background-color" );
			uxEndUserDesktopTheme_navigation_left.Style.Remove( "border-color" );
			uxEndUserDesktopTheme_navigation_left.Style.Remove( "margin" );
			// Navigation background color comes from its text box; border color and margin are
			// fixed values.
			uxEndUserDesktopTheme_navigation_left.Style.Add( "background-color", uxTextBox_NavBG.Text );
			uxEndUserDesktopTheme_navigation_left.Style.Add( "border-color", "#000000" );
			uxEndUserDesktopTheme_navigation_left.Style.Add( "margin", "0px" );
			// Navigation Content Background
			uxEndUserDesktopTheme_navigation_content1.Style.Remove( "background-color" );
			uxEndUserDesktopTheme_navigation_content1.Style.Remove( "border-color" );
			uxEndUserDesktopTheme_navigation_content1.Style.Remove( "font-family" );
			uxEndUserDesktopTheme_navigation_content1.Style.Remove( "font-size" );
			uxEndUserDesktopTheme_navigation_content1.Style.Remove( "color" );
			// Both sample navigation content blocks get identical styles from the navigation
			// content controls.
			uxEndUserDesktopTheme_navigation_content1.Style.Add( "background-color", uxTextBox_NavContentBG.Text );
			uxEndUserDesktopTheme_navigation_content1.Style.Add( "border-color", "#000000" );
			uxEndUserDesktopTheme_navigation_content1.Style.Add( "font-family", uxDropDownList_NavContentFontStyle.SelectedValue );
			uxEndUserDesktopTheme_navigation_content1.Style.Add( "font-size", uxDropDownList_NavContentFontSize.SelectedValue );
			uxEndUserDesktopTheme_navigation_content1.Style.Add( "color", uxTextBox_NavContentFont.Text );
			//
			uxEndUserDesktopTheme_navigation_content2.Style.Remove( "background-color" );
			uxEndUserDesktopTheme_navigation_content2.Style.Remove( "border-color" );
			uxEndUserDesktopTheme_navigation_content2.Style.Remove( "font-family" );
			uxEndUserDesktopTheme_navigation_content2.Style.Remove( "font-size" );
			uxEndUserDesktopTheme_navigation_content2.Style.Remove( "color" );
			uxEndUserDesktopTheme_navigation_content2.Style.Add( "background-color", uxTextBox_NavContentBG.Text );
			uxEndUserDesktopTheme_navigation_content2.Style.Add( "border-color", "#000000" );
			uxEndUserDesktopTheme_navigation_content2.Style.Add( "font-family", uxDropDownList_NavContentFontStyle.SelectedValue );
			uxEndUserDesktopTheme_navigation_content2.Style.Add( "font-size", uxDropDownList_NavContentFontSize.SelectedValue );
			uxEndUserDesktopTheme_navigation_content2.Style.Add( "color", uxTextBox_NavContentFont.Text );
			//			
			uxEudUserDesktopTheme_navigation_content_header1.Style.Remove( "font-family" );
			uxEudUserDesktopTheme_navigation_content_header1.Style.Remove( "font-size" );
			// font-weight is removed from the content headers and not set again, so their weight
			// comes from whatever the markup or stylesheet provides.
			uxEudUserDesktopTheme_navigation_content_header1.Style.Remove( "font-weight" );
			uxEudUserDesktopTheme_navigation_content_header1.Style.Remove( "color" );
			uxEudUserDesktopTheme_navigation_content_header1.Style.Add( "font-family", uxDropDownList_NavContentHeaderFontStyle.SelectedValue );
			uxEudUserDesktopTheme_navigation_content_header1.Style.Add( "font-size", uxDropDownList_NavContentHeaderFontSize.SelectedValue );
			uxEudUserDesktopTheme_navigation_content_header1.Style.Add( "color", uxTextBox_NavContentHeaderFont.Text );
			//
			uxEudUserDesktopTheme_navigation_content_header2.Style.Remove( "font-family" );
			uxEudUserDesktopTheme_navigation_content_header2.Style.Remove( "font-size" );
			uxEudUserDesktopTheme_navigation_content_header2.Style.Remove( "font-weight" );
			uxEudUserDesktopTheme_navigation_content_header2.Style.Remove( "color" );
			uxEudUserDesktopTheme_navigation_content_header2.Style.Add( "font-family", uxDropDownList_NavContentHeaderFontStyle.SelectedValue );
			uxEudUserDesktopTheme_navigation_content_header2.Style.Add( "font-size", uxDropDownList_NavContentHeaderFontSize.SelectedValue );
			uxEudUserDesktopTheme_navigation_content_header2.Style.Add( "color", uxTextBox_NavContentHeaderFont.Text );
			// Body
            uxEndUserDesktopTheme_body_left.Style.Remove("font-weight");
			uxEndUserDesktopTheme_body_left.Style.Remove( "font-family" );
			uxEndUserDesktopTheme_body_left.Style.Remove( "font-size" );
			uxEndUserDesktopTheme_body_left.Style.Remove( "background" );
			uxEndUserDesktopTheme_body_left.Style.Remove( "color" );
            // Body text is forced to normal weight, matching the "Normal" weight HandleSave stores
            // for the body.
            uxEndUserDesktopTheme_body_left.Style.Add("font-weight", "normal");
			uxEndUserDesktopTheme_body_left.Style.Add( "font-family", uxDropDownList_BodyFontStyle.SelectedValue );
			uxEndUserDesktopTheme_body_left.Style.Add( "font-size", uxDropDownList_BodyFontSize.SelectedValue );
			uxEndUserDesktopTheme_body_left.Style.Add( "background", uxTextBox_BodyBG.Text );
			uxEndUserDesktopTheme_body_left.Style.Add( "color", uxTextBox_BodyFont.Text );

			//Top side menu values
			//Header Background
			if ( !uxCheckBox_IncludeBackground.Checked )
			{
				// Top layout repeats the left layout's show/hide rules for the header background
				// and logo.
				uxEndUserDesktopTheme_header_background_top.Style.Remove( "display" );
				uxEndUserDesktopTheme_header_background_top.Style.Add( "display", "none" );
			}
			else
			{
				uxEndUserDesktopTheme_header_background_top.Style.Remove( "display" );
				uxEndUserDesktopTheme_header_background_top.Style.Add( "display", "inline" );
			}	
			// Include Logo
			if ( !uxCheckBox_IncludeLogo.Checked )
			{
				uxEndUserDesktopTheme_company_logo_top.Style.Remove( "display" );
				uxEndUserDesktopTheme_company_logo_top.Style.Add( "display", "none" );
			}
			else
			{
				uxEndUserDesktopTheme_company_logo_top.Style.Remove( "display" );
				uxEndUserDesktopTheme_company_logo_top.Style.Add( "display", "inline" );
			}
			// Title
			uxEndUserDesktopTheme_title_top.Style.Remove( "font-family" );
			uxEndUserDesktopTheme_title_top.Style.Remove( "font-size" );
			uxEndUserDesktopTheme_title_top.Style.Remove( "color" );
			uxEndUserDesktopTheme_title_top.Style.Add( "font-family", uxDropDownList_TitleFontStyle.SelectedValue );
			uxEndUserDesktopTheme_title_top.Style.Add( "font-size", uxDropDownList_TitleFontSize.SelectedValue );
			uxEndUserDesktopTheme_title_top.Style.Add( "color", uxTextBox_TitleFont.Text );

			uxEndUserDesktopTheme_title_background_top.Style.Remove( "font-family" );
			uxEndUserDesktopTheme_title_background_top.Style.Remove( "font-size" );
			uxEndUserDesktopTheme_title_background_top.Style.Remove( "color" );
			uxEndUserDesktopTheme_title_background_top.Style.Add( "font-family", uxDropDownList_TitleFontStyle.SelectedValue );
			uxEndUserDesktopTheme_title_background_top.Style.Add( "font-size", uxDropDownList_TitleFontSize.SelectedValue );
			uxEndUserDesktopTheme_title_background_top.Style.Add( "color", uxTextBox_TitleBackgroundFont.Text );
			// Breadcrumb
			uxEudUserDesktopTheme_breadcrumb_top.Style.Remove( "background-color" );
			uxEudUserDesktopTheme_breadcrumb_top.Style.Remove( "font-family" );
			uxEudUserDesktopTheme_breadcrumb_top.Style.Remove( "font-size" );
			uxEudUserDesktopTheme_breadcrumb_top.Style.Remove( "color" );
			uxEudUserDesktopTheme_breadcrumb_top.Style.Add( "background-color", uxTextBox_BreadcrumbBG.Text );
			uxEudUserDesktopTheme_breadcrumb_top.Style.Add( "font-family", uxDropDownList_BreadcrumbFontStyle.SelectedValue );
			uxEudUserDesktopTheme_breadcrumb_top.Style.Add( "font-size", uxDropDownList_BreadcrumbFontSize.SelectedValue );
			uxEudUserDesktopTheme_breadcrumb_top.Style.Add( "color", uxTextBox_BreadcrumbFont.Text );
			// End Title

			// Header Background
            uxEndUserDesktopTheme_header_background_top.ImageUrl = ResolveUrl("~/Desktop/UserControls/Configuration/Images/GenerateImage.aspx?id=" + theme.Identifier.ToString() + "&type=header");
			// Header Background BG
			uxEndUserDesktopTheme_header_top.Style.Remove( "background" );
			// The top header uses the same header background color text as the left layout.
			uxEndUserDesktopTheme_header_top.Style.Add( "background", uxTextBox_HeaderBG.Text );
			// Header Logo Height
			if ( uxCheckBox_IncludeBackground.Checked )
			{
				// With a background image, the top header container takes the entered height and
				// the navigation container is pulled up by the same amount, e.g. "183" gives
				// height "183px" and margin-top "-183px".
				uxEndUserDesktopTheme_header_container_top.Style.Remove( "height" );
				uxEndUserDesktopTheme_header_container_top.Style.Add( "height", uxTextBox_HeaderHeight.Text + "px" );
				//
				uxEndUserDesktopTheme_navigation_container_top.Style.Remove( "margin-top" );
				uxEndUserDesktopTheme_navigation_container_top.Style.Add( "margin-top", "-" + uxTextBox_HeaderHeight.Text + "px" );
			}
			else
			{
				// Without a background image, fixed values apply instead of the entered height:
				// title margin-top 50px, container height 153px, and no navigation offset.
				uxEndUserDesktopTheme_title_top.Style.Remove( "margin-top" );
				uxEndUserDesktopTheme_title_top.Style.Add( "margin-top", "50px" );
				//
				uxEndUserDesktopTheme_header_container_top.Style.Remove( "height" );
				uxEndUserDesktopTheme_header_container_top.Style.Add( "height", "153px" );
				//
				uxEndUserDesktopTheme_navigation_container_top.Style.Remove( "margin-top" );
				uxEndUserDesktopTheme_navigation_container_top.Style.Add( "margin-top", "0px" );
			}
			// Header Logo BG
			uxEndUserDesktopTheme_header_logo_background_top.Style.Remove( "background-color" );
			uxEndUserDesktopTheme_header_logo_background_top.Style.Remove( "color" );
			uxEndUserDesktopTheme_header_logo_background_top.Style.Add( "background-color", uxTextBox_HeaderLogoBG.Text );
			uxEndUserDesktopTheme_header_logo_background_top.Style.Add( "color", "#000000" );
			// Navigation Width
			uxEndUserDesktopTheme_header_logo_background_top.Style.Remove( "width" );
			// The top layout's logo background block also takes the navigation width.
			uxEndUserDesktopTheme_header_logo_background_top.Style.Add( "width",uxTextBox_NavigationWidth.Text + "px" );
			// Logo
            uxEndUserDesktopTheme_company_logo_top.ImageUrl = ResolveUrl("~/Desktop/UserControls/Configuration/Images/GenerateImage.aspx?id=" + theme.Identifier.ToString() + "&type=logo");
			// Navigation Background
			uxEndUserDesktopTheme_navigation_top.Style.Remove( "background-color" );
			uxEndUserDesktopTheme_navigation_top.Style.Remove( "border-color" );
			uxEndUserDesktopTheme_navigation_top.Style.Remove( "font-weight" );
			uxEndUserDesktopTheme_navigation_top.Style.Remove( "font-family" );
			uxEndUserDesktopTheme_navigation_top.Style.Remove( "font-size" );
			uxEndUserDesktopTheme_navigation_top.Style.Remove( "color" );
			// The top navigation bar uses the navigation header font settings, while the dropdown
			// below uses the navigation content settings.
			uxEndUserDesktopTheme_navigation_top.Style.Add( "background-color", uxTextBox_NavBG.Text );
			uxEndUserDesktopTheme_navigation_top.Style.Add( "border-color", "#000000" );
			uxEndUserDesktopTheme_navigation_top.Style.Add( "font-family", uxDropDownList_NavContentHeaderFontStyle.SelectedValue );
			uxEndUserDesktopTheme_navigation_top.Style.Add( "font-size", uxDropDownList_NavContentHeaderFontSize.SelectedValue );
			uxEndUserDesktopTheme_navigation_top.Style.Add( "color", uxTextBox_NavContentHeaderFont.Text );
			// Navigation Dropdown Background
			uxEndUserDesktopTheme_navigation_dropdown_top.Style.Remove( "background-color" );
			uxEndUserDesktopTheme_navigation_dropdown_top.Style.Remove( "border-color" );
			uxEndUserDesktopTheme_navigation_dropdown_top.Style.Remove( "font-weight" );
			uxEndUserDesktopTheme_navigation_dropdown_top.Style.Remove( "font-family" );
			uxEndUserDesktopTheme_navigation_dropdown_top.Style.Remove( "font-size" );
			uxEndUserDesktopTheme_navigation_dropdown_top.Style.Remove( "color" );
			uxEndUserDesktopTheme_navigation_dropdown_top.Style.Add( "background-color", uxTextBox_NavContentBG.Text );
			uxEndUserDesktopTheme_navigation_dropdown_top.Style.Add( "border-color", "#000000" );
			// The dropdown is forced to normal weight after its earlier font-weight was removed.
			uxEndUserDesktopTheme_navigation_dropdown_top.Style.Add( "font-weight", "normal" );
			uxEndUserDesktopTheme_navigation_dropdown_top.Style.Add( "font-family", uxDropDownList_NavContentFontStyle.SelectedValue );
			uxEndUserDesktopTheme_navigation_dropdown_top.Style.Add( "font-size", uxDropDownList_NavContentFontSize.SelectedValue );
			uxEndUserDesktopTheme_navigation_dropdown_top.Style.Add( "color", uxTextBox_NavContentFont.Text );
			// Body
            uxEndUserDesktopTheme_body_top.Style.Remove("font-weight");
			uxEndUserDesktopTheme_body_top.Style.Remove( "font-family" );
			uxEndUserDesktopTheme_body_top.Style.Remove( "font-size" );
			uxEndUserDesktopTheme_body_top.Style.Remove( "background" );
			uxEndUserDesktopTheme_body_top.Style.Remove( "color" );
            // Top body styles mirror the left body block, including the forced normal weight.
            uxEndUserDesktopTheme_body_top.Style.Add("font-weight", "normal");
			uxEndUserDesktopTheme_body_top.Style.Add( "font-family", uxDropDownList_BodyFontStyle.SelectedValue );
			uxEndUserDesktopTheme_body_top.Style.Add( "font-size", uxDropDownList_BodyFontSize.SelectedValue );
			uxEndUserDesktopTheme_body_top.Style.Add( "background", uxTextBox_BodyBG.Text );
			uxEndUserDesktopTheme_body_top.Style.Add( "color", uxTextBox_BodyFont.Text );
		}
		#endregion
    }
}
