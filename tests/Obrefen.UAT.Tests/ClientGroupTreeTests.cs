using System;
using System.Reflection;
using System.Windows.Forms;
using Obrefen.UAT.Client;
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
				Assert.True(window.WaitFor(AnswerBox, 30));
				Assert.True(window.WaitFor(m => !(Groups().Contains("<GroupName>Labs</GroupName>") && Groups().Contains("<GroupName>Second Floor</GroupName>")), 30));
				string groups = Groups();
				Assert.Contains("<GroupName>Second Floor</GroupName>", groups);
				Assert.DoesNotContain("<GroupName>Labs</GroupName>", groups);
			}
		}

		/// <summary>
		/// A custom group renamed in place by a second click (a selected group's label opened for editing, as the
		/// tree does on that click) is renamed: no group of the new name is added beside the old one.
		/// </summary>
		[Fact]
		public void SecondClickRenameRenamesTheGroup()
		{
			using (ClientWindow window = new ClientWindow(() => Assert.Equal(0, new CPrinterGroupManager().AddPrinterGroup("Labs"))))
			{
				Assert.True(window.WaitFor(m => ClientTests.Holds(m.PrinterTreeView.Nodes, "Labs"), 60));
				window.Do(m =>
				{
					TreeNode labs = m.PrinterTreeView.Nodes[1].Nodes[0];
					m.PrinterTreeView.SelectedNode = labs;
					labs.BeginEdit();
					Type(m, "Lab Rooms");
				});
				Assert.True(window.WaitFor(m => ClientTests.Holds(m.PrinterTreeView.Nodes, "Lab Rooms"), 30));
				string groups = Groups();
				Assert.Contains("<GroupName>Lab Rooms</GroupName>", groups);
				Assert.DoesNotContain("<GroupName>Labs</GroupName>", groups);
			}
		}

		/// <summary>
		/// A new group given the name of an existing one: the error is shown and the edit reopens on the empty node;
		/// the next name typed into it is stored, and the tree holds the stored groups only.
		/// </summary>
		[Fact]
		public void AfterADuplicateNameTheReopenedEditTakesAnotherName()
		{
			using (ClientWindow window = new ClientWindow(() => Assert.Equal(0, new CPrinterGroupManager().AddPrinterGroup("Labs"))))
			{
				Assert.True(window.WaitFor(m => ClientTests.Holds(m.PrinterTreeView.Nodes, "Labs"), 60));
				window.Do(m =>
				{
					m.PrinterTreeView.SelectedNode = m.PrinterTreeView.Nodes[1];
					ClientWindow.Field<MenuItem>(m, "menuItem_Groups_Printer_Add_Group").PerformClick();
				});
				// The error box is modal, so the name is typed by a step that is not waited for.
				window.Main.BeginInvoke(new MethodInvoker(() => Type(window.Main, "Labs")));
				Assert.True(window.WaitFor(AnswerBox, 30));
				Assert.True(window.WaitFor(m => m.PrinterTreeView.Controls[0].Visible, 30));
				window.Do(m => Type(m, "Annex"));
				Assert.True(window.WaitFor(m => ClientTests.Holds(m.PrinterTreeView.Nodes, "Annex"), 30));
				Assert.Equal("Annex Labs", window.Do(m =>
				{
					string names = "";
					foreach (TreeNode node in m.PrinterTreeView.Nodes[1].Nodes)
						names += " " + node.Text;
					return names.Trim();
				}));
				Assert.Equal(3, Groups().Split(new string[] { "<GroupName>" }, StringSplitOptions.None).Length);
			}
		}

		/// <summary>
		/// Types text into the tree's open label-edit box and ends the edit with Enter, as the box takes them.
		/// </summary>
		private static void Type(CUATMainForm m, string text)
		{
			Control box = m.PrinterTreeView.Controls[0];
			box.Text = text;
			box.GetType().GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { new KeyEventArgs(Keys.Return) });
		}

		/// <summary>
		/// Answers OK to a message box (a form of its own on the window's thread) when one is open.
		/// </summary>
		internal static bool AnswerBox(CUATMainForm m)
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
		}

		/// <summary>
		/// The stored printer groups, as the server lists them.
		/// </summary>
		private static string Groups()
		{
			string groups;
			IUATRemotingServer server = (IUATRemotingServer)Activator.GetObject(typeof(IUATRemotingServer), RemotingServiceTests.SERVER_URL);
			Assert.Equal(0, server.GetPrinterGroups(out groups));
			return groups;
		}
	}
}
