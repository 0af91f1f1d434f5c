using System;
using System.Collections;
using System.IO;
using System.Xml;
using Obrefen.UAT.BusinessObjects;

namespace Obrefen.UAT.ServerCore
{
	/// <summary>
	/// Views (UI layouts) by name, each kept as its CUILayout.Serialize XML inside a
	/// &lt;layout name="..."&gt; element of &lt;layouts&gt;. The default printer and user views ship
	/// with the server in DefaultUILayouts.xml and can't be changed or deleted; saved views are
	/// in UILayouts.xml. Both files are beside UAT.config. The language code is not used.
	/// </summary>
	public class CUILayoutManager : IUILayoutManager
	{
		/// <summary>
		/// Saved views.
		/// </summary>
		public const string LAYOUT_FILE = "UILayouts.xml";

		/// <summary>
		/// The default views that ship with the server; the first holds every column.
		/// </summary>
		public const string DEFAULT_LAYOUT_FILE = "DefaultUILayouts.xml";

		/// <summary>
		/// The name the client's "export entire data" gives the default printer view.
		/// </summary>
		private const string PRINTERS_DEFAULT_VIEW_ALIAS = "Printers Default View";
		private const string PRINTERS_DEFAULT_VIEW = "Printer Default Views";

		private static readonly object m_lock = new object();

		public CUILayoutManager()
		{
		}

		/// <summary>
		/// The default view names, then the saved ones.
		/// </summary>
		public int GetAllLayoutNames(string lngCode, out string[] layoutNames, out int size)
		{
			ArrayList names = new ArrayList();
			lock(m_lock)
			{
				foreach(XmlNode layout in Load(DEFAULT_LAYOUT_FILE).DocumentElement.SelectNodes("layout"))
				{
					names.Add(((XmlElement)layout).GetAttribute("name"));
				}
				foreach(XmlNode layout in Load(LAYOUT_FILE).DocumentElement.SelectNodes("layout"))
				{
					names.Add(((XmlElement)layout).GetAttribute("name"));
				}
			}
			layoutNames = (string[])names.ToArray(typeof(string));
			size = layoutNames.Length;
			return 0;
		}

		/// <summary>
		/// The CUILayout XML of a view.
		/// </summary>
		public int GetLayout(string lngCode, string layoutName, out string layout)
		{
			layout = null;
			if(layoutName == PRINTERS_DEFAULT_VIEW_ALIAS)
			{
				layoutName = PRINTERS_DEFAULT_VIEW;
			}
			lock(m_lock)
			{
				XmlElement element = Find(Load(DEFAULT_LAYOUT_FILE), layoutName);
				if(element == null)
				{
					element = Find(Load(LAYOUT_FILE), layoutName);
				}
				if(element == null || element.FirstChild == null)
				{
					return (int)ERRORCODES.ERR_NO_VIEW;
				}
				layout = element.FirstChild.OuterXml;
			}
			return 0;
		}

		/// <summary>
		/// Saves a view (CUILayout.Serialize XML) under a name, replacing a saved view of that
		/// name. A default view's name is refused.
		/// </summary>
		public int SaveLayout(string lngCode, string layoutName, string layout)
		{
			if(layoutName == null || layoutName.Trim() == "" || layout == null || layout == "")
			{
				return (int)ERRORCODES.ERR_INVALID_PARAMETER;
			}
			XmlDocument layoutXml = new XmlDocument();
			layoutXml.XmlResolver = null;
			try
			{
				CUILayout.DeSerialize(layout, false);
				layoutXml.LoadXml(layout);
			}
			catch(InvalidOperationException)
			{
				return (int)ERRORCODES.ERR_INVALID_PARAMETER;
			}
			lock(m_lock)
			{
				if(Find(Load(DEFAULT_LAYOUT_FILE), layoutName) != null)
				{
					return (int)ERRORCODES.ERR_VIEW_EXISTS;
				}
				XmlDocument saved = Load(LAYOUT_FILE);
				XmlElement element = saved.CreateElement("layout");
				element.SetAttribute("name", layoutName);
				element.AppendChild(saved.ImportNode(layoutXml.DocumentElement, true));
				XmlElement old = Find(saved, layoutName);
				if(old == null)
				{
					saved.DocumentElement.AppendChild(element);
				}
				else
				{
					saved.DocumentElement.ReplaceChild(element, old);
				}
				saved.Save(LAYOUT_FILE);
			}
			return 0;
		}

		/// <summary>
		/// Deletes a saved view.
		/// </summary>
		public int DeleteLayout(string lngCode, string layoutName)
		{
			lock(m_lock)
			{
				if(Find(Load(DEFAULT_LAYOUT_FILE), layoutName) != null)
				{
					return (int)ERRORCODES.ERR_INVALID_PARAMETER;
				}
				XmlDocument saved = Load(LAYOUT_FILE);
				XmlElement old = Find(saved, layoutName);
				if(old == null)
				{
					return (int)ERRORCODES.ERR_NO_VIEW;
				}
				saved.DocumentElement.RemoveChild(old);
				saved.Save(LAYOUT_FILE);
			}
			return 0;
		}

		/// <summary>
		/// A layouts file; one that does not exist reads as empty.
		/// </summary>
		private static XmlDocument Load(string fileName)
		{
			XmlDocument document = new XmlDocument();
			document.XmlResolver = null;
			if(File.Exists(fileName))
			{
				document.Load(fileName);
			}
			else
			{
				document.AppendChild(document.CreateElement("layouts"));
			}
			return document;
		}

		private static XmlElement Find(XmlDocument document, string layoutName)
		{
			foreach(XmlNode node in document.DocumentElement.ChildNodes)
			{
				if(node is XmlElement && ((XmlElement)node).GetAttribute("name") == layoutName)
				{
					return (XmlElement)node;
				}
			}
			return null;
		}
	}
}
