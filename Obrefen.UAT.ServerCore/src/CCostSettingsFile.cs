using System.IO;
using System.Xml.Serialization;
using Obrefen.UAT.BusinessObjects;

namespace Obrefen.UAT.ServerCore
{
	/// <summary>
	/// Cost settings that have no table (CostSettings.xml beside UAT.config): the server
	/// currency, and per printer model the URL of its supplies cost file and whether media cost
	/// is included. A missing file reads as "$"/"USD" with no model settings.
	/// </summary>
	[XmlRoot("cost_settings")]
	public class CCostSettingsFile
	{
		/// <summary>
		/// The cost settings file, in the working directory.
		/// </summary>
		public const string COST_SETTINGS_FILE = "CostSettings.xml";

		private static readonly object m_lock = new object();

		/// <summary>
		/// Currency symbol shown with costs.
		/// </summary>
		[XmlElement("currency_symbol")]
		public string currencySymbol = "$";

		/// <summary>
		/// Currency code, matched against the Currency of a downloaded cost file.
		/// </summary>
		[XmlElement("currency_code")]
		public string currencyCode = "USD";

		/// <summary>
		/// Settings per printer model.
		/// </summary>
		[XmlArray("models"), XmlArrayItem("model")]
		public ModelCostSettings[] models = new ModelCostSettings[0];

		/// <summary>
		/// Cost settings of one printer model.
		/// </summary>
		public class ModelCostSettings
		{
			/// <summary>
			/// Printer model name.
			/// </summary>
			[XmlAttribute("name")]
			public string modelName;

			/// <summary>
			/// URL of the model's supplies cost file; "" for none.
			/// </summary>
			[XmlAttribute("cost_url")]
			public string costURL = "";

			/// <summary>
			/// Whether media cost counts in the model's job cost.
			/// </summary>
			[XmlAttribute("include_media")]
			public bool includeMedia = true;
		}

		/// <summary>
		/// The settings of a model, or null.
		/// </summary>
		public ModelCostSettings GetModel(string modelName)
		{
			foreach(ModelCostSettings model in models)
			{
				if(model.modelName == modelName)
				{
					return model;
				}
			}
			return null;
		}

		/// <summary>
		/// Sets whether media cost counts for a model.
		/// </summary>
		public static void SetIncludeMedia(string modelName, bool includeMedia)
		{
			lock(m_lock)
			{
				CCostSettingsFile file = Load();
				ModelCostSettings model = file.GetModel(modelName);
				if(model == null)
				{
					model = new ModelCostSettings();
					model.modelName = modelName;
					ModelCostSettings[] grown = new ModelCostSettings[file.models.Length + 1];
					file.models.CopyTo(grown, 0);
					grown[file.models.Length] = model;
					file.models = grown;
				}
				model.includeMedia = includeMedia;
				Save(file);
			}
		}

		/// <summary>
		/// Reads the cost settings file.
		/// </summary>
		public static CCostSettingsFile Load()
		{
			lock(m_lock)
			{
				if(!File.Exists(COST_SETTINGS_FILE))
				{
					return new CCostSettingsFile();
				}
				return (CCostSettingsFile)CXmlSettingsFile.Read(typeof(CCostSettingsFile), COST_SETTINGS_FILE, enErrorCodes.ECONFIGFILEPROBLEM);
			}
		}

		/// <summary>
		/// Writes the cost settings file.
		/// </summary>
		public static void Save(CCostSettingsFile file)
		{
			lock(m_lock)
			{
				CXmlSettingsFile.Write(typeof(CCostSettingsFile), COST_SETTINGS_FILE, file);
			}
		}
	}
}
