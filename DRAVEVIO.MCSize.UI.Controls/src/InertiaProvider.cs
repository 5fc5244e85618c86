using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Diagnostics;
using System.Reflection;

namespace DRAVEVIO.MCSize.UI.Controls {
	/// <summary>
	/// This user control provides UI for end user to enter the
	/// deviceInertia. It has a button besides the text box to launch
	/// the Deriving Moment of Inertia tool to help user derive the deviceInertia.
	/// The control only accepts Real/Float kind of values to be entered
	/// and empty string, if any other value is entered, the control gives
	/// a MessageBox error to the end user omitting any keypress except
	/// empty/Real Value, This assumption is taken based on the Control behavior
	/// implemented in mdCalcClass.exe
	/// </summary>
	public class InertiaProvider : UserControl {		
		private MyTextBox txtInertia;
		private Button btnInertia;
		private ToolTip inertiaToolTip;
		private System.ComponentModel.IContainer components;
		private ValidateKeyPress validateKeyPress;
		private InertiaValueChanged textBoxValueChange;
		private static Image inertiaImage;
		/// <summary>
		/// Static constructor, initializes the Resource Manager
		/// and loads the Inertia image
		/// </summary>
		static InertiaProvider() {
			// The resources are looked up by this type's name, so the image is loaded once and
			// shared by every instance of the control.
			ResourceManager rm = new ResourceManager(typeof(InertiaProvider));
			inertiaImage = (Image)rm.GetObject("btnInertia.Image");
		}

		/// <summary>
		/// The event which is raised by the control when the
		/// any key is pressed, which is not a real number, the raised event
		/// has an event handler to check if the entered value is real number
		/// or empty string, if any value other than that is entered
		/// a MessageBox is raised to the end user
		/// </summary>
		public event ValidateKeyPress InertiaKeyPress {
			add {
				validateKeyPress += value;
			}
			remove {
				validateKeyPress -= value;
			}
		}

		/// <summary>
		/// The event which is raised when the value in the textbox is changed
		/// This event is used in Moment of Inertia UI
		/// </summary>
		public event InertiaValueChanged TextBoxValueChange {
			add { textBoxValueChange += value; }
			remove { textBoxValueChange -= value; }
		}
		/// <summary>
		/// Inertia User Control
		/// </summary>
		public InertiaProvider() {
			InitializeComponent();
			btnInertia.Image = inertiaImage;	
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.txtInertia = new MyTextBox();
			this.btnInertia = new System.Windows.Forms.Button();
			this.inertiaToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// txtInertia
			// 
			this.txtInertia.Location = new System.Drawing.Point(0, 0);
            this.txtInertia.DisabledForeColor = Color.Black;
			this.txtInertia.MaxLength = 8;
			this.txtInertia.Name = "txtInertia";
			this.txtInertia.Size = new System.Drawing.Size(64, 20);
			this.txtInertia.TabIndex = 1;
			this.txtInertia.Text = "0.001";
			this.inertiaToolTip.SetToolTip(this.txtInertia, "Inertia Calculator");
			this.txtInertia.KeyPress += new KeyPressEventHandler(this.checkKeyPress);
			this.txtInertia.Leave += new EventHandler(this.textLeaveFocus);
			// 
			// btnInertia
			// 
			this.btnInertia.Location = new System.Drawing.Point(63, 0);
			this.btnInertia.Name = "btnInertia";
			this.btnInertia.Size = new System.Drawing.Size(20, 20);
			this.btnInertia.TabIndex = 2;
			this.inertiaToolTip.SetToolTip(this.btnInertia, "Inertia Calculator");
			this.btnInertia.Click += new System.EventHandler(this.ComputeInertia);
			// 
			// InertiaProvider
			// 
			this.Controls.Add(this.btnInertia);
			this.Controls.Add(this.txtInertia);
			this.Name = "InertiaProvider";
			this.Size = new System.Drawing.Size(83, 21);
			this.MouseHover +=new EventHandler(onMouseHover);
			this.ResumeLayout(false);
		}
		/// <summary>
		/// This function is called on the event, when the Mode
		/// button is clicked, to launch the External Mass Moment of inertia
		/// tool
		/// </summary>
		/// <param name="sender">Event Source</param>
		/// <param name="e">Event Source</param>
		private string previousValue;
		private void ComputeInertia(object sender, System.EventArgs e) {
			previousValue = this.txtInertia.Text;

			//Copy to clipboard object before launching Mass Moment of Inertia Tool.
			Clipboard.SetDataObject(this.txtInertia.Text, false);

			//Get the current location of the Physical Size App
			string curAppPath = System.Reflection.Assembly.GetExecutingAssembly().Location;

			//Remove the Physical Size Dll Name to add the
			//Mass Moment of Inertia Tool's name at the last.
			curAppPath = curAppPath.Replace("DRAVEVIO.MCSize.UI.Controls.dll", "");

			Process p = Process.Start(curAppPath + "InertiaMassCalculator.exe");

			// Blocks the UI thread until the calculator closes, because the result is read back
			// from the clipboard straight afterwards.
			p.WaitForExit();
			
			// If the clipboard holds no text the box is set to "0"; an empty parse result falls
			// back to the value saved before launch.
			if (Clipboard.GetDataObject().GetDataPresent(DataFormats.Text)) {
				this.txtInertia.Text = ParseInertiaVal(Clipboard.GetDataObject().GetData(DataFormats.Text).ToString().Trim());
			}
			else
				this.txtInertia.Text = "0";

			// An empty result would leave the box blank, so the value from before the calculator
			// was launched is put back.
			if (this.txtInertia.Text.Equals(string.Empty))
			{
				this.txtInertia.Text = previousValue;
			}
			this.txtInertia.Modified = true;
		}

