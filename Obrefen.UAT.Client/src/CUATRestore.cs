/*
 * A dialog that lists the database backups reported by the shared client controller and restores
 * the one the user picks. On load it fills a two-column list with each backup's name and creation
 * value from GetBackupNames and selects the first row. If that call fails, it shows a "not
 * available" message and closes. Restore passes the selected row's first column to
 * UATDataBaseRestore, and the dialog closes only when that returns zero.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Obrefen.UAT.Client
{
	public class CUATRestore : System.Windows.Forms.Form
	{
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ListView listViewBackupList;
        private System.Windows.Forms.Label labelBackupList;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Button button_Rerstore;
        private System.Windows.Forms.Label labelRestoreWarning;
        private System.Windows.Forms.ImageList imageListRestore;
        private CUATClientController Controller = CUATClientController.GetInstance();
		private System.ComponentModel.IContainer components;

		public CUATRestore()
		{
			InitializeComponent();
			// Under the Hebrew (Israel) culture, the list view gets its own right-to-left settings
			// as well as the form's.
			if( CUATMainForm.currentUserCulture.LCID == CUATCultures.ciHEIsraelCulture.LCID)
			{
				RightToLeft = RightToLeft.Yes;
				RightToLeftLayout =  true;
				listViewBackupList.RightToLeft = RightToLeft.Yes;
				listViewBackupList.RightToLeftLayout = true;
			} 
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CUATRestore));
            this.listViewBackupList = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.button_Rerstore = new System.Windows.Forms.Button();
            this.imageListRestore = new System.Windows.Forms.ImageList( this.components );
            this.labelBackupList = new System.Windows.Forms.Label();
            this.labelRestoreWarning = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // listViewBackupList
            // 
            this.listViewBackupList.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
																								   this.columnHeader1,
																								   this.columnHeader2} );
            this.listViewBackupList.FullRowSelect = true;
            this.listViewBackupList.GridLines = true;
            this.listViewBackupList.Items.AddRange( new System.Windows.Forms.ListViewItem[] {
																							  ((System.Windows.Forms.ListViewItem)(resources.GetObject( "listViewBackupList.Items" ))),
																							  ((System.Windows.Forms.ListViewItem)(resources.GetObject( "listViewBackupList.Items1" ))),
																							  ((System.Windows.Forms.ListViewItem)(resources.GetObject( "listViewBackupList.Items2" ))),
																							  ((System.Windows.Forms.ListViewItem)(resources.GetObject( "listViewBackupList.Items3" )))} );
            resources.ApplyResources( this.listViewBackupList, "listViewBackupList" );
            this.listViewBackupList.MultiSelect = false;
            this.listViewBackupList.Name = "listViewBackupList";
            this.listViewBackupList.UseCompatibleStateImageBehavior = false;
            this.listViewBackupList.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            resources.ApplyResources( this.columnHeader1, "columnHeader1" );
            // 
            // columnHeader2
            // 
            resources.ApplyResources( this.columnHeader2, "columnHeader2" );
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources( this.button_Cancel, "button_Cancel" );
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Click += new System.EventHandler( this.button_Cancel_Click );
            // 
            // button_Rerstore
            // 
            resources.ApplyResources( this.button_Rerstore, "button_Rerstore" );
            this.button_Rerstore.ImageList = this.imageListRestore;
            this.button_Rerstore.Name = "button_Rerstore";
            this.button_Rerstore.Click += new System.EventHandler( this.button_Rerstore_Click );
            // 
            // imageListRestore
            // 
            this.imageListRestore.ImageStream = ( (System.Windows.Forms.ImageListStreamer)( resources.GetObject( "imageListRestore.ImageStream" ) ) );
            this.imageListRestore.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListRestore.Images.SetKeyName( 0, "" );
            // 
            // labelBackupList
            // 
            resources.ApplyResources( this.labelBackupList, "labelBackupList" );
            this.labelBackupList.Name = "labelBackupList";
            // 
            // labelRestoreWarning
            // 
            this.labelRestoreWarning.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            resources.ApplyResources( this.labelRestoreWarning, "labelRestoreWarning" );
            this.labelRestoreWarning.ForeColor = System.Drawing.Color.Red;
            this.labelRestoreWarning.Name = "labelRestoreWarning";
            // 
            // CUATRestore
            // 
            this.AcceptButton = this.button_Rerstore;
            resources.ApplyResources( this, "$this" );
            this.CancelButton = this.button_Cancel;
            this.Controls.Add( this.labelRestoreWarning );
            this.Controls.Add( this.labelBackupList );
            this.Controls.Add( this.button_Rerstore );
            this.Controls.Add( this.button_Cancel );
            this.Controls.Add( this.listViewBackupList );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CUATRestore";
            this.ShowInTaskbar = false;
            this.TransparencyKey = System.Drawing.Color.Green;
            this.Load += new System.EventHandler( this.Restore_Load );
            this.ResumeLayout( false );

		}

		private void Restore_Load(object sender, System.EventArgs e)
		{
			Controller.SetFormsToXPStyle(Controls);
			Application.EnableVisualStyles();
			Application.DoEvents();
			// Index 0 is the only image keyed in imageListRestore.
			button_Rerstore.ImageIndex = 0;

			// populate the list view with the valid backup list
			
			String[] name;
			String[] created;
			int ret;

			ret = Controller.GetBackupNames( out name, out created);
			listViewBackupList.Items.Clear();
			if( ret == 0 )
			{
				if( name.Length > 0 )
				{
					for( int i = 0; i < name.Length; i++ )
					{
						// The name and created arrays are read in step by index, so created must
						// hold at least as many entries as name.
						String[] itemDetails = { name[i], created[i] };

						ListViewItem item = new ListViewItem ( itemDetails );

						listViewBackupList.Items.Add (item);
					}
					// When backups exist, the first row is preselected, so Enter (the form's
					// AcceptButton) restores it at once. An empty list leaves nothing selected.
					listViewBackupList.Items[0].Selected = true;
				}
			}
			else
			{
				if( CUATMainForm.currentUserCulture.LCID == CUATCultures.ciHEIsraelCulture.LCID )
				{
					MessageBox.Show(CUATMainForm.stringTableRes.GetString("BACKUP_DB_NOT_AVAILABLE"),  "Usage Analysis Tool", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1,MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
				}
				else
				{
					MessageBox.Show(CUATMainForm.stringTableRes.GetString("BACKUP_DB_NOT_AVAILABLE"),  "Usage Analysis Tool"); 
				}
				// On failure the dialog closes during its own Load.
				Close();
			}
		}

		private void button_Rerstore_Click(object sender, System.EventArgs e)
		{
			// With no row selected, the click does nothing.
			if( listViewBackupList.SelectedItems.Count != 0)
			{
				Cursor = Cursors.WaitCursor;
				int result = Controller.UATDataBaseRestore( listViewBackupList.SelectedItems[0].SubItems[0].Text); 
				Cursor = Cursors.Default;
				if( result != 0 )
				{
					// A result of 72 gets a message formatted with the selected backup's name, and
					// any other nonzero result goes to DisplayError. In both cases the dialog
					// stays open, so another backup can be chosen.
					if( result == 72 )
					{
						if( CUATMainForm.currentUserCulture.LCID == CUATCultures.ciHEIsraelCulture.LCID )
						{
							MessageBox.Show(String.Format(CUATMainForm.stringTableRes.GetString("CORRUPTED_DATABASE"), listViewBackupList.SelectedItems[0].SubItems[0].Text), "Usage Analysis Tool", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1,MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
						}
						else
						{
							MessageBox.Show(String.Format(CUATMainForm.stringTableRes.GetString("CORRUPTED_DATABASE"), listViewBackupList.SelectedItems[0].SubItems[0].Text), "Usage Analysis Tool"); 
						}
						return;
					}
					CUATClientController.DisplayError(result);
					return;
				}
				Close();
			}
			
		}

		private void button_Cancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
