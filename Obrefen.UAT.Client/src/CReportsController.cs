using System;
using System.Diagnostics;
using Microsoft.ApplicationBlocks.UIProcess;
using Obrefen.UAT.RemotingServer;
using Obrefen.UAT.BusinessObjects;
using System.IO;
using System.Xml.Serialization;
using System.Collections;
using System.Globalization;

namespace Obrefen.UAT.Client
{
	/// <summary>
	/// Controller class for Reports
	/// </summary>
	public class CReportsController : ControllerBase
	{
		/// <summary>
		/// Navigation String 'Next'
		/// </summary>
		public const string NAVIGATE_NEXT = "next";

		/// <summary>
		/// Navigation String 'Previous'
		/// </summary>
		public const string NAVIGATE_BACK = "previous";

		/// <summary>
		/// Navigation String 'Next Next'
		/// </summary>
		public const string NAVIGATE_1AFTER_NEXT = "next1";

		/// <summary>
		/// Navigation String 'Back Previous'
		/// </summary>
		public const string NAVIGATE_1BEFORE_BACK = "previous1";

        /// <summary>
        /// Navigation String 'Next Next'
        /// </summary>
        public const string NAVIGATE_2AFTER_NEXT = "next2";

        /// <summary>
        /// Navigation String 'Back Previous'
        /// </summary>
        public const string NAVIGATE_2BEFORE_BACK = "previous2";

        /// <summary>
        /// Report Data Object
        /// </summary>
		public static CReportData reportData = null;

        /// <summary>
        /// sReport Data Object
        /// </summary>
        public static CReportTemplateData reportTemplateData = null;

        /// <summary>
        /// Report Name Array
        /// </summary>
		public static string[] reportNames = null;

        /// <summary>
        /// Default Template Name Array
        /// </summary>
        public static string[] defaultTemplateNames = null;

        /// <summary>
        /// Custom Template Name Array
        /// </summary>
        public static string[] customTemplateNames = null;

        /// <summary>
        /// Flag to check if it is a new report or modify existing report
        /// </summary>
		public static bool bIsNewReport = true;

        /// <summary>
        /// Flag to check if report is TCO report
        /// </summary>
        public static bool bIsTCOReport = false;

        /// <summary>
        /// Report Type is static to be totally accessible by the report wizard forms
        /// </summary>
		public static string reportTypeText = null;

        /// <summary>
        /// Report Date Type is static to be totally accessible by the report wizard forms
        /// </summary>
        public static enDateRangeSelection dateRangeSelection = enDateRangeSelection.NONE;

        /// <summary>
        /// Report Start Date is static to be totally accessible by the report wizard forms
        /// </summary>
		public static DateTime startDate = DateTime.MinValue;

        /// <summary>
        /// Report End Date is static to be totally accessible by the report wizard forms
        /// </summary>
        public static DateTime endDate = DateTime.MinValue;
		
        /// <summary>
        /// Report XML string is static to be totally accessible by the report wizard forms
        /// </summary>
        public static string xmlReport = null;

        /// <summary>
        /// Continuous Report Context Name string is static to be totally accessible by the report wizard forms
        /// </summary>
        public static string callContextName = null;

        /// <summary>
        /// Chart File Name is static to be totally accessible by the report wizard forms
        /// </summary>
        public static string chartFileName = null;

        /// <summary>
        /// Report Type
        /// </summary>
        public static enReportType reportType = enReportType.NONE;

        /// <summary>
        /// Supported Print Media
        /// </summary>
        public static String[] media = null;

        /// <summary>
        /// Supported Print Protocol
        /// </summary>
        public static String[] protocol = null;

        /// <summary>
        /// Print Type 1-user Selected or 0-template Selected
        /// </summary>
        public static int printtype = 0;

        /// <summary>
        /// Whether to include media cost in the value? 'true' - yes else 'false' - no
        /// </summary>
        public static bool includemediacost = true;

