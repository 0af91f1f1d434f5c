using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using Microsoft.ApplicationBlocks.UIProcess;
using Obrefen.UAT.BusinessObjects;
using Obrefen.UAT.RemotingServer;

namespace Obrefen.UAT.Client
{
	/// <summary>
	/// Wizard controller whose loaded data lives in static fields, so every instance shares one
	/// server proxy, template, layout and report; each call overwrites what the previous one left.
	/// </summary>
	public class CTemplateController : ControllerBase
	{
		#region member variables

		// Navigate Sequence
		public const string NAVIGATE_NEXT			= "next" ;
		public const string NAVIGATE_BACK			= "previous" ;
		public const string NAVIGATE_1AFTER_NEXT	= "next1" ;
		public const string NAVIGATE_1BEFORE_BACK	= "previous1" ;

		// Report template object
		public static CReportTemplateData	reportTemplateData		= new CReportTemplateData() ;

		// Layout object
		public static CUILayout				layoutData				= new CUILayout() ;

		// Report template name
		public static string							reportTemplateName		= null ;
		public static string[]						defaultTemplateNames	= null ;
		public static string[]						customTemplateNames		= null ;
		public static string[]						viewNames				= null ;
		public static string[]						xAxisDatas				= null ;
		public static string[]						yAxisDatas				= null ;

		// Report data objects
		public static string[]						reportNames				= null ; 
		public static CReportData					reportData				= null ;
		public static IUATRemotingServer			remSvrObj				= null ;

		#endregion	// member variables

		#region constructor

		/// <summary>
		/// Recreates the template and layout objects only if CleanUp nulled them, and rebinds the
		/// shared proxy on every construction. An empty or missing server URL leaves remSvrObj as
		/// it was, so later calls may still use an older proxy or return ConnectionError.
		/// </summary>
		public CTemplateController(State controllerState) : base(controllerState)
		{
			// Instantiate report template object
			if(reportTemplateData == null)
				reportTemplateData = new CReportTemplateData() ; 

			// Instantiate layout object
			if(layoutData == null)
				layoutData = new CUILayout() ; 

			// Instantiate remote server object
			string	remotingServerURL = CUATClientController.GetUATServerURL() ;
			if((remotingServerURL != null) && (remotingServerURL != ""))
			{
				try
				{ 
					// GetObject only builds a proxy without contacting the server, so an
					// unreachable server usually surfaces later as ConnectionError from the
					// individual calls rather than here.
					remSvrObj = (IUATRemotingServer) System.Activator.GetObject(typeof(IUATRemotingServer), remotingServerURL);
				}
				catch
				{
					CUATClientController.DisplayError((int)enErrorCodes.ConnectionError) ;
				}
			}

		}

		#endregion	// constructor

		#region public methods

		public void ShowNextStep()
		{
			State.NavigateValue = NAVIGATE_NEXT ;
			Navigate() ;
		}

		public void ShowPreviousStep()
		{
			State.NavigateValue = NAVIGATE_BACK ;
			Navigate() ;
		}

		public void Show1AfterNextStep()
		{
			State.NavigateValue = NAVIGATE_1AFTER_NEXT ;
			Navigate() ;
		}

		public void Show1BeforePreviousStep()
		{
			State.NavigateValue = NAVIGATE_1BEFORE_BACK ;
			Navigate() ;
		}

		/// <summary>
		/// Leaves layoutData, viewNames, axis arrays, report data and the proxy in place; only the
		/// template state and the open wizard form are dropped.
		/// </summary>
		public void CleanUp()
		{
			reportTemplateData = null ;
			reportTemplateName = null ;
			defaultTemplateNames = null ;
			customTemplateNames = null ;
			CUATMainForm.currReportWizardForm = null ;
		}

		#endregion	// public methods

		#region local methods

		/// <summary>
		/// Invoke remote method to get default or custom template names
		/// </summary>
		/// <returns>Error code. 0-> no error.</returns>
		public enErrorCodes GetAllTemplateNames(bool bIsDefaultTemplate)
		{
			// Every remote method here follows one pattern: no proxy or a thrown remote call gives
			// ConnectionError, otherwise the server's own code is passed back.
			if(remSvrObj == null)
				return enErrorCodes.ConnectionError ;

			string	strData	= null ;

			enErrorCodes	retCode = enErrorCodes.NoError 	;
			try
			{
				retCode = (enErrorCodes) remSvrObj.GetAllTemplateNames(bIsDefaultTemplate, out strData) ;
			}
			catch
			{
				return enErrorCodes.ConnectionError ;
			}

			if(strData != null)
			{
				string[] templateNames = null ;
				try
				{
					templateNames = DeSerialize(strData) ;
				}
				catch
				{
					// A parse failure only replaces the result when the server reported success; a
					// server error code takes precedence. The stored name list is then set to
					// null.
					if(retCode == enErrorCodes.NoError)
						return enErrorCodes.SerializationException ;
				}
				// A null reply leaves the previous name list in place; an empty string clears it,
				// because DeSerialize returns null for empty input.
				if(bIsDefaultTemplate)
					defaultTemplateNames = templateNames ;
				else
					customTemplateNames  = templateNames ;
			}

			return retCode ;
		}


