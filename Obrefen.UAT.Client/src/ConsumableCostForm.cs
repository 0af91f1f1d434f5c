/*
 * Shows and edits supply costs for one printer model at a time in a grid, and can merge that
 * model's costs from an XML file downloaded from the web. Load maps each listed model to its cost
 * URL. A selection change loads the model's costs from the controller, moves the trailing
 * INCLUDE_MEDIA marker row into the checkbox and binds the remaining rows to the grid, whose Tag
 * holds the bound collection. Get Cost downloads the file, merges the matching block into a copy
 * of the grid rows and fills the static capacity list. Apply and OK start a worker thread that
 * invokes back onto the UI thread, which writes the grid through the controller.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using Obrefen.UAT.BusinessObjects;
using System.Net;
using System.Xml;
using System.Xml.XPath;

namespace Obrefen.UAT.Client
{
	/// <summary>
	/// Summary description for ConsumableCostForm.
	/// </summary>
	public class ConsumableCostForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGrid SuppliesCostdataGrid;
		/// <summary>
		/// Load reads these Items to build the URL table, so they must be filled before the form
		/// loads.
		/// </summary>
		public System.Windows.Forms.ComboBox PrinterModelscomboBox;
		private System.Windows.Forms.Label labelPrinterModel;
		private System.Windows.Forms.Button buttonGetCost;
		private System.Windows.Forms.Button buttonApply;
		private System.Windows.Forms.Button buttonCancel;
		private RTLStatusBar statusBarWebDownload;
		private System.Windows.Forms.StatusBarPanel statusBarText;
		private System.Windows.Forms.ProgressBar progressBarWebDownload;
		/// <summary>
		/// Static, so it holds whichever timer the last Get Cost created; TimerEventProcessor
		/// disposes it once a download ends.
		/// </summary>
		private static Timer statusTimer;
		/// <summary>
		/// True while a Get Cost download and parse run; each timer tick checks it and stops the
		/// progress display once it is false.
		/// </summary>
		private bool downloadCostStatus = false;
		/// <summary>
		/// Static, so every instance of the form shares it. Get Cost refills it from LifeSpan
		/// values and empties it on a parse failure; Apply and OK write it only when it is
		/// non-empty.
		/// </summary>
		private static CConsumableCapacityCollection ConsumableCapacityCollection = new CConsumableCapacityCollection();
		private System.Windows.Forms.CheckBox checkBoxMediaCostInclude;
        /// <summary>
        /// Set by any Validating event of the grid or the form, even if no value changed, and by a
        /// model's block merged from the web cost file. Apply and OK save only when this is set or
        /// the media checkbox differs from IsMediaCostChecked.
        /// </summary>
        private bool costEditChange = false;
        /// <summary>
        /// Checkbox state as last loaded or saved. For a model with no marker row the checkbox is
        /// set checked while this keeps its old value, so the two can differ and make Apply save.
        /// </summary>
        private bool IsMediaCostChecked = false;
		/// <summary>
		/// Static table of model name to cost URL, with an empty string for a model whose URL
		/// lookup returned non-zero; an empty entry disables Get Cost.
		/// </summary>
		private static Hashtable costURL = new Hashtable();
        private Button buttonOK;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        private CUATClientController Controller = CUATClientController.GetInstance();

		public ConsumableCostForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            //RTL support
            if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
            {
                this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
                this.RightToLeftLayout = true;
                statusBarWebDownload.RightToLeft = RightToLeft.Yes;
                statusBarWebDownload.Mirrored = true;
                this.statusBarText.Alignment = HorizontalAlignment.Right;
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConsumableCostForm));
            this.PrinterModelscomboBox = new System.Windows.Forms.ComboBox();
            this.labelPrinterModel = new System.Windows.Forms.Label();
            this.SuppliesCostdataGrid = new System.Windows.Forms.DataGrid();
            this.buttonGetCost = new System.Windows.Forms.Button();
            this.buttonApply = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.statusBarWebDownload = new Obrefen.UAT.Client.RTLStatusBar();
            this.statusBarText = new System.Windows.Forms.StatusBarPanel();
            this.progressBarWebDownload = new System.Windows.Forms.ProgressBar();
            this.checkBoxMediaCostInclude = new System.Windows.Forms.CheckBox();
            this.buttonOK = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.SuppliesCostdataGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarText)).BeginInit();
            this.SuspendLayout();
            // 
            // PrinterModelscomboBox
            // 
            resources.ApplyResources(this.PrinterModelscomboBox, "PrinterModelscomboBox");
            this.PrinterModelscomboBox.Name = "PrinterModelscomboBox";
            this.PrinterModelscomboBox.SelectedIndexChanged += new System.EventHandler(this.PrinterModelscomboBox_SelectedIndexChanged);
            // 
            // labelPrinterModel
            // 
            resources.ApplyResources(this.labelPrinterModel, "labelPrinterModel");
            this.labelPrinterModel.Name = "labelPrinterModel";
            // 
            // SuppliesCostdataGrid
            // 
            this.SuppliesCostdataGrid.BackgroundColor = System.Drawing.Color.White;
            this.SuppliesCostdataGrid.CaptionVisible = false;
            this.SuppliesCostdataGrid.DataMember = "";
            this.SuppliesCostdataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.SuppliesCostdataGrid, "SuppliesCostdataGrid");
            this.SuppliesCostdataGrid.Name = "SuppliesCostdataGrid";
            this.SuppliesCostdataGrid.ParentRowsVisible = false;
            this.SuppliesCostdataGrid.Validating += new System.ComponentModel.CancelEventHandler(this.SuppliesCostdataGrid_Validating);
            // 
            // buttonGetCost
            // 
            resources.ApplyResources(this.buttonGetCost, "buttonGetCost");
            this.buttonGetCost.Name = "buttonGetCost";
            this.buttonGetCost.Click += new System.EventHandler(this.buttonGetCost_Click);
            // 
            // buttonApply
            // 
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            // 
            // statusBarWebDownload
            // 
            resources.ApplyResources(this.statusBarWebDownload, "statusBarWebDownload");
            this.statusBarWebDownload.Name = "statusBarWebDownload";
            this.statusBarWebDownload.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.statusBarText});
            this.statusBarWebDownload.ShowPanels = true;
            this.statusBarWebDownload.SizingGrip = false;
            // 
            // statusBarText
            // 
            resources.ApplyResources(this.statusBarText, "statusBarText");
            // 
            // progressBarWebDownload
            // 
            resources.ApplyResources(this.progressBarWebDownload, "progressBarWebDownload");
            this.progressBarWebDownload.Name = "progressBarWebDownload";
            this.progressBarWebDownload.Value = 100;
            // 
            // checkBoxMediaCostInclude
            // 
            this.checkBoxMediaCostInclude.Checked = true;
            this.checkBoxMediaCostInclude.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.checkBoxMediaCostInclude, "checkBoxMediaCostInclude");
            this.checkBoxMediaCostInclude.Name = "checkBoxMediaCostInclude";
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // ConsumableCostForm
            // 
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.checkBoxMediaCostInclude);
            this.Controls.Add(this.progressBarWebDownload);
            this.Controls.Add(this.statusBarWebDownload);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.buttonGetCost);
            this.Controls.Add(this.SuppliesCostdataGrid);
            this.Controls.Add(this.labelPrinterModel);
            this.Controls.Add(this.PrinterModelscomboBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConsumableCostForm";
            this.ShowInTaskbar = false;
            this.Validating += new System.ComponentModel.CancelEventHandler(this.SuppliesCostdataGrid_Validating);
            this.Load += new System.EventHandler(this.ConsumableCostForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.SuppliesCostdataGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarText)).EndInit();
            this.ResumeLayout(false);

		} 
		#endregion

		private void ConsumableCostForm_Load(object sender, System.EventArgs e)
		{
			Controller.SetFormsToXPStyle(this.Controls);
			// Hashtable.Add throws on an existing key, and the table is static, so it must be
			// emptied before each Load refills it; a model listed twice in the combo box would
			// still throw.
			costURL.Clear();
			//disable the GetCost button if no printer models available
			//disble the getcost button for models which doesnot have a web link
			if (this.PrinterModelscomboBox.Items.Count != 0)
			{
				string URL;
				int retVal;

				// The foreach casts each item to string, so the combo box must hold only strings.
				foreach(string GroupName in this.PrinterModelscomboBox.Items)
				{
					// A return of 0 means URL was filled; any other value leaves the model without
					// a link.
					retVal = Controller.GetConsumableCostWebURL(GroupName,out URL);
					if (retVal == 0)
					{
						costURL.Add(GroupName,URL);
					}	
					else
					{
						costURL.Add(GroupName,"");
					}
				}
				// The combo box text must be one of its items here, since a name missing from the
				// table returns null.
				if(costURL[this.PrinterModelscomboBox.Text].ToString() == "")
				{
					this.buttonGetCost.Enabled = false;
				}
				else
				{
					this.buttonGetCost.Enabled = true;
				}
			}
			else
			{
				this.buttonGetCost.Enabled = false;
			}
		}

		private void PrinterModelscomboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            // Runs for every selection change, including one to empty text, so the grid is always
            // rebuilt before the button state is set.
            LoadCostToFormControls(PrinterModelscomboBox.Text);
			//disable the getcost button for models which doesnot have a web link
			if(this.PrinterModelscomboBox.Text != "")
			{
				// The table is empty when no models were mapped, and Get Cost is then disabled.
				if(costURL.Count != 0)
				{
					if(costURL[this.PrinterModelscomboBox.Text].ToString() == "")
					{
						this.buttonGetCost.Enabled = false;
					}
					else
					{
						this.buttonGetCost.Enabled = true;
					}
				}
				else
				{
					this.buttonGetCost.Enabled = false;
				}
			}
		}

		/// <summary>
		/// Queries by the combo box text, strips the marker row, binds the rows and rebuilds the
		/// column layout that updateConsumableCost and buttonGetCost_Click read by column index.
		/// </summary>
		private void LoadCostToFormControls(string GroupName)
		{
			//get printer list info
			CConsumableCostCollection SuppliesCosts = Controller.GetConsumableCost(PrinterModelscomboBox.Text);
            if (SuppliesCosts.Count != 0)
            {
                // The controller returns the media checkbox state as a last row named
                // INCLUDE_MEDIA, held in its ConsumableMedia flag. The row is removed before
                // binding, so it never shows as a supply, and updateConsumableCost appends it
                // again on save.
                if (SuppliesCosts[SuppliesCosts.Count - 1].ConsumableName.ToString() == "INCLUDE_MEDIA")
                {
                    if (SuppliesCosts[SuppliesCosts.Count - 1].ConsumableMedia == true)
                    {
                        this.checkBoxMediaCostInclude.Checked = true;
                        IsMediaCostChecked = true;
                    }
                    else
                    {
                        this.checkBoxMediaCostInclude.Checked = false;
                        IsMediaCostChecked = false;
                    }
                    SuppliesCosts.RemoveAt(SuppliesCosts.Count - 1);
                }
                else
                {
                    this.checkBoxMediaCostInclude.Checked = true;
                }
            }

			// Adding a table style whose MappingName is already present throws, so the old style
			// is cleared and the source detached before the new binding.
			SuppliesCostdataGrid.DataSource = null;
			SuppliesCostdataGrid.TableStyles.Clear();
			SuppliesCostdataGrid.DataSource = SuppliesCosts;
			// The Tag holds the same collection the grid edits; Apply and Get Cost read it back
			// from here.
			SuppliesCostdataGrid.Tag = SuppliesCosts;
			//DataGrid Default settings
			DataGridTableStyle SuppliesTableStyle = new DataGridTableStyle();
			// Must equal the bound list's type name, which is how DataGrid matches a style to a
			// list source; with any other name the default columns show.
			SuppliesTableStyle.MappingName = "CConsumableCostCollection";
			SuppliesTableStyle.RowHeadersVisible = false;			
			// Applies to each column not given its own Width below.
			SuppliesTableStyle.PreferredColumnWidth = 70;
			SuppliesTableStyle.GridLineColor = System.Drawing.Color.Black;

			// Name column
			DataGridColumnStyle consNameCol = new DataGridTextBoxColumn();
			consNameCol.MappingName = "ConsumableName";
			consNameCol.HeaderText = CUATMainForm.stringTableRes.GetString("C_SUPPLIES");
			consNameCol.ReadOnly = true;
			SuppliesTableStyle.GridColumnStyles.Add(consNameCol);

			//media coloumn type
			DataGridColumnStyle mediaTypeCol = new DataGridTextBoxColumn();
			// Text filled by the loop below from each row's ConsumableMedia flag.
			mediaTypeCol.MappingName = "SuppliesType";
			mediaTypeCol.HeaderText = CUATMainForm.stringTableRes.GetString("C_IS_CONSUMABLE_MEDIA");
			mediaTypeCol.Width = 78;
			mediaTypeCol.ReadOnly = true;
			SuppliesTableStyle.GridColumnStyles.Add(mediaTypeCol);

            //media coloumn baseness
            DataGridColumnStyle mediabaseCol = new DataGridTextBoxColumn();
            mediabaseCol.MappingName = "CustomBaseType";
            mediabaseCol.HeaderText = CUATMainForm.stringTableRes.GetString("C_BASE_MEDIA");
            mediabaseCol.ReadOnly = true;
            SuppliesTableStyle.GridColumnStyles.Add(mediabaseCol);

			// Quantity column
			DataGridColumnStyle quantityCol = new DataGridTextBoxColumn();
			quantityCol.MappingName = "Quantity";
			quantityCol.HeaderText = CUATMainForm.stringTableRes.GetString("C_QUANTITY");
			quantityCol.Width = 50;
			// Column 3, editable; on save its text must convert to an unsigned integer.
			quantityCol.ReadOnly = false;
			SuppliesTableStyle.GridColumnStyles.Add(quantityCol);

            //cost
            DataGridColumnStyle costCol = new DataGridTextBoxColumn();
            costCol.MappingName = "Cost";
            costCol.HeaderText = string.Format(CUATMainForm.stringTableRes.GetString("C_COST"), CUATClientController.currencySymbol);
            costCol.ReadOnly = true;
            SuppliesTableStyle.GridColumnStyles.Add(costCol);

			// New Cost column
			DataGridColumnStyle newcostCol = new DataGridTextBoxColumn();
            newcostCol.MappingName = "NewCost";
            newcostCol.HeaderText = string.Format(CUATMainForm.stringTableRes.GetString("C_NEW_COST"), CUATClientController.currencySymbol);
			// Column 5, editable; starts equal to Cost, set by the loop below.
			newcostCol.ReadOnly = false;
			SuppliesTableStyle.GridColumnStyles.Add(newcostCol);

            //effective data column
            DataGridColumnStyle effectDateCol = new DataGridTimePickerColumn();
            effectDateCol.MappingName = "EffectiveDate";
            effectDateCol.HeaderText = CUATMainForm.stringTableRes.GetString("C_FROM_DATE");
            effectDateCol.Width = 100;
            effectDateCol.ReadOnly = false;
            SuppliesTableStyle.GridColumnStyles.Add(effectDateCol);

			// Column 7 holds the media flag that Get Cost reads back by index; the width of 0 set
			// below hides it without removing it.
			DataGridColumnStyle mediaCol = new DataGridTextBoxColumn();
			mediaCol.MappingName = "ConsumableMedia";
			mediaCol.HeaderText = CUATMainForm.stringTableRes.GetString("C_IS_CONSUMABLE_MEDIA");
			mediaCol.ReadOnly = true;
			SuppliesTableStyle.GridColumnStyles.Add(mediaCol);

			SuppliesCostdataGrid.TableStyles.Add(SuppliesTableStyle);
			SuppliesCostdataGrid.TableStyles["CConsumableCostCollection"].GridColumnStyles["ConsumableMedia"].Width = 0;

			if(SuppliesCosts.Count != 0)
			{
				foreach(CConsumableCost Cost in SuppliesCosts)
				{
					// Starting NewCost at Cost means an untouched row saves its current cost.
					Cost.NewCost = Cost.Cost;
					if(Cost.ConsumableMedia == true)
					{
						// For example, a row with ConsumableMedia true shows "Media" in column 1,
						// and any other row shows "Non-Media".
						Cost.SuppliesType = "Media";
					}
					else
					{
						Cost.SuppliesType = "Non-Media";
					}
				}
			}
			else
			{
				// A null Tag means no rows, so Apply writes nothing and Get Cost starts its merge
				// from an empty list.
				SuppliesCostdataGrid.Tag = null;
			}

		}

        /// <summary>
        /// Started by Apply on a worker thread, which hands the work to the form's thread, where
        /// its controls live. After saving, both change markers are reset,
        /// so a second Apply with no edits does nothing. Capacities are written only after a
        /// download has filled them.
        /// </summary>
        public void ConsumableCostApplyThread()
        {
            if (this.InvokeRequired)
            {
                // Invoke blocks the worker until the rerun on the UI thread has finished, so the
                // grid and controls are read only on the thread that owns them.
                this.Invoke(new MethodInvoker(ConsumableCostApplyThread));
                return;
            }
            if (this.costEditChange == true || this.checkBoxMediaCostInclude.Checked != this.IsMediaCostChecked)
            {
                // Disabling the form blocks further edits and clicks while the save runs.
                this.Enabled = false;
                this.updateConsumableCost();
                if (ConsumableCapacityCollection.Count != 0)
                {
                    this.updateCapacityConstants();
                }
                this.costEditChange = false;
                this.IsMediaCostChecked = this.checkBoxMediaCostInclude.Checked;
                this.Enabled = true;
            }
        }

		private void buttonApply_Click(object sender, System.EventArgs e)
		{
            // The thread only calls back into the form through Invoke, so the save itself still
            // runs on the UI thread.
            System.Threading.Thread consumableCostApplyThread = new System.Threading.Thread(ConsumableCostApplyThread);
            consumableCostApplyThread.Start();
		}

        /// <summary>
        /// Saves under the same condition as Apply, then closes the form whether or not anything
        /// was saved.
        /// </summary>
        public void ConsumableCostOkThread()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(ConsumableCostOkThread));
                return;
            }
            if (this.costEditChange == true || this.checkBoxMediaCostInclude.Checked != this.IsMediaCostChecked)
            {
                this.Enabled = false;
                this.updateConsumableCost();
                if (ConsumableCapacityCollection.Count != 0)
                {
                    this.updateCapacityConstants();
                }
                this.Enabled = true;
                this.Close();
            }
            // Reached in every case, so OK closes the form even when nothing changed.
            this.Close();
        }

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
            System.Threading.Thread consumableCostOkThread = new System.Threading.Thread(ConsumableCostOkThread);
            consumableCostOkThread.Start();
		}

		/// <summary>
		/// Copies the grid's cells back into the Tag collection by column index, appends the marker
		/// row and sends everything to the controller. Cells are converted with the current
		/// culture.
		/// </summary>
		public void updateConsumableCost()
		{
			CConsumableCostCollection consumableCost = (CConsumableCostCollection)this.SuppliesCostdataGrid.Tag;
			statusBarText.Text = CUATMainForm.stringTableRes.GetString("STATUS_UPDATING_SUPPLIES");
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            System.Globalization.CultureInfo cInfo = new System.Globalization.CultureInfo("en-US", false);
			//get the items of data grid with new cost
			if (consumableCost != null)
			{
				for (int i = 0; i < consumableCost.Count; i++)
				{
					string consumableCols = SuppliesCostdataGrid[i, 5].ToString();
					// A negative new cost falls back to the current cost in column 4; for example,
					// a new cost of -1 with a cost of 12.5 saves 12.5.
					if (Convert.ToDouble(consumableCols) < 0)
					{
						consumableCols = SuppliesCostdataGrid[i, 4].ToString();
					}
					consumableCost[i].NewCost = Convert.ToDouble(consumableCols);

					consumableCols = SuppliesCostdataGrid[i, 3].ToString();
					// Text that is negative or not a whole number throws here and ends the save.
					consumableCost[i].Quantity = Convert.ToUInt32(consumableCols);

					consumableCols = SuppliesCostdataGrid[i, 6].ToString();
					consumableCost[i].EffectiveDate = Convert.ToDateTime(consumableCols);

                    // Each row is stamped with the selected model before the controller receives
                    // it.
                    consumableCost[i].PrinterModel = PrinterModelscomboBox.Text;
				}

				// The checkbox travels to the controller as a last row named INCLUDE_MEDIA,
				// matching what LoadCostToFormControls strips on load.
				CConsumableCost temp = new CConsumableCost();
				temp.ConsumableName = "INCLUDE_MEDIA";
				if (this.checkBoxMediaCostInclude.Checked == true)
				{
					temp.ConsumableMedia = true;
					
				}
				else
				{
					temp.ConsumableMedia = false;
				}
				consumableCost.Add(temp);

				int retVal = Controller.EditSuppliesCost(consumableCost);
				// A non-zero return is shown as an error, and the marker row is still removed
				// below.
				if (retVal != 0)
				{
					CUATClientController.DisplayError(retVal);
				}

				// Taking the marker back off leaves the bound collection with only supply rows, as
				// the grid expects.
				if (consumableCost[consumableCost.Count - 1].ConsumableName == "INCLUDE_MEDIA")
				{
					consumableCost.RemoveAt(consumableCost.Count - 1);
				}
			}

			statusBarText.Text = CUATMainForm.stringTableRes.GetString("READY");
			this.Cursor = System.Windows.Forms.Cursors.Default;
		}

		/// <summary>
		/// Sends the capacities gathered by the last Get Cost. The list is not emptied here, so a
		/// later save sends it again.
		/// </summary>
		public void updateCapacityConstants()
		{
			int retVal = 0;
			retVal = Controller.SetCapacityConstants(ConsumableCapacityCollection);
			if (retVal != 0)
			{
				CUATClientController.DisplayError(retVal);
			}
		}

		private void buttonGetCost_Click(object sender, System.EventArgs e)
		{
            // Element names looked up in the downloaded cost file.
            string consumableName = "Name";
            string consumableQuantity = "Quantity";
            string consumableCostField = "Cost";
            string consumableType = "IsMedia";
            string consumableLifeSpan = "LifeSpan";
            string consumableCurrency = "Currency";
            string consumablePrinterModel = "PrinterModel";

			statusBarText.Text = CUATMainForm.stringTableRes.GetString("STATUS_COST_DOWNLOAD_FOROM_WEB");
			progressBarWebDownload.Visible = true;  
			// The bar restarts at 0, and each 500 ms tick of the timer started below adds 10 until
			// the download ends.
			progressBarWebDownload.Value = 0;
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

			downloadCostStatus = true;    
			statusTimer = new Timer();
			statusTimer.Tick += new EventHandler(TimerEventProcessor);     
			statusTimer.Interval = 500;
			statusTimer.Start();

			//download the file
            WebClient webClient;
            try
            { 
			    webClient = new WebClient();
			    // The file is saved as WebCost.xml in the process's current directory and is
			    // overwritten by each download. A failed download or bad URL ends the click
			    // through ShowCostDownloadFailed, which also stops the progress timer.
			    webClient.DownloadFile(costURL[PrinterModelscomboBox.Text.ToString()].ToString(),"WebCost.xml");
            }
            catch(Exception ex)
            {
                ShowCostDownloadFailed(ex);
                return;
            }

			string Currency = null, tmpModel = null;
			string SelectedType = PrinterModelscomboBox.Text;
			bool ModelFound = false;

			//Read the file and populate UI
			CConsumableCostCollection consumableCost = new CConsumableCostCollection();
			// The grid's bound collection, which is null when the model had no rows.
			consumableCost = (CConsumableCostCollection)this.SuppliesCostdataGrid.Tag;
			CConsumableCostCollection costFinal = new CConsumableCostCollection();
			CConsumableCost costNew = null;
            
			// Emptied so that only capacities from this download are saved.
			ConsumableCapacityCollection.Clear();
			CConsumableCapacity consumableCapacity = null;

            System.Globalization.CultureInfo cInfo = new System.Globalization.CultureInfo("en-US", false);

			//check if model is already listed before web cost
			if(consumableCost != null)
			{
				// Each grid row is copied into costFinal, keeping unsaved edits, so merged values
				// are applied on top of what the user sees.
				for (int i = 0; i < consumableCost.Count; i++)
				{
					CConsumableCost cost = new CConsumableCost();
					string consumableCols;
					consumableCols = SuppliesCostdataGrid[i, 0].ToString();
					cost.ConsumableName = consumableCols;

					consumableCols = SuppliesCostdataGrid[i, 7].ToString();
					// Column 7 is the hidden media flag; its cell text converts back to a bool.
					cost.ConsumableMedia = Convert.ToBoolean(consumableCols);

					consumableCols = SuppliesCostdataGrid[i, 3].ToString();
					cost.Quantity = Convert.ToUInt32(consumableCols);

					consumableCols = SuppliesCostdataGrid[i, 4].ToString();
					cost.Cost = Convert.ToDouble(consumableCols);

					consumableCols = SuppliesCostdataGrid[i, 5].ToString();
					cost.NewCost = Convert.ToDouble(consumableCols);

					consumableCols = SuppliesCostdataGrid[i,6].ToString();
					cost.EffectiveDate = Convert.ToDateTime(consumableCols);

					costFinal.Add(cost);
				}
			}

			//load cost information from the XML

			XmlReaderSettings readerSettings = new XmlReaderSettings();
			// The file's DTD is ignored and no resolver is set, so external references in it are
			// not fetched.
			readerSettings.DtdProcessing = DtdProcessing.Ignore;
			readerSettings.XmlResolver = null;
			try
			{
			XPathDocument xpathDoc;
			using (XmlReader costReader = XmlReader.Create("WebCost.xml", readerSettings))
			{
				xpathDoc = new XPathDocument(costReader);
			}
			XPathNavigator xPathNav;
			xPathNav = xpathDoc.CreateNavigator(); 

			// Expects the root element to hold model blocks, each starting with Currency and
			// PrinterModel elements, in either order, followed by supply elements.
			xPathNav.MoveToRoot();  
			xPathNav.MoveToFirstChild();
			xPathNav.MoveToFirstChild();
			
			do
			{
				if(xPathNav.HasChildren)
				{
					xPathNav.MoveToFirstChild();
				}
				
				do
				{
					// The first element with another name ends the header, leaving the navigator
					// on the block's first supply element.
					if(xPathNav.Name == consumableCurrency || xPathNav.Name == consumablePrinterModel)
					{
						if(xPathNav.Name == consumableCurrency)
						{
							Currency = xPathNav.Value;
						}
						else
						{
							tmpModel = xPathNav.Value;
						}
					}
					else
					{
						break;
					}
				}while(xPathNav.MoveToNext());

				// A block matches when its PrinterModel equals the selected model and its Currency
				// equals the controller's country code. Both values carry over from earlier blocks
				// when a block omits one.
				if(tmpModel == SelectedType && Currency == CUATClientController.countryCode)
				{
					ModelFound = true;
					break;
				}
				else
				{
					// Returns from the header element to the block so that MoveToNext steps to the
					// next block.
					xPathNav.MoveToParent();
				}
			}while(xPathNav.MoveToNext());  

			if(ModelFound)
			{
				// The model's block merged from the file is a change for Apply and OK to save.
				this.costEditChange = true;
				// Each pass handles one supply element, starting from the one the header scan
				// stopped on.
				do
				{
                    xPathNav.MoveToFirstChild(); 
                    bool found = false;
                    int index = 0;

					//search for the consumable name in the headings
                    if (consumableCost != null)
                    {
                        // The first child's value is compared with the copied names; costFinal
                        // still holds exactly one entry per row of consumableCost, so the bound
                        // matches.
                        for (index = 0; index < consumableCost.Count; index++)
                        {
                            if (costFinal[index].ConsumableName == xPathNav.Value)
                            {
                                found = true;
                                break;
                            }
                        }
                    }
					
                    do
                    {
                        //consumable item found
                        if (found)
                        {
                            //write the consumable attributes to select Index
                            if (xPathNav.Name == consumableQuantity)
                            {
                                // Parsed as a 16-bit number, so a value above 65535 or below 0
                                // throws into the catch below and the whole merge is dropped.
                                costFinal[index].Quantity = (uint)System.Convert.ToUInt16(xPathNav.Value.ToString(), 10);
                            }
                            if (xPathNav.Name == consumableType)
                            {
                                // Only the exact lowercase text "true" sets the media flag.
                                if (xPathNav.Value == "true")
                                {
                                    costFinal[index].ConsumableMedia = true;
                                }
                                else
                                {
                                    costFinal[index].ConsumableMedia = false;
                                }
                            }
                            if (xPathNav.Name == consumableCostField)
                            {
                                // Only NewCost changes for an existing row, so Cost keeps the
                                // stored value. The en-US culture makes "12.50" read as 12.5
                                // whatever the user's locale.
                                costFinal[index].NewCost = Convert.ToDouble(xPathNav.Value.ToString(), cInfo);
                            }
                        }
                        // new consumable item is being added
                        else
                        {
                            // Created on the first field of an unmatched element and filled across
                            // its fields until it is added after the loop.
                            if (costNew == null)
                            {
                                costNew = new CConsumableCost();
                            }

                            if (xPathNav.Name == consumableName)
                            {
                                costNew.ConsumableName = xPathNav.Value.ToString(); 
                            }
                            if (xPathNav.Name == consumableQuantity)
                            {
                                costNew.Quantity = (uint)System.Convert.ToUInt16(xPathNav.Value.ToString(), 10);
                            }
                            if (xPathNav.Name == consumableType)
                            {
                                if (xPathNav.Value == "true")
                                {
                                    costNew.ConsumableMedia = true;
                                }
                                else
                                {
                                    costNew.ConsumableMedia = false;
                                }
                            }
                            if (xPathNav.Name == consumableCostField)
                            {
                                costNew.Cost = Convert.ToDouble(xPathNav.Value.ToString(), cInfo);
                                costNew.NewCost = Convert.ToDouble(xPathNav.Value.ToString(), cInfo);
                                // EffectiveDate is set only when the element has a Cost field.
                                costNew.EffectiveDate = System.DateTime.Now;
                            }
                        }

                        //media copies to be added only to media consumables
                        if (xPathNav.Name == consumableLifeSpan && xPathNav.Value != string.Empty)
                        {
                            consumableCapacity = new CConsumableCapacity();
                            consumableCapacity.PrinterModel = tmpModel;
                            consumableCapacity.Capacity = Convert.ToDouble(xPathNav.Value.ToString(), cInfo);
                            if (found)
                            {
                                consumableCapacity.ConsumableName = costFinal[index].ConsumableName;
                                consumableCapacity.IsConsumableMedia = costFinal[index].ConsumableMedia;
                            }
                            else
                            {
                                consumableCapacity.ConsumableName = costNew.ConsumableName;
                                consumableCapacity.IsConsumableMedia = costNew.ConsumableMedia;
                            }
                        }
                    } while (xPathNav.MoveToNext());

                    //add the new consumable, if new
                    if (!found)
                    {
                        // An unmatched element becomes a new row, and costNew is cleared for the
                        // next element.
                        costFinal.Add(costNew);
                        costNew = null;
                    }

                    //add the new consumable Capacity
                    if (consumableCapacity != null)
                    {
                        ConsumableCapacityCollection.Add(consumableCapacity);
                        consumableCapacity = null;
                    }
                    // Returns to the supply element so that MoveToNext reaches its next sibling.
                    xPathNav.MoveToParent();
                }while(xPathNav.MoveToNext());
			}
			//selected Model not found
			else
			{
                // When no block matches, the grid is still rebound below to the unchanged copy,
                // and no change is marked.
                if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                {
                    System.Windows.Forms.MessageBox.Show(string.Format(CUATMainForm.stringTableRes.GetString("COST_NOTAVAILABLE"), SelectedType.ToString()), "Usage Analysis Tool",
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None, System.Windows.Forms.MessageBoxDefaultButton.Button1,
                        System.Windows.Forms.MessageBoxOptions.RightAlign | System.Windows.Forms.MessageBoxOptions.RtlReading);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(string.Format(CUATMainForm.stringTableRes.GetString("COST_NOTAVAILABLE"), SelectedType.ToString()), "Usage Analysis Tool");
                }
			}
			}
			catch (Exception ex)
			{
				// Capacities from a partly read file are dropped so Apply cannot save them, and
				// the grid keeps its old binding.
				ConsumableCapacityCollection.Clear();
				ShowCostDownloadFailed(ex);
				return;
			}

			// costFinal is the same collection type, so the existing table style still applies;
			// the new Tag makes Apply save the merged rows.
			SuppliesCostdataGrid.DataSource = costFinal;
			SuppliesCostdataGrid.Tag = costFinal;
			// The timer's next tick sees this, hides the bar and disposes itself.
			downloadCostStatus = false; 
			this.Cursor = System.Windows.Forms.Cursors.Default;
		}

		/// <summary>
		/// Tells that the cost file could not be downloaded or read, and ends the download.
		/// </summary>
		private void ShowCostDownloadFailed(Exception ex)
		{
			if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
			{
				System.Windows.Forms.MessageBox.Show(CUATMainForm.stringTableRes.GetString("COST_DOWNLOAD_FAILED") + ex.Message.ToString(), "Usage Analysis Tool",
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None, System.Windows.Forms.MessageBoxDefaultButton.Button1,
					System.Windows.Forms.MessageBoxOptions.RightAlign | System.Windows.Forms.MessageBoxOptions.RtlReading);
			}
			else
			{
				System.Windows.Forms.MessageBox.Show(CUATMainForm.stringTableRes.GetString("COST_DOWNLOAD_FAILED") + ex.Message.ToString(), "Usage Analysis Tool");
			}
			// Lets the timer's next tick hide the bar and dispose itself.
			downloadCostStatus = false;
			this.Cursor = System.Windows.Forms.Cursors.Default;
		}

		/// <summary>
		/// Cycles the bar from 0 to 100 in steps of 10 per 500 ms tick, which takes about 5 s per
		/// cycle, then wraps to 0; once the download flag clears it fills the bar, hides it and
		/// resets the status text.
		/// </summary>
		private void TimerEventProcessor(Object myObject, EventArgs myEventArgs)
		{
			if (progressBarWebDownload.Value < 100) 
			{
				progressBarWebDownload.Value += 10;
			}
			else
			{
				progressBarWebDownload.Value = 0;
			}

			if (downloadCostStatus == false) 
			{
				progressBarWebDownload.Value = 100;
				progressBarWebDownload.Visible = false;
				statusBarText.Text = CUATMainForm.stringTableRes.GetString("READY"); 
				// Disposing the forms timer also stops its ticks.
				statusTimer.Dispose(); 
			}
		}

		private void SuppliesCostdataGrid_Validating(object sender, CancelEventArgs e)
		{
            // Any Validating event, even one where nothing changed, marks the costs as edited,
            // which makes the next Apply or OK save.
            this.costEditChange = true;
		}
	}
}