        #pragma warning disable 1591
        /// <summary>
        /// Remoting Server Object Pointer
        /// </summary>
        static public IUATRemotingServer remSvrObj = null;
        #pragma warning restore 1591

        /// <summary>
        /// Constructor
        /// </summary>
		/// <param name="controllerState">State Object of the calling service</param>
        /// 
		public CReportsController(State controllerState) : base(controllerState)
		{
			// These fields are static, so every controller instance shares one wizard state; a
			// template object is created only when none survives from an earlier step.
			if(reportTemplateData == null)
			{
				reportTemplateData = new CReportTemplateData();
			}

			// A null reportData marks a fresh wizard session (CleanUp sets it to null), so only
			// then are the other static fields reset. Later controller instances within the same
			// session keep the values earlier forms entered.
			if(reportData == null)
			{
                reportData = new CReportData();

				reportNames = null;
                defaultTemplateNames = null;
                customTemplateNames = null;
         
				reportTypeText = null;
				dateRangeSelection = enDateRangeSelection.NONE;
				startDate = DateTime.MinValue;
				endDate = DateTime.MinValue;

				xmlReport = null;
				callContextName = null;
				chartFileName = null;
				
				reportType = enReportType.NONE;
			}

			// With an empty or null URL the existing proxy, possibly null, is kept. Every server
			// method below checks for null first and returns CONNECT_TO_REMOTE_FAILED.
			string url = CUATClientController.GetUATServerURL();
			if (url != null && url != "")
			{
				try
				{
					// Activator.GetObject only builds a proxy. A server that cannot be reached
					// usually shows up as an exception on the first remote call, which each method
					// catches and maps to CONNECT_TO_REMOTE_FAILED.
					remSvrObj = (IUATRemotingServer)Activator.GetObject(typeof(IUATRemotingServer), url);
				}
				catch
				{
					CUATClientController.DisplayError((int)enErrorCodes.CONNECT_TO_REMOTE_FAILED);
				}
			}
		}

        /// <summary>
        /// Method to call the service controller to display the next form.
        /// </summary>
        public void ShowNextStep()
        {
			// NavigateValue must be set before Navigate, because the UIP block picks the next view
			// from this value. The string must match a navigation entry in the application's UIP
			// configuration.
			base.State.NavigateValue = NAVIGATE_NEXT;
			base.Navigate();
        }

        /// <summary>
        /// Method to call the service controller to display the previous form.
        /// </summary>
		public void ShowPreviousStep()
		{
			base.State.NavigateValue = NAVIGATE_BACK;
			base.Navigate();
		}

        /// <summary>
        /// Method to call the service controller to display the next next form.
        /// </summary>
		public void Show1AfterNextStep()
		{
			// Used to skip one wizard form; "next1" must exist as a navigation value for the
			// current view.
			base.State.NavigateValue = NAVIGATE_1AFTER_NEXT;
			base.Navigate();
		}

        /// <summary>
        /// Method to call the service controller to display the previous previous form.
        /// </summary>
        public void Show1BeforePreviousStep()
		{
			base.State.NavigateValue = NAVIGATE_1BEFORE_BACK;
			base.Navigate();
		}

        /// <summary>
        /// Method to call the service controller to display the next next form.
        /// </summary>
        public void Show2AfterNextStep()
        {
            // Used to skip two wizard forms; "next2" must exist as a navigation value for the
            // current view.
            base.State.NavigateValue = NAVIGATE_2AFTER_NEXT;
            base.Navigate();
        }

        /// <summary>
        /// Method to call the service controller to display the previous previous form.
        /// </summary>
        public void Show2BeforePreviousStep()
        {
            base.State.NavigateValue = NAVIGATE_2BEFORE_BACK;
            base.Navigate();
        }

