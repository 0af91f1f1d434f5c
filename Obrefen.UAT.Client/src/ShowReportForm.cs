namespace Obrefen.UAT.Client
{
	using System;
	using System.Drawing;
	using System.IO;
	using System.Threading;
	using System.Windows.Forms;
	using AxSHDocVw;
	using Microsoft.ApplicationBlocks.UIProcess;
	using Obrefen.UAT.BusinessObjects;

	/// <summary>
	/// Last page of the Show Report wizard: generates the report chosen on ShowReportOptionsForm
	/// for the chosen period and shows it in the browser control; the page can be saved as a web
	/// page, a Word or an Excel file.
	/// </summary>
	public class ShowReportForm : WinFormView
	{
		/// <summary>
		/// CTemplate.m_type of a custom template; any other value is a default template.
		/// </summary>
		private const byte TEMPLATE_TYPE_CUSTOM = 1;

		private Label titleLabel;
		private AxWebBrowser reportAxWebBrowser;
		private Button backButton;
		private Button saveButton;
		private Button closeButton;
		private System.ComponentModel.Container components = null;

		public ShowReportForm()
		{
			InitializeComponent();

			// 1037 is the Hebrew locale ID.
			if(CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
			{
				this.RightToLeft = RightToLeft.Yes;
				this.RightToLeftLayout = true;
				this.titleLabel.TextAlign = ContentAlignment.MiddleCenter;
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

		private CReportsController CReportsController
		{
			get
			{
				return (CReportsController) base.Controller;
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShowReportForm));
			this.titleLabel = new System.Windows.Forms.Label();
			this.reportAxWebBrowser = new AxSHDocVw.AxWebBrowser();
			this.backButton = new System.Windows.Forms.Button();
			this.saveButton = new System.Windows.Forms.Button();
			this.closeButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// titleLabel
			// 
			resources.ApplyResources(this.titleLabel, "titleLabel");
			this.titleLabel.Name = "titleLabel";
			// 
			// reportAxWebBrowser
			// 
			resources.ApplyResources(this.reportAxWebBrowser, "reportAxWebBrowser");
			this.reportAxWebBrowser.Name = "reportAxWebBrowser";
			// 
			// backButton
			// 
			resources.ApplyResources(this.backButton, "backButton");
			this.backButton.Name = "backButton";
			this.backButton.Click += new System.EventHandler(this.backButton_Click);
			// 
			// saveButton
			// 
			resources.ApplyResources(this.saveButton, "saveButton");
			this.saveButton.Name = "saveButton";
			this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
			// 
			// closeButton
			// 
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.closeButton, "closeButton");
			this.closeButton.Name = "closeButton";
			this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
			// 
			// ShowReportForm
			// 
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.closeButton;
			this.ControlBox = false;
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.reportAxWebBrowser);
			this.Controls.Add(this.backButton);
			this.Controls.Add(this.saveButton);
			this.Controls.Add(this.closeButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ShowReportForm";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.ShowReportForm_Load);
			this.Shown += new System.EventHandler(this.ShowReportForm_Shown);
			this.ResumeLayout(false);

		}
		#endregion

		private void ShowReportForm_Load(object sender, System.EventArgs e)
		{
			// Styling failures are ignored so the page still loads.
			try { CUATClientController.GetInstance().SetFormsToXPStyle( this.Controls ); } catch { }

			CUATMainForm.currReportWizardForm = this;

			string sTemp = CUATMainForm.stringTableRes.GetString("SHOW_REPORT_TITLE");
			if (sTemp != null && sTemp != "")
				this.Text = sTemp;
			this.titleLabel.Text = CReportsController.reportData.m_name;
		}

		/// <summary>
		/// Starts the report once the browser control has its window, since BrowserThread shows
		/// the page through it from its own thread.
		/// </summary>
		private void ShowReportForm_Shown(object sender, System.EventArgs e)
		{
			string reportName = CReportsController.reportData.m_name;

			// BrowserThread writes the chart image only for a chart kind given to it before the
			// report is generated, so the kind is read from the report's template first. Any
			// failure here leaves NONE (a table only); the generation itself reports the error.
			enReportType reportType = enReportType.NONE;
			if (CReportsController.GetReport(reportName) == enErrorCodes.NONE &&
				CReportsController.reportData.m_reportTemplate != null &&
				CReportsController.GetTemplate(CReportsController.reportData.m_reportTemplate.m_name,
					CReportsController.reportData.m_reportTemplate.m_type != TEMPLATE_TYPE_CUSTOM) == enErrorCodes.NONE)
			{
				reportType = CReportsController.reportTemplateData.m_reportType;
			}

			// The folder under the plain name, where the backslash paths of BrowserThread lead.
			Directory.CreateDirectory(BrowserThread.tempDir.TrimEnd('\\'));

			// Save is offered once this run has written its page; a run that fails writes none.
			saveButton.Enabled = false;
			BrowserThread browserThread = new BrowserThread(reportName, reportType, CReportsController, reportAxWebBrowser);
			string htmlFilePath = browserThread.HtmlFilePath;
			Thread thread = new Thread(delegate()
			{
				browserThread.RunBrowserThread();
				try { BeginInvoke(new MethodInvoker(delegate { saveButton.Enabled = File.Exists(htmlFilePath); })); } catch (InvalidOperationException) { }
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.IsBackground = true;
			thread.Start();
		}

		#region Control Actions
		private void backButton_Click(object sender, System.EventArgs e)
		{
			CReportsController.ShowPreviousStep();
		}

		private void closeButton_Click(object sender, System.EventArgs e)
		{
			CReportsController.CleanUp();
			this.Close();
		}

		/// <summary>
		/// Saves the shown page: the filter SAVE_DLG_FILES offers web page (copied), Word and Excel
		/// (through SaveOfficeAppThread). Does nothing while no page has been written.
		/// </summary>
		private void saveButton_Click(object sender, System.EventArgs e)
		{
			// The path BrowserThread writes the page to.
			string htmlFilePath = System.IO.Directory.GetCurrentDirectory() + "\\" + BrowserThread.tempDir + CReportsController.reportData.m_name + ".html";
			if (!File.Exists(htmlFilePath))
				return;

			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.Filter = CUATMainForm.stringTableRes.GetString("SAVE_DLG_FILES");
			saveFileDialog.FileName = CReportsController.reportData.m_name;
			if (saveFileDialog.ShowDialog(this) != DialogResult.OK)
				return;

			switch (saveFileDialog.FilterIndex)
			{
				case 2:
					new Thread(new ThreadStart(new SaveOfficeAppThread(htmlFilePath, saveFileDialog.FileName, enWordSaveFormat.DOC).RunWord)).Start();
					break;

				case 3:
					new Thread(new ThreadStart(new SaveOfficeAppThread(htmlFilePath, saveFileDialog.FileName).RunExcel)).Start();
					break;

				default:
					try
					{
						File.Copy(htmlFilePath, saveFileDialog.FileName, true);
					}
					catch
					{
						CUATClientController.DisplayError((int)ERRORCODES.ERR_REPORT_SAVE_FAILED);
					}
					break;
			}
		}
		#endregion
	}
}
