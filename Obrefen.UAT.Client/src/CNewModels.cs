/*
 * Lets the user choose, from the printer models the controller reports as new, which ones to add
 * as supported models. On load the controller's list fills a checkbox list. On OK the checked
 * names go to AddSupportedPrinterModels and then to UpdateSupportedPrinterModels, and the
 * supplies-cost editor may open afterwards. Both calls return 0 on success, and a return of -1 is
 * never passed to DisplayError.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace Obrefen.UAT.Client
{
	/// <summary>
	/// Summary description for CNewModels.
	/// </summary>
	public class CNewModels : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.ListView listViewModels;
		private System.Windows.Forms.CheckBox checkBoxEditCost;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Shared controller instance from GetInstance; every server call on this form goes through
		/// it.
		/// </summary>
		CUATClientController Controller = CUATClientController.GetInstance();

		public CNewModels()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// For the Hebrew locale the form is mirrored, and the list gets its own right-to-left
			// settings as well.
			if (CUATMainForm.currentUserCulture.LCID==CUATMainForm.LOCALE_ID_HEBREW) // Hebrew
			{
				this.RightToLeft = RightToLeft.Yes;
				this.RightToLeftLayout = true;
				this.listViewModels.RightToLeft = RightToLeft.Yes;
				this.listViewModels.RightToLeftLayout = true;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CNewModels));
			this.label1 = new System.Windows.Forms.Label();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.checkBoxEditCost = new System.Windows.Forms.CheckBox();
			this.listViewModels = new System.Windows.Forms.ListView();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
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
			// checkBoxEditCost
			// 
			resources.ApplyResources(this.checkBoxEditCost, "checkBoxEditCost");
			this.checkBoxEditCost.Name = "checkBoxEditCost";
			// 
			// listViewModels
			// 
			this.listViewModels.CheckBoxes = true;
			resources.ApplyResources(this.listViewModels, "listViewModels");
			this.listViewModels.MultiSelect = false;
			this.listViewModels.Name = "listViewModels";
			this.listViewModels.UseCompatibleStateImageBehavior = false;
			this.listViewModels.View = System.Windows.Forms.View.List;
			// 
			// CNewModels
			// 
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.listViewModels);
			this.Controls.Add(this.checkBoxEditCost);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CNewModels";
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.Load += new System.EventHandler(this.CNewModels_Load);
			this.ResumeLayout(false);

		}

		private void CNewModels_Load(object sender, System.EventArgs e)
		{
			string[] arrModels;
			int nRetVal = 0;
			nRetVal = Controller.GetNewPrinterModels(out arrModels);
			// A return of 0 fills the list. A return of -1 leaves the list empty with no message.
			// Any other code is shown and closes the dialog.
			if (nRetVal == 0)
			{
				if (arrModels.Length != 0)
				{
					
					foreach (string sModel in arrModels)
					{
						listViewModels.Items.Add(sModel);
					}
				}
			}
			else if (nRetVal != -1)
			{
				CUATClientController.DisplayError(nRetVal);
				this.Close();
			}
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			
			this.Close();
			int nRetVal = 0;
			int nCount = 0;
			// Two passes are used: the first counts the checked items to size the array, and the
			// second copies their text in list order. For example, three checked items out of five
			// give a 3-element array.
			foreach (System.Windows.Forms.ListViewItem item in listViewModels.Items)
			{
				if (item.Checked == true)
					nCount ++;
			}
			string [] sModels = new string [nCount];
			nCount = 0;
			foreach (System.Windows.Forms.ListViewItem item in listViewModels.Items)
			{
				if (item.Checked == true)
				{
					sModels [nCount] = item.Text;
					nCount ++;
				}
			}
			if (sModels.Length != 0)
			{
				nRetVal = Controller.AddSupportedPrinterModels(sModels);
				// The update also runs when Add returns -1. Any other nonzero code from Add is
				// shown and skips the update.
				if (nRetVal == 0 || nRetVal == -1)
				{
					
					nRetVal = Controller.UpdateSupportedPrinterModels(sModels, sModels.Length);
					if (nRetVal != 0)
					{
						if (nRetVal != -1)
						{
							CUATClientController.DisplayError(nRetVal);
						}
					}	
				}
				else
				{
					CUATClientController.DisplayError(nRetVal);
				}
			}
			if (checkBoxEditCost.Checked == true)
			{
				Controller.OnSuppliesCost(sender, e, "");
			}
		}
	}
}