        /// <summary>
        /// Method to call the service controller to clean up the presently active UI elements.
        /// </summary>
        public void CleanUp()
        {
			// Returns every static back to the values the constructor expects. After this a new
			// controller starts a fresh session.
			reportNames = null;
            defaultTemplateNames = null;
            customTemplateNames = null;

			bIsNewReport = true;
            bIsTCOReport = false;

			reportTypeText = null;
			dateRangeSelection = enDateRangeSelection.NONE;
			startDate = DateTime.MinValue;
			endDate = DateTime.MinValue;

			xmlReport = null;
			callContextName = null;
			chartFileName = null;
			
			reportType = enReportType.NONE;
		
            // Setting reportData to null is what makes the next constructor run its reset branch.
            reportData = null;
			reportTemplateData = null;

			// Drops the main form's reference to the wizard so a new wizard form can be created
			// later.
			CUATMainForm.currReportWizardForm = null;			
        }

        /// <summary>
        /// Gets all template names.
        /// </summary>
        /// <returns>Gets all custom or default template names.</returns>		
        public enErrorCodes GetAllTemplateNames(bool bIsDefaultTemplate)
        {
            if (remSvrObj == null)
            {
                return enErrorCodes.CONNECT_TO_REMOTE_FAILED;
            }

            string sAllTemplates = null;
            try
            {
                enErrorCodes ret = enErrorCodes.NONE;
                // Any non-NONE server code is returned as is, and the cached name list is left
                // unchanged.
                ret = (enErrorCodes)remSvrObj.GetAllTemplateNames(bIsDefaultTemplate, out sAllTemplates);
                if (ret != enErrorCodes.NONE)
                {
                    return ret;
                }
            }
            catch
            {
                return enErrorCodes.CONNECT_TO_REMOTE_FAILED;
            }

            // A null payload with a NONE code also leaves the previous cached list in place and
            // still reports success.
            if (sAllTemplates != null)
            {
                string[] allTemplates = null;
                try
                {
                    allTemplates = CTemplateController.DeSerialize(sAllTemplates);
                }
                catch
                {
                    return enErrorCodes.DESERIALIZE_ERROR;
                }

                // Default and custom names are cached separately, so loading one list never clears
                // the other.
                if (bIsDefaultTemplate)
                {
                    defaultTemplateNames = allTemplates;
                }
                else
                {
                    customTemplateNames = allTemplates;
                }
            }

            return enErrorCodes.NONE;
        }

        /// <summary>
        /// Use DFEND security key to find whether the template is a TCO template.
        /// </summary>
        /// <returns>No Error, Error in Connecting to Remoting Service or Error in Get Process.</returns>		
        public enErrorCodes IsTcoReport(string templateName, bool bIsDefaultTemplate, out bool bIsTcoReport)
        {
            // The out value is false on every early return, so callers may read it even on
            // failure.
            bIsTcoReport = false;
            if (remSvrObj == null)
            {
                return enErrorCodes.CONNECT_TO_REMOTE_FAILED;
            }

            string templateValue = null;
            enErrorCodes ErrorCode = enErrorCodes.NONE;
            try
            {
                ErrorCode = (enErrorCodes)remSvrObj.GetTemplate(templateName, bIsDefaultTemplate, out templateValue);
            }
            catch
            {
                return enErrorCodes.CONNECT_TO_REMOTE_FAILED;
            }

            CReportTemplateData sTemplate;
            if (templateValue != null)
            {
                try
                {
                    sTemplate = CReportTemplateData.DeSerialize(templateValue, false);
                    // A template counts as TCO only when its m_isTCO equals enDFEnd.VALID_KEY; any
                    // other value leaves the flag false.
                    if(sTemplate.m_isTCO == (int)enDFEnd.VALID_KEY)
                        bIsTcoReport = true;
                }
                catch
                {
                    return enErrorCodes.DESERIALIZE_ERROR;
                }
            }
            // The server's code is returned even when the template parsed, so a template can be
            // parsed and an error code still returned.
            return ErrorCode;
        }
       
