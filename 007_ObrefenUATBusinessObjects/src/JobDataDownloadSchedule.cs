using System;
using System.IO;
using System.Xml.Serialization;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// A job data download schedule of a printer group ("" for all printers). Travels as the XML of
	/// SerializeDownloadSchedule (root JobDataDownloadSchedule).
	/// </summary>
	public class JobDataDownloadSchedule : UATSchedule
	{
		/// <summary>Printer group the schedule downloads; "" for all printers.</summary>
		public string printerGroupName = "";
		/// <summary>When it runs.</summary>
		public CDownloadScheduleOption scheduleOption = new CDownloadScheduleOption();

		/// <summary>
		/// Creates a schedule with a fresh scheduleOption.
		/// </summary>
		public JobDataDownloadSchedule()
		{
		}

		/// <summary>
		/// Returns the schedule as XML text.
		/// </summary>
		public static string SerializeDownloadSchedule(JobDataDownloadSchedule schedule)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(JobDataDownloadSchedule));
			StringWriter text = new StringWriter();
			serializer.Serialize(text, schedule);
			return text.ToString();
		}

		/// <summary>
		/// Reads a schedule from the XML text of SerializeDownloadSchedule; null or "" gives null.
		/// </summary>
		public static JobDataDownloadSchedule DeSerializeDownloadSchedule(string schedule)
		{
			if (schedule == null || schedule == "")
				return null;
			XmlSerializer serializer = new XmlSerializer(typeof(JobDataDownloadSchedule));
			StringReader reader = new StringReader(schedule);
			try
			{
				return (JobDataDownloadSchedule)serializer.Deserialize(reader);
			}
			finally
			{
				reader.Close();
			}
		}
	}
}
