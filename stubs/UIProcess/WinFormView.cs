// Stand-in for Microsoft.ApplicationBlocks.UIProcess.WinFormView, written from its callers (the client's wizard views).
using System;
using System.Windows.Forms;

namespace Microsoft.ApplicationBlocks.UIProcess
{
	/// <summary>
	/// A form that is one view of a task; the task sets its controller before showing it.
	/// </summary>
	public class WinFormView : Form
	{
		private ControllerBase m_controller;

		/// <summary>
		/// Creates the view (the designer's constructor).
		/// </summary>
		public WinFormView()
		{
		}

		/// <summary>
		/// The controller of this view, set before the view is shown.
		/// </summary>
		public ControllerBase Controller
		{
			get { return m_controller; }
		}

		/// <summary>
		/// Sets the controller (done by UIPManager before Show).
		/// </summary>
		internal void SetController(ControllerBase controller)
		{
			m_controller = controller;
		}
	}
}
