#pragma warning disable 1591

namespace Fenvolia.cSupport.Setup.WizardScreenControls
{
	partial class ErrorReportingScreen
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorReportingScreen));
			this.uxPanel_Input = new System.Windows.Forms.Panel();
			this.uxTextBox_CompanyName = new System.Windows.Forms.TextBox();
			this.uxLabel_CompanyName = new System.Windows.Forms.Label();
			this.uxTextBox_LastName = new System.Windows.Forms.TextBox();
			this.uxTextBox_PhoneNumber = new System.Windows.Forms.TextBox();
			this.uxTextBox_Email = new System.Windows.Forms.TextBox();
			this.uxTextBox_FirstName = new System.Windows.Forms.TextBox();
			this.uxTextBox_Comments = new System.Windows.Forms.TextBox();
			this.uxLabel_LastName = new System.Windows.Forms.Label();
			this.uxLabel_PhoneNumber = new System.Windows.Forms.Label();
			this.uxLabel_Email = new System.Windows.Forms.Label();
			this.uxLabel_FirstName = new System.Windows.Forms.Label();
			this.uxLabel_Comments = new System.Windows.Forms.Label();
			this.uxErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.uxPanel_Progress = new System.Windows.Forms.Panel();
			this.uxPictureBox_Progress = new System.Windows.Forms.PictureBox();
			this.uxLabel_Progress = new System.Windows.Forms.Label();
			this.uxBackGroundWorker_CreateIncident = new System.ComponentModel.BackgroundWorker();
			this.uxCheckBox_DontCreatIncident = new System.Windows.Forms.CheckBox();
			this.uxPanel_Finish = new System.Windows.Forms.Panel();
			this.uxLabel_ContactInfo = new System.Windows.Forms.LinkLabel();
			this.uxLinkLabel_IncidentLink = new System.Windows.Forms.LinkLabel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.uxLabel_FinishedMessage = new System.Windows.Forms.Label();
			this.uxLabel_FinishedHeader = new System.Windows.Forms.Label();
			this.uxButton_Finish = new System.Windows.Forms.Button();
			this.uxButton_CreateIncident = new System.Windows.Forms.Button();
			this.uxLinkLabel_MoreInfo = new System.Windows.Forms.LinkLabel();
			this.pnlScreenHeader.SuspendLayout();
			this.uxPanel_Input.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uxErrorProvider)).BeginInit();
			this.uxPanel_Progress.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uxPictureBox_Progress)).BeginInit();
			this.uxPanel_Finish.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// lblScreenTitle
			// 
			this.lblScreenTitle.Size = new System.Drawing.Size(480, 16);
			// 
			// btnBack
			// 
			this.btnBack.CausesValidation = false;
			this.btnBack.Location = new System.Drawing.Point(320, 320);
			this.btnBack.TabIndex = 99;
			// 
			// btnNext
			// 
			this.btnNext.Location = new System.Drawing.Point(408, 320);
			// 
			// uxPanel_Input
			// 
			this.uxPanel_Input.Controls.Add(this.uxTextBox_CompanyName);
			this.uxPanel_Input.Controls.Add(this.uxLabel_CompanyName);
			this.uxPanel_Input.Controls.Add(this.uxTextBox_LastName);
			this.uxPanel_Input.Controls.Add(this.uxTextBox_PhoneNumber);
			this.uxPanel_Input.Controls.Add(this.uxTextBox_Email);
			this.uxPanel_Input.Controls.Add(this.uxTextBox_FirstName);
			this.uxPanel_Input.Controls.Add(this.uxTextBox_Comments);
			this.uxPanel_Input.Controls.Add(this.uxLabel_LastName);
			this.uxPanel_Input.Controls.Add(this.uxLabel_PhoneNumber);
			this.uxPanel_Input.Controls.Add(this.uxLabel_Email);
			this.uxPanel_Input.Controls.Add(this.uxLabel_FirstName);
			this.uxPanel_Input.Controls.Add(this.uxLabel_Comments);
			this.uxPanel_Input.Location = new System.Drawing.Point(0, 59);
			this.uxPanel_Input.Name = "uxPanel_Input";
			this.uxPanel_Input.Size = new System.Drawing.Size(502, 253);
			this.uxPanel_Input.TabIndex = 0;
			// 
			// uxTextBox_CompanyName
			// 
			this.uxTextBox_CompanyName.Location = new System.Drawing.Point(25, 118);
			this.uxTextBox_CompanyName.MaxLength = 50;
			this.uxTextBox_CompanyName.Name = "uxTextBox_CompanyName";
			this.uxTextBox_CompanyName.Size = new System.Drawing.Size(214, 20);
			this.uxTextBox_CompanyName.TabIndex = 4;
			// 
			// uxLabel_CompanyName
			// 
			this.uxLabel_CompanyName.AutoSize = true;
			this.uxLabel_CompanyName.Location = new System.Drawing.Point(22, 102);
			this.uxLabel_CompanyName.Name = "uxLabel_CompanyName";
			this.uxLabel_CompanyName.Size = new System.Drawing.Size(82, 13);
			this.uxLabel_CompanyName.TabIndex = 11;
			this.uxLabel_CompanyName.Text = "Company Name";
			// 
			// uxTextBox_LastName
			// 
			this.uxTextBox_LastName.Location = new System.Drawing.Point(263, 32);
			this.uxTextBox_LastName.MaxLength = 50;
			this.uxTextBox_LastName.Name = "uxTextBox_LastName";
			this.uxTextBox_LastName.Size = new System.Drawing.Size(214, 20);
			this.uxTextBox_LastName.TabIndex = 1;
			this.uxTextBox_LastName.Validating += new System.ComponentModel.CancelEventHandler(this.uxTextBox_LastName_Validating);
			// 
			// uxTextBox_PhoneNumber
			// 
			this.uxTextBox_PhoneNumber.Location = new System.Drawing.Point(264, 75);
			this.uxTextBox_PhoneNumber.MaxLength = 50;
			this.uxTextBox_PhoneNumber.Name = "uxTextBox_PhoneNumber";
			this.uxTextBox_PhoneNumber.Size = new System.Drawing.Size(214, 20);
			this.uxTextBox_PhoneNumber.TabIndex = 3;
			// 
			// uxTextBox_Email
			// 
			this.uxTextBox_Email.Location = new System.Drawing.Point(25, 75);
			this.uxTextBox_Email.MaxLength = 50;
			this.uxTextBox_Email.Name = "uxTextBox_Email";
			this.uxTextBox_Email.Size = new System.Drawing.Size(214, 20);
			this.uxTextBox_Email.TabIndex = 2;
			this.uxTextBox_Email.Validating += new System.ComponentModel.CancelEventHandler(this.uxTextBox_Email_Validating);
			// 
			// uxTextBox_FirstName
			// 
			this.uxTextBox_FirstName.Location = new System.Drawing.Point(25, 32);
			this.uxTextBox_FirstName.MaxLength = 50;
			this.uxTextBox_FirstName.Name = "uxTextBox_FirstName";
			this.uxTextBox_FirstName.Size = new System.Drawing.Size(214, 20);
			this.uxTextBox_FirstName.TabIndex = 0;
			this.uxTextBox_FirstName.Validating += new System.ComponentModel.CancelEventHandler(this.uxTextBox_FirstName_Validating);
			// 
			// uxTextBox_Comments
			// 
			this.uxTextBox_Comments.Location = new System.Drawing.Point(25, 162);
			this.uxTextBox_Comments.Multiline = true;
			this.uxTextBox_Comments.Name = "uxTextBox_Comments";
			this.uxTextBox_Comments.Size = new System.Drawing.Size(453, 76);
			this.uxTextBox_Comments.TabIndex = 5;
			// 
			// uxLabel_LastName
			// 
			this.uxLabel_LastName.AutoSize = true;
			this.uxLabel_LastName.Location = new System.Drawing.Point(261, 16);
			this.uxLabel_LastName.Name = "uxLabel_LastName";
			this.uxLabel_LastName.Size = new System.Drawing.Size(58, 13);
			this.uxLabel_LastName.TabIndex = 9;
			this.uxLabel_LastName.Text = "Last Name";
			// 
			// uxLabel_PhoneNumber
			// 
			this.uxLabel_PhoneNumber.AutoSize = true;
			this.uxLabel_PhoneNumber.Location = new System.Drawing.Point(261, 59);
			this.uxLabel_PhoneNumber.Name = "uxLabel_PhoneNumber";
			this.uxLabel_PhoneNumber.Size = new System.Drawing.Size(78, 13);
			this.uxLabel_PhoneNumber.TabIndex = 7;
			this.uxLabel_PhoneNumber.Text = "Phone Number";
			// 
			// uxLabel_Email
			// 
			this.uxLabel_Email.AutoSize = true;
			this.uxLabel_Email.Location = new System.Drawing.Point(22, 59);
			this.uxLabel_Email.Name = "uxLabel_Email";
			this.uxLabel_Email.Size = new System.Drawing.Size(73, 13);
			this.uxLabel_Email.TabIndex = 6;
			this.uxLabel_Email.Text = "Email Address";
			// 
			// uxLabel_FirstName
			// 
			this.uxLabel_FirstName.AutoSize = true;
			this.uxLabel_FirstName.Location = new System.Drawing.Point(22, 16);
			this.uxLabel_FirstName.Name = "uxLabel_FirstName";
			this.uxLabel_FirstName.Size = new System.Drawing.Size(57, 13);
			this.uxLabel_FirstName.TabIndex = 2;
			this.uxLabel_FirstName.Text = "First Name";
			// 
			// uxLabel_Comments
			// 
			this.uxLabel_Comments.AutoSize = true;
			this.uxLabel_Comments.Location = new System.Drawing.Point(22, 146);
			this.uxLabel_Comments.Name = "uxLabel_Comments";
			this.uxLabel_Comments.Size = new System.Drawing.Size(56, 13);
			this.uxLabel_Comments.TabIndex = 1;
			this.uxLabel_Comments.Text = "Comments";
			// 
			// uxErrorProvider
			// 
			this.uxErrorProvider.ContainerControl = this;
			// 
			// uxPanel_Progress
			// 
			this.uxPanel_Progress.Controls.Add(this.uxPictureBox_Progress);
			this.uxPanel_Progress.Controls.Add(this.uxLabel_Progress);
			this.uxPanel_Progress.Location = new System.Drawing.Point(0, 59);
			this.uxPanel_Progress.Name = "uxPanel_Progress";
			this.uxPanel_Progress.Size = new System.Drawing.Size(502, 253);
			this.uxPanel_Progress.TabIndex = 20;
			// 
			// uxPictureBox_Progress
			// 
			this.uxPictureBox_Progress.Image = ((System.Drawing.Image)(resources.GetObject("uxPictureBox_Progress.Image")));
			this.uxPictureBox_Progress.Location = new System.Drawing.Point(218, 93);
			this.uxPictureBox_Progress.Name = "uxPictureBox_Progress";
			this.uxPictureBox_Progress.Size = new System.Drawing.Size(61, 63);
			this.uxPictureBox_Progress.TabIndex = 2;
			this.uxPictureBox_Progress.TabStop = false;
			// 
			// uxLabel_Progress
			// 
			this.uxLabel_Progress.AutoSize = true;
			this.uxLabel_Progress.Location = new System.Drawing.Point(160, 66);
			this.uxLabel_Progress.Name = "uxLabel_Progress";
			this.uxLabel_Progress.Size = new System.Drawing.Size(183, 13);
			this.uxLabel_Progress.TabIndex = 1;
			this.uxLabel_Progress.Text = "Sending Information to FENVOLIA Software";
			// 
			// uxBackGroundWorker_CreateIncident
			// 
			this.uxBackGroundWorker_CreateIncident.DoWork += new System.ComponentModel.DoWorkEventHandler(this.uxBackGroundWorker_CreateIncident_DoWork);
			this.uxBackGroundWorker_CreateIncident.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.uxBackGroundWorker_CreateIncident_RunWorkerCompleted);
			// 
			// uxCheckBox_DontCreatIncident
			// 
			this.uxCheckBox_DontCreatIncident.AutoSize = true;
			this.uxCheckBox_DontCreatIncident.CausesValidation = false;
			this.uxCheckBox_DontCreatIncident.Location = new System.Drawing.Point(11, 326);
			this.uxCheckBox_DontCreatIncident.Name = "uxCheckBox_DontCreatIncident";
			this.uxCheckBox_DontCreatIncident.Size = new System.Drawing.Size(79, 17);
			this.uxCheckBox_DontCreatIncident.TabIndex = 21;
			this.uxCheckBox_DontCreatIncident.Text = "Don\'t Send";
			this.uxCheckBox_DontCreatIncident.UseVisualStyleBackColor = true;
			this.uxCheckBox_DontCreatIncident.CheckedChanged += new System.EventHandler(this.uxCheckBox_DontCreatIncident_CheckedChanged);
			// 
			// uxPanel_Finish
			// 
			this.uxPanel_Finish.BackColor = System.Drawing.SystemColors.Window;
			this.uxPanel_Finish.Controls.Add(this.uxLabel_ContactInfo);
			this.uxPanel_Finish.Controls.Add(this.uxLinkLabel_IncidentLink);
			this.uxPanel_Finish.Controls.Add(this.pictureBox1);
			this.uxPanel_Finish.Controls.Add(this.uxLabel_FinishedMessage);
			this.uxPanel_Finish.Controls.Add(this.uxLabel_FinishedHeader);
			this.uxPanel_Finish.Location = new System.Drawing.Point(0, 0);
			this.uxPanel_Finish.Name = "uxPanel_Finish";
			this.uxPanel_Finish.Size = new System.Drawing.Size(502, 312);
			this.uxPanel_Finish.TabIndex = 22;
			// 
			// uxLabel_ContactInfo
			// 
			this.uxLabel_ContactInfo.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.uxLabel_ContactInfo.Location = new System.Drawing.Point(179, 164);
			this.uxLabel_ContactInfo.Name = "uxLabel_ContactInfo";
			this.uxLabel_ContactInfo.Size = new System.Drawing.Size(298, 117);
			this.uxLabel_ContactInfo.TabIndex = 25;
			this.uxLabel_ContactInfo.Text = "Phone:    555.010.0100\r\nEmail:    support@helpdesk.example\r\nWeb site:  http://www.helpdesk.example" +
    "/support";
			this.uxLabel_ContactInfo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.uxLabel_ContactInfo_LinkClicked);
			// 
			// uxLinkLabel_IncidentLink
			// 
			this.uxLinkLabel_IncidentLink.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.uxLinkLabel_IncidentLink.Location = new System.Drawing.Point(176, 281);
			this.uxLinkLabel_IncidentLink.Name = "uxLinkLabel_IncidentLink";
			this.uxLinkLabel_IncidentLink.Size = new System.Drawing.Size(307, 16);
			this.uxLinkLabel_IncidentLink.TabIndex = 24;
			this.uxLinkLabel_IncidentLink.Text = "Reference Number:";
			this.uxLinkLabel_IncidentLink.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.uxLinkLabel_IncidentLink.Visible = false;
			this.uxLinkLabel_IncidentLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.uxLinkLabel_IncidentLink_LinkClicked);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(160, 312);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 23;
			this.pictureBox1.TabStop = false;
			// 
			// uxLabel_FinishedMessage
			// 
			this.uxLabel_FinishedMessage.BackColor = System.Drawing.SystemColors.Window;
			this.uxLabel_FinishedMessage.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.uxLabel_FinishedMessage.Location = new System.Drawing.Point(179, 43);
			this.uxLabel_FinishedMessage.Name = "uxLabel_FinishedMessage";
			this.uxLabel_FinishedMessage.Size = new System.Drawing.Size(304, 118);
			this.uxLabel_FinishedMessage.TabIndex = 1;
			this.uxLabel_FinishedMessage.Text = "Description of what to do next";
			// 
			// uxLabel_FinishedHeader
			// 
			this.uxLabel_FinishedHeader.BackColor = System.Drawing.SystemColors.Window;
			this.uxLabel_FinishedHeader.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.uxLabel_FinishedHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.uxLabel_FinishedHeader.Location = new System.Drawing.Point(166, 3);
			this.uxLabel_FinishedHeader.Name = "uxLabel_FinishedHeader";
			this.uxLabel_FinishedHeader.Size = new System.Drawing.Size(322, 40);
			this.uxLabel_FinishedHeader.TabIndex = 0;
			this.uxLabel_FinishedHeader.Text = "Send Information to FENVOLIA Tech Support";
			// 
			// uxButton_Finish
			// 
			this.uxButton_Finish.AccessibleName = "Close";
			this.uxButton_Finish.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.uxButton_Finish.Location = new System.Drawing.Point(408, 320);
			this.uxButton_Finish.Name = "uxButton_Finish";
			this.uxButton_Finish.Size = new System.Drawing.Size(75, 23);
			this.uxButton_Finish.TabIndex = 23;
			this.uxButton_Finish.Text = "&Finish";
			this.uxButton_Finish.UseVisualStyleBackColor = true;
			this.uxButton_Finish.Click += new System.EventHandler(this.uxButton_Finish_Click);
			// 
			// uxButton_CreateIncident
			// 
			this.uxButton_CreateIncident.AccessibleName = "Next";
			this.uxButton_CreateIncident.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.uxButton_CreateIncident.Location = new System.Drawing.Point(408, 320);
			this.uxButton_CreateIncident.Name = "uxButton_CreateIncident";
			this.uxButton_CreateIncident.Size = new System.Drawing.Size(75, 23);
			this.uxButton_CreateIncident.TabIndex = 6;
			this.uxButton_CreateIncident.Text = "&Next >";
			this.uxButton_CreateIncident.UseVisualStyleBackColor = true;
			this.uxButton_CreateIncident.Click += new System.EventHandler(this.uxButton_CreateIncident_Click);
			// 
			// uxLinkLabel_MoreInfo
			// 
			this.uxLinkLabel_MoreInfo.AutoSize = true;
			this.uxLinkLabel_MoreInfo.Location = new System.Drawing.Point(8, 327);
			this.uxLinkLabel_MoreInfo.Name = "uxLinkLabel_MoreInfo";
			this.uxLinkLabel_MoreInfo.Size = new System.Drawing.Size(52, 13);
			this.uxLinkLabel_MoreInfo.TabIndex = 25;
			this.uxLinkLabel_MoreInfo.TabStop = true;
			this.uxLinkLabel_MoreInfo.Text = "More Info";
			this.uxLinkLabel_MoreInfo.Visible = false;
			this.uxLinkLabel_MoreInfo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.uxLinkLabel_MoreInfo_LinkClicked);
			// 
			// ErrorReportingScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.uxPanel_Finish);
			this.Controls.Add(this.uxLinkLabel_MoreInfo);
			this.Controls.Add(this.uxCheckBox_DontCreatIncident);
			this.Controls.Add(this.uxButton_CreateIncident);
			this.Controls.Add(this.uxButton_Finish);
			this.Controls.Add(this.uxPanel_Input);
			this.Controls.Add(this.uxPanel_Progress);
			this.Name = "ErrorReportingScreen";
			this.Controls.SetChildIndex(this.uxPanel_Progress, 0);
			this.Controls.SetChildIndex(this.uxPanel_Input, 0);
			this.Controls.SetChildIndex(this.uxButton_Finish, 0);
			this.Controls.SetChildIndex(this.uxButton_CreateIncident, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.btnBack, 0);
			this.Controls.SetChildIndex(this.pnlScreenHeader, 0);
			this.Controls.SetChildIndex(this.uxCheckBox_DontCreatIncident, 0);
			this.Controls.SetChildIndex(this.btnNext, 0);
			this.Controls.SetChildIndex(this.uxLinkLabel_MoreInfo, 0);
			this.Controls.SetChildIndex(this.uxPanel_Finish, 0);
			this.pnlScreenHeader.ResumeLayout(false);
			this.uxPanel_Input.ResumeLayout(false);
			this.uxPanel_Input.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.uxErrorProvider)).EndInit();
			this.uxPanel_Progress.ResumeLayout(false);
			this.uxPanel_Progress.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.uxPictureBox_Progress)).EndInit();
			this.uxPanel_Finish.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Panel uxPanel_Input;
		private System.Windows.Forms.TextBox uxTextBox_FirstName;
		private System.Windows.Forms.Label uxLabel_Comments;
		private System.Windows.Forms.TextBox uxTextBox_Comments;
		private System.Windows.Forms.Label uxLabel_LastName;
		private System.Windows.Forms.TextBox uxTextBox_LastName;
		private System.Windows.Forms.Label uxLabel_PhoneNumber;
		private System.Windows.Forms.Label uxLabel_Email;
		private System.Windows.Forms.Label uxLabel_FirstName;
		private System.Windows.Forms.TextBox uxTextBox_PhoneNumber;
		private System.Windows.Forms.TextBox uxTextBox_Email;
		private System.Windows.Forms.ErrorProvider uxErrorProvider;
		private System.Windows.Forms.Panel uxPanel_Progress;
		private System.Windows.Forms.Label uxLabel_Progress;
		private System.Windows.Forms.PictureBox uxPictureBox_Progress;
		private System.ComponentModel.BackgroundWorker uxBackGroundWorker_CreateIncident;
		private System.Windows.Forms.CheckBox uxCheckBox_DontCreatIncident;
		private System.Windows.Forms.Panel uxPanel_Finish;
		private System.Windows.Forms.Label uxLabel_FinishedMessage;
		private System.Windows.Forms.Label uxLabel_FinishedHeader;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.LinkLabel uxLinkLabel_IncidentLink;
		public System.Windows.Forms.Button uxButton_Finish;
		public System.Windows.Forms.Button uxButton_CreateIncident;
		private System.Windows.Forms.LinkLabel uxLinkLabel_MoreInfo;
		private System.Windows.Forms.LinkLabel uxLabel_ContactInfo;
		private System.Windows.Forms.TextBox uxTextBox_CompanyName;
		private System.Windows.Forms.Label uxLabel_CompanyName;
	}
}

#pragma warning restore 1591
