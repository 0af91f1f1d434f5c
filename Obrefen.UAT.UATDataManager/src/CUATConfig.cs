using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using Obrefen.UAT.BusinessObjects;

namespace Obrefen.UAT.UATDataManager
{
	/// <summary>
	/// CUATConfig provides method to Serialize/DeSerialize the Configuration 
	/// confile file of UAT application
	/// </summary>
	internal class CUATConfig
	{
		/// <summary>
		/// CUATConfig file name
		/// </summary>
		public const string UAT_CONFIG_FILE = "UAT.config";

		/// <summary>
		/// CUATConfig file Schema
		/// </summary>
		public const string UAT_CONFIG_SCHEMA = "UAT.config.xsd";

		/// <summary>
		/// The default constructor
		/// </summary>
		public CUATConfig()
		{
		}

		/// <summary>
		/// Gets the UAT database connection string 
		/// </summary>
		/// <returns>
		/// Returns the connection string - from UAT config file
		/// </returns>
		public string GetDBConnectionString()
		{
			// Every getter and setter reads UAT.config again from disk, so edits made outside this
			// object are seen and nothing is cached between calls.
			CUATConfigFile configFile = DeSerializeConfigFile();	

			return configFile.appSettings.dbConnection ;
		}

		/// <summary>
		/// Gets the discovery scope (subnet) from config file. 
		/// </summary>
		/// <returns>
		///  Function returns the subnet addresses array, if discovery fails 
		///  returns null
		/// </returns>
		public string[] GetDiscoveryScope()
		{
			CUATConfigFile configFile = DeSerializeConfigFile();
			return configFile.appSettings.discoverySettings.subNets ;
		}
		
		/// <summary>
		/// Sets the discovery scope  in config file. 
		/// </summary>
		/// <returns>
		/// void		
		/// </returns>
		public void SetDiscoveryScope(string[] subNets, int size)
		{
			CUATConfigFile configFile = DeSerializeConfigFile();
			// Copies only the first size entries into a new array that replaces the file's subnet
			// list, so the saved list has exactly size entries.
			string[] newSubNets = new string[size];
			Array.Copy(subNets, newSubNets, size);
			configFile.appSettings.discoverySettings.subNets = newSubNets;
			SerializeConfigFile(configFile);
		}

		/// <summary>
		/// Gets printer models to discover from the config file
		/// </summary>
		/// <returns>
		///  Function returns the printer models to discover, if getting fails 
		///  returns null
		/// </returns>
		public string[] GetPrinterModelsToDiscover()
		{
			CUATConfigFile configFile = DeSerializeConfigFile();
			
			CUATConfigFile.AppSettings.DiscoverySettings.SupportedPrinterModel[] printerModels = configFile.appSettings.discoverySettings.supportedPrinterModels ;

			if(printerModels == null)
			{
				return null;
			}
				
			int modelCount = printerModels.Length;

			string[] modelsList = new string[modelCount];
			int validModels = 0;
			// Collects the names with canDiscover set, keeping the config order. A list with none
			// enabled returns null, not an empty array.
			for (int model = 0; model < modelCount; model++)
			{
				if (printerModels[model].canDiscover)
				{
					modelsList[validModels] = printerModels[model].modelName;
					validModels ++;
				}
			}
					
			if (validModels == 0)
			{
				return null;
			}

			string[] returnModelsList = new string[validModels];
			for (int model = 0; model < validModels; model++)
			{
				returnModelsList[model] = modelsList[model];
			}
			return returnModelsList;
		}

		/// <summary>
		/// Sets printer models to be discovered in config file
		/// </summary>
		/// <returns>
		///  void		
		/// </returns>
		public void SetPrinterModelsToDiscover(string[] printerModelNames, int size)
		{
			CUATConfigFile configFile = new CUATConfigFile();
			// A null list leaves the file untouched, while size 0 clears canDiscover on every
			// model.
			if(printerModelNames == null)
			{
				return;
			}
			configFile = DeSerializeConfigFile();
			int model;

			int modelNamesCount = size;
			
			int supportedModelsCount = (configFile.appSettings.discoverySettings.supportedPrinterModels == null) ? 0 : configFile.appSettings.discoverySettings.supportedPrinterModels.Length;
			// Each supported model is switched off first, then switched on again if its name
			// matches one of the first size names exactly (case-sensitive).
			for (model = 0; model < supportedModelsCount; model++)
			{
				configFile.appSettings.discoverySettings.supportedPrinterModels[model].canDiscover = false;
				
				for (int newModel = 0; newModel < modelNamesCount; newModel++)
				{
					if (configFile.appSettings.discoverySettings.supportedPrinterModels[model].modelName == printerModelNames[newModel])
					{
						configFile.appSettings.discoverySettings.supportedPrinterModels[model].canDiscover = true;
					}
				}
			}
			SerializeConfigFile(configFile);
		}

		/// <summary>
		/// Gets the supported printer models 
		/// </summary>
		public CUATConfigFile.AppSettings.DiscoverySettings.SupportedPrinterModel[] GetSupportedPrinterModels()
		{
			CUATConfigFile configFile = DeSerializeConfigFile();
						
			CUATConfigFile.AppSettings.DiscoverySettings.SupportedPrinterModel[] supportedPrinterModels = configFile.appSettings.discoverySettings.supportedPrinterModels ;
				
			if(supportedPrinterModels == null)
			{
				return null;
			}

			return supportedPrinterModels;
		}

