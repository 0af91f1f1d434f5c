/*
 * Dialog that reads and writes an SNMP community name, a CSV folder and a CSV-enabled flag through
 * the shared CUATClientController. On load it checks whether the configured server URL points at
 * localhost and stores the answer in IsUATServer. That flag then gates the CSV folder controls,
 * both at load time and whenever the checkbox changes. Current values come from the controller, or
 * from built-in defaults when the fetch returns a nonzero code. OK sends the values back and
 * closes the form on a zero return; any other return is shown as an error.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using Obrefen.UAT.BusinessObjects;

namespace Obrefen.UAT.Client
{
	/// <summary>
	/// Summary description for CCommunityName.
	/// </summary>
	public class CCommunityName : System.Windows.Forms.Form
	{
        #region Fields
        private System.Windows.Forms.Label labelCommunityName;
        private System.Windows.Forms.TextBox textBoxCommunityName;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonDefault;
		private System.Windows.Forms.GroupBox groupBox1;
		private RTLGroupBox groupBox2;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.TextBox textBox_CSV;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button button_Browse;
		private System.Windows.Forms.Label groupBox2label;

        /// <summary>
        /// Shared controller instance used for every read and write of the SNMP settings in this
        /// form.
        /// </summary>
        private CUATClientController Controller = CUATClientController.GetInstance();
        /// <summary>
        /// Recomputed on each load from the server URL. The OK and checkbox handlers read it to
        /// decide whether the CSV folder applies at all.
        /// </summary>
        private bool IsUATServer = true;


		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        #endregion

		#region Constructors & Destructor
        public CCommunityName()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Under the Hebrew locale the form and the CSV group box are mirrored so the layout
            // reads right to left.
            if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
            {
                RightToLeft = RightToLeft.Yes;
                RightToLeftLayout = true;
                groupBox2.RightToLeft = RightToLeft.Yes;
                groupBox2.Mirrored = true;
            }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
        protected override void Dispose( bool disposing )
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

		#region Methods
        #region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CCommunityName));
            this.labelCommunityName = new System.Windows.Forms.Label();
            this.textBoxCommunityName = new System.Windows.Forms.TextBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonDefault = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new RTLGroupBox();
			this.groupBox2label = new System.Windows.Forms.Label();
			this.button_Browse = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.textBox_CSV = new System.Windows.Forms.TextBox();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelCommunityName
			// 
            resources.ApplyResources(this.labelCommunityName, "labelCommunityName");
            this.labelCommunityName.Name = "labelCommunityName";
			// 
			// textBoxCommunityName
			// 
            resources.ApplyResources(this.textBoxCommunityName, "textBoxCommunityName");
            this.textBoxCommunityName.Name = "textBoxCommunityName";
			// 
			// buttonCancel
			// 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
			// 
			// buttonOK
			// 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonDefault
			// 
            resources.ApplyResources(this.buttonDefault, "buttonDefault");
            this.buttonDefault.Name = "buttonDefault";
			this.buttonDefault.Click += new System.EventHandler(this.buttonDefault_Click);
			// 
			// groupBox1
			// 
            resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.groupBox2label);
			this.groupBox2.Controls.Add(this.button_Browse);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Controls.Add(this.textBox_CSV);
			this.groupBox2.Controls.Add(this.checkBox1);
            resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// groupBox2label
			// 
			resources.ApplyResources(this.groupBox2label, "groupBox2label");
			this.groupBox2label.BackColor = System.Drawing.SystemColors.Control;
			this.groupBox2label.ForeColor = System.Drawing.SystemColors.ControlText;
			this.groupBox2label.Name = "groupBox2label";
			// 
			// button_Browse
			// 
            resources.ApplyResources(this.button_Browse, "button_Browse");
			this.button_Browse.Name = "button_Browse";
			this.button_Browse.Click += new System.EventHandler(this.button_Browse_Click);
			// 
			// label1
			// 
            resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// textBox_CSV
			// 
            resources.ApplyResources(this.textBox_CSV, "textBox_CSV");
			this.textBox_CSV.Name = "textBox_CSV";
			// 
			// checkBox1
			// 
			this.checkBox1.Checked = true;
			this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.checkBox1, "checkBox1");
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// CCommunityName
			// 
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonDefault);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.textBoxCommunityName);
            this.Controls.Add(this.labelCommunityName);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
            this.Name = "CCommunityName";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.CCommunityName_Load);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
        #endregion

		/// <summary>
		/// Restores community "public" with CSV export off. If the box was checked, the change also
		/// raises CheckedChanged, which additionally disables the Browse button.
		/// </summary>
		private void buttonDefault_Click(object sender, System.EventArgs e)
		{
			textBoxCommunityName.Text = "public";
			checkBox1.Checked = false;
			textBox_CSV.Enabled = false;
			label1.Enabled = false;
		}

		private void CCommunityName_Load(object sender, System.EventArgs e)
		{
			string community_name = null;
			string csv_folder = null;
			bool enable_csv = true;
			int retval = 0;

			const string localIP = "localhost";
			string UATServerUrl = CUATClientController.GetUATServerURL();

			if(UATServerUrl != null && UATServerUrl != "")
			{
				if(UATServerUrl.ToUpper().IndexOf(localIP.ToUpper()) < 0)
					IsUATServer = false;
				else
					IsUATServer = true;
			}
			else
				IsUATServer = false;

			// With a non-local server the folder box, Browse and label start disabled.
			// CheckedChanged keeps them disabled however the fetched flag sets the checkbox.
			if(!IsUATServer)
			{
				textBox_CSV.Enabled = false;
				button_Browse.Enabled = false;
				label1.Enabled = false;
			}

            Controller.SetFormsToXPStyle(this.Controls);

			// A zero return means the three out values were filled. Any other value is an error
			// code, which is passed to DisplayError.
			retval = Controller.GetSNMPComunityName(out community_name,out csv_folder,out enable_csv);
			if (retval == 0)
			{
				textBoxCommunityName.Text = community_name;
				textBox_CSV.Text = csv_folder;
				if(enable_csv)
					checkBox1.Checked = true;
				else
					checkBox1.Checked = false;
			}
			else
			{
                // On failure the fields fall back to "public", a relative folder and CSV off, so
                // the dialog can still be filled in and saved.
                CUATClientController.DisplayError(retval);
				textBoxCommunityName.Text = "public";
				textBox_CSV.Text = "Server\\CSVData";
				checkBox1.Checked = false;
			}
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			int retval = 0;
			string csv_location = null;

			// The folder is sent only for a local server with CSV on; otherwise an empty string is
			// sent. The checkbox state is still sent as the flag in every case.
			if(IsUATServer && checkBox1.Checked)
				csv_location = textBox_CSV.Text;
			else
				csv_location = "";

			retval = Controller.SetSNMPCommunityName(textBoxCommunityName.Text,csv_location,checkBox1.Checked);
			if (retval == 0)
			{
				this.Close();
			}
			else
			{
                CUATClientController.DisplayError(retval);
			}
		}

		private void button_Browse_Click(object sender, System.EventArgs e)
		{
			// The dialog opens at the current folder text. Its result is not checked, so the text
			// box always takes whatever SelectedPath holds after the dialog returns.
			FolderBrowserDialog dialog = new FolderBrowserDialog();
			dialog.SelectedPath = textBox_CSV.Text;
			dialog.ShowDialog();
			textBox_CSV.Text = dialog.SelectedPath;
		}

		/// <summary>
		/// The folder controls are enabled only when the box is checked and the server is local;
		/// every other combination disables all three.
		/// </summary>
		private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
		{
			if(checkBox1.Checked)
			{
				if(IsUATServer)
				{
					textBox_CSV.Enabled = true;
					label1.Enabled = true;
					button_Browse.Enabled= true;
				}
				else
				{
					textBox_CSV.Enabled = false;
					label1.Enabled = false;
					button_Browse.Enabled= false;
				}
			}
			else
			{
				textBox_CSV.Enabled = false;
				label1.Enabled = false;
				button_Browse.Enabled= false;
			}
		}
		#endregion
	}
}
