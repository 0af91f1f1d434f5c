// A stand-in for a printer's web server, written from ServerCore's job-data download: serves the job-accounting XML file.
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace Obrefen.UAT.PrinterStandIn
{
	/// <summary>
	/// Answers GET /jobaccounting.xml with the job-log file as it is on disk (read at each
	/// request), and 404 for any other path.
	/// </summary>
	public class JobLogServer
	{
		/// <summary>The path the download asks for.</summary>
		public const string JOB_LOG_PATH = "/jobaccounting.xml";

		private HttpListener m_listener;
		private string m_jobLogFile;
		private Thread m_thread;

		/// <summary>
		/// Listens on http://address:port/ for the given job-log file.
		/// </summary>
		public JobLogServer(IPAddress address, int port, string jobLogFile)
		{
			m_jobLogFile = Path.GetFullPath(jobLogFile);
			m_listener = new HttpListener();
			m_listener.Prefixes.Add("http://" + address + ":" + port + "/");
		}

		/// <summary>
		/// Starts listening and serving on a background thread.
		/// </summary>
		public void Start()
		{
			m_listener.Start();
			m_thread = new Thread(new ThreadStart(Serve));
			m_thread.IsBackground = true;
			m_thread.Start();
		}

		/// <summary>
		/// Stops listening.
		/// </summary>
		public void Stop()
		{
			m_listener.Close();
		}

		private void Serve()
		{
			while(true)
			{
				HttpListenerContext context;
				try
				{
					context = m_listener.GetContext();
				}
				catch(Exception)
				{
					return;		// the listener was closed
				}
				try
				{
					HttpListenerResponse response = context.Response;
					if(context.Request.HttpMethod == "GET" && context.Request.Url.AbsolutePath == JOB_LOG_PATH && File.Exists(m_jobLogFile))
					{
						byte[] body = File.ReadAllBytes(m_jobLogFile);
						response.ContentType = "text/xml";
						response.ContentLength64 = body.Length;
						response.OutputStream.Write(body, 0, body.Length);
					}
					else
					{
						response.StatusCode = 404;
					}
					response.Close();
				}
				catch(Exception ex)
				{
					Console.Error.WriteLine("http: " + ex.Message);
				}
			}
		}
	}
}
