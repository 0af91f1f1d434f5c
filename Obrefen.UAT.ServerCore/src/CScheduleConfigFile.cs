using System;
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using Obrefen.UAT.BusinessObjects;

namespace Obrefen.UAT.ServerCore
{
	/// <summary>
	/// The schedules file (Schedules.xml beside UAT.config): the discovery schedule, the report
	/// schedules by name and the job data download schedules by printer group name ("" = all
	/// printers). The scheduler reads it whole on every pass; the setters below store a
	/// schedule with its next occurrence worked out by CSchedulerConfig.
	/// </summary>
	[XmlRoot("schedules")]
	public class CScheduleConfigFile
	{
		/// <summary>
		/// The schedules file, in the working directory.
		/// </summary>
		public const string SCHEDULE_CONFIG_FILE = "Schedules.xml";

		/// <summary>
		/// Serialises the read-change-write of the file within this process.
		/// </summary>
		private static readonly object m_lock = new object();

		/// <summary>
		/// The one discovery schedule; never null.
		/// </summary>
		[XmlElement("discovery_schedule")]
		public DiscoverySchedule discoverySchedule;

		/// <summary>
		/// Report schedules; never null.
		/// </summary>
		[XmlArray("report_schedules"), XmlArrayItem("report_schedule")]
		public ReportSchedule[] ReportSchedules;

		/// <summary>
		/// Job data download schedules; never null.
		/// </summary>
		[XmlArray("download_schedules"), XmlArrayItem("download_schedule")]
		public JobDataDownloadSchedule[] JobDownloadSchedules;

		/// <summary>
		/// An empty file: a discovery schedule with no day set and no other schedule.
		/// </summary>
		public CScheduleConfigFile()
		{
			discoverySchedule = new DiscoverySchedule();
			ReportSchedules = new ReportSchedule[0];
			JobDownloadSchedules = new JobDataDownloadSchedule[0];
		}

		/// <summary>
		/// Reads the schedules file; a missing file reads as an empty one.
		/// </summary>
		public static CScheduleConfigFile DeSerializeScheduleConfigFile()
		{
			lock(m_lock)
			{
				return Read();
			}
		}

		/// <summary>
		/// Writes this object as the schedules file.
		/// </summary>
		public void SerializeScheduleConfigFile()
		{
			lock(m_lock)
			{
				Write(this);
			}
		}

		/// <summary>
		/// Replaces the discovery schedule, setting its next occurrence.
		/// </summary>
		public static void SaveDiscoverySchedule(DiscoverySchedule schedule)
		{
			schedule.nextOccurance = CSchedulerConfig.NextDiscovery(schedule, DateTime.Now);
			lock(m_lock)
			{
				CScheduleConfigFile file = Read();
				file.discoverySchedule = schedule;
				Write(file);
			}
		}

		/// <summary>
		/// The download schedule of a printer group ("" = all printers), or null.
		/// </summary>
		public static JobDataDownloadSchedule GetJobDataDownloadSchedule(string printerGroupName)
		{
			CScheduleConfigFile file = DeSerializeScheduleConfigFile();
			int index = file.FindJobDataDownloadSchedule(printerGroupName);
			return (index < 0) ? null : file.JobDownloadSchedules[index];
		}

		/// <summary>
		/// Stores the download schedule under its printerGroupName, replacing that group's
		/// schedule, with its next occurrence set.
		/// </summary>
		public static void SaveJobDataDownloadSchedule(JobDataDownloadSchedule schedule)
		{
			if(schedule.printerGroupName == null)
			{
				schedule.printerGroupName = "";
			}
			schedule.nextOccurance = CSchedulerConfig.NextJobDownload(schedule, DateTime.Now);
			lock(m_lock)
			{
				CScheduleConfigFile file = Read();
				file.JobDownloadSchedules = (JobDataDownloadSchedule[])Store(file.JobDownloadSchedules, file.FindJobDataDownloadSchedule(schedule.printerGroupName), schedule);
				Write(file);
			}
		}

		/// <summary>
		/// Moves a printer group's download schedule to a new group name, or drops it when
		/// newGroupName is null. Nothing happens if the group has none.
		/// </summary>
		public static void RenameJobDataDownloadSchedule(string printerGroupName, string newGroupName)
		{
			lock(m_lock)
			{
				CScheduleConfigFile file = Read();
				int index = file.FindJobDataDownloadSchedule(printerGroupName);
				if(index < 0)
				{
					return;
				}
				ArrayList list = new ArrayList(file.JobDownloadSchedules);
				if(newGroupName == null)
				{
					list.RemoveAt(index);
				}
				else
				{
					file.JobDownloadSchedules[index].printerGroupName = newGroupName;
				}
				file.JobDownloadSchedules = (JobDataDownloadSchedule[])list.ToArray(typeof(JobDataDownloadSchedule));
				Write(file);
			}
		}

		/// <summary>
		/// Turns off every download schedule.
		/// </summary>
		public static void DisableJobDataDownloadSchedules()
		{
			lock(m_lock)
			{
				CScheduleConfigFile file = Read();
				foreach(JobDataDownloadSchedule schedule in file.JobDownloadSchedules)
				{
					schedule.scheduleOption.enable = false;
				}
				Write(file);
			}
		}