        /// <summary>
        /// Saves the data entered and calls the services save report.
        /// </summary>
        /// <returns>No Error, Error in Connecting to Remoting Service or Error in Save Process.</returns>		
        public enErrorCodes SaveReport()
        {
			if (remSvrObj == null)
            {
                return enErrorCodes.CONNECT_TO_REMOTE_FAILED;
            }

            enErrorCodes ret = enErrorCodes.NONE;
			string sReportData = null;
            try
            {
                // Serialization happens outside the remote try, so SERIALIZE_ERROR and
                // CONNECT_TO_REMOTE_FAILED stay distinct.
                sReportData = reportData.Serialize(null);
				if(sReportData == null)
				{
					return enErrorCodes.SERIALIZE_ERROR;
				}
            }
            catch
            {
                return enErrorCodes.SERIALIZE_ERROR;
            }

            try
            {
                // The server's own code is passed back unchanged and may report a save failure
                // that is not a connection failure.
                ret = (enErrorCodes)remSvrObj.SaveReport(sReportData);
            }
            catch
            {
                return enErrorCodes.CONNECT_TO_REMOTE_FAILED;
            }

            return ret;
        }
      

		/// <summary>
		/// Retrieves all available default report names, & stores the values in the list variable.
		/// </summary>
		/// <returns>No Error, Error in Connecting to Remoting Service, Error in Get Process, or Failure in Deserialization from Remote Server.</returns>
		public enErrorCodes GetAllReportNames()
		{
			if (remSvrObj == null)
			{
				return enErrorCodes.CONNECT_TO_REMOTE_FAILED;
			}

			string allReports = null;

			enErrorCodes ret = enErrorCodes.NONE;
			try
			{
				ret = (enErrorCodes)remSvrObj.GetAllReportNames(out allReports);
			}
			catch
			{
				return enErrorCodes.CONNECT_TO_REMOTE_FAILED;
			}


			if (allReports != null)
			{
				try
				{
					// On success the cached names are replaced even when the server code is not
					// NONE.
					reportNames = CTemplateController.DeSerialize(allReports);
				}
				catch
				{
					// Report the deserialization error only if the server reported no error.
					if (ret == enErrorCodes.NONE)
						return enErrorCodes.DESERIALIZE_ERROR;
				}
			}

            return ret;
		}

		/// <summary>
		/// Retrieves the Report from the services based on the report name passed.
		/// </summary>
		/// <returns>No Error, Error in Connecting to Remoting Service, Error in Get Process, or Failure in Deserialization from Remote Server.</returns>
		public enErrorCodes GetReport(string reportName)
		{
			if (remSvrObj == null)
			{
				return enErrorCodes.CONNECT_TO_REMOTE_FAILED;
			}

			string report = null;
			enErrorCodes ret = enErrorCodes.NONE;
            try
			{
				ret = (enErrorCodes)remSvrObj.GetReport(reportName, out report);
			}
			catch
			{
				return enErrorCodes.CONNECT_TO_REMOTE_FAILED;
			}

			if (report != null)
			{
				try
				{
					// A parse failure or a null result is reported as SQL_ERROR rather than
					// DESERIALIZE_ERROR, and reportData may already have been replaced with null
					// by then.
					reportData = CReportData.DeSerialize(report, false);
					if (reportData == null)
						return enErrorCodes.SQL_ERROR;
				}
				catch
				{
					return enErrorCodes.SQL_ERROR;						
				}
			}

			// 'remove' unwanted printers ([MAC ID = blank] - where printer select or MACID is not available)
			if (reportData.printers != null && reportData.printers.Count > 0)
			{
				// Indexes are collected first because the list cannot be changed while foreach
				// enumerates it.
				ArrayList invalidIndexes = new ArrayList();
				int i = 0;
				foreach(CReportPrinterData reportPrinterData in reportData.printers)
				{
					if (reportPrinterData.m_macAddress == null || reportPrinterData.m_macAddress == "" || reportPrinterData.m_printerName == null || reportPrinterData.m_printerName == "")
					{
						invalidIndexes.Add(i);
					}
					++i;
				}

				// Removing from the highest collected index down means each removal only shifts
				// entries after it. The indexes still waiting to be removed keep pointing at the
				// intended printers.
				for (int j = invalidIndexes.Count - 1; j >= 0; --j)
				{
					reportData.printers.Remove((int)invalidIndexes[j]);
				}
			}

			return ret;
		}

