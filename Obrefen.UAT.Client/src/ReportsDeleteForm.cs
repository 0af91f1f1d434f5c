using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Obrefen.UAT.BusinessObjects;

namespace Obrefen.UAT.Client
{
	/// <summary>
	/// Page of the Delete Report wizard: lists the saved reports and deletes the chosen one after
	/// the user confirms.
	/// </summary>
	public class ReportsDeleteForm : WizardDeleteForm
	{
		#region Accessor for the Controller
		private CReportsController CReportsController
		{
			get
			{
				return (CReportsController)Controller;
			}
		}
		#endregion

		protected override enErrorCodes LostConnectionCode
		{
			get { return enErrorCodes.CONNECT_TO_REMOTE_FAILED; }
		}

		/// <summary>
		/// The report names from GetAllReportNames.
		/// </summary>
		protected override enErrorCodes GetNames(out string[] names)
		{
			enErrorCodes retval = this.CReportsController.GetAllReportNames();
			names = CReportsController.reportNames;
			return retval;
		}

		protected override enErrorCodes DeleteName(string name)
		{
			return this.CReportsController.DeleteReport(name);
		}

		protected override void ShowPreviousStep()
		{
			this.CReportsController.ShowPreviousStep();
		}

		protected override void CleanUp()
		{
			this.CReportsController.CleanUp();
		}
	}
}
