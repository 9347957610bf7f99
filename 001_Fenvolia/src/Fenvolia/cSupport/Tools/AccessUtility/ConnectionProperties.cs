/*
 * A dialog that shows every keyword of a SQL Server connection string in a property grid. The grid
 * edits one SqlConnectionStringBuilder in place, and ToString reads the string back from it. OK
 * closes the dialog and raises ConnectionUpdated, while Cancel only closes it.
 */
namespace Fenvolia.cSupport.Tools.AccessUtility
{
    using System;
    using System.Data.SqlClient;
    using System.Windows.Forms;

    /// <summary>
    /// The advanced properties of a database connection: every keyword of the connection
    /// string in a property grid. OK raises ConnectionUpdated, after which ToString gives the
    /// edited connection string; Cancel closes the dialog and leaves the connection as it was.
    /// </summary>
    public class ConnectionProperties : Form
    {
        private readonly SqlConnectionStringBuilder _builder;
        private PropertyGrid uxPropertyGrid_Connection;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// Raised when the user accepts the edited properties.
        /// </summary>
        public event EventHandler ConnectionUpdated;

        public ConnectionProperties(string connectionString)
        {
            // A null string gives an empty builder, and a malformed one throws ArgumentException
            // here, before any control exists.
            _builder = new SqlConnectionStringBuilder(connectionString ?? string.Empty);
            InitializeComponent();
            this.uxPropertyGrid_Connection.SelectedObject = _builder;
        }

        /// <summary>
        /// The connection string as edited so far.
        /// </summary>
        public override string ToString()
        {
            return _builder.ConnectionString;
        }

        private void InitializeComponent()
        {
            this.uxPropertyGrid_Connection = new PropertyGrid();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            //
            // uxPropertyGrid_Connection
            //
            this.uxPropertyGrid_Connection.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.uxPropertyGrid_Connection.Location = new System.Drawing.Point(12, 12);
            this.uxPropertyGrid_Connection.Name = "uxPropertyGrid_Connection";
            this.uxPropertyGrid_Connection.Size = new System.Drawing.Size(360, 380);
            this.uxPropertyGrid_Connection.TabIndex = 0;
            this.uxPropertyGrid_Connection.ToolbarVisible = false;
            //
            // btnOK
            //
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.Location = new System.Drawing.Point(216, 404);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            //
            // btnCancel
            //
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(297, 404);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            //
            // ConnectionProperties
            //
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 439);
            this.Controls.Add(this.uxPropertyGrid_Connection);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.Name = "ConnectionProperties";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Advanced Properties";
            this.ResumeLayout(false);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the modal form only after this handler returns, so
            // subscribers can still read ToString.
            this.DialogResult = DialogResult.OK;

            EventHandler handler = ConnectionUpdated;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
