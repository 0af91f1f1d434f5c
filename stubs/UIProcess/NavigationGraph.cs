// Stand-in for the navigation graph of Microsoft.ApplicationBlocks.UIProcess, written from the client's callers.
using System;
using System.Collections;

namespace Microsoft.ApplicationBlocks.UIProcess
{
	/// <summary>
	/// One task's graph: its start view and, per view, the view each navigate value leads to.
	/// </summary>
	internal class NavigationGraph
	{
		private string m_name;
		private string m_startView;
		private Hashtable m_targets = new Hashtable();

		/// <summary>
		/// Creates an empty graph.
		/// </summary>
		internal NavigationGraph(string name, string startView)
		{
			m_name = name;
			m_startView = startView;
		}

		/// <summary>
		/// The graph's name (the task name the client starts).
		/// </summary>
		internal string Name
		{
			get { return m_name; }
		}

		/// <summary>
		/// The view a task on this graph starts with.
		/// </summary>
		internal string StartView
		{
			get { return m_startView; }
		}

		/// <summary>
		/// Adds the edge view --navigateValue--> targetView.
		/// </summary>
		internal void AddTarget(string view, string navigateValue, string targetView)
		{
			m_targets[view + "\n" + navigateValue] = targetView;
		}

		/// <summary>
		/// The view that navigateValue leads to from view; throws when the graph has no such edge.
		/// </summary>
		internal string GetTarget(string view, string navigateValue)
		{
			string target = (string)m_targets[view + "\n" + navigateValue];
			if (target == null)
			{
				throw new InvalidOperationException("Navigation graph '" + m_name + "' has no '" + navigateValue + "' from view '" + view + "'.");
			}
			return target;
		}
	}
}
