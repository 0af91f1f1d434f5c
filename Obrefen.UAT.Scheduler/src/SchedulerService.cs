/*
 * Runs the scheduler as a Windows service. Main hands one instance to ServiceBase.Run, and the
 * service name comes from the same resource string the installer uses. OnStart creates a
 * CUATScheduler and starts its timer thread, and OnStop signals that scheduler's static events.
 */
using System.Configuration.Install;
using System.ServiceProcess;
using System.Reflection;
using System.IO;
namespace Obrefen.UAT.Scheduler
{
	public class SchedulerService : System.ServiceProcess.ServiceBase
	{
        private System.ComponentModel.Container components = null;
		public SchedulerService()
		{
			InitializeComponent();
		}
        
		static void Main()
		{
			System.ServiceProcess.ServiceBase[] ServicesToRun;
			ServicesToRun = new System.ServiceProcess.ServiceBase[] { new SchedulerService() };
			ServiceBase.Run(ServicesToRun);
		}

        /// <summary>
        /// The name must match the installed service name, which is read from the same resource
        /// string.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager rm = new System.Resources.ResourceManager("Obrefen.UAT.Scheduler.Scheduler", System.Reflection.Assembly.GetExecutingAssembly() );
            this.ServiceName = rm.GetString("UAT_SCHEDULER_SERVICE");
        }

        /// <summary>
        /// Dispose of objects that need it.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null)
                components.Dispose();

            base.Dispose( disposing );
        }		

		protected override void OnStart( string[] args )
		{
			// Set current directory
            Directory.SetCurrentDirectory( 
				Path.GetDirectoryName( Assembly.GetExecutingAssembly().Location) );

			CUATScheduler uatScheduler = new CUATScheduler();
			uatScheduler.StartTimerThread();
		}
 
		protected override void OnStop()
		{
			// The instance created in OnStart is not kept, so stopping goes through static events
			// instead.
			CUATScheduler.stopTimerEvent.Set();
			CUATScheduler.exitTimerEvent.Set();
		}
	}		
}
