using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Obrefen.UAT.Tests
{
	/// <summary>
	/// Runs stubs/PrinterStandIn (under mono) on a loopback address for a test, with the SNMP and
	/// HTTP ports that the test's SNMPSettings.xml names; Dispose ends it. It ends by itself after
	/// two minutes in any case.
	/// </summary>
	public sealed class PrinterStandInProcess : IDisposable
	{
		private readonly Process m_process;

		/// <summary>
		/// Ports free enough for one test run: the same for every stand-in of the run.
		/// </summary>
		public static readonly int SnmpPort = 20000 + new Random().Next(10000), HttpPort = SnmpPort + 10000;

		/// <summary>
		/// The stand-in's folder in the repository.
		/// </summary>
		public static string Folder()
		{
			string root = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(root, "Directory.Build.props")))
				root = Path.GetDirectoryName(root);
			return Path.Combine(root, "stubs", "PrinterStandIn");
		}

		/// <summary>
		/// The sample job-accounting file (three jobs: Mon 2, Wed 4 and Sat 7 March 2026).
		/// </summary>
		public static string SampleJobLog
		{
			get { return Path.Combine(Folder(), "SampleJobLog.xml"); }
		}

		/// <summary>
		/// Starts the stand-in and waits (up to 20 s) until it serves.
		/// </summary>
		public PrinterStandInProcess(string ip, string model, string sysObjectID, string name, string mac, string jobLog)
		{
			string exe = Path.Combine(Folder(), "bin", "Debug", "PrinterStandIn.exe");
			ProcessStartInfo info = new ProcessStartInfo("mono", string.Format(
				"\"{0}\" --ip {1} --model \"{2}\" --sysoid {3} --name \"{4}\" --mac {5} --joblog \"{6}\" --snmp-port {7} --http-port {8} --lifetime 120",
				exe, ip, model, sysObjectID, name, mac, jobLog, SnmpPort, HttpPort));
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			m_process = Process.Start(info);
			ManualResetEvent ready = new ManualResetEvent(false);
			m_process.OutputDataReceived += delegate(object sender, DataReceivedEventArgs e)
			{
				if (e.Data != null && e.Data.StartsWith("ready"))
					ready.Set();
			};
			m_process.BeginOutputReadLine();
			if (!ready.WaitOne(20000))
			{
				Dispose();
				throw new InvalidOperationException("the printer stand-in did not start");
			}
		}

		/// <summary>
		/// Writes SNMPSettings.xml in the working directory with the stand-ins' ports.
		/// </summary>
		public static void WriteSettings(string community, bool csvEnabled)
		{
			File.WriteAllText("SNMPSettings.xml", string.Format(
				"<snmp_settings><community_name>{0}</community_name><csv_folder>CSVData</csv_folder><csv_enabled>{1}</csv_enabled>"
				+ "<snmp_port>{2}</snmp_port><http_port>{3}</http_port></snmp_settings>",
				community, csvEnabled ? "true" : "false", SnmpPort, HttpPort));
		}

		/// <summary>
		/// Ends the stand-in.
		/// </summary>
		public void Dispose()
		{
			try
			{
				if (!m_process.HasExited)
					m_process.Kill();
				m_process.WaitForExit(5000);
			}
			catch (InvalidOperationException)
			{
			}
		}
	}
}
