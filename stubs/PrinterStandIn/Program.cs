// A stand-in for a network printer, written from ServerCore's discovery and job-data download: its entry point.
using System;
using System.Collections;
using System.Net;
using System.Threading;

namespace Obrefen.UAT.PrinterStandIn
{
	/// <summary>
	/// Starts the printer's SNMP agent and its job-log web server on one loopback address.
	/// Usage: PrinterStandIn.exe --ip 127.0.0.x --model M --sysoid 1.3.6... --name N --mac hh:hh:hh:hh:hh:hh
	///        --joblog file.xml [--community public] [--snmp-port 161] [--http-port 80] [--lifetime seconds]
	/// </summary>
	public class Program
	{
		/// <summary>
		/// Reads the options, serves until the lifetime ends (or the process is ended) and
		/// returns 0; returns 2 for a bad command line.
		/// </summary>
		public static int Main(string[] args)
		{
			Hashtable options = new Hashtable();
			for(int i = 0; i + 1 < args.Length; i += 2)
			{
				options[args[i]] = args[i + 1];
			}
			string[] required = new string[] { "--ip", "--model", "--sysoid", "--name", "--mac", "--joblog" };
			foreach(string name in required)
			{
				if(options[name] == null)
				{
					Console.Error.WriteLine("missing " + name);
					return 2;
				}
			}
			IPAddress address = IPAddress.Parse((string)options["--ip"]);
			// Only the loopback range is served: a stand-in must never answer on a real network.
			if(address.GetAddressBytes()[0] != 127)
			{
				Console.Error.WriteLine("the address must be in 127.0.0.0/8");
				return 2;
			}
			string community = options["--community"] != null ? (string)options["--community"] : "public";
			int snmpPort = options["--snmp-port"] != null ? Convert.ToInt32(options["--snmp-port"]) : 161;
			int httpPort = options["--http-port"] != null ? Convert.ToInt32(options["--http-port"]) : 80;
			int lifetime = options["--lifetime"] != null ? Convert.ToInt32(options["--lifetime"]) : Timeout.Infinite;

			SnmpAgent agent = new SnmpAgent(address, snmpPort, community, (string)options["--sysoid"],
				(string)options["--model"], (string)options["--name"], (string)options["--mac"]);
			JobLogServer web = new JobLogServer(address, httpPort, (string)options["--joblog"]);
			agent.Start();
			web.Start();
			Console.WriteLine("ready " + address + " snmp " + snmpPort + " http " + httpPort);
			Console.Out.Flush();
			Thread.Sleep(lifetime == Timeout.Infinite ? Timeout.Infinite : lifetime * 1000);
			web.Stop();
			agent.Stop();
			return 0;
		}
	}
}
