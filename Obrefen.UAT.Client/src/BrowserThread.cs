/*
 * Builds a report page from generated report XML and shows it in an embedded web browser.
 * RunBrowserThread first deletes the old page and asks the controller to generate the report. For
 * line and bar charts it writes a base64 image, read from the call context, to a .jpg in tempDir.
 * It then takes the controller's static report XML, puts that image name in a leading myImage
 * element, and applies report_datachart.xsl to write HtmlFilePath. Finally it sends the browser to
 * that page, and failures go to DisplayError rather than being thrown.
 */
using System;
using System.Text;
using Obrefen.UAT.RemotingServer;
using Obrefen.UAT.BusinessObjects;
using AxSHDocVw;
using System.Runtime.Remoting.Messaging;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace Obrefen.UAT.Client
{
    public class BrowserThread
    {
        /// <summary>
        /// This path is relative to the current directory. The page and image are written side by
        /// side here, so the bare image name placed in the XML points to a file next to the page.
        /// </summary>
        public const string tempDir = "report_temp\\";
        private string m_reportName;
        private enReportType m_reportType;
        private CReportsController m_reportsController;
        private AxWebBrowser m_reportAxWebBrowser;

        public BrowserThread(string reportName, enReportType reportType, CReportsController reportsController, AxWebBrowser reportAxWebBrowser)
        {
            m_reportName = reportName;
            m_reportType = reportType;
            m_reportsController = reportsController;
            m_reportAxWebBrowser = reportAxWebBrowser;
        }

        /// <summary>
        /// The report's page, which a run writes under tempDir.
        /// </summary>
        public string HtmlFilePath
        {
            // For example, report "sales" run from C:\app gives C:\app\report_temp\sales.html.
            get { return System.IO.Directory.GetCurrentDirectory() + "\\" + tempDir + m_reportName + ".html"; }
        }

        public void RunBrowserThread()
        {
            enErrorCodes errorCode = enErrorCodes.EC_SUCCESS;
            string htmlFilePath = HtmlFilePath;
            try
            {
                // The page of an earlier run goes first, so a run that fails leaves no page to save.
                if (File.Exists(htmlFilePath)) { File.Delete(htmlFilePath); }

                // The image and xmlReport below are read only after this returns EC_SUCCESS. Any
                // other code is shown to the user and nothing is written.
                if ((errorCode = m_reportsController.GetGeneratedReport()) != enErrorCodes.EC_SUCCESS)
                {
                    CUATClientController.DisplayError((Int32)errorCode);
                    return;
                }

                //Write b64 image to file:
                if (!Directory.Exists(tempDir)) { Directory.CreateDirectory(tempDir); }
                // This stays null for report types that are not charts.
                string imageFileName = null;
                if (m_reportType == enReportType.EN_REPORT_LINE_CHART || m_reportType == enReportType.EN_REPORT_BAR_CHART)
                {
                    // A null here means nothing is stored under callContextName.
                    CallContextString imageStr = (CallContextString)CallContext.GetData(CReportsController.callContextName);
                    if (imageStr == null)
                    {
                        CUATClientController.DisplayError((Int32)enErrorCodes.EC_INTERNAL_ERROR);
                        return;
                    }                   
                    imageFileName = m_reportName + ".jpg";
                    // Input that is not valid base64 throws FormatException, and the catch below
                    // reports it as an internal error.
                    byte[] imgBytes = Convert.FromBase64String(imageStr.ToString());
                    BinaryWriter Writer = new BinaryWriter(File.Create(tempDir + imageFileName));
                    Writer.Write(imgBytes);
                    Writer.Close();
                }

                //apply XSL transformation:
                object flags = "";
                object targetFrameName = "";
                object postData = "";
                object headers = "";
                if (CReportsController.xmlReport != null && CReportsController.xmlReport != "")
                {
                    XmlDocument xmlReport = new XmlDocument();
                    // With no resolver, external DTDs and entities in the report XML are not
                    // fetched.
                    xmlReport.XmlResolver = null;
                    xmlReport.LoadXml(CReportsController.xmlReport);
                    XmlElement elem = xmlReport.DocumentElement;
                    // Only the first child of the root is checked, so a myImage element elsewhere
                    // is left unchanged.
                    if (elem.FirstChild.Name == "myImage")  {elem.FirstChild.InnerText = imageFileName;}
                    XPathNavigator nav = elem.CreateNavigator();
                    XslCompiledTransform xsltransform = new XslCompiledTransform();
                    xsltransform.Load("report_datachart.xsl");
                    // For Hebrew, the stylesheet loaded just above is replaced by an edited copy.
                    if (CUATMainForm.currentUserCulture.LCID == (int)enLocaleCode.EN_LANG_HEBREW)
                    {
                        //transform doesn't support BIDI, so do it manually:
                        StreamReader sr = new StreamReader("report_datachart.xsl");
                        string styleSheetText = sr.ReadToEnd();
                        sr.Close();
                        // Both edits happen only if both markers are present; otherwise the
                        // stylesheet is reloaded unchanged.
                        if (styleSheetText != null && styleSheetText.Contains("UTF-8") && styleSheetText.Contains("<html>"))
                        {
                            styleSheetText = styleSheetText.Replace("UTF-8", "ISO-8859-8");
                            styleSheetText = styleSheetText.Replace("<html>", "<html dir='rtl'>");
                        }
                        MemoryStream ms = new System.IO.MemoryStream(System.Text.Encoding.ASCII.GetBytes(styleSheetText));
                        XmlTextReader reader = new XmlTextReader(ms);
                        xsltransform.Load(reader);
                    }
                    // With a null encoding, XmlTextWriter writes UTF-8 and leaves the encoding
                    // attribute out of the declaration.
                    XmlTextWriter writer = new XmlTextWriter(htmlFilePath, null);
                    xsltransform.Transform(nav, null, writer);
                    writer.Close();

                    //browse to report:
                    m_reportAxWebBrowser.Navigate(htmlFilePath, ref flags, ref targetFrameName, ref postData, ref headers);
                }
                else
                {
                    // An empty or missing report XML is shown as an internal error, and no page is
                    // written.
                    CUATClientController.DisplayError((Int32)enErrorCodes.EC_INTERNAL_ERROR);
                    return;
                }
            }
            catch
            {
                // Any exception in the steps above ends up here and is not rethrown.
                CUATClientController.DisplayError((Int32)enErrorCodes.EC_INTERNAL_ERROR);
            }
        }
    }
}
