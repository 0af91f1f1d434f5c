using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Obrefen.UAT.UATMigration
{
    /// <summary>
    /// RunInstaller(true) lets installer tools find this class and call Install and Uninstall
    /// during setup.
    /// </summary>
    [RunInstaller (true)]
    public class MigrationInstaller : Installer
	{
		private System.ComponentModel.Container	components;

        /// <summary>
		/// Constructor
		/// </summary>
		public MigrationInstaller()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Install the class objects
        /// </summary>
        /// <param name="mySavedState"></param>
        public override void Install(IDictionary mySavedState)
        {
            // Child installers run first. If one of them throws, COM registration below is
            // skipped.
            base.Install(mySavedState);

            // Registration writes registry entries for the public COM-visible types in this
            // assembly. With no flags, no codebase entry is written.
            RegistrationServices regsrv = new RegistrationServices ();

            //Load the assembly.
            Assembly asm = Assembly.LoadFrom (Assembly.GetExecutingAssembly ().Location);
            
            //Register the types with COM and add needed registry entries.
            regsrv.RegisterAssembly (asm, AssemblyRegistrationFlags.None);
        }

        /// <summary>
        /// Uninstall the class objects
        /// </summary>
        /// <param name="mySavedState"></param>
        public override void Uninstall(IDictionary mySavedState)
        {
            // The base step is skipped when there is no saved state, but COM unregistration below
            // still runs.
            if (mySavedState != null)
            {
                base.Uninstall(mySavedState);
            }

            RegistrationServices regsrv = new RegistrationServices();
            
            //Load the current assembly.
            Assembly asm = Assembly.LoadFrom(Assembly.GetExecutingAssembly().Location);
            
            //Unregister the assembly.
            regsrv.UnregisterAssembly(asm);
        }

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components						= new System.ComponentModel.Container();
		}
	}
}
