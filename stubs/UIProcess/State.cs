// Stand-in for Microsoft.ApplicationBlocks.UIProcess.State, written from its callers (the client's wizard controllers).
using System;

namespace Microsoft.ApplicationBlocks.UIProcess
{
	/// <summary>
	/// The state of one running task: the value the next navigation follows, and where the task stands.
	/// </summary>
	public class State
	{
		private string m_navigateValue = "";
		private NavigationGraph m_graph;
		private string m_currentView;
		private WinFormView m_currentForm;

		/// <summary>
		/// Creates the state of a task that runs on the given graph.
		/// </summary>
		internal State(NavigationGraph graph)
		{
			m_graph = graph;
		}

		/// <summary>
		/// The navigate value ("next", "previous", ...) that the next Navigate call follows.
		/// </summary>
		public string NavigateValue
		{
			get { return m_navigateValue; }
			set { m_navigateValue = value; }
		}

		/// <summary>
		/// The graph the task runs on.
		/// </summary>
		internal NavigationGraph Graph
		{
			get { return m_graph; }
		}

		/// <summary>
		/// The name of the view now shown.
		/// </summary>
		internal string CurrentView
		{
			get { return m_currentView; }
			set { m_currentView = value; }
		}

		/// <summary>
		/// The form of the view now shown.
		/// </summary>
		internal WinFormView CurrentForm
		{
			get { return m_currentForm; }
			set { m_currentForm = value; }
		}
	}
}
