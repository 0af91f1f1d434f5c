using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Obrefen.UAT.BusinessObjects;

namespace Obrefen.UAT.Client
{
	/// <summary>
	/// Page of the Delete Report Schedule wizard: lists the report schedules and deletes the
	/// chosen one after the user confirms.
	/// </summary>
	public class ReportScheduleDeleteForm : WizardDeleteForm
	{
		#region Accessor for the Controller
		private CReportScheduleController CReportScheduleController
		{
			get
			{
				return (CReportScheduleController)Controller;
			}
		}
		#endregion

		protected override enErrorCodes LostConnectionCode
		{
			get { return enErrorCodes.SERVER_NOT_AVAILABLE; }
		}

		/// <summary>
		/// The schedule names from GetAllScheduledReportNames.
		/// </summary>
		protected override enErrorCodes GetNames(out string[] names)
		{
			enErrorCodes retval = this.CReportScheduleController.GetAllScheduledReportNames();
			names = CReportScheduleController.scheduledReportNames;
			return retval;
		}

		protected override enErrorCodes DeleteName(string name)
		{
			return this.CReportScheduleController.DeleteScheduledReport(name);
		}

		protected override void ShowPreviousStep()
		{
			this.CReportScheduleController.ShowPreviousStep();
		}

		protected override void CleanUp()
		{
			this.CReportScheduleController.CleanUp();
		}
	}
}