		/// <summary>
		/// Stores a report schedule under its reportScheduleName, replacing a schedule of that
		/// name, with its next occurrence set; ERR_INVALID_PARAMETER when it has no name. For
		/// Reports.
		/// </summary>
		public static int SaveReportSchedule(ReportSchedule schedule)
		{
			if(schedule.reportScheduleName == null || schedule.reportScheduleName == "")
			{
				return (int)ERRORCODES.ERR_INVALID_PARAMETER;
			}
			schedule.nextOccurance = CSchedulerConfig.NextReport(schedule, DateTime.Now);
			lock(m_lock)
			{
				CScheduleConfigFile file = Read();
				file.ReportSchedules = (ReportSchedule[])Store(file.ReportSchedules, file.FindReportSchedule(schedule.reportScheduleName), schedule);
				Write(file);
			}
			return 0;
		}

		/// <summary>
		/// The report schedule of that name, or null. For Reports.
		/// </summary>
		public static ReportSchedule GetReportSchedule(string reportScheduleName)
		{
			CScheduleConfigFile file = DeSerializeScheduleConfigFile();
			int index = file.FindReportSchedule(reportScheduleName);
			return (index < 0) ? null : file.ReportSchedules[index];
		}

		/// <summary>
		/// Deletes the report schedule of that name; false if there is none. For Reports.
		/// </summary>
		public static bool DeleteReportSchedule(string reportScheduleName)
		{
			lock(m_lock)
			{
				CScheduleConfigFile file = Read();
				int index = file.FindReportSchedule(reportScheduleName);
				if(index < 0)
				{
					return false;
				}
				ArrayList list = new ArrayList(file.ReportSchedules);
				list.RemoveAt(index);
				file.ReportSchedules = (ReportSchedule[])list.ToArray(typeof(ReportSchedule));
				Write(file);
				return true;
			}
		}

		/// <summary>
		/// The names of all report schedules, in stored order. For Reports.
		/// </summary>
		public static string[] GetReportScheduleNames()
		{
			CScheduleConfigFile file = DeSerializeScheduleConfigFile();
			string[] names = new string[file.ReportSchedules.Length];
			for(int index = 0; index < names.Length; index++)
			{
				names[index] = file.ReportSchedules[index].reportScheduleName;
			}
			return names;
		}

		/// <summary>
		/// Writes back the next occurrences of schedules the scheduler ran: the discovery
		/// schedule, download schedules by group and report schedules by name. Schedules deleted
		/// meanwhile stay deleted.
		/// </summary>
		internal static void UpdateNextOccurrences(UATSchedule[] schedules)
		{
			lock(m_lock)
			{
				CScheduleConfigFile file = Read();
				foreach(UATSchedule schedule in schedules)
				{
					if(schedule is DiscoverySchedule)
					{
						file.discoverySchedule.nextOccurance = schedule.nextOccurance;
					}
					else if(schedule is JobDataDownloadSchedule)
					{
						int index = file.FindJobDataDownloadSchedule(((JobDataDownloadSchedule)schedule).printerGroupName);
						if(index >= 0)
						{
							file.JobDownloadSchedules[index].nextOccurance = schedule.nextOccurance;
						}
					}
					else if(schedule is ReportSchedule)
					{
						int index = file.FindReportSchedule(((ReportSchedule)schedule).reportScheduleName);
						if(index >= 0)
						{
							file.ReportSchedules[index].nextOccurance = schedule.nextOccurance;
						}
					}
				}
				Write(file);
			}
		}

		private int FindJobDataDownloadSchedule(string printerGroupName)
		{
			string name = (printerGroupName == null) ? "" : printerGroupName;
			for(int index = 0; index < JobDownloadSchedules.Length; index++)
			{
				string stored = JobDownloadSchedules[index].printerGroupName;
				if(((stored == null) ? "" : stored) == name)
				{
					return index;
				}
			}
			return -1;
		}

		private int FindReportSchedule(string reportScheduleName)
		{
			for(int index = 0; index < ReportSchedules.Length; index++)
			{
				if(ReportSchedules[index].reportScheduleName == reportScheduleName)
				{
					return index;
				}
			}
			return -1;
		}

		/// <summary>
		/// A copy of the schedules with schedule at index, or added at the end when index is -1.
		/// </summary>
		private static Array Store(Array schedules, int index, object schedule)
		{
			ArrayList list = new ArrayList(schedules);
			if(index < 0)
			{
				list.Add(schedule);
			}
			else
			{
				list[index] = schedule;
			}
			return list.ToArray(schedules.GetType().GetElementType());
		}

		private static CScheduleConfigFile Read()
		{
			if(!File.Exists(SCHEDULE_CONFIG_FILE))
			{
				return new CScheduleConfigFile();
			}
			CScheduleConfigFile file = (CScheduleConfigFile)CXmlSettingsFile.Read(typeof(CScheduleConfigFile), SCHEDULE_CONFIG_FILE, enErrorCodes.UATERR_READ_SCHEDULES_FILE);
			if(file.discoverySchedule == null)
			{
				file.discoverySchedule = new DiscoverySchedule();
			}
			return file;
		}

		private static void Write(CScheduleConfigFile file)
		{
			CXmlSettingsFile.Write(typeof(CScheduleConfigFile), SCHEDULE_CONFIG_FILE, file, enErrorCodes.UATERR_READ_SCHEDULES_FILE);
		}
	}
}
