using System;
using System.Reflection;
using System.Windows.Forms;
using Obrefen.UAT.RemotingServer;
using Obrefen.UAT.ServerCore;
using Xunit;

namespace Obrefen.UAT.Tests
{
	/// <summary>
	/// The client's printer tree of custom groups against the server on loopback (under Xvfb in CI).
	/// </summary>
	public class ClientGroupTreeTests
	{
		/// <summary>
		/// A selected custom group opens a rename box on a second click; when that edit is cancelled (Esc) and
		/// the group is then deleted, the group named in the confirm box is the one deleted, and the next one stays.
		/// </summary>
		[Fact]
		public void DeleteAfterACancelledInPlaceEditDeletesTheNamedGroup()
		{
			using (ClientWindow window = new ClientWindow(delegate
			{
				Assert.Equal(0, new CPrinterGroupManager().AddPrinterGroup("Labs"));
				Assert.Equal(0, new CPrinterGroupManager().AddPrinterGroup("Second Floor"));
			}))
			{
				Assert.True(window.WaitFor(m => ClientTests.Holds(m.PrinterTreeView.Nodes, "Second Floor"), 60));
				Assert.Equal("Labs", window.Do(m => m.PrinterTreeView.Nodes[1].Nodes[0].Text));
				// A first click selects the group (in-place editing turns on), a second opens the box, Esc ends it.
				window.Do(m =>
				{
					TreeNode labs = m.PrinterTreeView.Nodes[1].Nodes[0];
					m.PrinterTreeView.SelectedNode = labs;
					labs.BeginEdit();
					// Esc, as the tree's edit box takes it.
					Control box = m.PrinterTreeView.Controls[0];
					box.GetType().GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { new KeyEventArgs(Keys.Escape) });
				});
				Assert.True(window.WaitFor(m => !m.PrinterTreeView.LabelEdit, 30));
				window.Main.BeginInvoke(new MethodInvoker(ClientWindow.Field<MenuItem>(window.Main, "menuItem_Groups_Printer_Delete_Group").PerformClick));
				// The confirm box, a form of its own on the window's thread, is answered OK.
				Assert.True(window.WaitFor(m =>
				{
					foreach (Form form in Application.OpenForms)
					{
						if (form != m && form.Visible)
						{
							form.DialogResult = DialogResult.OK;
							return true;
						}
					}
					return false;
				}, 30));
				string groups = null;
				IUATRemotingServer server = (IUATRemotingServer)Activator.GetObject(typeof(IUATRemotingServer), RemotingServiceTests.SERVER_URL);
				Assert.True(window.WaitFor(m => server.GetPrinterGroups(out groups) == 0
					&& !(groups.Contains("<GroupName>Labs</GroupName>") && groups.Contains("<GroupName>Second Floor</GroupName>")), 30));
				Assert.Equal(0, server.GetPrinterGroups(out groups));
				Assert.Contains("<GroupName>Second Floor</GroupName>", groups);
				Assert.DoesNotContain("<GroupName>Labs</GroupName>", groups);
			}
		}
	}
}
