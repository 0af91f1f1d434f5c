using System.IO;
using System.Xml.Serialization;
using Obrefen.UAT.BusinessObjects;

namespace Obrefen.UAT.ServerCore
{
	/// <summary>
	/// The settings of talking to printers, kept in SNMPSettings.xml beside UAT.config: the SNMP
	/// community, the CSV export folder and flag, and the ports on which printers are asked
	/// (SNMP, and HTTP for the job-accounting file). A missing file gives the defaults.
	/// </summary>
	[XmlRoot("snmp_settings")]
	public class CSNMPSettings
	{
		/// <summary>
		/// The settings file, in the working directory.
		/// </summary>
		public const string SETTINGS_FILE = "SNMPSettings.xml";

		private static readonly object m_lock = new object();

		/// <summary>SNMP v1 community of discovery's GETs.</summary>
		[XmlElement("community_name")]
		public string communityName = "public";

		/// <summary>Folder that downloaded records are exported to as CSV.</summary>
		[XmlElement("csv_folder")]
		public string csvFolder = "CSVData";

		/// <summary>Whether downloads write the CSV export.</summary>
		[XmlElement("csv_enabled")]
		public bool csvEnabled = false;

		/// <summary>UDP port of the printers' SNMP agents.</summary>
		[XmlElement("snmp_port")]
		public int snmpPort = 161;

		/// <summary>TCP port of the printers' web servers (job-accounting file).</summary>
		[XmlElement("http_port")]
		public int httpPort = 80;

		/// <summary>
		/// Reads the settings file, or the defaults when there is none.
		/// </summary>
		public static CSNMPSettings Load()
		{
			lock(m_lock)
			{
				if(!File.Exists(SETTINGS_FILE))
					return new CSNMPSettings();
				return (CSNMPSettings)CXmlSettingsFile.Read(typeof(CSNMPSettings), SETTINGS_FILE, enErrorCodes.ECONFIGFILEPROBLEM);
			}
		}

		/// <summary>
		/// Writes the settings file.
		/// </summary>
		public void Save()
		{
			lock(m_lock)
			{
				CXmlSettingsFile.Write(typeof(CSNMPSettings), SETTINGS_FILE, this, enErrorCodes.ECONFIGFILEPROBLEM);
			}
		}
	}
}
