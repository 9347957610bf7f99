using System;
using System.Collections.Generic;
using System.Drawing;
using System.Security.Principal;
using System.Windows.Forms;

namespace Fenvolia.cSupport.ActiveDirectoryObjectPickerDialog
{
	/// <summary>
	/// Lets the user name the accounts to pick ("DOMAIN\user", or "user" for an account of this
	/// computer, one a line; a single one unless multiple selection was asked for). On OK each
	/// name is resolved through the system's accounts and returned in ReturnValues in the form
	/// ReturnFormat asks: Name "DOMAIN\user", ADsPath and Object "WinNT://DOMAIN/user", UPN
	/// "user@DOMAIN", Class "user". A name that does not resolve keeps the dialog open.
	/// </summary>
	public class ADPicker : Form
	{
		private readonly bool _multiSelect;
		private adPickerReturnFormat _returnFormat = adPickerReturnFormat.ADsPath;
		private string[] _returnValues = new string[0];

		private TextBox uxTextBox_Names;
		private Label uxLabel_Prompt;
		private Button uxButton_OK;
		private Button uxButton_Cancel;

		public ADPicker(bool multiSelect)
		{
			_multiSelect = multiSelect;
			InitializeComponent();
		}

		public ADPicker() : this(false)
		{
		}

		private void InitializeComponent()
		{
			this.uxLabel_Prompt = new Label();
			this.uxTextBox_Names = new TextBox();
			this.uxButton_OK = new Button();
			this.uxButton_Cancel = new Button();
			this.SuspendLayout();
			// 
			// uxLabel_Prompt
			// 
			this.uxLabel_Prompt.Location = new Point(12, 12);
			this.uxLabel_Prompt.Size = new Size(360, 32);
			this.uxLabel_Prompt.Text = _multiSelect
				? "Enter the object names to select (DOMAIN\\name or name), one a line:"
				: "Enter the object name to select (DOMAIN\\name or name):";
			// 
			// uxTextBox_Names
			// 
			this.uxTextBox_Names.Location = new Point(12, 48);
			this.uxTextBox_Names.Multiline = _multiSelect;
			this.uxTextBox_Names.ScrollBars = _multiSelect ? ScrollBars.Vertical : ScrollBars.None;
			this.uxTextBox_Names.Size = new Size(360, _multiSelect ? 80 : 20);
			this.uxTextBox_Names.TabIndex = 0;
			// 
			// uxButton_OK
			// 
			this.uxButton_OK.Location = new Point(216, 140);
			this.uxButton_OK.Size = new Size(75, 23);
			this.uxButton_OK.TabIndex = 1;
			this.uxButton_OK.Text = "OK";
			this.uxButton_OK.Click += new EventHandler(this.uxButton_OK_Click);
			// 
			// uxButton_Cancel
			// 
			this.uxButton_Cancel.DialogResult = DialogResult.Cancel;
			this.uxButton_Cancel.Location = new Point(297, 140);
			this.uxButton_Cancel.Size = new Size(75, 23);
			this.uxButton_Cancel.TabIndex = 2;
			this.uxButton_Cancel.Text = "Cancel";
			// 
			// ADPicker
			// 
			this.AcceptButton = this.uxButton_OK;
			this.CancelButton = this.uxButton_Cancel;
			this.ClientSize = new Size(384, 175);
			this.Controls.Add(this.uxLabel_Prompt);
			this.Controls.Add(this.uxTextBox_Names);
			this.Controls.Add(this.uxButton_OK);
			this.Controls.Add(this.uxButton_Cancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Select User";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// The form of the values returned.
		/// </summary>
		public adPickerReturnFormat ReturnFormat
		{
			get { return _returnFormat; }
			set { _returnFormat = value; }
		}

		/// <summary>
		/// The objects picked, in ReturnFormat; empty until the dialog ends with OK.
		/// </summary>
		public string[] ReturnValues
		{
			get { return _returnValues; }
		}

		/// <summary>
		/// Resolves a name to "DOMAIN\name" through the system's accounts; a bare name is looked
		/// for on this computer. Throws IdentityNotMappedException for an unknown account.
		/// </summary>
		public static string ResolveAccount(string name)
		{
			string qualified = name.IndexOf('\\') < 0 ? Environment.MachineName + "\\" + name : name;
			NTAccount account = new NTAccount(qualified);
			SecurityIdentifier sid = (SecurityIdentifier)account.Translate(typeof(SecurityIdentifier));
			return ((NTAccount)sid.Translate(typeof(NTAccount))).Value;
		}

		/// <summary>
		/// The value of a resolved "DOMAIN\name" in the given format.
		/// </summary>
		public static string Format(string canonicalName, adPickerReturnFormat format)
		{
			int index = canonicalName.IndexOf('\\');
			string domain = index < 0 ? Environment.MachineName : canonicalName.Substring(0, index);
			string account = canonicalName.Substring(index + 1);

			switch (format)
			{
				case adPickerReturnFormat.Name:
					return canonicalName;
				case adPickerReturnFormat.UPN:
					return account + "@" + domain;
				case adPickerReturnFormat.Class:
					return "user";
				default:
					return string.Format("WinNT://{0}/{1}", domain, account);
			}
		}

		private void uxButton_OK_Click(object sender, EventArgs e)
		{
			List<string> values = new List<string>();
			foreach (string line in uxTextBox_Names.Lines)
			{
				string name = line.Trim();
				if (name.Length == 0)
				{
					continue;
				}

				try
				{
					values.Add(Format(ResolveAccount(name), _returnFormat));
				}
				catch (Exception ex)
				{
					MessageBox.Show(this, string.Format("An object named \"{0}\" cannot be found. ({1})", name, ex.Message), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					uxTextBox_Names.Focus();
					return;
				}
			}

			if (values.Count == 0)
			{
				MessageBox.Show(this, "Enter an object name to select.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				uxTextBox_Names.Focus();
				return;
			}

			_returnValues = values.ToArray();
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
