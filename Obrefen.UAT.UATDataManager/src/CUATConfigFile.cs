using System;
using System.Xml.Serialization;
using System.Xml;
using System.Reflection;

namespace Obrefen.UAT.UATDataManager
{
	/// <summary>
	/// This is the class that holds the configuration file (UAT.config) 
	/// and allows u to serialize and de-serialize the file contents
	/// </summary>
	[XmlRoot("uat_configuration")]
	public class CUATConfigFile
	{
		/// <summary>
		/// Application specific configuration
		/// </summary>
		[XmlElement("app_settings")]
		public AppSettings appSettings;

		/// <summary>
		/// Version information for UAT config file
		/// </summary>
		[XmlElement("uat_version")]
		public string version;
		
		/// <summary>
		/// Default constructor
		/// </summary>
		public CUATConfigFile()
		{
			// Building the nested settings objects up front means a new object never has null
			// appSettings or discoverySettings. The version written is the first three parts of
			// the assembly version, for example 1.2.3.
			appSettings = new AppSettings();
			version = 
				Assembly.GetExecutingAssembly().GetName().Version.ToString(3);
		}
		/// <summary>
		/// Application specific configuration class, to store specific stuff
		/// </summary>
		public class AppSettings
		{
			
			/// <summary>
			/// Disovery process specific configuration
			/// </summary>
			[XmlElement("discovery_settings")]
			public DiscoverySettings discoverySettings;
						
			/// <summary>
			/// Database connection information
			/// </summary>
			[XmlElement("DBConnection")]
			public string dbConnection;
			
			/// <summary>
			/// Elements missing from the file leave these defaults; discoverySettings is always
			/// created, while its arrays stay null.
			/// </summary>
			public AppSettings()
			{
				discoverySettings = new DiscoverySettings();
			}
			/// <summary>
			/// Discovery process specific configuration
			/// </summary>
			public class DiscoverySettings
			{
				/// <summary>
				/// List of subnets to discover
				/// </summary>
				[XmlArray("subnets"), XmlArrayItem("subnet", typeof(string))]		
				public string[] subNets;
				/// <summary>
				/// List of supported printer models
				/// </summary>
				[XmlArray("supported_models"), XmlArrayItem("supported_model", typeof(SupportedPrinterModel))]		
				public SupportedPrinterModel[] supportedPrinterModels;
				/// <summary>
				/// list of unsupported printer models
				/// </summary>
				[XmlArray("unsupported_models"), XmlArrayItem("unsupported_model", typeof(UnsupportedPrinterModel))]		
				public UnsupportedPrinterModel[] unsupportedPrinterModels;
				
			
			
				/// <summary>
				/// class to store information about SupportedPrinterModels
				/// supported printer model must also specify which is xml capable
				/// and whether auditron agent should try to discover them
				/// </summary>
				public class SupportedPrinterModel
				{
					/// <summary>
					/// printer model name
					/// </summary>
					[XmlAttribute(AttributeName = "name", DataType = "string")]
					public string modelName;
					/// <summary>
					/// snmp return value on sysObject id
					/// </summary>
					[XmlAttribute(AttributeName="SysObjectID", DataType ="string")]
					public string sysObjectID;
					/// <summary>
					/// whether snmp returns xml data for this model
					/// </summary>
					[XmlAttribute(AttributeName = "xmlData", DataType = "boolean")]
					public bool xmlData;
					/// <summary>
					/// whether should auditron agent query for this model
					/// not so applicable, but use if for future consideration
					/// </summary>
					[XmlAttribute(AttributeName = "discover", DataType = "boolean")]
					public bool canDiscover;
				}
					
				/// <summary>
				/// unsupported printer model list
				/// </summary>
				public class UnsupportedPrinterModel
				{
					/// <summary>
					/// printer model name
					/// </summary>
					[XmlAttribute(AttributeName = "name", DataType = "string")]
					public string modelName;
					/// <summary>
					/// system object id
					/// </summary>
					[XmlAttribute(AttributeName="SysObjectID", DataType ="string")]
					public string sysObjectID;
				}
			}
		}
	}
}
