using System.Windows.Forms;

namespace Obrefen.UAT.Client
{
	/// <summary>
	/// A panel that can mirror its whole layout for right-to-left (Hebrew) cultures.
	/// </summary>
	public class RTLPanel : System.Windows.Forms.Panel
	{
		private const int WS_EX_LAYOUTRTL = 0x400000;
		private const int WS_EX_NOINHERITLAYOUT = 0x100000;
		private bool m_mirrored = false;

		/// <summary>
		/// When true the window is created with a mirrored (right-to-left) layout. Set together
		/// with RightToLeft = Yes.
		/// </summary>
		public bool Mirrored
		{
			get
			{
				return m_mirrored;
			}
			set
			{
				if (m_mirrored != value)
				{
					m_mirrored = value;
					if (IsHandleCreated)
					{
						RecreateHandle();
					}
				}
			}
		}

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				if (m_mirrored)
				{
					cp.ExStyle = cp.ExStyle | WS_EX_LAYOUTRTL | WS_EX_NOINHERITLAYOUT;
				}
				return cp;
			}
		}
	}
}
