using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DRAVEVIO.MCSize.Globals;
using DRAVEVIO.MCSize.Project;
using DRAVEVIO.MCSize.UI;
using DRAVEVIODriveSizeLib2;
using Xunit;

namespace DRAVEVIO.MCSize.Tests
{
	[CollectionDefinition("app")]
	public class AppCollection : ICollectionFixture<AppFixture>
	{
	}

	/// <summary>
	/// The program as the host starts it, once for the whole run (the engine and the UI keep
	/// process-wide state): the installer's registry values, one AppInterface on a UI thread with
	/// this fixture as its IMainComponent, InitComponent. Beside it, the engine the way MainApp
	/// joins it (a ProjectInterface whose message boxes this fixture answers), for tests that work
	/// below the window. Each test starts its own new project: a new project initialises the engine
	/// again, as MainApp.NewProject does.
	/// </summary>
	public class AppFixture : IMainComponent, IDisposable
	{
		public readonly UiThread Ui = new UiThread();
		public readonly AppInterface App;
		public readonly List<dsRequestEnum> Requests = new List<dsRequestEnum>();

		public readonly ProjectInterface Engine = new ProjectInterface();
		/// <summary>The engine's message boxes, and the answer it gets to each.</summary>
		public readonly List<string> Messages = new List<string>();
		public DialogResult Answer = DialogResult.Yes;

		public AppFixture()
		{
			global::Starter.Starter.SetInstallerValues();
			App = Ui.Run(() =>
			{
				AppInterface app = new AppInterface();
				IMainComponent host = this;
				app.set_theMainComponent(ref host);
				app.InitComponent();
				return app;
			});
			Engine.ShowMsgBox += (prompt, title, buttons, errType) =>
			{
				Messages.Add(prompt);
				return Answer;
			};
			Engine.RaiseAction += (action, subAction, value) => { };
		}

		/// <summary>The engine's project model (ProjectInterface keeps it in a private field).</summary>
		public Configuration Config
		{
			get { return (Configuration)typeof(ProjectInterface).GetField("config", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Engine); }
		}

		/// <summary>The ProjectInterface that the window works on (ProjectBridge is internal).</summary>
		public ProjectInterface AppProject
		{
			get { return (ProjectInterface)typeof(AppInterface).Assembly.GetType("DRAVEVIO.MCSize.UI.ProjectBridge").GetField("ProjectInterface").GetValue(null); }
		}

		public void NewEngineProject(ProductType productType)
		{
			Messages.Clear();
			Answer = DialogResult.Yes;
			Assert.Equal(ReturnType.AllOK, Engine.InitProjectHandler());
			Assert.Equal(ReturnType.No_Error, Engine.NewProject(productType));
		}

		/// <summary>
		/// The host's NewProject, then the user's choice on the drive type form that the window
		/// opens from its timer; returns the main window once the form has closed.
		/// </summary>
		public MainApp StartNewProject(bool regenerative = false)
		{
			Ui.Run(() =>
			{
				string projType = "MCSize";
				App.NewProject(ref projType);
			});
			Assert.True(Ui.WaitFor(() => Application.OpenForms.OfType<SelectionForm>().Any()), "the drive type form did not open");
			Ui.Run(() =>
			{
				Form form = Application.OpenForms.OfType<SelectionForm>().Single();
				((RadioButton)Find(form, c => c.Text == (regenerative ? "Regenerative drive" : "Single drive"))).Checked = true;
				((Button)Find(form, c => c.Text == "&OK")).PerformClick();
			});
			Assert.True(Ui.WaitFor(() => !Application.OpenForms.OfType<SelectionForm>().Any()), "the drive type form did not close");
			return Ui.Run(() => Application.OpenForms.OfType<MainApp>().Single());
		}

		/// <summary>A click (left unless told) on the node, as the tree view gets it from the mouse.</summary>
		public static void Click(TreeView tree, TreeNode node, MouseButtons button = MouseButtons.Left)
		{
			Rectangle bounds = node.Bounds;
			typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(tree, new object[] { new MouseEventArgs(button, 1, bounds.X + 2, bounds.Y + bounds.Height / 2, 0) });
		}

		/// <summary>The project's value of a parameter, as GetUnitPar gives it.</summary>
		public static string Par(ProjectInterface project, string unitId, string parName)
		{
			string[,] values;
			Assert.Equal(ReturnType.AllOK, project.GetUnitPar(unitId, parName, out values));
			return values[0, 0];
		}

		public static string[,] Cell(string value)
		{
			return new string[,] { { value } };
		}

		/// <summary>
		/// Waits for a message box whose text holds the given part (Mono's message box form keeps
		/// its text in a field) and closes it with the answer.
		/// </summary>
		public void AnswerMessageBox(string textPart, DialogResult answer)
		{
			Func<Form> box = () => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm"
				&& ((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)).Contains(textPart));
			Assert.True(Ui.WaitFor(() => box() != null), "no message box with \"" + textPart + "\"");
			Ui.Run(() => { box().DialogResult = answer; });
		}

		/// <summary>The first control under parent, at any depth, that matches.</summary>
		public static Control Find(Control parent, Func<Control, bool> match)
		{
			foreach (Control child in parent.Controls)
			{
				if (match(child))
					return child;
				Control found = Find(child, match);
				if (found != null)
					return found;
			}
			return null;
		}

		public void RegisterRequest(ref dsRequestEnum req, ref object param)
		{
			Requests.Add(req);
		}

		public void RegisterWindowPos(ref int top, ref int left, ref int height, ref int width)
		{
		}

		public void RegisterNewRecent(ref string FName, ref string Path)
		{
		}

		public void Dispose()
		{
			Ui.Dispose();
		}

		/// <summary>The command of that text in the main window's menus.</summary>
		public static MenuItem Command(MainApp main, string text)
		{
			return main.Menu.MenuItems.Cast<MenuItem>().SelectMany(m => m.MenuItems.Cast<MenuItem>()).Single(m => m.Text == text);
		}

		/// <summary>
		/// Queues the click (the dialog it opens is modal) and waits for the dialog of that name;
		/// returns the dialog while it is open, null once it has closed.
		/// </summary>
		public Func<Form> Open(System.Action click, string dialogName)
		{
			Ui.Post(click);
			Func<Form> dialog = () => Application.OpenForms.Cast<Form>().SingleOrDefault(f => f.Name == dialogName);
			Assert.True(Ui.WaitFor(() => dialog() != null), dialogName + " did not open");
			return dialog;
		}

		/// <summary>A private field of a form or dialog (its controls are fields of the class).</summary>
		public static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}
	}
}
