using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// A printer group with its printers: a model group (all printers of one model) or a group
	/// the user made. It keeps the default ToString: the client tells tree-node tags apart by
	/// their type name.
	/// </summary>
	public class CPrinterGroup
	{
		private string m_groupName = "";
		private bool m_isModelGroup;
		private string m_groupID = "";

		/// <summary>
		/// The printers of the group.
		/// </summary>
		public CPrinterCollection printerCollection = new CPrinterCollection();

		/// <summary>
		/// Creates an empty group.
		/// </summary>
		public CPrinterGroup()
		{
		}

		/// <summary>Group name (the model name for a model group).</summary>
		public string GroupName
		{
			get { return m_groupName; }
			set { m_groupName = value; }
		}

		/// <summary>True for a model group.</summary>
		public bool IsModelGroup
		{
			get { return m_isModelGroup; }
			set { m_isModelGroup = value; }
		}

		/// <summary>Group id.</summary>
		public string GroupID
		{
			get { return m_groupID; }
			set { m_groupID = value; }
		}
	}
}