        /// <summary>
        /// Delete the report from the services based on the report name passed.
        /// </summary>
        /// <returns>No Error, Error in Connecting to Remoting Service, Error in Get Process.</returns>
        public enErrorCodes DeleteReport(string reportName)
        {
            if (remSvrObj == null)
            {
                return enErrorCodes.CONNECT_TO_REMOTE_FAILED;
            }

            enErrorCodes ret = enErrorCodes.NONE;

			try
			{
                // The server's code passes through unchanged; the client keeps no cached report
                // list to update here.
                ret = (enErrorCodes)remSvrObj.DeleteReport(reportName);
			}
			catch
			{
				return enErrorCodes.CONNECT_TO_REMOTE_FAILED;
			}

			return ret;
		}

        /// <summary>
        /// Gets the report from services and returns the string report.
        /// </summary>
        /// <returns>No Error, DB Query Error, or Error in Connecting to Remoting Service.</returns>
        public enErrorCodes GetGeneratedReport()
        {
			// A report must be loaded and named before generation; this check runs before the
			// connection check.
			if (reportData == null || reportData.m_name == null || reportData.m_name == "")
			{
				return enErrorCodes.REPORT_NO_ENTRY;
			}

			if (remSvrObj == null)
            {
                return enErrorCodes.CONNECT_TO_REMOTE_FAILED;
            }
 
			enErrorCodes ret = enErrorCodes.NONE;

			try
            {
				// After generation of Report check if it is single shot or continuous
				string currentCultureName = null;
				int rType = 0;

                // Source DateTime is in US format
                CultureInfo provider = new CultureInfo("en-US", false);

                // The out parameters write straight into the shared static fields, so xmlReport,
                // chartFileName and callContextName are set by the call even when it returns an
                // error.
                ret = (enErrorCodes)remSvrObj.GetGeneratedReport(
                       CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToString(),
                       false, reportData.m_name, startDate.ToString(provider), endDate.ToString(provider),
                       out xmlReport, out rType, out currentCultureName, out chartFileName, out callContextName);
				
				if (ret != enErrorCodes.NONE)	
				{
					return ret;
				}

                // reportType is updated only on success; on error it keeps its previous value.
                reportType = (enReportType)rType;
                return ret;
            }
            catch
            {
                return enErrorCodes.CONNECT_TO_REMOTE_FAILED;
            }
        }

        /// <summary>
        /// Retrieves the template value from the services based on the template name passed.
        /// </summary>
        /// <returns>No Error, Error in Connecting to Remoting Service, Error in Get Process, or Failure in Deserialization from Remote Server.</returns>
		public enErrorCodes GetTemplate(string templateName, bool bIsdefaultTemplate)
		{
			if (remSvrObj == null)
			{
				return enErrorCodes.CONNECT_TO_REMOTE_FAILED;
			}

			string template = null;
			enErrorCodes ret = enErrorCodes.NONE;
			try
			{
				ret = (enErrorCodes)remSvrObj.GetTemplate(templateName, bIsdefaultTemplate, out template);
			}
			catch
			{
				return enErrorCodes.CONNECT_TO_REMOTE_FAILED;
			}

			if (template != null)
			{
				try
				{
					// The cached template is replaced only when the server sent a payload;
					// otherwise the previous one is kept.
					reportTemplateData = CReportTemplateData.DeSerialize(template, false);
				}
				catch
				{
					return enErrorCodes.DESERIALIZE_ERROR;
				}
			}

			return ret;
		}

