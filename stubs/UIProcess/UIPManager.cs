// Stand-in for Microsoft.ApplicationBlocks.UIProcess.UIPManager, written from its callers (the client's Reporting menu).
using System;
using System.IO;

namespace Microsoft.ApplicationBlocks.UIProcess
{
	/// <summary>
	/// Starts tasks on the navigation graphs of the configuration and moves them from view to view.
	/// </summary>
	public class UIPManager
	{
		/// <summary>
		/// The client keeps its uipConfiguration in its own config file beside the exe.
		/// </summary>
		private const string CONFIG_FILE = "UATClient.config";

		private UIPManager()
		{
		}

		/// <summary>
		/// Starts a new task on the named graph: a new State, and the graph's start view shown
		/// with a new controller. Throws when the graph or a type is unknown.
		/// </summary>
		public static void StartTask(string navigationGraphName)
		{
			UIPConfiguration config = new UIPConfiguration(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CONFIG_FILE));
			NavigationGraph graph = config.GetGraph(navigationGraphName);
			State state = new State(graph);
			ShowView(config, state, graph.StartView);
		}

		/// <summary>
		/// Follows state.NavigateValue from the current view: shows the target view, then closes
		/// the view that navigated. Throws when the graph has no such edge.
		/// </summary>
		internal static void Navigate(State state)
		{
			string target = state.Graph.GetTarget(state.CurrentView, state.NavigateValue);
			UIPConfiguration config = new UIPConfiguration(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CONFIG_FILE));
			WinFormView previous = state.CurrentForm;
			state.NavigateValue = "";
			ShowView(config, state, target);
			if (previous != null)
			{
				previous.Close();
			}
		}

		/// <summary>
		/// Makes the view's form and controller, sets the controller before the form loads, shows the form.
		/// </summary>
		private static void ShowView(UIPConfiguration config, State state, string viewName)
		{
			ViewSettings view = config.GetView(viewName);
			WinFormView form = (WinFormView)Activator.CreateInstance(view.ViewType);
			ControllerBase controller = (ControllerBase)Activator.CreateInstance(view.ControllerType, new object[] { state });
			form.SetController(controller);
			state.CurrentView = viewName;
			state.CurrentForm = form;
			form.Show();
		}
	}
}
