// Stand-in for a view entry of the Microsoft.ApplicationBlocks.UIProcess configuration, written from the client's callers.
using System;

namespace Microsoft.ApplicationBlocks.UIProcess
{
	/// <summary>
	/// A configured view: its form type and the controller type made for it.
	/// </summary>
	internal class ViewSettings
	{
		private Type m_viewType;
		private Type m_controllerType;

		/// <summary>
		/// Creates the entry.
		/// </summary>
		internal ViewSettings(Type viewType, Type controllerType)
		{
			m_viewType = viewType;
			m_controllerType = controllerType;
		}

		/// <summary>
		/// The form type (a WinFormView).
		/// </summary>
		internal Type ViewType
		{
			get { return m_viewType; }
		}

		/// <summary>
		/// The controller type (a ControllerBase with a constructor taking a State).
		/// </summary>
		internal Type ControllerType
		{
			get { return m_controllerType; }
		}
	}
}
