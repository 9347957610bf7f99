/*
 * One class provides several upgrade warning pages, and each instance is tied to a single
 * WarningTypes value. Display shows a page only during an Upgrade, and only when the Context
 * condition for that warning holds. Activate fills the header labels and a read-only text box with
 * wording written into the code for that warning. The wording is not taken from the resource
 * manager that the other screens use.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Diagnostics;

namespace Fenvolia.cSupport.Setup.WizardScreenControls
{
	public class UpgradeWarningScreen : WizardScreen
	{
		/// <summary>
		/// Each value selects both the Display condition and the text set in Activate. A new value
		/// needs a case in both switches; otherwise Display returns false and Activate leaves the
		/// text unchanged.
		/// </summary>
		public enum WarningTypes
		{
			Ldap,
			CrmContracts,
		}

		/// <summary>
		/// Set only by the one-argument constructor; the parameterless constructor leaves it at the
		/// enum default, Ldap.
		/// </summary>
		private WarningTypes _warningType;

		public override bool Display
		{
			get
			{
				bool display = false;

				// Outside an Upgrade run the screen is hidden whatever its warning type.
				if(Context.SetupType == SetupType.Upgrade)
				{
					switch(WarningType)
					{
						case WarningTypes.CrmContracts:
							// The CrmContracts page appears exactly when Context.CRMContractsInUse
							// is true.
							display = Context.CRMContractsInUse;
							break;
						case WarningTypes.Ldap:
                            // The Ldap page needs both HandleDatabase and
                            // ActiveLDAPDefinitionsExist; if either is false the page is hidden.
                            display = Context.HandleDatabase && Context.ActiveLDAPDefinitionsExist;
							break;
					}
				}

				return display;
			}
		}

		private WarningTypes WarningType
		{
			get { return _warningType; }
			set { _warningType = value; }
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel uxPanel_EudWarning;
		private System.Windows.Forms.RichTextBox uxRichTextBox_EudWarning;

		public UpgradeWarningScreen(WarningTypes warningType) 
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The screen's warning type is fixed here, so one instance is created for each warning
			// page.
			this.WarningType = warningType;
		}

		public UpgradeWarningScreen()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public override void Activate()
		{
			Trace.WriteLine(string.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(), MethodInfo.GetCurrentMethod().DeclaringType, MethodInfo.GetCurrentMethod().Name));

			switch(WarningType)
			{
				case WarningTypes.Ldap:
					// The panel is made visible in each case before its text is filled.
					uxPanel_EudWarning.Visible = true;

					lblScreenTitle.Text					= "LDAP Integration Warning";
					lblScreenBriefDescrip.Text			= "The LDAP Integration feature has changed.";					

					// The "\r\n\r\n" splits the explanation and the follow-up instruction into two
					// paragraphs.
					uxRichTextBox_EudWarning.Text		= "The LDAP Integration feature has changed; a Server field has been added in order for additional information to be imported into Customer Profile records from a Microsoft AD server. " +
														  "\r\n\r\n" +
														  "If you have previously configured LDAP integration, you will need to review and modify those settings.";
					break;
				case WarningTypes.CrmContracts:
					uxPanel_EudWarning.Visible = true;

					lblScreenTitle.Text					= "Service Contract Warning";
					lblScreenBriefDescrip.Text			= "Microsoft CRM Service Contract functionality has been replaced.";

					// The message is joined from three literals into one paragraph with no line
					// breaks.
					uxRichTextBox_EudWarning.Text		= "Integration with Microsoft CRM Service Contract functionality has been completely replaced by a new iSupport Service Contract feature which tracks and restricts incidents and changes for customers, companies, and/or assets. " + 
														  "A sync component to Microsoft CRM does not exist in this release; if you were using the previous CRM Service Contract Integration feature, " + 
                                                          "it is important to contact FENVOLIA Software Technical Support at support@vendor.example or (555) 010-0100 to discuss available options prior to upgrading to iSupport v9.";
					break;
			
			}
		}
		
		#region Dispose Methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing)
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.uxPanel_EudWarning = new System.Windows.Forms.Panel();
			this.uxRichTextBox_EudWarning = new System.Windows.Forms.RichTextBox();
			this.pnlScreenHeader.SuspendLayout();
			this.uxPanel_EudWarning.SuspendLayout();
			this.SuspendLayout();
			// 
			// uxPanel_EudWarning
			// 
			this.uxPanel_EudWarning.Controls.Add(this.uxRichTextBox_EudWarning);
			this.uxPanel_EudWarning.Location = new System.Drawing.Point(11, 65);
			this.uxPanel_EudWarning.Name = "uxPanel_EudWarning";
			this.uxPanel_EudWarning.Size = new System.Drawing.Size(477, 244);
			this.uxPanel_EudWarning.TabIndex = 19;
			// 
			// uxRichTextBox_EudWarning
			// 
			this.uxRichTextBox_EudWarning.Location = new System.Drawing.Point(0, 0);
			this.uxRichTextBox_EudWarning.Name = "uxRichTextBox_EudWarning";
			this.uxRichTextBox_EudWarning.ReadOnly = true;
			this.uxRichTextBox_EudWarning.Size = new System.Drawing.Size(477, 244);
			this.uxRichTextBox_EudWarning.TabIndex = 0;
			this.uxRichTextBox_EudWarning.Text = "";
			// 
			// UpgradeWarningScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.uxPanel_EudWarning);
			this.Name = "UpgradeWarningScreen";
			this.Controls.SetChildIndex(this.pnlScreenHeader, 0);
			this.Controls.SetChildIndex(this.btnNext, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.btnBack, 0);
			this.Controls.SetChildIndex(this.uxPanel_EudWarning, 0);
			this.pnlScreenHeader.ResumeLayout(false);
			this.uxPanel_EudWarning.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
