/*
 * Modal dialog that moves printers from a tree on the left into a chosen list on the right. Add,
 * by button or by double-click on the tree, walks the selected node. The list's Items and its Tag
 * collection are kept at matching indices, and Remove deletes from both.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Obrefen.UAT.BusinessObjects;

namespace Obrefen.UAT.Client
{
	/// <summary>
	/// Picks printers from a tree of printer groups. The caller fills DefaultPrintertreeView with
	/// group nodes (Tag CPrinterGroup) holding printer nodes (Tag CPrinter); after DialogResult.OK
	/// PrinterslistBox.Tag holds the chosen printers as a CPrinterCollection.
	/// </summary>
	public class TreeSelection : System.Windows.Forms.Form
	{
		/// <summary>
		/// The printers to choose from.
		/// </summary>
		public System.Windows.Forms.TreeView DefaultPrintertreeView;
		/// <summary>
		/// Names of the chosen printers; its Tag is the CPrinterCollection of those printers.
		/// </summary>
		public System.Windows.Forms.ListBox PrinterslistBox;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.Button buttonRemove;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		public TreeSelection()
		{
			InitializeComponent();
			// The Tag collection is created empty here and grows in step with
			// PrinterslistBox.Items.
			PrinterslistBox.Tag = new CPrinterCollection();
			if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
			{
				this.RightToLeft = RightToLeft.Yes;
				this.RightToLeftLayout = true;
				this.DefaultPrintertreeView.RightToLeftLayout = true;
			}
		}

		private void InitializeComponent()
		{
			this.DefaultPrintertreeView = new System.Windows.Forms.TreeView();
			this.PrinterslistBox = new System.Windows.Forms.ListBox();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.buttonRemove = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();

			this.DefaultPrintertreeView.Location = new Point(12, 12);
			this.DefaultPrintertreeView.Size = new Size(220, 260);
			this.DefaultPrintertreeView.HideSelection = false;
			this.DefaultPrintertreeView.Name = "DefaultPrintertreeView";
			this.DefaultPrintertreeView.DoubleClick += new System.EventHandler(this.buttonAdd_Click);

			this.buttonAdd.Location = new Point(242, 100);
			this.buttonAdd.Size = new Size(40, 23);
			this.buttonAdd.Text = ">";
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);

			this.buttonRemove.Location = new Point(242, 130);
			this.buttonRemove.Size = new Size(40, 23);
			this.buttonRemove.Text = "<";
			this.buttonRemove.Name = "buttonRemove";
			this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);

			this.PrinterslistBox.Location = new Point(292, 12);
			this.PrinterslistBox.Size = new Size(220, 260);
			this.PrinterslistBox.Name = "PrinterslistBox";

			this.buttonOK.Location = new Point(356, 282);
			this.buttonOK.Size = new Size(75, 23);
			this.buttonOK.Text = "OK";
			this.buttonOK.DialogResult = DialogResult.OK;
			this.buttonOK.Name = "buttonOK";

			this.buttonCancel.Location = new Point(437, 282);
			this.buttonCancel.Size = new Size(75, 23);
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";

			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(524, 317);
			this.Controls.Add(this.DefaultPrintertreeView);
			this.Controls.Add(this.buttonAdd);
			this.Controls.Add(this.buttonRemove);
			this.Controls.Add(this.PrinterslistBox);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Name = "TreeSelection";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Adds the selected printer, or every printer of the selected group or root, unless it
		/// is already chosen (same MAC address).
		/// </summary>
		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			if (DefaultPrintertreeView.SelectedNode != null)
			{
				AddPrinterNodes(DefaultPrintertreeView.SelectedNode);
			}
		}

		/// <summary>
		/// A node tagged CPrinter is a leaf that gets added. Any other node, whether a group, the
		/// root or one with a null Tag, recurses into its children. Duplicates are found by a
		/// linear MacAddress scan.
		/// </summary>
		private void AddPrinterNodes(TreeNode node)
		{
			if (node.Tag is CPrinter)
			{
				CPrinter printer = (CPrinter)node.Tag;
				CPrinterCollection chosen = (CPrinterCollection)PrinterslistBox.Tag;
				for (int index = 0; index < chosen.Count; index++)
				{
					if (chosen[index].MacAddress == printer.MacAddress)
						return;
				}
				// Adding to the collection and to Items in the same order keeps index i of each
				// pointing to the same printer.
				chosen.Add(printer);
				PrinterslistBox.Items.Add(printer.PrinterName);
			}
			else
			{
				foreach (TreeNode child in node.Nodes)
				{
					AddPrinterNodes(child);
				}
			}
		}

		private void buttonRemove_Click(object sender, System.EventArgs e)
		{
			// SelectedIndex is -1 when nothing is selected, so nothing is removed.
			int index = PrinterslistBox.SelectedIndex;
			if (index >= 0)
			{
				((CPrinterCollection)PrinterslistBox.Tag).RemoveAt(index);
				PrinterslistBox.Items.RemoveAt(index);
			}
		}
	}
}
