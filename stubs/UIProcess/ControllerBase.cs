// Stand-in for Microsoft.ApplicationBlocks.UIProcess.ControllerBase, written from its callers (the client's wizard controllers).
using System;

namespace Microsoft.ApplicationBlocks.UIProcess
{
	/// <summary>
	/// Base of the controllers: holds the task's state and moves the task to the next view.
	/// </summary>
	public abstract class ControllerBase
	{
		private State m_state;

		/// <summary>
		/// Creates a controller working on the given task state.
		/// </summary>
		protected ControllerBase(State controllerState)
		{
			m_state = controllerState;
		}

		/// <summary>
		/// The state of the task this controller belongs to.
		/// </summary>
		public State State
		{
			get { return m_state; }
		}

		/// <summary>
		/// Follows State.NavigateValue from the current view to the next view of the task's graph.
		/// </summary>
		public void Navigate()
		{
			UIPManager.Navigate(m_state);
		}
	}
}
