using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Obrefen.UAT.Client;

namespace Obrefen.UAT.Tests
{
	/// <summary>
	/// The client's main window on a UI thread of its own (under Xvfb in CI), against the server on loopback,
	/// in a fresh server folder. The client and the server both work in the folder of their assemblies (the
	/// tests' folder), so the server folder's files are copied there before the window opens.
	/// <code>using (var w = new ClientWindow(() => ...import...)) { w.Do(m => ...); w.WaitFor(m => ..., 60); }</code>
	/// </summary>
	public sealed class ClientWindow : IDisposable
	{
		private readonly ServerFolder m_folder;
		private readonly Thread m_ui;
		private readonly ManualResetEvent m_loaded = new ManualResetEvent(false);

		/// <summary>
		/// The main window, once its Load has run.
		/// </summary>
		public CUATMainForm Main { get; private set; }

		/// <summary>
		/// The repository's root folder.
		/// </summary>
		public static string Repo
		{
			get
			{
				string repo = AppDomain.CurrentDomain.BaseDirectory;
				while (!File.Exists(Path.Combine(repo, "Directory.Build.props")))
					repo = Path.GetDirectoryName(repo);
				return repo;
			}
		}

		/// <summary>
		/// Makes the server folder, runs prepare in it (usage data to import, say), starts the server and opens
		/// the main window.
		/// </summary>
		public ClientWindow(Action prepare)
		{
			m_folder = new ServerFolder();
			if (prepare != null)
				prepare();
			string here = AppDomain.CurrentDomain.BaseDirectory;
			foreach (string file in Directory.GetFiles(m_folder.Path))
				File.Copy(file, Path.Combine(here, Path.GetFileName(file)), true);
			File.Copy(Path.Combine(Repo, "Obrefen.UAT.Client", "UATClient.config"), Path.Combine(here, "UATClient.config"), true);
			RemotingServiceTests.Start();
			// As the program runs: in its own folder (the client's controller, made once a process, moves there once).
			Environment.CurrentDirectory = here;
			m_ui = new Thread(delegate ()
			{
				Main = new CUATMainForm();
				// Runs after the form's own Load handler, which fills the trees.
				Main.Load += delegate { m_loaded.Set(); };
				Application.Run(Main);
			});
			m_ui.SetApartmentState(ApartmentState.STA);
			// A window that never opens fails the test instead of keeping the run alive.
			m_ui.IsBackground = true;
			m_ui.Start();
			if (!m_loaded.WaitOne(TimeSpan.FromSeconds(120)))
				throw new TimeoutException("The main window did not load.");
		}

		/// <summary>
		/// Runs a step on the window's thread and returns its result. Posted with BeginInvoke: under Mono the
		/// form's Invoke runs a step on the calling thread while the form has not yet recorded the thread that
		/// made its window.
		/// </summary>
		public T Do<T>(Func<CUATMainForm, T> step)
		{
			return (T)Main.EndInvoke(Main.BeginInvoke(step, Main));
		}

		/// <summary>
		/// Runs a step on the window's thread.
		/// </summary>
		public void Do(Action<CUATMainForm> step)
		{
			Main.EndInvoke(Main.BeginInvoke(step, Main));
		}

		/// <summary>
		/// Waits until condition, run on the window's thread, holds; false when it does not within seconds.
		/// </summary>
		public bool WaitFor(Func<CUATMainForm, bool> condition, int seconds)
		{
			DateTime end = DateTime.Now.AddSeconds(seconds);
			while (!Do(condition))
			{
				if (DateTime.Now > end)
					return false;
				Thread.Sleep(250);
			}
			return true;
		}

		/// <summary>
		/// A field of the form (or any object) by name, private ones too.
		/// </summary>
		public static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(owner);
		}

		/// <summary>
		/// Closes the window and deletes the server folder.
		/// </summary>
		public void Dispose()
		{
			if (Main != null && Main.IsHandleCreated)
				Main.BeginInvoke(new MethodInvoker(Main.Close));
			m_ui.Join(TimeSpan.FromSeconds(30));
			m_folder.Dispose();
		}
	}
}