		/// <summary>
		/// This function parse's the Output received from the Mass Moment of Inertia Calculator
		/// </summary>
		/// <param name="InrTxt"></param>
		private string ParseInertiaVal(string InrTxt) {
			// The calculator's text is split on single spaces; the value is expected at index 5
			// and the unit at index 6, so a shorter result keeps the previous value.
			string[] strArr = InrTxt.Split(' ');
			
			if (strArr.Length > 6) {
				return convertToKGMSQ(strArr[6], strArr[5]);
			}
			else
				return previousValue;
		}
		/// <summary>
		/// This property checks if the TextBox is modified, by the user
		/// </summary>
		public bool Modified {
			get { return txtInertia.Modified; }
		}

		/// <summary>
		/// This function is called when the keypress happens on the
		/// txtInertia textbox, this function raises the InertiaKeyPress
		/// event to the Control consumer.
		/// </summary>
		/// <param name="sender">Event Source</param>
		/// <param name="e">Event Arguments</param>
		private void checkKeyPress(object sender, KeyPressEventArgs e) {
			// Raises the event without a null check, so a handler must be attached to
			// InertiaKeyPress before the user types.
			validateKeyPress(sender, e);
		}

		/// <summary>
		/// This function captures the control's Leave event. When the user leaves
		/// the control the text box, the InertiaChanged method is invoked so that
		/// the current value of the Deice's Inertia is changed to the recently computed 
		/// value from the Mass Moment of Inertia Calculator Tool
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void textLeaveFocus(object sender, System.EventArgs e) {
			// Copies the control's Tag to the inner text box before the event is raised, so
			// handlers given the text box as sender can read it.
			this.txtInertia.Tag = this.Tag;
			// Needs a TextBoxValueChange handler attached, since the delegate is invoked without a
			// null check.
			textBoxValueChange(sender, e);
		}

		/// <summary>
		/// This function computes the value to be set in the Text Box based upon the type
		/// of unit selected in the Mass Moment of Inertia calculator. This function also
		/// converts into Kg.M^2 before setting back the value to the textbox.
		/// </summary>
		/// <param name="unitType"></param>
		/// <param name="inertiaValue"></param>
		/// <returns></returns>
		private string convertToKGMSQ(string unitType, string inertiaValue) {
			// float.Parse uses the current culture and throws on text that is not a number.
			float retVale = float.Parse(inertiaValue);
			double retInertiaValue = 0;

			// Each factor turns the given unit into kg·m²; for example 25 kg-cm² times 0.0001
			// gives "0.0025". Any other unit text is taken as already in kg·m².
			switch (unitType) {
				case "kg-cm²":
					retInertiaValue = retVale * 0.0001;
					break;
				case "lb-ft-s²":
					retInertiaValue = retVale * 0.04214011;
					break;
				case "lb-in-s²":
					retInertiaValue = retVale * 0.00029264;
					break;
				case "oz-in-s²":
					retInertiaValue = retVale * 0.00001829;
					break;
				default:
					retInertiaValue = retVale;
					break;
			}

			// Rounded to four decimals, so values below 0.00005 kg·m² show as "0.0000".
			return retInertiaValue.ToString("0.0000");
		}
		/// <summary>
		/// Tool Tip display
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void onMouseHover(object sender, System.EventArgs e) {
			this.inertiaToolTip.SetToolTip(this, "Inertia Calculator");
		}
		/// <summary>
		/// Set the deviceInertia text box to the value set from the
		/// user
		/// </summary>
		[Browsable(true)]
		public override string Text {
			get {
				return txtInertia.Text;
			}
			set {
				txtInertia.Text = value;
			}
		}
		/// <summary>
		/// This function enables/disables the controls
		/// </summary>
		new public bool Enabled {
			get {
				return base.Enabled;
			}
			set {
				base.Enabled = value;
				// The calculator button is hidden whenever the control is disabled, so it cannot
				// be opened from a read-only box.
				if(base.Enabled){
					btnInertia.Visible = true;
				}else{
				    btnInertia.Visible = false;
				}
			}
		}
	}
}
