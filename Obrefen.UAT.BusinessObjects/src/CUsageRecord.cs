using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// One print job's usage (a JOB_ACC_TABLE row). The public properties are named as the table's
	/// columns: the client makes one grid column per property and writes the DAT header from them
	/// in declaration order (the order of the DAT fields). There is no PRINTER_NAME property; the
	/// client adds that column itself.
	/// </summary>
	public class CUsageRecord
	{
		private string m_macAddress = "";
		private string m_printerModel = "";
		private string m_ctConsuName = "";
		private string m_userName = "";
		private string m_jatProtocol = "";
		private string m_jatFileName = "";
		private string m_jatJobName = "";
		private string m_jatHostName = "";
		private uint m_jatSheetsPrinted;
		private uint m_jatSidesPrinted;
		private DateTime m_jatStartTime;
		private DateTime m_jatEndTime;
		private string m_jatMediaType = "";
		private string m_jatMediaSize = "";
		private double m_jatStdCyanUsed;
		private double m_jatStdMagentaUsed;
		private double m_jatStdYellowUsed;
		private double m_jatStdBlackUsed;
		private double m_jatStdMaintKitUsed;
		private double m_jatHiCapCyanUsed;
		private double m_jatHiCapMagentaUsed;
		private double m_jatHiCapYellowUsed;
		private double m_jatHiCapBlackUsed;
		private double m_jatHiCapMaintKitUsed;
		private int m_jatStaplesUsed;
		private double m_jatTotalJobCost;
		private double m_jatMediaCost;
		private string m_jatCustomType = "";

		/// <summary>
		/// Creates an empty record.
		/// </summary>
		public CUsageRecord()
		{
		}

		/// <summary>Printer MAC address.</summary>
		public string MAC_ADDRESS
		{
			get { return m_macAddress; }
			set { m_macAddress = value; }
		}

		/// <summary>Printer model.</summary>
		public string PRINTER_MODEL
		{
			get { return m_printerModel; }
			set { m_printerModel = value; }
		}

		/// <summary>Supply name (not in the DAT export).</summary>
		public string CT_CONSU_NAME
		{
			get { return m_ctConsuName; }
			set { m_ctConsuName = value; }
		}

		/// <summary>Job owner.</summary>
		public string USER_NAME
		{
			get { return m_userName; }
			set { m_userName = value; }
		}

		/// <summary>Protocol the job came by.</summary>
		public string JAT_PROTOCOL
		{
			get { return m_jatProtocol; }
			set { m_jatProtocol = value; }
		}

		/// <summary>Document file name.</summary>
		public string JAT_FILE_NAME
		{
			get { return m_jatFileName; }
			set { m_jatFileName = value; }
		}

		/// <summary>Job name.</summary>
		public string JAT_JOB_NAME
		{
			get { return m_jatJobName; }
			set { m_jatJobName = value; }
		}

		/// <summary>Sending host.</summary>
		public string JAT_HOST_NAME
		{
			get { return m_jatHostName; }
			set { m_jatHostName = value; }
		}

		/// <summary>Sheets printed.</summary>
		public uint JAT_SHEETS_PRINTED
		{
			get { return m_jatSheetsPrinted; }
			set { m_jatSheetsPrinted = value; }
		}

		/// <summary>Sides printed.</summary>
		public uint JAT_SIDES_PRINTED
		{
			get { return m_jatSidesPrinted; }
			set { m_jatSidesPrinted = value; }
		}

		/// <summary>Job start.</summary>
		public DateTime JAT_START_TIME
		{
			get { return m_jatStartTime; }
			set { m_jatStartTime = value; }
		}

		/// <summary>Job end.</summary>
		public DateTime JAT_END_TIME
		{
			get { return m_jatEndTime; }
			set { m_jatEndTime = value; }
		}

		/// <summary>Media type.</summary>
		public string JAT_MEDIA_TYPE
		{
			get { return m_jatMediaType; }
			set { m_jatMediaType = value; }
		}

		/// <summary>Media size.</summary>
		public string JAT_MEDIA_SIZE
		{
			get { return m_jatMediaSize; }
			set { m_jatMediaSize = value; }
		}

		/// <summary>Standard cyan used.</summary>
		public double JAT_STD_CYAN_USED
		{
			get { return m_jatStdCyanUsed; }
			set { m_jatStdCyanUsed = value; }
		}

		/// <summary>Standard magenta used.</summary>
		public double JAT_STD_MAGENTA_USED
		{
			get { return m_jatStdMagentaUsed; }
			set { m_jatStdMagentaUsed = value; }
		}

		/// <summary>Standard yellow used.</summary>
		public double JAT_STD_YELLOW_USED
		{
			get { return m_jatStdYellowUsed; }
			set { m_jatStdYellowUsed = value; }
		}

		/// <summary>Standard black used.</summary>
		public double JAT_STD_BLACK_USED
		{
			get { return m_jatStdBlackUsed; }
			set { m_jatStdBlackUsed = value; }
		}

		/// <summary>Standard maintenance kit used.</summary>
		public double JAT_STD_MAINT_KIT_USED
		{
			get { return m_jatStdMaintKitUsed; }
			set { m_jatStdMaintKitUsed = value; }
		}

		/// <summary>High-capacity cyan used.</summary>
		public double JAT_HI_CAP_CYAN_USED
		{
			get { return m_jatHiCapCyanUsed; }
			set { m_jatHiCapCyanUsed = value; }
		}

		/// <summary>High-capacity magenta used.</summary>
		public double JAT_HI_CAP_MAGENTA_USED
		{
			get { return m_jatHiCapMagentaUsed; }
			set { m_jatHiCapMagentaUsed = value; }
		}

		/// <summary>High-capacity yellow used.</summary>
		public double JAT_HI_CAP_YELLOW_USED
		{
			get { return m_jatHiCapYellowUsed; }
			set { m_jatHiCapYellowUsed = value; }
		}

		/// <summary>High-capacity black used.</summary>
		public double JAT_HI_CAP_BLACK_USED
		{
			get { return m_jatHiCapBlackUsed; }
			set { m_jatHiCapBlackUsed = value; }
		}

		/// <summary>High-capacity maintenance kit used.</summary>
		public double JAT_HI_CAP_MAINT_KIT_USED
		{
			get { return m_jatHiCapMaintKitUsed; }
			set { m_jatHiCapMaintKitUsed = value; }
		}

		/// <summary>Staples used.</summary>
		public int JAT_STAPLES_USED
		{
			get { return m_jatStaplesUsed; }
			set { m_jatStaplesUsed = value; }
		}

		/// <summary>Cost of the job.</summary>
		public double JAT_TOTAL_JOB_COST
		{
			get { return m_jatTotalJobCost; }
			set { m_jatTotalJobCost = value; }
		}

		/// <summary>Cost of the media.</summary>
		public double JAT_MEDIA_COST
		{
			get { return m_jatMediaCost; }
			set { m_jatMediaCost = value; }
		}

		/// <summary>Custom media type.</summary>
		public string JAT_CUSTOM_TYPE
		{
			get { return m_jatCustomType; }
			set { m_jatCustomType = value; }
		}
	}
}
