using System.Collections;
using System.Xml.Serialization;

namespace Obrefen.UAT.Reports
{
	/// <summary>
	/// A templates file: the default templates shipped with the server (DefaultReportTemplates.xml)
	/// or the custom templates saved by the client (CustomReportTemplates.xml), both in the working
	/// directory.
	/// </summary>
	[XmlRoot("report_templates")]
	public class CTemplateFile
	{
		public const string DEFAULT_TEMPLATES_FILE = "DefaultReportTemplates.xml";
		public const string CUSTOM_TEMPLATES_FILE = "CustomReportTemplates.xml";

		[XmlElement("template")]
		public CTemplateEntry[] templates = new CTemplateEntry[0];

		/// <summary>
		/// Reads a templates file; a missing file reads as an empty one.
		/// </summary>
		public static CTemplateFile Read(string fileName)
		{
			CTemplateFile file = (CTemplateFile)CXmlStore.Read(fileName, typeof(CTemplateFile));
			// A file without templates reads back as a null array.
			if(file.templates == null)
				file.templates = new CTemplateEntry[0];
			return file;
		}

		/// <summary>
		/// Writes this object as the templates file.
		/// </summary>
		public void Write(string fileName)
		{
			CXmlStore.Write(fileName, this);
		}

		/// <summary>
		/// The position of the named template, or -1.
		/// </summary>
		public int Find(string name)
		{
			for(int index = 0; index < templates.Length; index++)
			{
				if(templates[index].m_name == name)
					return index;
			}
			return -1;
		}

		/// <summary>
		/// The names of the templates, in stored order.
		/// </summary>
		public string[] GetNames()
		{
			string[] names = new string[templates.Length];
			for(int index = 0; index < names.Length; index++)
				names[index] = templates[index].m_name;
			return names;
		}

		/// <summary>
		/// Adds the template or replaces the one of that name.
		/// </summary>
		public void Put(CTemplateEntry entry)
		{
			ArrayList list = new ArrayList(templates);
			int index = Find(entry.m_name);
			if(index < 0)
				list.Add(entry);
			else
				list[index] = entry;
			templates = (CTemplateEntry[])list.ToArray(typeof(CTemplateEntry));
		}

		/// <summary>
		/// Drops the template at that position.
		/// </summary>
		public void RemoveAt(int index)
		{
			ArrayList list = new ArrayList(templates);
			list.RemoveAt(index);
			templates = (CTemplateEntry[])list.ToArray(typeof(CTemplateEntry));
		}
	}
}
