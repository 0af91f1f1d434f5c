/*
 * Holds the HTML page and target file names for saving a report through CReportHelper as a Word or
 * Excel file. RunWord and RunExcel take no arguments and return void, so either can start a
 * thread, and their exceptions are dropped.
 */
using System;
using AxSHDocVw;



using Obrefen.UAT.BusinessObjects;

namespace Obrefen.UAT.Client
{
    public class SaveOfficeAppThread : Object
    {
        /// <summary>
        /// With the two-argument constructor this stays at the enum's default value, which RunWord
        /// still passes on.
        /// </summary>
        enWordSaveFormat m_saveFormat;
        private string m_htmlFileName = "";
        private string m_fileName = "";

        public SaveOfficeAppThread(string htmlFileName, string fileName)
        {
            m_htmlFileName = htmlFileName;
            m_fileName = fileName;
        }

        public SaveOfficeAppThread(string htmlFileName, string fileName, enWordSaveFormat saveFormat)
        {
            m_htmlFileName = htmlFileName;
            m_fileName = fileName;
            m_saveFormat = saveFormat;
        }
        
        public void RunWord()
        {
            try {
                CReportHelper.SaveAsDoc(m_htmlFileName, m_fileName, m_saveFormat);
            }
            catch {
                // A failed save ends here without any error being shown.
                return;
            }
        }

        public void RunExcel()
        {
            try {
                CReportHelper.SaveAsXls(m_htmlFileName, m_fileName);
            }
            catch {
                return;
            }
        }
    };
}
