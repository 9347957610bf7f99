using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace Fenvolia.cSupport.Setup.WizardScreenControls
{
	/// <summary>
	/// Base of every screen of the wizard: a header strip (title and brief description), the
	/// Back, Next and Cancel buttons, the shared SetupData (Context) and the wizard's texts (rm).
	/// The wizard form shows one screen at a time; a screen whose Display is false is skipped.
	/// A screen moves on by calling base.OnNext and back by base.OnBack, which raise Next and Back
	/// for the wizard form.
	/// </summary>
	public class WizardScreen : UserControl
	{
		/// <summary>
		/// The wizard's texts, resource WizardStrings beside this class, shared by every screen.
		/// </summary>
		private static readonly ResourceManager Strings = new ResourceManager("Fenvolia.cSupport.Setup.WizardScreenControls.WizardStrings", typeof(WizardScreen).Assembly);

		protected ResourceManager rm = Strings;

		protected System.Windows.Forms.Panel pnlScreenHeader;
		protected System.Windows.Forms.Label lblScreenTitle;
		protected System.Windows.Forms.Label lblScreenBriefDescrip;
		protected System.Windows.Forms.Button btnBack;
		protected System.Windows.Forms.Button btnNext;
		protected System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lblSeparator;

		private SetupData _context;

		/// <summary>
		/// Raised by OnNext: the wizard form shows the next screen to display.
		/// </summary>
		public event EventHandler Next;

		/// <summary>
		/// Raised by OnBack: the wizard form shows the previous screen shown.
		/// </summary>
		public event EventHandler Back;

		/// <summary>
		/// Raised when the user confirms cancelling the setup.
		/// </summary>
		public event EventHandler Cancel;

		public WizardScreen()
		{
			InitializeComponent();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.pnlScreenHeader = new System.Windows.Forms.Panel();
			this.lblScreenTitle = new System.Windows.Forms.Label();
			this.lblScreenBriefDescrip = new System.Windows.Forms.Label();
			this.btnBack = new System.Windows.Forms.Button();
			this.btnNext = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lblSeparator = new System.Windows.Forms.Label();
			this.pnlScreenHeader.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlScreenHeader
			// 
			this.pnlScreenHeader.BackColor = System.Drawing.SystemColors.Window;
			this.pnlScreenHeader.Controls.Add(this.lblScreenBriefDescrip);
			this.pnlScreenHeader.Controls.Add(this.lblScreenTitle);
			this.pnlScreenHeader.Location = new System.Drawing.Point(0, 0);
			this.pnlScreenHeader.Name = "pnlScreenHeader";
			this.pnlScreenHeader.Size = new System.Drawing.Size(504, 64);
			this.pnlScreenHeader.TabIndex = 0;
			// 
			// lblScreenTitle
			// 
			this.lblScreenTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblScreenTitle.Location = new System.Drawing.Point(16, 8);
			this.lblScreenTitle.Name = "lblScreenTitle";
			this.lblScreenTitle.Size = new System.Drawing.Size(472, 16);
			this.lblScreenTitle.TabIndex = 0;
			// 
			// lblScreenBriefDescrip
			// 
			this.lblScreenBriefDescrip.Location = new System.Drawing.Point(32, 26);
			this.lblScreenBriefDescrip.Name = "lblScreenBriefDescrip";
			this.lblScreenBriefDescrip.Size = new System.Drawing.Size(456, 34);
			this.lblScreenBriefDescrip.TabIndex = 1;
			// 
			// lblSeparator
			// 
			this.lblSeparator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblSeparator.Location = new System.Drawing.Point(0, 312);
			this.lblSeparator.Name = "lblSeparator";
			this.lblSeparator.Size = new System.Drawing.Size(504, 2);
			// 
			// btnBack
			// 
			this.btnBack.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnBack.Location = new System.Drawing.Point(248, 324);
			this.btnBack.Name = "btnBack";
			this.btnBack.Size = new System.Drawing.Size(75, 23);
			this.btnBack.TabIndex = 100;
			this.btnBack.Text = "< &Back";
			this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
			// 
			// btnNext
			// 
			this.btnNext.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnNext.Location = new System.Drawing.Point(323, 324);
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new System.Drawing.Size(75, 23);
			this.btnNext.TabIndex = 101;
			this.btnNext.Text = "&Next >";
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(413, 324);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 102;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// WizardScreen
			// 
			this.Controls.Add(this.lblSeparator);
			this.Controls.Add(this.btnBack);
			this.Controls.Add(this.btnNext);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.pnlScreenHeader);
			this.Name = "WizardScreen";
			this.Size = new System.Drawing.Size(504, 358);
			this.pnlScreenHeader.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The choices of the whole run, shared by every screen.
		/// </summary>
		public SetupData Context
		{
			get { return _context; }
			set { _context = value; }
		}

		/// <summary>
		/// Whether the screen is shown for the current choices; false skips it.
		/// </summary>
		public virtual bool Display
		{
			get { return true; }
		}

		/// <summary>
		/// The button that Enter presses while the screen is shown.
		/// </summary>
		public virtual Button DefaultButton
		{
			get { return btnNext; }
		}

		/// <summary>
		/// The button that Escape presses while the screen is shown.
		/// </summary>
		public virtual Button CancelButton
		{
			get { return btnCancel; }
		}

		/// <summary>
		/// Called each time the screen is shown, after its Load.
		/// </summary>
		public virtual void Activate()
		{
		}

		protected virtual void OnNext(object sender, EventArgs e)
		{
			EventHandler handler = Next;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		protected virtual void OnBack(object sender, EventArgs e)
		{
			EventHandler handler = Back;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		/// <summary>
		/// Asks before leaving: a run cancelled half way leaves nothing installed by this screen.
		/// </summary>
		protected virtual void OnCancel(object sender, EventArgs e)
		{
			if (MessageBox.Show("Are you sure you want to cancel the iSupport Setup?", "iSupport Setup",
				MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				EventHandler handler = Cancel;
				if (handler != null)
				{
					handler(this, e);
				}
			}
		}

		/// <summary>
		/// Shows or hides the close box of the wizard's window, so that a running install or a
		/// pending request cannot be closed half way.
		/// </summary>
		protected void ToggleControlBox(bool enabled)
		{
			Form form = FindForm();
			if (form != null)
			{
				form.ControlBox = enabled;
			}
		}

		private void btnNext_Click(object sender, EventArgs e)
		{
			OnNext(sender, e);
		}

		private void btnBack_Click(object sender, EventArgs e)
		{
			OnBack(sender, e);
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			OnCancel(sender, e);
		}
	}
}
