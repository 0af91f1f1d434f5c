using System.ServiceProcess;
using System.Reflection;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
namespace Obrefen.UAT.RemotingService
{
	/// <summary>
	/// The service that publishes UATRemotingServer to the client and the scheduler.
	/// </summary>
	public class CUATRemotingService : System.ServiceProcess.ServiceBase
	{
		/// <summary>
		/// Port and object URI the callers name (UATClient.config, CUATScheduler).
		/// </summary>
		private const int SERVER_PORT = 8080;
		private const string SERVER_OBJECT_URI = "UATRemotingServer.rem";

		private HttpChannel m_channel = null;

		public CUATRemotingService()
		{
			InitializeComponent();
		}

		static void Main()
		{
			System.ServiceProcess.ServiceBase[] ServicesToRun;
			ServicesToRun = new System.ServiceProcess.ServiceBase[] { new CUATRemotingService() };
			ServiceBase.Run(ServicesToRun);
		}

		/// <summary>
		/// Same resource as UATRemotingServer, so the event log source matches.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager rm = new System.Resources.ResourceManager("Obrefen.UAT.RemotingService.CUATRemotingService", System.Reflection.Assembly.GetExecutingAssembly() );
			this.ServiceName = rm.GetString("SERVICE_NAME");
		}

		/// <summary>
		/// Moves to the executable's folder, where the configuration and database are, and
		/// publishes the server object.
		/// </summary>
		protected override void OnStart( string[] args )
		{
			Directory.SetCurrentDirectory( 
				Path.GetDirectoryName( Assembly.GetExecutingAssembly().Location) );

			m_channel = new HttpChannel( SERVER_PORT );
			ChannelServices.RegisterChannel( m_channel, false );
			RemotingConfiguration.RegisterWellKnownServiceType( typeof(UATRemotingServer), SERVER_OBJECT_URI, WellKnownObjectMode.SingleCall );
		}

		protected override void OnStop()
		{
			if( m_channel != null )
				ChannelServices.UnregisterChannel( m_channel );
		}
	}
}
