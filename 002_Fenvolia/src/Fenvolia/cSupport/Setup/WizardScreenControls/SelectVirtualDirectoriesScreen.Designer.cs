namespace Fenvolia.cSupport.Setup.WizardScreenControls
{
    partial class SelectVirtualDirectoriesScreen
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
		
        private void InitializeComponent()
        {
			this.lblScreenDescription = new System.Windows.Forms.Label();
			this.pnlMobileRepVirDirName = new System.Windows.Forms.Panel();
			this.txtMobileRepVirDirName = new System.Windows.Forms.TextBox();
			this.lblMobileRepVirDirName = new System.Windows.Forms.Label();
			this.pnlUserVirDirName = new System.Windows.Forms.Panel();
			this.txtUserVirDirName = new System.Windows.Forms.TextBox();
			this.lblUserVirDirName = new System.Windows.Forms.Label();
			this.pnlSurveyVirDirName = new System.Windows.Forms.Panel();
			this.txtSurveyVirDirName = new System.Windows.Forms.TextBox();
			this.lblSurveyVirDirName = new System.Windows.Forms.Label();
			this.pnlWebSiteNames = new System.Windows.Forms.Panel();
			this.uxComboBoxWebSites = new System.Windows.Forms.ComboBox();
			this.lblWebSiteNames = new System.Windows.Forms.Label();
			this.uxLabel_Validating = new System.Windows.Forms.Label();
			this.pnlRepVirDirName = new System.Windows.Forms.Panel();
			this.txtRepVirDirName = new System.Windows.Forms.TextBox();
			this.lblRepVirDirName = new System.Windows.Forms.Label();
			this.pnlScreenHeader.SuspendLayout();
			this.pnlMobileRepVirDirName.SuspendLayout();
			this.pnlUserVirDirName.SuspendLayout();
			this.pnlSurveyVirDirName.SuspendLayout();
			this.pnlWebSiteNames.SuspendLayout();
			this.pnlRepVirDirName.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblScreenDescription
			// 
			this.lblScreenDescription.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblScreenDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblScreenDescription.Location = new System.Drawing.Point(37, 103);
			this.lblScreenDescription.Name = "lblScreenDescription";
			this.lblScreenDescription.Size = new System.Drawing.Size(432, 30);
			this.lblScreenDescription.TabIndex = 6;
			// 
			// pnlMobileRepVirDirName
			// 
			this.pnlMobileRepVirDirName.Controls.Add(this.txtMobileRepVirDirName);
			this.pnlMobileRepVirDirName.Controls.Add(this.lblMobileRepVirDirName);
			this.pnlMobileRepVirDirName.Location = new System.Drawing.Point(35, 167);
			this.pnlMobileRepVirDirName.Name = "pnlMobileRepVirDirName";
			this.pnlMobileRepVirDirName.Size = new System.Drawing.Size(446, 41);
			this.pnlMobileRepVirDirName.TabIndex = 3;
			// 
			// txtMobileRepVirDirName
			// 
			this.txtMobileRepVirDirName.Location = new System.Drawing.Point(8, 21);
			this.txtMobileRepVirDirName.Name = "txtMobileRepVirDirName";
			this.txtMobileRepVirDirName.Size = new System.Drawing.Size(272, 20);
			this.txtMobileRepVirDirName.TabIndex = 20;
			this.txtMobileRepVirDirName.Text = "Mobile";
			// 
			// lblMobileRepVirDirName
			// 
			this.lblMobileRepVirDirName.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblMobileRepVirDirName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblMobileRepVirDirName.Location = new System.Drawing.Point(2, 5);
			this.lblMobileRepVirDirName.Name = "lblMobileRepVirDirName";
			this.lblMobileRepVirDirName.Size = new System.Drawing.Size(444, 16);
			this.lblMobileRepVirDirName.TabIndex = 21;
			this.lblMobileRepVirDirName.Text = "Enter a virtual directory name for the iSupport Mobile Desktop.";
			// 
			// pnlUserVirDirName
			// 
			this.pnlUserVirDirName.Controls.Add(this.txtUserVirDirName);
			this.pnlUserVirDirName.Controls.Add(this.lblUserVirDirName);
			this.pnlUserVirDirName.Location = new System.Drawing.Point(35, 209);
			this.pnlUserVirDirName.Name = "pnlUserVirDirName";
			this.pnlUserVirDirName.Size = new System.Drawing.Size(446, 41);
			this.pnlUserVirDirName.TabIndex = 4;
			// 
			// txtUserVirDirName
			// 
			this.txtUserVirDirName.Location = new System.Drawing.Point(8, 21);
			this.txtUserVirDirName.Name = "txtUserVirDirName";
			this.txtUserVirDirName.Size = new System.Drawing.Size(272, 20);
			this.txtUserVirDirName.TabIndex = 20;
			this.txtUserVirDirName.Text = "User";
			// 
			// lblUserVirDirName
			// 
			this.lblUserVirDirName.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblUserVirDirName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblUserVirDirName.Location = new System.Drawing.Point(2, 5);
			this.lblUserVirDirName.Name = "lblUserVirDirName";
			this.lblUserVirDirName.Size = new System.Drawing.Size(444, 16);
			this.lblUserVirDirName.TabIndex = 21;
			this.lblUserVirDirName.Text = "Enter a virtual directory name for the iSupport End User Desktop.";
			// 
			// pnlSurveyVirDirName
			// 
			this.pnlSurveyVirDirName.Controls.Add(this.txtSurveyVirDirName);
			this.pnlSurveyVirDirName.Controls.Add(this.lblSurveyVirDirName);
			this.pnlSurveyVirDirName.Location = new System.Drawing.Point(35, 251);
			this.pnlSurveyVirDirName.Name = "pnlSurveyVirDirName";
			this.pnlSurveyVirDirName.Size = new System.Drawing.Size(446, 41);
			this.pnlSurveyVirDirName.TabIndex = 17;
			// 
			// txtSurveyVirDirName
			// 
			this.txtSurveyVirDirName.Location = new System.Drawing.Point(8, 21);
			this.txtSurveyVirDirName.Name = "txtSurveyVirDirName";
			this.txtSurveyVirDirName.Size = new System.Drawing.Size(272, 20);
			this.txtSurveyVirDirName.TabIndex = 20;
			this.txtSurveyVirDirName.Text = "Survey";
			// 
			// lblSurveyVirDirName
			// 
			this.lblSurveyVirDirName.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblSurveyVirDirName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblSurveyVirDirName.Location = new System.Drawing.Point(2, 5);
			this.lblSurveyVirDirName.Name = "lblSurveyVirDirName";
			this.lblSurveyVirDirName.Size = new System.Drawing.Size(444, 16);
			this.lblSurveyVirDirName.TabIndex = 21;
			this.lblSurveyVirDirName.Text = "Enter a virtual directory name for the iSupport Survey functionality.";
			// 
			// pnlWebSiteNames
			// 
			this.pnlWebSiteNames.Controls.Add(this.uxComboBoxWebSites);
			this.pnlWebSiteNames.Controls.Add(this.lblWebSiteNames);
			this.pnlWebSiteNames.Location = new System.Drawing.Point(35, 58);
			this.pnlWebSiteNames.Name = "pnlWebSiteNames";
			this.pnlWebSiteNames.Size = new System.Drawing.Size(446, 43);
			this.pnlWebSiteNames.TabIndex = 21;
			// 
			// uxComboBoxWebSites
			// 
			this.uxComboBoxWebSites.FormattingEnabled = true;
			this.uxComboBoxWebSites.Location = new System.Drawing.Point(8, 21);
			this.uxComboBoxWebSites.Name = "uxComboBoxWebSites";
			this.uxComboBoxWebSites.Size = new System.Drawing.Size(272, 21);
			this.uxComboBoxWebSites.TabIndex = 22;
			// 
			// lblWebSiteNames
			// 
			this.lblWebSiteNames.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblWebSiteNames.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblWebSiteNames.Location = new System.Drawing.Point(2, 5);
			this.lblWebSiteNames.Name = "lblWebSiteNames";
			this.lblWebSiteNames.Size = new System.Drawing.Size(444, 16);
			this.lblWebSiteNames.TabIndex = 22;
			this.lblWebSiteNames.Text = "Select the web site to which iSupport should be installed.";
			// 
			// uxLabel_Validating
			// 
			this.uxLabel_Validating.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.uxLabel_Validating.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.uxLabel_Validating.Location = new System.Drawing.Point(25, 293);
			this.uxLabel_Validating.Name = "uxLabel_Validating";
			this.uxLabel_Validating.Size = new System.Drawing.Size(444, 16);
			this.uxLabel_Validating.TabIndex = 22;
			this.uxLabel_Validating.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// pnlRepVirDirName
			// 
			this.pnlRepVirDirName.Controls.Add(this.txtRepVirDirName);
			this.pnlRepVirDirName.Controls.Add(this.lblRepVirDirName);
			this.pnlRepVirDirName.Location = new System.Drawing.Point(35, 128);
			this.pnlRepVirDirName.Name = "pnlRepVirDirName";
			this.pnlRepVirDirName.Size = new System.Drawing.Size(446, 41);
			this.pnlRepVirDirName.TabIndex = 23;
			// 
			// txtRepVirDirName
			// 
			this.txtRepVirDirName.Location = new System.Drawing.Point(8, 21);
			this.txtRepVirDirName.Name = "txtRepVirDirName";
			this.txtRepVirDirName.Size = new System.Drawing.Size(272, 20);
			this.txtRepVirDirName.TabIndex = 20;
			this.txtRepVirDirName.Text = "Rep";
			// 
			// lblRepVirDirName
			// 
			this.lblRepVirDirName.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblRepVirDirName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblRepVirDirName.Location = new System.Drawing.Point(2, 5);
			this.lblRepVirDirName.Name = "lblRepVirDirName";
			this.lblRepVirDirName.Size = new System.Drawing.Size(444, 16);
			this.lblRepVirDirName.TabIndex = 21;
			this.lblRepVirDirName.Text = "Enter a virtual directory name for the iSupport Desktop.";
			// 
			// SelectVirtualDirectoriesScreen
			// 
			this.Controls.Add(this.lblScreenDescription);
			this.Controls.Add(this.pnlRepVirDirName);
			this.Controls.Add(this.uxLabel_Validating);
			this.Controls.Add(this.pnlWebSiteNames);
			this.Controls.Add(this.pnlMobileRepVirDirName);
			this.Controls.Add(this.pnlSurveyVirDirName);
			this.Controls.Add(this.pnlUserVirDirName);
			this.Name = "SelectVirtualDirectoriesScreen";
			this.Load += new System.EventHandler(this.SelectVirtualDirectoriesScreen_Load);
			this.Controls.SetChildIndex(this.pnlUserVirDirName, 0);
			this.Controls.SetChildIndex(this.pnlSurveyVirDirName, 0);
			this.Controls.SetChildIndex(this.pnlMobileRepVirDirName, 0);
			this.Controls.SetChildIndex(this.pnlWebSiteNames, 0);
			this.Controls.SetChildIndex(this.uxLabel_Validating, 0);
			this.Controls.SetChildIndex(this.pnlScreenHeader, 0);
			this.Controls.SetChildIndex(this.btnNext, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.btnBack, 0);
			this.Controls.SetChildIndex(this.pnlRepVirDirName, 0);
			this.Controls.SetChildIndex(this.lblScreenDescription, 0);
			this.pnlScreenHeader.ResumeLayout(false);
			this.pnlMobileRepVirDirName.ResumeLayout(false);
			this.pnlMobileRepVirDirName.PerformLayout();
			this.pnlUserVirDirName.ResumeLayout(false);
			this.pnlUserVirDirName.PerformLayout();
			this.pnlSurveyVirDirName.ResumeLayout(false);
			this.pnlSurveyVirDirName.PerformLayout();
			this.pnlWebSiteNames.ResumeLayout(false);
			this.pnlRepVirDirName.ResumeLayout(false);
			this.pnlRepVirDirName.PerformLayout();
			this.ResumeLayout(false);

		}
        #endregion
    }
}
