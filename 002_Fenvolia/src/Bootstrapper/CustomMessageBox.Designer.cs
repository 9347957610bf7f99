namespace Bootstrapper
{
    partial class CustomMessageBox
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomMessageBox));
            this.uxButton_OK = new System.Windows.Forms.Button();
            this.uxLinkLabel_Message = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // uxButton_OK
            // 
            this.uxButton_OK.Location = new System.Drawing.Point(158, 68);
            this.uxButton_OK.Name = "uxButton_OK";
            this.uxButton_OK.Size = new System.Drawing.Size(75, 23);
            this.uxButton_OK.TabIndex = 0;
            this.uxButton_OK.Text = "OK";
            this.uxButton_OK.UseVisualStyleBackColor = true;
            this.uxButton_OK.Click += new System.EventHandler(this.uxButton_OK_Click);
            // 
            // uxLinkLabel_Message
            // 
            this.uxLinkLabel_Message.LinkArea = new System.Windows.Forms.LinkArea(82, 42);
            this.uxLinkLabel_Message.Location = new System.Drawing.Point(12, 9);
            this.uxLinkLabel_Message.Name = "uxLinkLabel_Message";
            this.uxLinkLabel_Message.Size = new System.Drawing.Size(383, 56);
            this.uxLinkLabel_Message.TabIndex = 1;
            this.uxLinkLabel_Message.TabStop = true;
            this.uxLinkLabel_Message.Text = resources.GetString("uxLinkLabel_Message.Text");
            this.uxLinkLabel_Message.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uxLinkLabel_Message.UseCompatibleTextRendering = true;
            this.uxLinkLabel_Message.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.uxLinkLabel_Message_LinkClicked);
            // 
            // CustomMessageBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(391, 98);
            this.ControlBox = false;
            this.Controls.Add(this.uxLinkLabel_Message);
            this.Controls.Add(this.uxButton_OK);
            this.Name = "CustomMessageBox";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "iSupport";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button uxButton_OK;
        private System.Windows.Forms.LinkLabel uxLinkLabel_Message;
    }
}
