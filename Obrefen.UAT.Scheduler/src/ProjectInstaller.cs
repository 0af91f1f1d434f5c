using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Resources;
using System.Reflection;
using System.ServiceProcess;
using System.Security.Principal;

namespace Obrefen.UAT.Scheduler
{
	/// <summary>
	/// Summary description for ProjectInstaller.
	/// </summary>
	[RunInstaller(true)]
    public class ProjectInstaller : Installer
	{
        private ServiceProcessInstaller uatSchedulerProcessInstaller;
        private ServiceInstaller uatSchedulerInstaller;
		private System.ComponentModel.Container components = null;

		public ProjectInstaller()
		{
			InitializeComponent();
		}

		public override void Install( IDictionary stateSaver )
		{
			// A null or empty username falls back to LocalSystem; otherwise the User account set
			// in InitializeComponent stays.
			if( Context.Parameters[ "username" ] == null || Context.Parameters[ "username" ] == string.Empty )
			{
				// Default LocalSystem
				this.uatSchedulerProcessInstaller.Account = ServiceAccount.LocalSystem;
			}

			// The account must be chosen before the base install, which registers the service with
			// it.
			base.Install( stateSaver );
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}

			// Call base class
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			// Initialise the service installers
			this.uatSchedulerProcessInstaller = new ServiceProcessInstaller();
			this.uatSchedulerInstaller = new ServiceInstaller();

			// Account can be set to ServiceAccount.LocalSystem, ServiceAccount.LocalService,
			// ServiceAccount.NetworkService, or ServiceAccount.User. If ServiceAccount.User,
			// this is the default, then the username and password we will provide at install time
			// Note Microsoft suggest using the Network Service account for Windows XP and above
            this.uatSchedulerProcessInstaller.Account = ServiceAccount.User;

			// These are not needed, but set them anyway
			this.uatSchedulerProcessInstaller.Password = null;
			this.uatSchedulerProcessInstaller.Username = null;

			// Read the service name from the resource file
			ResourceManager rm = new ResourceManager( "Obrefen.UAT.Scheduler.Scheduler", System.Reflection.Assembly.GetExecutingAssembly() );
			this.uatSchedulerInstaller.ServiceName = rm.GetString( "UAT_SCHEDULER_SERVICE" );
			this.uatSchedulerInstaller.StartType = ServiceStartMode.Automatic;

			// Add the service installers to the project installer
			this.Installers.AddRange( new Installer[] { 
														this.uatSchedulerProcessInstaller,
														this.uatSchedulerInstaller
													  } );
        }
	}
}
