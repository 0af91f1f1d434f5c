/*
 * Shows a splash form whose progress bar is advanced by a 250 ms timer until HideSplash is set,
 * possibly from another thread, and the next tick closes the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace Obrefen.UAT.Client
{
	/// <summary>
	/// Summary description for SplashScreen.
	/// </summary>
	public class SplashScreen : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox pictureBox2;
		public System.Windows.Forms.ProgressBar progressBarInitialize; 
		public System.Windows.Forms.Label labelInitializing;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Read and written through HideSplash, which locks the form.
		/// </summary>
		public bool m_HideSplash = false;
        private CUATClientController Controller = CUATClientController.GetInstance();

		public SplashScreen()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashScreen));
            this.progressBarInitialize = new System.Windows.Forms.ProgressBar();
            this.labelInitializing = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // progressBarInitialize
            // 
            resources.ApplyResources(this.progressBarInitialize, "progressBarInitialize");
            this.progressBarInitialize.Name = "progressBarInitialize";
            this.progressBarInitialize.Step = 5;
            // 
            // labelInitializing
            // 
            this.labelInitializing.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelInitializing, "labelInitializing");
            this.labelInitializing.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.labelInitializing.Name = "labelInitializing";
            this.labelInitializing.Click += new System.EventHandler(this.labelInitializing_Click);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // SplashScreen
            // 
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.progressBarInitialize);
            this.Controls.Add(this.labelInitializing);
            this.Controls.Add(this.pictureBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SplashScreen";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.SplashScreen_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		private void SplashScreen_Load(object sender, System.EventArgs e)
		{
			// reset button colors to XPStyle
			Controller.SetFormsToXPStyle(this.Controls);

			// Every 250 ms the bar moves one step of 5, so it cycles through its range and wraps
			// to 0 at 100.
			System.Windows.Forms.Timer timer1 = new System.Windows.Forms.Timer();
			timer1.Tick += new EventHandler(Timer_Tick);
			timer1.Interval = 250;  // in milisecond.
			timer1.Start();

		}

		private void Timer_Tick(Object sender,EventArgs e)
		{

			if (progressBarInitialize.Value < 100)
			{
				progressBarInitialize.PerformStep();
			}
			else
			{
				progressBarInitialize.Value = 0; 
			}

			// Polled on each tick, so the form closes within about 250 ms of HideSplash being set.
			if (HideSplash)
			{
				progressBarInitialize.Dispose();
				this.Close();
			}
		}

		public bool HideSplash
		{
			get
			{
				// Locking the form lets a thread other than the UI thread set the flag while ticks
				// read it.
				lock(this) 
				{                
					return m_HideSplash;
				}
			}
			set
			{
				lock(this) 
				{                
					m_HideSplash = value;
				}
			}
		}

		private void labelInitializing_Click(object sender, System.EventArgs e)
		{
		
		}
	}
}