		/// <summary>
		/// Returns null for null or empty input; malformed XML throws to the caller after the
		/// reader is closed.
		/// </summary>
		public static string[] DeSerialize(string str)
		{
			// Make sure that the string is not empty
			if((str == null) || (str == ""))
				return null ;

			XmlSerializer	xmls1			= new XmlSerializer(typeof(string[])) ;
			StringBuilder	sBuilder		= new StringBuilder() ;
			System.IO.StringReader strRdr	= new System.IO.StringReader(str) ;

			try
			{
				string[] data = (string[]) xmls1.Deserialize(strRdr) ;
				strRdr.Close() ;
				return data ;
			}
			catch(System.Exception excep)
			{
				strRdr.Close() ;
				throw excep ;
			}
		}


		/// <summary>
		/// Invoke remote method to get template data
		/// </summary>
		/// <returns>Error code. 0-> no error.</returns>
		public enErrorCodes GetTemplate(
													string	templateName,
													bool	bIsdefaultTemplate
											  )
		{
			if(remSvrObj == null)
				return enErrorCodes.ConnectionError ;

			// Empty the serialized data string
			string	strData	= null ;

			enErrorCodes	retCode = enErrorCodes.NoError 	;
			try
			{
				retCode = (enErrorCodes) remSvrObj.GetTemplate(templateName, bIsdefaultTemplate, out strData) ;
			}
			catch
			{
				return enErrorCodes.ConnectionError ;
			}

			// A null reply keeps the previously loaded template, so reportTemplateData may be
			// stale when retCode is an error.
			if(strData != null)
			{
				try
				{
					reportTemplateData = CReportTemplateData.DeSerialize(strData, false) ;
				}
				catch
				{
					return enErrorCodes.SerializationException ;
				}
			}

			return retCode ;
		}


		/// <summary>
		/// Invoke remote method to delete custom template
		/// </summary>
		/// <returns>Error code. 0-> no error.</returns>
		public enErrorCodes DeleteCustomTemplate(string templateName)
		{
			if(remSvrObj == null)
				return enErrorCodes.ConnectionError ;

			enErrorCodes retCode = enErrorCodes.NoError 	;
			try
			{
				retCode = (enErrorCodes) remSvrObj.DeleteCustomTemplate(templateName) ;
			}
			catch
			{
				return enErrorCodes.ConnectionError ;
			}

			return retCode ;
		}


		/// <summary>
		/// Invoke remote method to get Layout names
		/// </summary>
		/// <returns>Error code. 0-> no error.</returns>
		public enErrorCodes GetLayoutNames()
		{
			if(remSvrObj == null)
				return enErrorCodes.ConnectionError ;

			enErrorCodes	retCode = enErrorCodes.NoError 	;
			try
			{
				int	layoutType = 0 ;
				// The layout type the server returns is discarded; only the names are kept.
				retCode = (enErrorCodes) remSvrObj.GetAllLayoutNames(null, out viewNames, out layoutType) ;
			}
			catch
			{
				return enErrorCodes.ConnectionError ;
			}

			return retCode ;
		}


		/// <summary>
		/// Invoke remote method to get Layout details
		/// </summary>
		/// <returns>Error code. 0-> no error.</returns>
		public enErrorCodes GetLayout(string layoutName)
		{
			if(remSvrObj == null)
				return enErrorCodes.ConnectionError ;

			// Empty the serialized data string
			string	strData	= null ;

			try
			{
				// The server's return value is ignored, so success here depends only on the reply
				// parsing.
				remSvrObj.GetLayout(null, layoutName, out strData) ;
			}
			catch
			{
				return enErrorCodes.ConnectionError ;
			}

			try
			{
				// Unlike the other loaders this runs even when strData is null, so the result
				// depends on how CUILayout.DeSerialize treats null.
				layoutData = CUILayout.DeSerialize(strData, false) ;
			}
			catch
			{
				return enErrorCodes.SerializationException ;
			}

			return enErrorCodes.NoError ;
		}