        /// <summary>
        /// Retrieves the non supplies cost using remoting service.
        /// </summary>
        /// <returns>Remoting Service Status.</returns>
        public enErrorCodes GetNonSuppliesCost(string macAddress, out CNonSuppliesCostCollection nonSuppliesCostCollection)
        {
            // Null on every failure path, so callers must check the returned code before using the
            // collection.
            nonSuppliesCostCollection = null;

            if (remSvrObj == null)
            {
                return enErrorCodes.CONNECT_TO_REMOTE_FAILED;
            }

            string nonSuppliesCost = null;
            enErrorCodes ret = enErrorCodes.NONE;

            try
            {
                ret = (enErrorCodes)remSvrObj.GetNonSuppliesCost(macAddress, out nonSuppliesCost);
            }
            catch
            {
                return enErrorCodes.CONNECT_TO_REMOTE_FAILED;
            }

            if (nonSuppliesCost != null)
            {
                try
                {
                    // A parse failure is mapped to SQL_ERROR, as in GetReport.
                    nonSuppliesCostCollection = CNonSuppliesCostCollection.DeSerialize(nonSuppliesCost, false);
                }
                catch
                {
                    return enErrorCodes.SQL_ERROR;
                }
            }

            return ret;
        }

        /// <summary>
        /// Updates the non supplies cost using remoting service.
        /// </summary>
        /// <returns>Remoting Service Status.</returns>
        public enErrorCodes UpdateNonSuppliesCost(CNonSuppliesCostCollection nonSuppliesCostCollection)
        {
            if (remSvrObj == null)
            {
                return enErrorCodes.CONNECT_TO_REMOTE_FAILED;
            }

            enErrorCodes ret = enErrorCodes.NONE;

            try
            {
                string nonSuppliesCostValue = null;
                // The inner catch reports a local serialization failure as SERIALIZE_ERROR. The
                // outer catch then covers only the remote call.
                try
                {
                    nonSuppliesCostValue = nonSuppliesCostCollection.Serialize(null);
                }
                catch
                {
                    return enErrorCodes.SERIALIZE_ERROR;
                }

                ret = (enErrorCodes)remSvrObj.UpdateNonSuppliesCost(nonSuppliesCostValue);
            }
            catch
            {
                return enErrorCodes.CONNECT_TO_REMOTE_FAILED;
            }

            return ret;
        }

        /// <summary>
        /// Retrieve the Supplies Cost value from the server
        /// </summary>
		public CConsumableCostCollection GetSuppliesCostDetails(String printerModel)
		{
            // Unlike the other methods, this one shows errors itself and returns null on any
            // failure instead of an error code.
            CConsumableCostCollection consumablesCollection = null;
 
			string consumablesDittoCost = null;
			int ret = 0;

			try
			{
                // No null check on remSvrObj here; any exception from this call is caught and
                // shown as a connection error.
                ret = remSvrObj.GetCurrentCost(null, printerModel, out consumablesDittoCost);
			}
			catch
			{
				CUATClientController.DisplayError((int)enErrorCodes.CONNECT_TO_REMOTE_FAILED);
			}

			// Both a server error and a parse failure are shown to the user, and the returned
			// collection stays null.
			if (ret != (int)enErrorCodes.NONE)
			{
				CUATClientController.DisplayError(ret);
			}
			else
			{
				try
				{
                    // The payload is parsed with XmlSerializer directly rather than through a
                    // DeSerialize helper like the other payloads.
                    XmlSerializer serializer = new XmlSerializer(typeof(CConsumableCostCollection));
                    TextReader textReader = new StringReader(consumablesDittoCost);
                    consumablesCollection = (CConsumableCostCollection)serializer.Deserialize(textReader);
					textReader.Close();
				}
				catch
				{
					CUATClientController.DisplayError((int)enErrorCodes.SERIALIZE_ERROR);
				}
			}

            return consumablesCollection;
		}


    }

}
