/*
 * Runs one wizard step in which the user picks report columns, either from a saved layout chosen
 * in a combo box or by editing show, hide and sort list boxes by hand. On Load the form fetches
 * layout names through the controller and fills the combo box. Picking a layout runs
 * RefreshListBox, which loads that layout and rebuilds the three lists from the template's columns
 * or, when those are null, from the layout's columns. The move and reorder buttons only edit the
 * lists; SaveSettings writes them back into the controller's reportTemplateData as a new CColumn
 * array before Next or Back changes step. The controller holds the shared state (viewNames,
 * layoutData, reportTemplateData), and the two default view names are stored in English but shown
 * as localized resource strings.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Obrefen.UAT.BusinessObjects;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Obrefen.UAT.Client
{
	/// <summary>
	/// Summary description for ReportTemplateDisplayColumnForm.
	/// </summary>
	public class ReportTemplateDisplayColumnForm : WinFormView
	{
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button NextButton;
		private System.Windows.Forms.Button backButton;
		private System.Windows.Forms.Label titleLabel;
		private System.Windows.Forms.RadioButton customViewRadioButton;
		private System.Windows.Forms.RadioButton savedViewRadioButton;
		private System.Windows.Forms.ComboBox savedViewComboBox;
		/// <summary>
		/// The three list boxes hold localized display names, not internal column names;
		/// SaveSettings maps each one back by comparing it with the resource string of every layout
		/// column.
		/// </summary>
		private System.Windows.Forms.ListBox hideColumnListBox;
		private System.Windows.Forms.ListBox showColumnListBox;
		private System.Windows.Forms.ListBox sortColumnListBox;		
		private RTLButton addToShowColumnButton;
		private RTLButton addToHideColumnButton;
		private RTLButton addAllToShowColumnButton;		
		private RTLButton showColumnUpButton;		
		private RTLButton showColumnDownButton;
		private RTLButton sortColumnDownButton;
		private RTLButton sortColumnUpButton;
		private RTLButton sortColumnDeleteButton;
		private RTLGroupBox wizardGroupBox;
		private System.Windows.Forms.Label hideColumnHeaderLabel;
		private System.Windows.Forms.Label sortColumnHeaderLabel;
		private System.Windows.Forms.Label showColumnHeaderLabel;
		private RTLButton addToSortColumnButton;		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public ReportTemplateDisplayColumnForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();


			// For the Hebrew culture the form, the group box and every custom RTL button are
			// switched to right-to-left and mirrored, so the whole layout reads from the right.
			if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW) // Hebrew
			{
				this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
				this.RightToLeftLayout = true;
				titleLabel.TextAlign = ContentAlignment.MiddleCenter;

				this.wizardGroupBox.RightToLeft = RightToLeft.Yes;
				this.wizardGroupBox.Mirrored = true;
				this.addAllToShowColumnButton.RightToLeft = RightToLeft.Yes;
				this.addAllToShowColumnButton.Mirrored = true;

				this.addToHideColumnButton.RightToLeft = RightToLeft.Yes;
				this.addToHideColumnButton.Mirrored = true;

				this.addToShowColumnButton.RightToLeft = RightToLeft.Yes;
				this.addToShowColumnButton.Mirrored = true;

				this.addToSortColumnButton.RightToLeft = RightToLeft.Yes;
				this.addToSortColumnButton.Mirrored = true;

				this.sortColumnDeleteButton.RightToLeft = RightToLeft.Yes;
				this.sortColumnDeleteButton.Mirrored = true;

				this.sortColumnDownButton.RightToLeft = RightToLeft.Yes;
				this.sortColumnDownButton.Mirrored = true;

				this.sortColumnUpButton.RightToLeft = RightToLeft.Yes;
				this.sortColumnUpButton.Mirrored = true;

				this.showColumnUpButton.RightToLeft = RightToLeft.Yes;
				this.showColumnUpButton.Mirrored = true;

				this.showColumnDownButton.RightToLeft = RightToLeft.Yes;
				this.showColumnDownButton.Mirrored = true;
			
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

		/// <summary>
		/// Returns the Controller for this View
		/// </summary>
		private CTemplateController CTemplateController {
			get {
				// An explicit cast, so a controller of another type throws InvalidCastException on
				// first use of this property.
				return (CTemplateController) Controller;
			}
		}



		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportTemplateDisplayColumnForm));
			this.titleLabel = new System.Windows.Forms.Label();
			this.cancelButton = new System.Windows.Forms.Button();
			this.NextButton = new System.Windows.Forms.Button();
			this.backButton = new System.Windows.Forms.Button();
			this.wizardGroupBox = new Obrefen.UAT.Client.RTLGroupBox();
			this.sortColumnDownButton = new Obrefen.UAT.Client.RTLButton();
			this.sortColumnHeaderLabel = new System.Windows.Forms.Label();
			this.showColumnHeaderLabel = new System.Windows.Forms.Label();
			this.hideColumnHeaderLabel = new System.Windows.Forms.Label();
			this.sortColumnUpButton = new Obrefen.UAT.Client.RTLButton();
			this.sortColumnDeleteButton = new Obrefen.UAT.Client.RTLButton();
			this.addToSortColumnButton = new Obrefen.UAT.Client.RTLButton();
			this.showColumnDownButton = new Obrefen.UAT.Client.RTLButton();
			this.showColumnUpButton = new Obrefen.UAT.Client.RTLButton();
			this.addAllToShowColumnButton = new Obrefen.UAT.Client.RTLButton();
			this.addToHideColumnButton = new Obrefen.UAT.Client.RTLButton();
			this.addToShowColumnButton = new Obrefen.UAT.Client.RTLButton();
			this.sortColumnListBox = new System.Windows.Forms.ListBox();
			this.showColumnListBox = new System.Windows.Forms.ListBox();
			this.hideColumnListBox = new System.Windows.Forms.ListBox();
			this.savedViewComboBox = new System.Windows.Forms.ComboBox();
			this.savedViewRadioButton = new System.Windows.Forms.RadioButton();
			this.customViewRadioButton = new System.Windows.Forms.RadioButton();
			this.wizardGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// titleLabel
			// 
			this.titleLabel.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.titleLabel, "titleLabel");
			this.titleLabel.ForeColor = System.Drawing.Color.White;
			this.titleLabel.Name = "titleLabel";
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Click += new System.EventHandler(this.OnCancelButtonClick);
			// 
			// NextButton
			// 
			resources.ApplyResources(this.NextButton, "NextButton");
			this.NextButton.Name = "NextButton";
			this.NextButton.Click += new System.EventHandler(this.OnNextButtonClick);
			// 
			// backButton
			// 
			resources.ApplyResources(this.backButton, "backButton");
			this.backButton.Name = "backButton";
			this.backButton.Click += new System.EventHandler(this.OnBackButtonClick);
			// 
			// wizardGroupBox
			// 
			this.wizardGroupBox.Controls.Add(this.sortColumnDownButton);
			this.wizardGroupBox.Controls.Add(this.sortColumnHeaderLabel);
			this.wizardGroupBox.Controls.Add(this.showColumnHeaderLabel);
			this.wizardGroupBox.Controls.Add(this.hideColumnHeaderLabel);
			this.wizardGroupBox.Controls.Add(this.sortColumnUpButton);
			this.wizardGroupBox.Controls.Add(this.sortColumnDeleteButton);
			this.wizardGroupBox.Controls.Add(this.addToSortColumnButton);
			this.wizardGroupBox.Controls.Add(this.showColumnDownButton);
			this.wizardGroupBox.Controls.Add(this.showColumnUpButton);
			this.wizardGroupBox.Controls.Add(this.addAllToShowColumnButton);
			this.wizardGroupBox.Controls.Add(this.addToHideColumnButton);
			this.wizardGroupBox.Controls.Add(this.addToShowColumnButton);
			this.wizardGroupBox.Controls.Add(this.sortColumnListBox);
			this.wizardGroupBox.Controls.Add(this.showColumnListBox);
			this.wizardGroupBox.Controls.Add(this.hideColumnListBox);
			this.wizardGroupBox.Controls.Add(this.savedViewComboBox);
			this.wizardGroupBox.Controls.Add(this.savedViewRadioButton);
			this.wizardGroupBox.Controls.Add(this.customViewRadioButton);
			resources.ApplyResources(this.wizardGroupBox, "wizardGroupBox");
			this.wizardGroupBox.Name = "wizardGroupBox";
			this.wizardGroupBox.TabStop = false;
			// 
			// sortColumnDownButton
			// 
			resources.ApplyResources(this.sortColumnDownButton, "sortColumnDownButton");
			this.sortColumnDownButton.Name = "sortColumnDownButton";
			this.sortColumnDownButton.Click += new System.EventHandler(this.sortColumnDownButton_Click);
			// 
			// sortColumnHeaderLabel
			// 
			resources.ApplyResources(this.sortColumnHeaderLabel, "sortColumnHeaderLabel");
			this.sortColumnHeaderLabel.Name = "sortColumnHeaderLabel";
			// 
			// showColumnHeaderLabel
			// 
			resources.ApplyResources(this.showColumnHeaderLabel, "showColumnHeaderLabel");
			this.showColumnHeaderLabel.Name = "showColumnHeaderLabel";
			// 
			// hideColumnHeaderLabel
			// 
			resources.ApplyResources(this.hideColumnHeaderLabel, "hideColumnHeaderLabel");
			this.hideColumnHeaderLabel.Name = "hideColumnHeaderLabel";
			// 
			// sortColumnUpButton
			// 
			resources.ApplyResources(this.sortColumnUpButton, "sortColumnUpButton");
			this.sortColumnUpButton.Name = "sortColumnUpButton";
			this.sortColumnUpButton.Click += new System.EventHandler(this.sortColumnUpButton_Click);
			// 
			// sortColumnDeleteButton
			// 
			resources.ApplyResources(this.sortColumnDeleteButton, "sortColumnDeleteButton");
			this.sortColumnDeleteButton.Name = "sortColumnDeleteButton";
			this.sortColumnDeleteButton.Click += new System.EventHandler(this.sortColumnDeleteButton_Click);
			// 
			// addToSortColumnButton
			// 
			resources.ApplyResources(this.addToSortColumnButton, "addToSortColumnButton");
			this.addToSortColumnButton.Name = "addToSortColumnButton";
			this.addToSortColumnButton.Click += new System.EventHandler(this.addToSortColumnButton_Click);
			// 
			// showColumnDownButton
			// 
			resources.ApplyResources(this.showColumnDownButton, "showColumnDownButton");
			this.showColumnDownButton.Name = "showColumnDownButton";
			this.showColumnDownButton.Click += new System.EventHandler(this.showColumnDownButton_Click);
			// 
			// showColumnUpButton
			// 
			resources.ApplyResources(this.showColumnUpButton, "showColumnUpButton");
			this.showColumnUpButton.Name = "showColumnUpButton";
			this.showColumnUpButton.Click += new System.EventHandler(this.showColumnUpButton_Click);
			// 
			// addAllToShowColumnButton
			// 
			resources.ApplyResources(this.addAllToShowColumnButton, "addAllToShowColumnButton");
			this.addAllToShowColumnButton.Name = "addAllToShowColumnButton";
			this.addAllToShowColumnButton.Click += new System.EventHandler(this.addAllToShowColumnButton_Click);
			// 
			// addToHideColumnButton
			// 
			resources.ApplyResources(this.addToHideColumnButton, "addToHideColumnButton");
			this.addToHideColumnButton.Name = "addToHideColumnButton";
			this.addToHideColumnButton.Click += new System.EventHandler(this.addToHideColumnButton_Click);
			// 
			// addToShowColumnButton
			// 
			resources.ApplyResources(this.addToShowColumnButton, "addToShowColumnButton");
			this.addToShowColumnButton.Name = "addToShowColumnButton";
			this.addToShowColumnButton.Click += new System.EventHandler(this.addToShowColumnButton_Click);
			// 
			// sortColumnListBox
			// 
			resources.ApplyResources(this.sortColumnListBox, "sortColumnListBox");
			this.sortColumnListBox.Name = "sortColumnListBox";
			this.sortColumnListBox.SelectedIndexChanged += new System.EventHandler(this.sortColumnListBox_SelectedIndexChanged);
			// 
			// showColumnListBox
			// 
			resources.ApplyResources(this.showColumnListBox, "showColumnListBox");
			this.showColumnListBox.Name = "showColumnListBox";
			// 
			// hideColumnListBox
			// 
			resources.ApplyResources(this.hideColumnListBox, "hideColumnListBox");
			this.hideColumnListBox.Name = "hideColumnListBox";
			// 
			// savedViewComboBox
			// 
			this.savedViewComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.savedViewComboBox, "savedViewComboBox");
			this.savedViewComboBox.Name = "savedViewComboBox";
			this.savedViewComboBox.SelectedIndexChanged += new System.EventHandler(this.savedViewComboBox_SelectedIndexChanged);
			// 
			// savedViewRadioButton
			// 
			resources.ApplyResources(this.savedViewRadioButton, "savedViewRadioButton");
			this.savedViewRadioButton.Name = "savedViewRadioButton";
			this.savedViewRadioButton.CheckedChanged += new System.EventHandler(this.OnSavedViewRadioButoonChecked);
			// 
			// customViewRadioButton
			// 
			resources.ApplyResources(this.customViewRadioButton, "customViewRadioButton");
			this.customViewRadioButton.Name = "customViewRadioButton";
			this.customViewRadioButton.CheckedChanged += new System.EventHandler(this.OnCustomViewRadioButtonChecked);
			// 
			// ReportTemplateDisplayColumnForm
			// 
			resources.ApplyResources(this, "$this");
			this.ControlBox = false;
			this.Controls.Add(this.backButton);
			this.Controls.Add(this.NextButton);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.wizardGroupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ReportTemplateDisplayColumnForm";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.ReportTemplateDisplayColumnForm_Load);
			this.wizardGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region EVENT HANDLERS
		private void ReportTemplateDisplayColumnForm_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Any exception from styling or from setButtonAccess is swallowed, so a failure
				// there does not stop the layout names being fetched below.
				CUATClientController clientController = CUATClientController.GetInstance();
				if (clientController != null)
				{
					clientController.SetFormsToXPStyle(Controls);
				}
				setButtonAccess();
			}
			catch
			{
			}

			// Records this form in a static field on the main form as the current report wizard
			// form.
			CUATMainForm.currReportWizardForm = this;
			
			// viewNames is read right after this call returns NO_ERROR.
			Obrefen.UAT.BusinessObjects.enErrorCodes errorRetVal = CTemplateController.GetLayoutNames();

			// A timeout cleans up the controller and closes the form. Any other error shows a
			// message but leaves the form open with an empty combo box.
			if(errorRetVal == Obrefen.UAT.BusinessObjects.enErrorCodes.TIMEOUT_ERROR)
			{
				// If the session timed out, don't let the operation continue
				// but just display the login form again
				CUATClientController.DisplayError((int)errorRetVal);
				CTemplateController.CleanUp();
				Close();
				return;
			}
			else if(errorRetVal != enErrorCodes.NO_ERROR)
			{
				CUATClientController.DisplayError((int)errorRetVal);
				return;
			}


			if (CTemplateController.viewNames != null)
			{
				// Layout names arrive in their stored form. The two default entries are swapped
				// for localized strings, so "Printer Default Views" is shown as the
				// PRINTERS_DEFAULT_VIEW resource text. RefreshListBox and SaveSettings map them
				// back.
				savedViewComboBox.Items.Clear();
				savedViewComboBox.Items.AddRange(CTemplateController.viewNames);
				for(int i = 0; i < savedViewComboBox.Items.Count; i++)
				{
					if (savedViewComboBox.Items[i].ToString() == "Printer Default Views")
					{
						savedViewComboBox.Items[i] = CUATMainForm.stringTableRes.GetString("PRINTERS_DEFAULT_VIEW");
					}
					else if (savedViewComboBox.Items[i].ToString() == "User Default Views")
					{
						savedViewComboBox.Items[i] = CUATMainForm.stringTableRes.GetString("USERS_DEFAULT_VIEW");
					}
				}

				// The stored view is used unless it is null or equals the literal
				// "USERS_DEFAULT_VIEW".
				string tempViewName = null;
				// If the templateName that was read from the DB was a type,
				// don't put it in the combo
				if(CTemplateController.reportTemplateData.m_view != null && CTemplateController.reportTemplateData.m_view != "USERS_DEFAULT_VIEW")
				{
					tempViewName = CTemplateController.reportTemplateData.m_view;
				}

				// The stored view is matched against the untranslated viewNames, so a default view
				// is found by its stored name and translated below when it is shown.
				bool tempViewMatch = false;
				if(tempViewName != null)
				{
					foreach(string temp in CTemplateController.viewNames)
					{
						if (tempViewName == temp)
						{
							tempViewMatch = true;
							break;
						}
					}
				}

				// On a DropDownList combo, setting Text to an existing item selects it. This
				// raises SelectedIndexChanged and so runs RefreshListBox.
				if(tempViewMatch)
				{
					if(tempViewName == "Printer Default Views")
					{
						savedViewComboBox.Text = CUATMainForm.stringTableRes.GetString("PRINTERS_DEFAULT_VIEW");
					}
					else if(tempViewName == "User Default Views")
					{
						savedViewComboBox.Text = CUATMainForm.stringTableRes.GetString("USERS_DEFAULT_VIEW");;
					}
					else
					{
						savedViewComboBox.Text = tempViewName;
					}
				}
				else
				{
					// With no stored view or no match, the first layout is selected. If the list
					// is empty the combo stays blank and the list boxes are not filled.
					if (savedViewComboBox.Items.Count != 0)
					{
						savedViewComboBox.Text = savedViewComboBox.Items[0].ToString();
					}
				}
			}
		}
		private void OnCancelButtonClick(object sender, System.EventArgs e)
		{
			// Cancel discards the edits; SaveSettings is not called.
			CTemplateController.CleanUp();
			Close();
		}
		private void OnNextButtonClick(object sender, System.EventArgs e)
		{
			// Settings are saved before moving on so the next step sees the chosen columns.
			// Printer reports go through Show1AfterNextStep and every other report type through
			// ShowNextStep.
			SaveSettings();

			if(CTemplateController.reportTemplateData.m_reportType == enReportType.PRINTER_REPORT)
			{
				CTemplateController.Show1AfterNextStep();
			}
			else
			{
				CTemplateController.ShowNextStep();
			}
		}
		private void OnBackButtonClick(object sender, System.EventArgs e)
		{
			// Back also saves, so the edits are still there if the user returns to this step.
			SaveSettings();
			CTemplateController.ShowPreviousStep();
		}

		/// <summary>
		/// Takes the name shown in the combo, loads that layout, decides which radio button is
		/// checked, and rebuilds all three lists. Columns come from reportTemplateData.m_columns
		/// when set, otherwise from layoutData.m_columns.
		/// </summary>
		private void RefreshListBox(string layoutName)
		{
			if(CTemplateController.reportTemplateData != null)
			{
				bool bCustomView = true;
				
				//save the template value for userdefined view
				string viewName;
				// Reverse of the mapping in Load: localized default names become their stored
				// English form, and any other name passes through unchanged.
				if(layoutName == CUATMainForm.stringTableRes.GetString("PRINTERS_DEFAULT_VIEW"))
				{
					viewName = "Printer Default Views";
				}
				else if(layoutName == CUATMainForm.stringTableRes.GetString("USERS_DEFAULT_VIEW"))
				{
					viewName = "User Default Views";
				}
				else
				{
					viewName = layoutName;
				}

				// The layout is fetched unless the view name is empty, the stored view is exactly
				// "" and layout columns are already loaded. A null stored view counts as not "",
				// so it always triggers a fetch.
				if (viewName != "" || CTemplateController.reportTemplateData.m_view != "" || CTemplateController.layoutData.m_columns == null)
				{
					// layoutData.m_columns is read after this call, in the NO_ERROR branch and in
					// the list fill below.
					enErrorCodes errorRetVal = CTemplateController.GetLayout(viewName);
					if(errorRetVal == enErrorCodes.TIMEOUT_ERROR)
					{
						// If the session timed out, don't let the operation continue
						// but just display the login form again
						CUATClientController.DisplayError((int)errorRetVal);
						CTemplateController.CleanUp();
						Close();
						return;
					}
					switch(errorRetVal)
					{
					// The requested layout does not exist, so the stored view is cleared and the
					// form falls back to custom editing.
					case enErrorCodes.LAYOUTS_NOTFOUND:
						{
							CTemplateController.reportTemplateData.m_view = null;
							bCustomView = false;
						}
						break;
					// Only in saved-view mode is the chosen view stored and the layout's column
					// array assigned to the template. A saved view therefore replaces any custom
					// columns; it shares the same array, not a copy.
					case enErrorCodes.NO_ERROR:
						{
							if (savedViewRadioButton.Checked)
							{
								if (layoutName == CUATMainForm.stringTableRes.GetString("PRINTERS_DEFAULT_VIEW"))
									CTemplateController.reportTemplateData.m_view = "Printer Default Views";
								else if (layoutName == CUATMainForm.stringTableRes.GetString("USERS_DEFAULT_VIEW"))
									CTemplateController.reportTemplateData.m_view = "User Default Views";
								else
									CTemplateController.reportTemplateData.m_view = layoutName;

								CTemplateController.reportTemplateData.m_columns = CTemplateController.layoutData.m_columns;
							}
						}
						break;
					// Any other error shows a message and returns before the lists are rebuilt, so
					// they keep their old contents.
					default:
						CUATClientController.DisplayError((int)errorRetVal);
						return;
					}

					// The if/else below assigns bCustomView in every case, so it alone decides the
					// result.
					if (CTemplateController.reportTemplateData.m_view == null)
					{
						bCustomView = false;
					}
					else if (CTemplateController.reportTemplateData.m_view == "Printer Default Views"
						|| CTemplateController.reportTemplateData.m_view == "User Default Views")
					{
						bCustomView = true;
					}

					// bCustomView ends true when the template has no columns or the view is one of
					// the two defaults, and false otherwise. Example: view "Sales" with columns
					// set gives false, so the custom radio is checked and the combo is disabled.
					if(CTemplateController.reportTemplateData.m_columns == null)
					{
						bCustomView = true;
					}
					else if(CTemplateController.reportTemplateData.m_view == "Printer Default Views"
						|| CTemplateController.reportTemplateData.m_view == "User Default Views")
					{
						bCustomView = true;
					}
					else
					{
						bCustomView = false;
					}

					// A true bCustomView checks the saved-view radio. Changing a radio raises its
					// CheckedChanged handler, which enables or disables controls and may call
					// RefreshListBox again when the combo shows a default view.
					if (bCustomView)
					{
						savedViewRadioButton.Checked = true;
						savedViewComboBox.Enabled = true;
					}
					else
					{
						customViewRadioButton.Checked = true;
						savedViewComboBox.Enabled = false;
					}
				}
				else
				{
					// Reached only when the view name and the stored view are both "" and layout
					// columns are cached.
					if (viewName != "")
					{
						savedViewRadioButton.Checked = false;
						customViewRadioButton.Checked = true;
					}
					else
					{
						savedViewRadioButton.Checked = true;
						customViewRadioButton.Checked = false;
					}
				}
						
				// The lists are rebuilt from scratch on every call, so edits that were not saved
				// are lost when another layout is picked.
				hideColumnListBox.Items.Clear();
				showColumnListBox.Items.Clear();
				sortColumnListBox.Items.Clear();
				string tempString = null;
				// A SortedList keyed by m_sortPriority orders the sort list by ascending priority.
				// Example: "Date" with 2 and "Size" with 1 give Size then Date. Priority 0 means
				// the column is not sorted.
				SortedList SortTemp = new SortedList();

				if (CTemplateController.reportTemplateData.m_columns != null)
				{
					foreach(CColumn col in CTemplateController.reportTemplateData.m_columns)
					{
						// PRINTER_NAME is never listed. Columns with no resource string are
						// skipped as well, so they appear in neither list and SaveSettings drops
						// them.
						if(col.m_name != "PRINTER_NAME")
						{
							tempString = CUATMainForm.stringTableRes.GetString(col.m_name);
							if(tempString != null && tempString != "")
							{
								if (col.m_show == 1)
								{
									showColumnListBox.Items.Add(tempString);
									if(col.m_sortPriority != 0)  SortTemp.Add(col.m_sortPriority, tempString);
								}
								else
									hideColumnListBox.Items.Add(tempString);
							}
						}
					}
				}
				else
				{
					foreach(CColumn col in CTemplateController.layoutData.m_columns)
					{
						if(col.m_name != "PRINTER_NAME")
						{
							tempString = CUATMainForm.stringTableRes.GetString(col.m_name);
							if(tempString != null && tempString != "")
							{
								if (col.m_show == 1)
								{
									showColumnListBox.Items.Add(tempString);
									if(col.m_sortPriority != 0)  SortTemp.Add(col.m_sortPriority, tempString);
								}
								else
									hideColumnListBox.Items.Add(tempString);
							}
						}
					}
				}

				foreach(string str in SortTemp.GetValueList())
				{
					sortColumnListBox.Items.Add(str);
				}

				// A blank combo falls back to its first item.
				if (savedViewComboBox.Text == null || savedViewComboBox.Text == "")
					savedViewComboBox.Text = savedViewComboBox.Items[0].ToString();

				setButtonAccess();
			}
		}
		/// <summary>
		/// Custom mode locks the combo and enables every list control. setButtonAccess then
		/// disables the buttons the current list contents make useless; it runs even when this
		/// radio was just unchecked.
		/// </summary>
		private void OnCustomViewRadioButtonChecked(object sender, System.EventArgs e)
		{
			RadioButton rb = (RadioButton) sender;
			if (rb != null)
			{
				if ( rb.Checked)
				{
					savedViewComboBox.Enabled = false;

					hideColumnListBox.Enabled = true;
					showColumnListBox.Enabled = true;
					sortColumnListBox.Enabled = true;
					addAllToShowColumnButton.Enabled = true;
					addToHideColumnButton.Enabled = true;
					addToShowColumnButton.Enabled = true;
					addToSortColumnButton.Enabled = true;
					showColumnDownButton.Enabled = true;
					showColumnUpButton.Enabled = true;
					sortColumnDeleteButton.Enabled = true;
					sortColumnDownButton.Enabled = true;
					sortColumnUpButton.Enabled = true;
				}
			}

			setButtonAccess();

		}
		/// <summary>
		/// Saved-view mode shows the stored view, or the first name when none is stored, and locks
		/// every list control. A localized default name refreshes the lists directly. Any other
		/// text selects the first item, which refreshes the lists through SelectedIndexChanged only
		/// if the index actually changes.
		/// </summary>
		private void OnSavedViewRadioButoonChecked(object sender, System.EventArgs e)
		{
			RadioButton rb = (RadioButton) sender;
			if (rb != null)
			{
				if ( rb.Checked)
				{
					if(CTemplateController.reportTemplateData.m_view == null || CTemplateController.reportTemplateData.m_view == "")
						savedViewComboBox.Text = CTemplateController.viewNames[0];
					else
						savedViewComboBox.Text = CTemplateController.reportTemplateData.m_view;

					savedViewComboBox.Enabled = true;

					hideColumnListBox.Enabled = false;
					showColumnListBox.Enabled = false;
					sortColumnListBox.Enabled = false;
					addAllToShowColumnButton.Enabled = false;
					addToHideColumnButton.Enabled = false;
					addToShowColumnButton.Enabled = false;
					addToSortColumnButton.Enabled = false;
					showColumnDownButton.Enabled = false;
					showColumnUpButton.Enabled = false;
					sortColumnDeleteButton.Enabled = false;
					sortColumnDownButton.Enabled = false;
					sortColumnUpButton.Enabled = false;

					if ( savedViewComboBox.Text == CUATMainForm.stringTableRes.GetString("PRINTERS_DEFAULT_VIEW") 
						|| savedViewComboBox.Text == CUATMainForm.stringTableRes.GetString("USERS_DEFAULT_VIEW") 
						)
						RefreshListBox(savedViewComboBox.Text);
					else
						savedViewComboBox.Text = savedViewComboBox.Items[0].ToString();

				}
			}

		}

		private void savedViewComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// SelectedItem is the localized display string; RefreshListBox converts it back.
			RefreshListBox(savedViewComboBox.SelectedItem.ToString());
		}

		/// <summary>
		/// A checked saved-view radio with a selection stores the view in its English form.
		/// Otherwise m_view is set to null, which marks a custom column set. The column array is
		/// then always rebuilt from the lists.
		/// </summary>
		private void SaveSettings()
		{
			if(CTemplateController.reportTemplateData != null)
			{
				//save the template value for userdefined view
				if (savedViewRadioButton.Checked && savedViewComboBox.SelectedItem != null)
				{

					if(savedViewComboBox.SelectedItem.ToString() == CUATMainForm.stringTableRes.GetString("PRINTERS_DEFAULT_VIEW"))
						CTemplateController.reportTemplateData.m_view = "Printer Default Views";
					else if(savedViewComboBox.SelectedItem.ToString() == CUATMainForm.stringTableRes.GetString("USERS_DEFAULT_VIEW"))
						CTemplateController.reportTemplateData.m_view = "User Default Views";
					else
						CTemplateController.reportTemplateData.m_view = savedViewComboBox.SelectedItem.ToString();

				}
				else
				{
					CTemplateController.reportTemplateData.m_view = null;
				}

				int i = 0;
				int sort = 0;
				// The array is sized to the shown plus hidden counts. A slot stays null if its
				// list string matches no layout column.
				CTemplateController.reportTemplateData.m_columns = new CColumn[showColumnListBox.Items.Count + hideColumnListBox.Items.Count];

				//for displayed columns
				foreach(string str in showColumnListBox.Items)
				{
					// Sort priority is the 1-based position in the sort list, or 0 if the column
					// is absent. Example: with sort list [Size, Date], "Date" gives IndexOf 1 and
					// priority 2, and "Name" gives 0. This round-trips with the SortedList in
					// RefreshListBox.
					sort = sortColumnListBox.Items.IndexOf(str);
					if (sort == -1)
						sort = 0;
					else
						sort = sort + 1;

					// The internal name is recovered by comparing each layout column's resource
					// string with the display string. The first match wins.
					foreach (CColumn col in CTemplateController.layoutData.m_columns)
					{
						string colNameStrRes = CUATMainForm.stringTableRes.GetString(col.m_name);
						if(colNameStrRes != null && colNameStrRes != "" && colNameStrRes == str)
						{
							CTemplateController.reportTemplateData.m_columns[i++] = new CColumn(col.m_name, (byte)1, (byte)sort);
							break;
						}
					}
				}

				//for hidden columns
				foreach(string str in hideColumnListBox.Items)
				{
					foreach (CColumn col in CTemplateController.layoutData.m_columns)
					{
						string colNameStrRes = CUATMainForm.stringTableRes.GetString(col.m_name);
						if(colNameStrRes != null && colNameStrRes != "" && colNameStrRes == str)
						{
							// Hidden columns are saved with show 0 and priority 0, so a hidden
							// column is never sorted.
							CTemplateController.reportTemplateData.m_columns[i++] = new CColumn(col.m_name, (byte)0, (byte)0);
							break;
						}
					}
				}
			}
			return;
		}

		private void addToShowColumnButton_Click(object sender, System.EventArgs e)
		{
			// Repeats until nothing in the hide list is selected; each Remove changes
			// SelectedItem.
			while(hideColumnListBox.SelectedItem != null)
			{
				showColumnListBox.Items.Add(hideColumnListBox.SelectedItem);
				hideColumnListBox.Items.Remove(hideColumnListBox.SelectedItem);
			}
			// Selecting the first remaining hidden column lets repeated clicks move columns one at
			// a time.
			if(hideColumnListBox.Items.Count != 0)
			{
				hideColumnListBox.SelectedIndex = 0;
			}
			if(hideColumnListBox.Items.Count <= 0)
			{
				addAllToShowColumnButton.Enabled =false;
				addToShowColumnButton.Enabled = false;
			}
			if(showColumnListBox.Items.Count > 0)
			{
				showColumnDownButton.Enabled = true;
				showColumnUpButton.Enabled = true;
			}
		}
		/// <summary>
		/// Hiding a column that is also a sort column asks for confirmation, and a Yes also removes
		/// its sort entry. If either resource string is missing no prompt appears and dlg stays
		/// Yes, so the column is hidden and its sort entry stays.
		/// </summary>
		private void addToHideColumnButton_Click(object sender, System.EventArgs e)
		{
			if(showColumnListBox.SelectedItem != null)
			{
				DialogResult dlg = DialogResult.Yes;
				MessageBoxButtons button = MessageBoxButtons.YesNo;

				int selIndex;
				if(	sortColumnListBox.Items.Count != 0)
				{
					selIndex = sortColumnListBox.Items.IndexOf(showColumnListBox.SelectedItem);
					if (selIndex >= 0)
					{
						string delConfirmMessage = CUATMainForm.stringTableRes.GetString("DEL_SORT_COL_CONFIRM_MESSAGE");
						string delConfirmMessageHeader = CUATMainForm.stringTableRes.GetString("DEL_SORT_COL_CONFIRM_MESSAGE_HEADER");
						if (delConfirmMessage != null && delConfirmMessage != "" && delConfirmMessageHeader != null && delConfirmMessageHeader != "")
						{
							string tmp = string.Format(delConfirmMessage,showColumnListBox.SelectedItem);						
							if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW) // Hebrew
							{
								dlg = MessageBox.Show(tmp, delConfirmMessageHeader, button, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);		
							}
							else
							{
								dlg = MessageBox.Show(tmp, delConfirmMessageHeader, button);
							}
														
							if (dlg == DialogResult.Yes)
							{
								sortColumnListBox.Items.RemoveAt(selIndex);
							}
						}
					}
				}
				
				if (dlg == DialogResult.Yes)
				{
					// The index is taken before removal so the selection can land on the item
					// above. Example: removing index 3 selects index 2, and removing index 0
					// selects the new first item.
					selIndex = showColumnListBox.Items.IndexOf(showColumnListBox.SelectedItem);
					if(showColumnListBox.SelectedItem != null)
					{
						hideColumnListBox.Items.Add(showColumnListBox.SelectedItem);
						showColumnListBox.Items.Remove(showColumnListBox.SelectedItem);				
					}
					if(showColumnListBox.Items.Count != 0)
					{
						if(selIndex > 0 )
							showColumnListBox.SelectedIndex = selIndex-1;
						else showColumnListBox.SelectedIndex = 0;
					}
				}
			}
			// Button states are recomputed after every hide attempt, including a No answer.
			if(sortColumnListBox.SelectedItem == null)
			{
				sortColumnUpButton.Enabled = false;
				sortColumnDownButton.Enabled = false;
			}
			if(sortColumnListBox.SelectedItem == null)
			{
				sortColumnDeleteButton.Enabled = false;
			}
			if(showColumnListBox.Items.Count == 0)
			{
				showColumnUpButton.Enabled = false;
				showColumnDownButton.Enabled = false;
			}
			if(hideColumnListBox.Items.Count > 0)
			{
				addToShowColumnButton.Enabled = true;
				addAllToShowColumnButton.Enabled = true;
			}
		}
		private void addAllToShowColumnButton_Click(object sender, System.EventArgs e)
		{
			if(hideColumnListBox.Items.Count != 0)
			{
				// Every hidden column is appended to the shown list in hide-list order.
				showColumnListBox.Items.AddRange(hideColumnListBox.Items);
				hideColumnListBox.Items.Clear();
			}
			addAllToShowColumnButton.Enabled = false;
			addToShowColumnButton.Enabled = false;
			if(showColumnListBox.Items.Count > 0)
			{
				showColumnDownButton.Enabled = true;
				showColumnUpButton.Enabled = true;
			}
		}
		/// <summary>
		/// Swaps the selected column with the one above and moves the selection with it; the first
		/// item does not move.
		/// </summary>
		private void showColumnUpButton_Click(object sender, System.EventArgs e)
		{
			if(showColumnListBox.SelectedItem != null)
			{
				int selectedIndex = showColumnListBox.Items.IndexOf(showColumnListBox.SelectedItem);
				if(selectedIndex > 0)
				{
					string tmp = showColumnListBox.Items[selectedIndex].ToString();
					showColumnListBox.Items[selectedIndex] = showColumnListBox.Items[selectedIndex-1];
					showColumnListBox.Items[selectedIndex-1] = tmp;
					showColumnListBox.SelectedItem = showColumnListBox.Items[selectedIndex-1].ToString();
				}
			}
		}
		private void showColumnDownButton_Click(object sender, System.EventArgs e)
		{
			if(showColumnListBox.SelectedItem != null)
			{
				int selectedIndex = showColumnListBox.Items.IndexOf(showColumnListBox.SelectedItem);
				// The last item does not move down.
				if(selectedIndex < showColumnListBox.Items.Count-1)
				{
					string tmp = showColumnListBox.Items[selectedIndex].ToString();
					showColumnListBox.Items[selectedIndex] = showColumnListBox.Items[selectedIndex+1].ToString();
					showColumnListBox.Items[selectedIndex+1]  = tmp;
					showColumnListBox.SelectedIndex = selectedIndex+1;
				}
			}
		}
		/// <summary>
		/// A column already in the sort list shows a duplicate message. With four sort columns
		/// already present (Count &gt; 3) a fifth is refused, so at most four are allowed. If a
		/// message resource is missing nothing is shown and nothing is added.
		/// </summary>
		private void addToSortColumnButton_Click(object sender, System.EventArgs e)
		{
			if(showColumnListBox.SelectedItem != null)
			{
				int index = sortColumnListBox.Items.IndexOf(showColumnListBox.SelectedItem);
				if (index >= 0)
				{
					string TmpErrorMsg1 = CUATMainForm.stringTableRes.GetString("DUPLICATE_SORT_COL_MESSAGE");						
					if (TmpErrorMsg1 != null && TmpErrorMsg1 != "")
					{
						string TmpErrorMsg2 = string.Format(TmpErrorMsg1,showColumnListBox.SelectedItem);
						string AddSortColErrMessageHeader = CUATMainForm.stringTableRes.GetString("DUPLICATE_SORT_COL_MESSAGE_HEADER");
						if (TmpErrorMsg2 != null && TmpErrorMsg2 != "" && AddSortColErrMessageHeader != null && AddSortColErrMessageHeader != "")
						{	
							if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW) // Hebrew
							{
								MessageBox.Show(TmpErrorMsg2, AddSortColErrMessageHeader, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
							}
							else
							{
								MessageBox.Show(TmpErrorMsg2, AddSortColErrMessageHeader);
							}
						}
					}
				}
				else if (sortColumnListBox.Items.Count > 3)
				{
					string TmpErrorMsg1 = CUATMainForm.stringTableRes.GetString("ADD_SORT_COL_ERR_MESSAGE");						
					string AddSortColErrMessageHeader = CUATMainForm.stringTableRes.GetString("ADD_SORT_COL_ERR_MESSAGE_HEADER");
					if (TmpErrorMsg1 != null && TmpErrorMsg1 != "" && AddSortColErrMessageHeader != null && AddSortColErrMessageHeader != "")
					{
						if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW) // Hebrew
						{
							MessageBox.Show(TmpErrorMsg1, AddSortColErrMessageHeader, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
						}
						else
						{
							MessageBox.Show(TmpErrorMsg1, AddSortColErrMessageHeader);
						}

					}
				}
				else
				{
					sortColumnListBox.Items.Add(showColumnListBox.SelectedItem);
				}
			}
			// Adding does not select the new sort item, so up/down change only if an item was
			// already selected.
			if(sortColumnListBox.SelectedItem != null)
			{
				sortColumnUpButton.Enabled = true;
				sortColumnDownButton.Enabled = true;
			}
		}
		private void sortColumnDeleteButton_Click(object sender, System.EventArgs e)
		{
			if(sortColumnListBox.SelectedItem != null)
			{
				sortColumnListBox.Items.RemoveAt(sortColumnListBox.Items.IndexOf(sortColumnListBox.SelectedItem));				
			}
			// Delete is not disabled here; sortColumnListBox_SelectedIndexChanged handles it when
			// removal clears the selection.
			if(sortColumnListBox.Items.Count == 0)
			{
				sortColumnUpButton.Enabled = false;
				sortColumnDownButton.Enabled = false;
			}
		}
		/// <summary>
		/// Same swap as the shown-column buttons, applied to the sort list, whose order becomes the
		/// saved priorities.
		/// </summary>
		private void sortColumnUpButton_Click(object sender, System.EventArgs e)
		{
			if(sortColumnListBox.SelectedItem != null)
			{
				int selectedIndex = sortColumnListBox.Items.IndexOf(sortColumnListBox.SelectedItem);
				if(selectedIndex > 0)
				{
					string tmp = sortColumnListBox.Items[selectedIndex].ToString();
					sortColumnListBox.Items[selectedIndex] = sortColumnListBox.Items[selectedIndex-1];
					sortColumnListBox.Items[selectedIndex-1] = tmp; 
					sortColumnListBox.SelectedItem = sortColumnListBox.Items[selectedIndex-1].ToString();
				}
			}
		}
		private void sortColumnDownButton_Click(object sender, System.EventArgs e)
		{
			if(sortColumnListBox.SelectedItem != null)
			{
				int selectedIndex = sortColumnListBox.Items.IndexOf(sortColumnListBox.SelectedItem);
				if(selectedIndex < sortColumnListBox.Items.Count-1)
				{
					string tmp = sortColumnListBox.Items[selectedIndex].ToString();
					sortColumnListBox.Items[selectedIndex] = sortColumnListBox.Items[selectedIndex+1];
					sortColumnListBox.Items[selectedIndex+1] = tmp;
					sortColumnListBox.SelectedItem = sortColumnListBox.Items[selectedIndex+1].ToString();
				}
			}
		}
		/// <summary>
		/// Delete, up and down follow whether a sort column is selected.
		/// </summary>
		private void sortColumnListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(sortColumnListBox.SelectedItem == null)
			{
					sortColumnDeleteButton.Enabled = false;
					sortColumnUpButton.Enabled = false;
					sortColumnDownButton.Enabled = false;
			}
			else
			{
					sortColumnDeleteButton.Enabled = true;
					sortColumnUpButton.Enabled = true;
					sortColumnDownButton.Enabled = true;
			}
		}

		#endregion	

		/// <summary>
		/// Derives button states only from list counts and the sort selection, regardless of which
		/// radio button is checked. Up/down follow the sort count and delete follows the sort
		/// selection; add buttons need hidden items and the shown-list arrows need shown items.
		/// </summary>
		private void setButtonAccess()
		{
			if (sortColumnListBox.Items.Count <= 0)
			{
				sortColumnUpButton.Enabled = false;
				sortColumnDownButton.Enabled = false;
			}
			else
			{
				sortColumnUpButton.Enabled = true;
				sortColumnDownButton.Enabled = true;
			}
			if(sortColumnListBox.SelectedItem == null)
			{
				sortColumnDeleteButton.Enabled=false;
			}
			else
			{
				sortColumnDeleteButton.Enabled=true;
			}
			if(hideColumnListBox.Items.Count <= 0 )
			{
				addToShowColumnButton.Enabled = false;
				addAllToShowColumnButton.Enabled = false;
			}
			else
			{
				addToShowColumnButton.Enabled = true;
				addAllToShowColumnButton.Enabled = true;
			}
			if(showColumnListBox.Items.Count <= 0)
			{
				showColumnUpButton.Enabled = false;
				showColumnDownButton.Enabled = false;
			}
			else
			{
				showColumnUpButton.Enabled = true;
				showColumnDownButton.Enabled = true;
			}
		}

	}

}
