// Stand-in for the host program (the starter) that drives the component DRAVEVIO.MCSize.UI.AppInterface
// through the type library DRAVEVIODriveSizeLib2. It does the host's part and no more: it sets the
// registry values that the host's installer sets, starts the component with a new project (or the
// project file given on the command line), and answers the component's requests.
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using DRAVEVIODriveSizeLib2;

namespace Starter
{
	public class Starter : IMainComponent
	{
		private IAppInterface app;

		[STAThread]
		private static void Main(string[] args)
		{
			SetInstallerValues();
			Starter host = new Starter();
			host.app = (IAppInterface)Activator.CreateInstance(Type.GetType("DRAVEVIO.MCSize.UI.AppInterface, DRAVEVIO.MCSize.UI", true));
			IMainComponent callback = host;
			host.app.set_theMainComponent(ref callback);
			host.app.InitComponent();
			if (args.Length > 0)
				host.openProject(Path.GetFullPath(args[0]));
			else
				host.newProject();
			Application.Run();
		}

		public static void SetInstallerValues()
		{
			// What the installer writes under HKEY_LOCAL_MACHINE (ModifyRegistry reads value names in
			// upper case): the folder of DriveSize.exe.config, the database folders, and the default
			// units, which the Options dialog changes later.
			// The folder of this assembly (a test host's base directory may be another, or lack the
			// final separator).
			string bin = Path.GetDirectoryName(typeof(Starter).Assembly.Location) + Path.DirectorySeparatorChar;
			string key = @"SOFTWARE\DRAVEVIO Oy\DriveSize2\";
			// Each key is closed after writing: Mono shows a value to another open of the key only then.
			set(key + "Starter", "HOMEPATH", bin);
			set(key + @"Components\4.0\MCSize\Data", "CONNSTRING", bin + "system");
			set(key + @"Components\4.0\VsdSize\Data", "CONNSTRING", bin + "system");
			if (Registry.LocalMachine.OpenSubKey(key + @"Components\4.0\MCSize\Common")?.GetValue("METRIC") == null)
			{
				set(key + @"Components\4.0\MCSize\Common", "METRIC", "True");
				set(key + @"Components\4.0\MCSize\Common", "UNITNAME", "True");
			}
		}

		private static void set(string key, string name, string value)
		{
			using (RegistryKey k = Registry.LocalMachine.CreateSubKey(key))
				k.SetValue(name, value);
		}

		private void newProject()
		{
			string projType = "MCSize";
			app.NewProject(ref projType);
		}

		private void openProject(string file)
		{
			string path = Path.GetDirectoryName(file);
			string name = Path.GetFileName(file);
			string projType = "mdd";
			app.OpenProject(ref path, ref name, ref projType);
		}

		public void RegisterRequest(ref dsRequestEnum req, ref object param)
		{
			// The component hides its window after this call returns, so the answer waits for the
			// message loop.
			dsRequestEnum request = req;
			SynchronizationContext.Current.Post(delegate { answer(request); }, null);
		}

		private void answer(dsRequestEnum request)
		{
			switch (request)
			{
				case dsRequestEnum.dsOPEN:
					newProject();
					break;
				case dsRequestEnum.dsREQUEST:
					// Without a file the host's own start page would show; here that is a new project.
					OpenFileDialog dialog = new OpenFileDialog();
					dialog.Filter = "Project files (*.mdd)|*.mdd|All files (*.*)|*.*";
					if (dialog.ShowDialog() == DialogResult.OK)
						openProject(dialog.FileName);
					else
						newProject();
					break;
				case dsRequestEnum.dsCLOSE:
					Application.ExitThread();
					break;
			}
		}

		public void RegisterWindowPos(ref int top, ref int left, ref int height, ref int width)
		{
		}

		public void RegisterNewRecent(ref string FName, ref string Path)
		{
		}
	}
}
