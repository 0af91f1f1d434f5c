// Stand-in for the configuration reader of Microsoft.ApplicationBlocks.UIProcess, written from the client's callers.
using System;
using System.Collections;
using System.IO;
using System.Xml;

namespace Microsoft.ApplicationBlocks.UIProcess
{
	/// <summary>
	/// Reads the uipConfiguration element (controllers, views, navigation graphs) of a config file:
	/// <code>
	/// &lt;uipConfiguration&gt;
	///   &lt;objectTypes&gt;&lt;controller name="C" type="Namespace.C, Assembly" /&gt;&lt;/objectTypes&gt;
	///   &lt;views&gt;&lt;view name="V" type="Namespace.V, Assembly" controller="C" /&gt;&lt;/views&gt;
	///   &lt;navigationGraph name="Task" startView="V"&gt;
	///     &lt;node view="V"&gt;&lt;navigateTo navigateValue="next" view="W" /&gt;&lt;/node&gt;
	///   &lt;/navigationGraph&gt;
	/// &lt;/uipConfiguration&gt;
	/// </code>
	/// </summary>
	internal class UIPConfiguration
	{
		private Hashtable m_views = new Hashtable();
		private Hashtable m_graphs = new Hashtable();

		/// <summary>
		/// Reads the file; throws when it has no uipConfiguration or names a type that can't be loaded.
		/// </summary>
		internal UIPConfiguration(string configFile)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(configFile);
			XmlElement root = (XmlElement)doc.SelectSingleNode("//uipConfiguration");
			if (root == null)
			{
				throw new InvalidOperationException("No uipConfiguration in " + configFile);
			}

			Hashtable controllers = new Hashtable();
			foreach (XmlElement controller in root.SelectNodes("objectTypes/controller"))
			{
				controllers[controller.GetAttribute("name")] = LoadType(controller.GetAttribute("type"));
			}
			foreach (XmlElement view in root.SelectNodes("views/view"))
			{
				Type controllerType = (Type)controllers[view.GetAttribute("controller")];
				if (controllerType == null)
				{
					throw new InvalidOperationException("View '" + view.GetAttribute("name") + "' names an unknown controller.");
				}
				m_views[view.GetAttribute("name")] = new ViewSettings(LoadType(view.GetAttribute("type")), controllerType);
			}
			foreach (XmlElement graphElement in root.SelectNodes("navigationGraph"))
			{
				NavigationGraph graph = new NavigationGraph(graphElement.GetAttribute("name"), graphElement.GetAttribute("startView"));
				foreach (XmlElement node in graphElement.SelectNodes("node"))
				{
					foreach (XmlElement navigateTo in node.SelectNodes("navigateTo"))
					{
						graph.AddTarget(node.GetAttribute("view"), navigateTo.GetAttribute("navigateValue"), navigateTo.GetAttribute("view"));
					}
				}
				m_graphs[graph.Name] = graph;
			}
		}

		/// <summary>
		/// The graph of that name; throws when there is none.
		/// </summary>
		internal NavigationGraph GetGraph(string name)
		{
			NavigationGraph graph = (NavigationGraph)m_graphs[name];
			if (graph == null)
			{
				throw new InvalidOperationException("No navigation graph named '" + name + "'.");
			}
			return graph;
		}

		/// <summary>
		/// The view of that name; throws when there is none.
		/// </summary>
		internal ViewSettings GetView(string name)
		{
			ViewSettings view = (ViewSettings)m_views[name];
			if (view == null)
			{
				throw new InvalidOperationException("No view named '" + name + "'.");
			}
			return view;
		}

		private static Type LoadType(string typeName)
		{
			return Type.GetType(typeName, true);
		}
	}
}
