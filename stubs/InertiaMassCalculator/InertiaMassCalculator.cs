// Stand-in for InertiaMassCalculator.exe, the mass moment of inertia tool that InertiaProvider
// (008) starts and waits for. The user enters the mass and radius of a solid cylinder; OK puts
// "Mass moment of inertia = <J> kg-m²" on the clipboard (value at word 5, unit at word 6, as
// InertiaProvider reads it back), Cancel leaves the clipboard alone so the value is kept.
// The current value that InertiaProvider copies to the clipboard is not read: its owner waits for
// this program, so on X11 nobody would serve the request. Likewise an X11 selection ends with
// its owner, so the answer is held by a copy of this program started with /hold, which stays
// for a few seconds after this one has ended.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace InertiaMassCalculator
{
	internal class InertiaMassCalculator : Form
	{
		private TextBox txtMass = new TextBox();
		private TextBox txtRadius = new TextBox();
		private Label lblInertia = new Label();
		private Button btnOK = new Button();
		private Button btnCancel = new Button();

		[STAThread]
		private static void Main(string[] args)
		{
			if (args.Length == 2 && args[0] == "/hold")
			{
				Clipboard.SetDataObject(args[1], false);
				Application.DoEvents();
				Console.WriteLine();
				Timer timer = new Timer();
				timer.Interval = 10000;
				timer.Tick += delegate { Application.ExitThread(); };
				timer.Start();
				Application.Run();
				return;
			}
			Application.Run(new InertiaMassCalculator());
		}

		private InertiaMassCalculator()
		{
			Text = "Mass moment of inertia";
			ClientSize = new Size(300, 165);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			addRow("Solid cylinder, J = m r² / 2", null, 10);
			addRow("Mass [kg]", txtMass, 40);
			addRow("Radius [m]", txtRadius, 70);
			addRow("J [kg-m²]", lblInertia, 100);
			btnOK.Text = "OK";
			btnOK.SetBounds(130, 132, 75, 23);
			btnOK.Click += new EventHandler(ok);
			btnCancel.Text = "Cancel";
			btnCancel.SetBounds(215, 132, 75, 23);
			btnCancel.Click += delegate { Close(); };
			Controls.AddRange(new Control[] { btnOK, btnCancel });
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			txtMass.TextChanged += new EventHandler(compute);
			txtRadius.TextChanged += new EventHandler(compute);
		}

		private void addRow(string text, Control field, int top)
		{
			Label label = new Label();
			label.Text = text;
			label.SetBounds(10, top + 3, field == null ? 280 : 110, 20);
			Controls.Add(label);
			if (field != null)
			{
				field.SetBounds(130, top, 160, 20);
				Controls.Add(field);
			}
		}

		private void compute(object sender, EventArgs e)
		{
			double mass, radius;
			lblInertia.Text = double.TryParse(txtMass.Text, out mass) && double.TryParse(txtRadius.Text, out radius)
				? (mass * radius * radius / 2).ToString("G6") : string.Empty;
		}

		private void ok(object sender, EventArgs e)
		{
			if (lblInertia.Text.Length == 0)
			{
				MessageBox.Show("Enter the mass and the radius as numbers.", Text);
				return;
			}
			ProcessStartInfo hold = new ProcessStartInfo(Application.ExecutablePath, "/hold \"Mass moment of inertia = " + lblInertia.Text + " kg-m²\"");
			hold.UseShellExecute = false;
			hold.RedirectStandardOutput = true;
			// The holder answers with a line once the clipboard is its own.
			Process.Start(hold).StandardOutput.ReadLine();
			Close();
		}
	}
}