		/// <summary>
		/// Invoke remote method to get axis details
		/// </summary>
		/// <returns>Error code. 0-> no error.</returns>
		public enErrorCodes GetAxisData()
		{
			if(remSvrObj == null)
				return enErrorCodes.ConnectionError ;

			// Empty the serialized data string
			string	strData	= null ;

			enErrorCodes retCode = enErrorCodes.NoError ;
			try
			{
				retCode = (enErrorCodes) remSvrObj.GetAxisData(out strData) ;
			}
			catch
			{
				return enErrorCodes.ConnectionError ;
			}

			if(strData != null)
			{
				try
				{
					Axis axis = Axis.DeSerialize(strData, false) ;
					// If the parsed axis object is null, the previous axis arrays are kept.
					if(axis != null)
					{
						xAxisDatas = axis.xAxis ;
						yAxisDatas = axis.yAxis ;
					}
				}
				catch
				{
					if(retCode == enErrorCodes.NoError)
						return enErrorCodes.SerializationException ;
				}
			}

			return retCode ;
		}


		/// <summary>
		/// Invoke remote method to save template data on server
		/// </summary>
		/// <returns>Error code. 0-> no error.</returns>
		public enErrorCodes SaveReportTemplate()
		{
			if(remSvrObj == null)
				return enErrorCodes.ConnectionError ;

			enErrorCodes	retCode = enErrorCodes.NoError 	;
			string	serializedData	= null ;

			// Serialize the template data object
			try
			{
				// Saves under the shared reportTemplateName, which CleanUp sets to null.
				serializedData = reportTemplateData.Serialize(null) ;
				if(serializedData == null)
					return enErrorCodes.SerializationException ;
			}
			catch
			{
				return enErrorCodes.SerializationException ;
			}

			// Invoke remote method
			try
			{
				retCode = (enErrorCodes) remSvrObj.SaveCustomTemplate(reportTemplateName, serializedData) ;
			}
			catch
			{
				return enErrorCodes.ConnectionError ;
			}

			return retCode ;
		}


		/// <summary>
		/// Invoke remote method to get all report names
		/// </summary>
		/// <returns>Error code. 0-> no error.</returns>
		public enErrorCodes GetAllReportNames()
		{
			if(remSvrObj == null)
				return enErrorCodes.ConnectionError ;

			string	strData	= null ;

			enErrorCodes	retCode = enErrorCodes.NoError 	;
			try
			{
				retCode = (enErrorCodes) remSvrObj.GetAllReportNames(out strData) ;
			}
			catch
			{
				return enErrorCodes.ConnectionError ;
			}

			if(strData != null)
			{
				try
				{
					reportNames = DeSerialize(strData) ;
				}
				catch
				{
					if(retCode == enErrorCodes.NoError)
						return enErrorCodes.SerializationException ;
				}
			}

			return retCode ;
		}


		/// <summary>
		/// Invoke remote method to get report data
		/// </summary>
		/// <returns>Error code. 0-> no error.</returns>
		public enErrorCodes GetReport(string reportName)
		{
			if(remSvrObj == null)
				return enErrorCodes.ConnectionError ;
      
			// Serialized report data
			string	strData	= null ;

			enErrorCodes	retCode = enErrorCodes.NoError 	;
			try
			{
				retCode = (enErrorCodes) remSvrObj.GetReport(reportName, out strData) ;
			}
			catch
			{
				return enErrorCodes.ConnectionError ;
			}

			if(strData != null)
			{
				try
				{
					// A null result is treated as a parse failure here, unlike the name lists,
					// which accept null.
					reportData = CReportData.DeSerialize(strData, false) ;
					if(reportData == null)
						return enErrorCodes.DeserializationException ;
				}
				catch
				{
					return enErrorCodes.DeserializationException ;
				}
			}

			// Check if any printer node is null that cannot be resolved
			if((reportData != null) && (reportData.printers != null) && (reportData.printers.Count > 0))
			{
				// Collect indices first, because removing items while enumerating the list would
				// throw.
				int currNode = 0 ;
				ArrayList invalidNodes = new ArrayList() ;
				foreach(CReportPrinterData currPrinter in reportData.printers)
				{
					if(
						(currPrinter.m_macAddress == null || currPrinter.m_macAddress == "")
						||
						(currPrinter.m_printerName == null || currPrinter.m_printerName == "")
					  )
					{
						invalidNodes.Add(currNode) ;
					}

					currNode ++ ;
				}

				// Remove from the last node so that earlier indices stay valid
				for(int i = invalidNodes.Count - 1; i >= 0; i--)
					reportData.printers.Remove((int) invalidNodes[i]) ;
			}
			return retCode ;
		}

		#endregion	// local methods

	}	// end of CTemplateController class
}