		/// <summary>
		/// Gets the unsupported printer models 
		/// </summary>
		public CUATConfigFile.AppSettings.DiscoverySettings.UnsupportedPrinterModel[] GetUnsupportedPrinterModels()
		{
			CUATConfigFile configFile = DeSerializeConfigFile();
						
			CUATConfigFile.AppSettings.DiscoverySettings.UnsupportedPrinterModel[] unsupportedPrinterModels = configFile.appSettings.discoverySettings.unsupportedPrinterModels ;
				
			if(unsupportedPrinterModels == null)
			{
				return null;
			}

			return unsupportedPrinterModels;
		}
	
		
		/// <summary>
		/// Must be called when adding a supported printer model to config file, makes all the necessary checks
		/// and function must add the printer model only if it meets all the criteria, it will also make sure
		/// that it wil be added only if it is not already present in the supported printer model list
		/// </summary>
		public void AddSupportedPrinterModel(string printerModel, string sysObjectID)
		{
			// Throws on a null model name; an empty name is ignored.
			if(printerModel.Length == 0)
			{
				return;
			}
			try
			{	
				
				CUATConfigFile configFile = DeSerializeConfigFile();
				CUATConfigFile.AppSettings.DiscoverySettings.SupportedPrinterModel[] newSupportedModels;
				
				if(configFile.appSettings.discoverySettings.unsupportedPrinterModels != null)
				{
					// Names on the unsupported list are never added.
					foreach( CUATConfigFile.AppSettings.DiscoverySettings.UnsupportedPrinterModel unsupportedModel in 
						configFile.appSettings.discoverySettings.unsupportedPrinterModels)
					{
						if(printerModel == unsupportedModel.modelName)
						{
							return;
						}
					}
				}
				if(configFile.appSettings.discoverySettings.supportedPrinterModels == null)
				{
					
					//create dynamic array
					newSupportedModels = new CUATConfigFile.AppSettings.DiscoverySettings.SupportedPrinterModel[1];
					CUATConfigFile.AppSettings.DiscoverySettings.SupportedPrinterModel newPrinterModel = new CUATConfigFile.AppSettings.DiscoverySettings.SupportedPrinterModel();
					newPrinterModel.modelName = printerModel;
					newPrinterModel.sysObjectID = sysObjectID;
					newPrinterModel.xmlData = false;
					newPrinterModel.canDiscover = false;
					newSupportedModels[0] = newPrinterModel;
					 
				
				}
				else	
				{
					int currentSupportedModelCount = configFile.appSettings.discoverySettings.supportedPrinterModels.Length;
					// The array is grown by one and the new model is appended, starting with
					// discovery off. This code does not check the supported list for duplicates.
					newSupportedModels = new CUATConfigFile.AppSettings.DiscoverySettings.SupportedPrinterModel[currentSupportedModelCount +1];	
					configFile.appSettings.discoverySettings.supportedPrinterModels.CopyTo(newSupportedModels, 0);
					CUATConfigFile.AppSettings.DiscoverySettings.SupportedPrinterModel newPrinterModel = new CUATConfigFile.AppSettings.DiscoverySettings.SupportedPrinterModel();
					newPrinterModel.modelName = printerModel;
					newPrinterModel.sysObjectID = sysObjectID;
					newPrinterModel.xmlData = false;
					newPrinterModel.canDiscover = false;
					newSupportedModels[currentSupportedModelCount] = newPrinterModel;
				}
				configFile.appSettings.discoverySettings.supportedPrinterModels = newSupportedModels;
				SerializeConfigFile(configFile);
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Deserializes the UAT config file of application
		/// </summary>
		/// <returns>
		/// returns the CUATConfigFile object containing all the parameter of 
		/// the config file.
		/// </returns>
		private CUATConfigFile DeSerializeConfigFile()
		{
			CUATConfigFile configFile = new CUATConfigFile();
			
			System.Xml.Serialization.XmlSerializer xmlSerializer;
			XmlTextReader reader;
			try
			{
				// lock(this) only serialises calls made on this one instance; other instances can
				// still read or write the file at the same time.
				lock(this)
				{	
					xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(CUATConfigFile));
					reader = new XmlTextReader(UAT_CONFIG_FILE);
					// DTDs are ignored and no resolver is set, so the config file cannot pull in
					// external entities.
					reader.DtdProcessing = DtdProcessing.Ignore;
					reader.XmlResolver = null;
					configFile = (CUATConfigFile)xmlSerializer.Deserialize(reader);
					reader.Close();
				}
			}
			catch(Exception ex)
			{
				// Any read or parse failure is rethrown as a UATException with ECONFIGFILEPROBLEM,
				// keeping only the message text.
				Exception exception = new UATException(enErrorCodes.ECONFIGFILEPROBLEM ,
															ex.Message);
				throw exception;
			}
			return configFile;
		}

		/// <summary>
		/// Serializes the UAT config file
		/// </summary>
		/// <param name="configFile">
		/// configuration information object
		/// </param>
		/// <returns>
		/// void
		/// </returns>
		private void SerializeConfigFile(CUATConfigFile configFile)
		{
			System.Xml.Serialization.XmlSerializer xmlSerializer;
			XmlTextWriter writer;
			try
			{
				lock(this)
				{	
					xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(CUATConfigFile));
					// The StreamWriter truncates and rewrites UAT.config in place. If
					// serialization throws partway, the file can be left incomplete.
					writer = new XmlTextWriter(new System.IO.StreamWriter(UAT_CONFIG_FILE));
					writer.Formatting = System.Xml.Formatting.Indented;
					// write Doc to file;
					writer.Indentation = 5;
					xmlSerializer.Serialize(writer,configFile);
					writer.Close();
				}
			}
			catch(Exception ex)
			{
				Exception exception = new UATException(enErrorCodes.ECONFIGFILEPROBLEM ,
					ex.Message);
				throw exception;
			}
		}
	}
}
