/*
 * Starts a new project and fills the setup and result screens of the main form from string tables
 * returned by the shared ProjectBridge.ProjectInterface. ShowSelection uses a timer to open the
 * selection dialog; that dialog calls ReShowApp, which runs NewProject and then hides and closes
 * the dialog. NewProject runs InitApplication, which creates the interface once and wires its
 * events. It then creates the project, pushes unit settings, rebuilds the tree with RefreshTree
 * and shows the panels for the current node. The Set...DataScreen methods read arrays whose column
 * 0 is a label, column 1 a value and column 3 a tag id, and they pick the panel that matches the
 * unit type. Combo handlers are detached while values are set from code, so those changes do not
 * count as user edits.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DRAVEVIO.MCSize.Globals;
using DRAVEVIO.MCSize.Project;
using DRAVEVIO.MCSize.UI.Controls;
using DRAVEVIO.MCSize.UI.Dialogs;

#endregion

namespace DRAVEVIO.MCSize.UI
{
	public partial class MainApp : System.Windows.Forms.Form
	{
		#region   GEARHEAD -- GEAR SELECTION

		/// <summary>
		/// Opens the gear selection dialog and copies its values into the gearhead boxes only when
		/// the dialog returns Yes. Efficiency arrives as a fraction and is stored as a percent, so
		/// "0.95" becomes 95. If any value fails to parse, all three fall back together to inertia
		/// 0, efficiency 100 and ratio 1, so a partial result is never shown.
		/// </summary>
		private void btnRNGHSelect1_Click(object sender, System.EventArgs e)
		{
			UserGearSelection userGearSelection = new UserGearSelection();
			if (userGearSelection.ShowDialog(this) == DialogResult.Yes)
			{
				float inertia = 0.0F;
				float efficiency = 100.0F;
				float ratio = 1.0F;

				try
				{
					// English culture is set around the conversions so that Convert.ToSingle reads
					// a dot as the decimal separator, whatever the user's locale is.
					Project.Module.SetEnglishCulture();
					efficiency = 100.0F * Convert.ToSingle(userGearSelection.Efficiency);
					inertia = Convert.ToSingle(userGearSelection.Inertia);
					ratio = Convert.ToSingle(userGearSelection.GearRatio);
					Project.Module.RestorePreviousCulture();
				}
				catch (Exception)
				{
					inertia = 0.0F;
					efficiency = 100.0F;
					ratio = 1.0F;
				}

				// These boxes stay disabled at other times and are enabled only for this block,
				// because a disabled box cannot take focus.
				txtGHGearRatio1.Enabled = true;
				txtRNGHEffy1.Enabled = true;
				txtRNGHIner1.Enabled = true;

				// Each box gets focus, then its text and Modified flag, and then focus moves on.
				// Application.DoEvents processes the pending focus messages between the steps, so
				// the focus changes happen in this exact order instead of being batched.
				txtGHGearRatio1.Focus();
				txtGHGearRatio1.Text = ratio.ToString();
				txtGHGearRatio1.Modified = true;
				Application.DoEvents();
				txtRNGHIner1.Focus();
				Application.DoEvents();
				txtRNGHEffy1.Focus();
				txtRNGHEffy1.Text = efficiency.ToString();
				txtRNGHEffy1.Modified = true;
				Application.DoEvents();
				txtRNGHIner1.Focus();

				Application.DoEvents();

				txtRNGHIner1.Focus();
				txtRNGHIner1.Text = inertia.ToString();
				txtRNGHIner1.Modified = true;
				Application.DoEvents();
				txtRNGHEffy1.Focus();
				Application.DoEvents();
				// Focus is handed back to the form so that no gearhead box keeps it before the
				// boxes are disabled again below.
				Focus();

				// The boxes go back to disabled, so the user can change these three values only
				// through the selection dialog.
				txtGHGearRatio1.Enabled = false;
				txtRNGHEffy1.Enabled = false;
				txtRNGHIner1.Enabled = false;
			}
		}

		#endregion

		#region PUBLIC METHODS

		/// <summary>
		/// NewProject() Overloading for the Shell Application [Cannot Be Used from other Applications]
		/// Called from ShowSelection()
		/// </summary>
		/// <param name="projectType">(DriveSize/MCSize)</param>
		public ReturnType NewProject(string projectType)
		{
			// If initialisation fails, the method returns at once, before the product description
			// or the project is created.
			var rType = InitApplication();
			if (rType != ReturnType.SUCCESS)
			{
				return rType;
			}
			// The description must be set before setFormTitle, because the title text is built
			// from ProjectBridge.ProductDescription.
			setProductDescription();
			// Get the Project Type [SRD/Regen]
			rType = ProjectBridge.ProjectInterface.NewProject(ProjectBridge.ProjectType);
			// Unit settings are read from the registry and pushed into the freshly created project
			// before the tree is built from it.
			initValues();
			setFormTitle(fileName, false);
			
			// Show or Hide the Controls based on the Product Type
			if (ProjectBridge.ProjectType == ProductType.SRD)
			{
				// Single-drive (SRD) projects show mnuiDrvMtrMech, and every other product type
				// shows mnuiSupDrvMtrMech instead.
				mnuiSupDrvMtrMech.Visible = false;
				mnuiDrvMtrMech.Visible = true;
			}
			else
			{
				mnuiSupDrvMtrMech.Visible = true;
				mnuiDrvMtrMech.Visible = false;
			}
			UpdateAmbientBar();
			RefreshTree();

			// After RefreshTree, currentNode holds the selected node. Its screens are shown, and
			// prevNode records it as the starting point for later node changes.
			txtCalcLoadPwr.Text ="0";			
			nodeSelected(currentNode);
			prevNode = currentNode;

			// sfm is the SelectionForm that TimerEventProcessor opened; it is hidden and closed
			// only after the new project is fully set up.
			sfm.Hide();
			sfm.Close();

			return rType;
		}

		#endregion

		#region METHODS

		/// <summary>
		/// Method to Initialize the Application
		/// </summary>
		/// <returns>ReturnType - SUCCESS/FAILURE</returns>
		public ReturnType InitApplication()
		{
			// US builds read a different registry subkey; the home path read from it is passed to
			// Utility.ReadString.
			ModifyRegistry reg = new ModifyRegistry();

			if (VersionChecker.VersionCheckerObj != null && VersionChecker.VersionCheckerObj.IsUSVersion)
				reg.SubKey = Utility.DRIVESIZE_STARTER_US;
			else
				reg.SubKey = Utility.DRIVESIZE_STARTER;

			string homePath = reg.Read(Utility.DRIVESIZE_STARTER_HOMEPATH);
			Utility.ReadString(homePath);
			isSaved = false;
			fileName = "Untitled";
			// A fresh project is unsaved and named Untitled, with its path built from the current
			// directory, the name and fileExtn.
			pathFileName = Environment.CurrentDirectory + "\\" + fileName + fileExtn;

			//Initialize the Project Handler Objects
			initProjectHandler();
			// initProjectHandler has ensured the interface exists; a failure reported here is
			// shown to the user and returned to NewProject.
			ReturnType rType = ProjectBridge.ProjectInterface.InitProjectHandler();

			if (rType != ReturnType.SUCCESS)
			{
				ProjectBridge.ShowLastError();
				return rType;
			}
			return rType;
		}

        /// <summary>
        /// Runs only once, when the project interface is first created, and sets the combos to
        /// their first entries.
        /// </summary>
        private void initializeUIControls()
        {
            StartPosition = FormStartPosition.CenterScreen;

            txtCalcLoadPwr.Text = "0";

            // The handlers are removed before SelectedIndex is set, so these resets do not fire
            // updateModifiedData. Removing a handler that is not attached does nothing, and the
            // re-add below leaves exactly one subscription.
            cboProfileType.SelectedIndexChanged -= new EventHandler(updateModifiedData);
            cboAccelType.SelectedIndexChanged -= new EventHandler(updateModifiedData);
            cboDutyType.SelectedIndexChanged -= new EventHandler(updateModifiedData);

            cboProfileType.SelectedIndex = 0; // 20081125
            cboAccelType.SelectedIndex = 0;   // 20081125
            cboDutyType.SelectedIndex = 0;    // 20081125

            cboProfileType.SelectedIndexChanged += new EventHandler(updateModifiedData);
            cboAccelType.SelectedIndexChanged += new EventHandler(updateModifiedData);
            cboDutyType.SelectedIndexChanged += new EventHandler(updateModifiedData);

            cboGraphType.SelectedIndex = 0;
            cboINDutyType.SelectedIndex = 0;
        }

        /// <summary>
        /// Initialize Project Handler by creating Project.Interface Object
        /// </summary>
        private void initProjectHandler()
        {
            // The interface is created and its ShowMsgBox and RaiseAction events wired only when
            // none exists, so later new projects reuse it without subscribing twice.
            if (ProjectBridge.ProjectInterface == null)
            {
                var projectinterface = new Project.ProjectInterface();

                ProjectBridge.ProjectInterface = projectinterface;
                projectinterface.ShowMsgBox += iFace_ShowMsgBox;
                projectinterface.RaiseAction += iFace_RaiseAction;

                initializeUIControls();
            }
            if (ProjectBridge.ProjectInterface == null)
            {
				MessageBox.Show( this, "The MCSize components were not properly initialized, please check Event Viewer (or log file) for more details!", "Component error", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		#endregion

		#region PROPERTIES

		public AppInterface MainAppInterface
		{
			get
			{
				return appInterface;
			}
			set
			{
				appInterface = value;
			}
		}

		public bool IsHiding
		{
			get
			{
				return isHiding;
			}
			set
			{
				isHiding = value;
			}
		}

		/// <summary>
		/// ShowSelection does anything only while this flag is true.
		/// </summary>
		public bool IsNewProject
		{
			get
			{
				return isNewProject;
			}
			set
			{
				isNewProject = value;
			}
		}

		#endregion

		#region DrivesSelection

		/// <summary>
		/// Display Drive Selection form to Users
		/// </summary>
		public void ShowSelection()
		{
			// Clears the data panels, result panels and tree, then starts a 100 ms timer instead
			// of opening the dialog directly. The dialog therefore opens from the message loop
			// after this method has returned.
			if(IsNewProject)
			{
				hideAllDataPanels();
				hideAllResultPanels();

				tvwDriveTree.Nodes.Clear();

				selectionFrmTimer = new System.Windows.Forms.Timer();
				selectionFrmTimer.Interval = 100;
				selectionFrmTimer.Tick += TimerEventProcessor;
				selectionFrmTimer.Enabled = true;
				selectionFrmTimer.Start();

				// x counts timer ticks; resetting it makes the first tick of the new timer open
				// the dialog.
				x = 0;
			}
		}

		/// <summary>
		/// Called from ShowSelection() 
		/// </summary>
		/// <param name="myObject"></param>
		/// <param name="myEventArgs"></param>
		public void TimerEventProcessor(Object myObject, EventArgs myEventArgs)
		{
			// The timer is stopped before ShowDialog because ShowDialog blocks and runs its own
			// message loop, in which the timer would keep ticking. The x == 1 test also stops any
			// later tick from opening a second dialog.
			x++;
			if (x == 1)
			{
				selectionFrmTimer.Stop();

				sfm = new SelectionForm(this);
				sfm.ShowDialog();
			}
		}

		/// <summary>
		/// Called from SelectionForm to Initialize the Shell Application
		/// </summary>
		public void ReShowApp()
		{
			// NewProject takes the product kind from ProjectBridge.ProjectType.
			NewProject(" ");
		}

		#endregion

		#region Form Title & PROPERTIES

		/// <summary>
		/// Set Form text and Save Button
		/// </summary>
		/// <param name="titleTxt"></param>
		/// <param name="isModified"></param>
		private void setFormTitle(string titleTxt, bool isModified)
		{
			// The name is stored in ProjectBridge before the title is built. A modified project
			// gets a star and the enabled save icon on toolbar button 2: for example,
			// "DriveSize/MCSize Single drive [ Untitled* ]".
			ProjectBridge.ProjectName = titleTxt;
			if (isModified)
			{
				Text = ProjectBridge.ProductDescription + " [ " + ProjectBridge.ProjectName + "* ]";
				tlbMCSize.Buttons[2].ImageIndex =
					UIConstants.SAVEICON;
			}
			else
			{
				Text = ProjectBridge.ProductDescription + " [ " + ProjectBridge.ProjectName + " ]";
				tlbMCSize.Buttons[2].ImageIndex =
					UIConstants.SAVEICON_DISABLED;
			}
		}

		/// <summary>
		/// Initialize all the Property Variables in WorkSpace
		/// </summary>
		private void initValues()
		{
			// strArray is a one-cell table reused for both SetUnitPar calls on the global unit
			// "GL0". Errors are shown, but they do not stop the later steps.
			ReturnType rType;
			string[,] strArray = new string[1, 1] {{string.Empty}};
			ModifyRegistry reg = new ModifyRegistry();

			string metric = string.Empty; //This denotes SI/Imperial Units

			string unitName = string.Empty; //This denotes FrameSize/Name

			if (VersionChecker.VersionCheckerObj != null && VersionChecker.VersionCheckerObj.IsUSVersion)
				reg.SubKey = Utility.MCSZ_REG_COMMON_US;
			else
				reg.SubKey = Utility.MCSZ_REG_COMMON;

			// A missing "Metric" entry counts as "True". "True" sends "0" to ParUnit, and any
			// other text sends "1".
			metric = reg.Read("Metric");
			if (metric == null)
				metric = "True";

			if (metric.Equals("True"))
				strArray[0, 0] = "0";
			else
				strArray[0, 0] = "1";

			rType = ProjectBridge.ProjectInterface.SetUnitPar("GL0", "ParUnit", strArray);
			if (rType != ReturnType.SUCCESS)
			{
				ProjectBridge.ShowLastError();
			}

			unitName = reg.Read("UnitName");

			if (unitName == string.Empty || unitName == null)
				strArray[0, 0] = "0";

			// The outcome of this test decides the value sent: exactly "True" gives "0", and
			// anything else, including an empty or missing entry, gives "1".
			if (unitName == "True")
				strArray[0, 0] = "0";
			else
				strArray[0, 0] = "1";

			rType = ProjectBridge.ProjectInterface.SetUnitPar("GL0", "TreeLabels", strArray);
			if (rType != ReturnType.SUCCESS)
			{
				ProjectBridge.ShowLastError();
			}

			// Distance units start as meters for every new project.
			distanceUnitType = DistanceUnitType.Meter;
		}

		#endregion

		#region TreeView Refresh

		/// <summary>
		/// Adds a node to the Tree View
		/// Called from RefreshTree()
		/// </summary>
		private void createTreeNode(string nodeText, string nodeId, string fatherId, int iconIndex)
		{
			// The unit id is kept in Tag; RefreshTree and setMechanicsPanelValues match nodes and
			// controls by this value.
			var treeNode = new TreeNode(nodeText) {Tag = nodeId, ImageIndex = iconIndex, SelectedImageIndex = iconIndex};

			// A node whose parent is "GL0" or empty becomes a top-level node, and later rows
			// without an SU or TR parent attach below it.
			if(fatherId.Equals("GL0") || Equals(fatherId, string.Empty))
			{
				tvwDriveTree.Nodes.Add(treeNode);
				currentNode = treeNode;
			}
			else if (fatherId.Substring(0, 2).Equals("TR"))
			{
				TreeNode rootNode = tvwDriveTree.Nodes[0];
				currentNode = treeNode;
				rootNode.Nodes.Add(currentNode);
			}
			else
			{
				TreeNode node = null;

				// An SU parent is looked up by Tag only among the root's direct children. Any
				// other parent is taken to be the node created just before, so rows must arrive
				// with each child right after its parent.
				if(fatherId.Substring(0, 2).Equals("SU"))
				{
					foreach(TreeNode tn in tvwDriveTree.Nodes[0].Nodes)
					{
						if(tn.Tag.Equals(fatherId))
						{
							node = tn;
							break;
						}
					}
				}
				else
				{
					node = currentNode;
				}
				currentNode = treeNode;
				node.Nodes.Add(currentNode);
			}

			// EnsureVisible expands the node's ancestors and scrolls the tree so the new node is
			// visible.
			treeNode.EnsureVisible();
		}

		/// <summary>
		/// Load the TreeView Nodes from underlying project/units
		/// </summary>
		internal void RefreshTree()
		{
			// Fill the Tree View
		    string[,] strArray;
			// Each row holds: column 0 the type used for the icon, 2 the display text, 3 the unit
			// id, 4 the parent id. Rows whose id is of the User node type are not added.
			ProjectBridge.ProjectInterface.GetUnitTree(out strArray);
			
			tvwDriveTree.Nodes.Clear();

			int IconIndex = UIConstants.MECHANICSICON;

			for (int i = 0; i < strArray.GetLength(0); i++)
			{
				IconIndex = Utility.GetIconIndex(strArray[i, 0]);

				if (Utility.GetNodeType(strArray[i, 3]) != NodeType.User)
					createTreeNode(strArray[i, 2], strArray[i, 3], strArray[i, 4], IconIndex);
			}
			FillNodeList(tvwDriveTree.Nodes);

			// When a unit was selected before, the node with the same id is selected again.
			// Otherwise the last created node is selected.
			if (nodeList != null && unitId != string.Empty)
			{
				for (int i = 0; i < nodeList.Count; i++)
				{
					// This local shadows the currentNode field, so the field is updated explicitly
					// through this.currentNode.
					var currentNode = (TreeNode) nodeList[i];
					if (currentNode.Tag.ToString().Equals(unitId))
					{
						this.currentNode = currentNode;
						tvwDriveTree.SelectedNode = this.currentNode;
						break;
					}	
				}
			}
			else
			{
				tvwDriveTree.SelectedNode = currentNode;
			}

			// If no node matched unitId, selection falls back to the last node created.
			if (tvwDriveTree.SelectedNode == null)
				tvwDriveTree.SelectedNode = currentNode;
		}

		/// <summary>
		/// This function will set the product description (called from within NewProject())
		/// </summary>
		private void setProductDescription()
		{
			// Every product type other than SRD is described as a regenerative drive.
			if (ProjectBridge.ProjectType == ProductType.SRD)
				ProjectBridge.ProductDescription = "DriveSize/MCSize Single drive";
			else
				ProjectBridge.ProductDescription = "DriveSize/MCSize Regenerative drive";
		}

	    #endregion

		#region Motion Data Screen

		/// <summary>
		/// Method to Fill the Motion Data Form
		/// </summary>
		/// <param name="motionData"></param>
		internal void SetMotionDataScreen(string[,] motionData)
		{
			// Row 9 column 1 holds the distance unit name, parsed without regard to case; an
			// unknown name throws. Row 3 is moving distance, row 4 move time and row 5 dwell time,
			// each given as label and value.
			int index = 0;
			string[,] requiredType = new string[1,1];

			distanceUnitType = (DistanceUnitType)
				Enum.Parse(typeof(DistanceUnitType), motionData[9, 1], true);

			string movDistVal;
			string movDistLbl;
		    object cboUnitType;

            getDistanceValueLabel(distanceUnitType, motionData[3, 0], motionData[3, 1],
                out movDistVal, out movDistLbl, out cboUnitType);

			lblMNMovDist.Text = movDistLbl;
			txtMovDist.Text = movDistVal;

			// motionTypeChange is detached so that selecting the unit item from code does not run
			// it.
			cboMNUnitType.SelectedIndexChanged -= motionTypeChange;
			cboMNUnitType.SelectedItem = cboUnitType;
			cboMNUnitType.SelectedIndexChanged += motionTypeChange;
			
			txtMveTime.Text = motionData[4, 1];
			lblMNMovTime.Text = motionData[4, 0];
			
			txtDwellTime.Text = motionData[5, 1];
			lblMNDwellTime.Text = motionData[5, 0];
			

			// Required types "7" and "8" allow only Simple cyclic. Other types offer both duty
			// types and preselect Multiform when isMultiform is set. If the lookup gives null, the
			// duty combo is left as it was.
			ProjectBridge.ProjectInterface.GetUnitPar(unitId, "RequiredType", out requiredType);

			if(requiredType != null)
			{
				cboDutyType.Items.Clear();
				if (!requiredType[0, 0].Equals("7") && !requiredType[0, 0].Equals("8"))
				{
					cboDutyType.Items.AddRange(new object[] {
					                                        	"Simple cyclic",
					                                        	"Multiform cyclic"
					                                        });
					index = isMultiform ? 1 : 0;
				}
				else
				{
					cboDutyType.Items.AddRange(new object[] {
															"Simple cyclic"
					                                        });
					index = 0;
				}

				// Index 0 (Simple cyclic) calls setMotionScreenForDutyType with true, and index 1
				// calls it with false.
				if (index == 0)
				{
					setMotionScreenForDutyType(true);
				}
				else
				{
					setMotionScreenForDutyType(false);
				}
				cboDutyType.SelectedIndexChanged -= updateModifiedData;
				cboDutyType.SelectedIndex = index;
				cboDutyType.SelectedIndexChanged += updateModifiedData;
			}
			grpMotionData.Visible = true;
		}

		#endregion

		#region Mechanics Data Screen

		/// <summary>
		/// Method to Fill the Mechanics Data Form
		/// </summary>
		/// <param name="unitType"></param>
		/// <param name="mechanicsData"></param>
		internal void SetMechanicsDataScreen(string unitType, string[,] mechanicsData)
		{
            // unitType must be a MechanicsType name, matched without regard to case; any other
            // text throws before the screen changes.
            var mechType = (MechanicsType) Enum.Parse(typeof (MechanicsType), unitType, true);

			// isValueUpdate skips hiding the panels for one call only, because it is cleared right
			// after.
			if(!isValueUpdate)
				hideAllMechanicsPanels();
			isValueUpdate = false;

			grpMotionData.Visible = true;
			grpMechanicsData.Visible = true;

            picMechanics.Image = Utility.GetImageFromFile(path, mechType); 
			// The conveyor panel is the default for any type without a case below. Only Cylinder
			// and RotatingTable mark the mechanics as rotating.
			Panel pnl = pnlConveyor;

			isRotatingMechanics = false;

			switch(mechType)
			{
                case MechanicsType.Conveyor:
					pnl = pnlConveyor;
					if (isMetric)
					{
						lblMSConDia.Text = "Diameters[m]";
					    lblMSConInertia.Text = "Inertia [kgm^2]";
					}
					else
					{
						lblMSConDia.Text = "Diameters[ft]";
					    lblMSConInertia.Text = "Inertia [lbft^2]";
					}
					break;
				case MechanicsType.LeadScrew:
					pnl = pnlLeadScrew;
					break;
                case MechanicsType.RackPinion:
					pnl = pnlRackPinion;
					break;
                case MechanicsType.Cylinder:
					pnl = pnlCylinder;
					isRotatingMechanics = true;
					break;
                case MechanicsType.FeedRoll:
					pnl = pnlFeedRoll;
					break;
                case MechanicsType.RotatingTable:
					pnl = pnlRotatingTable;
					isRotatingMechanics = true;
					break;
                case MechanicsType.UserDefined:
					pnl = pnlUserDefined;
					break;
                case MechanicsType.WinderHold:
                case MechanicsType.WinderContinuous:
					pnl = pnlWinder;
					// Both winder types disable toolbar button 7; this method does not enable it
					// again for other types.
					tlbMCSize.Buttons[7].Enabled = false;
					break;
			}
			// Values are written before the panel is shown, so it never appears with stale text.
			setMechanicsPanelValues(pnl, mechanicsData);
			pnl.Visible = true;
		}

		/// <summary>
		/// set textbox values for mechanics data
		/// </summary>
		/// <param name="pnl"></param>
		/// <param name="mechanicsData"></param>
		private void setMechanicsPanelValues(Panel pnl, string[,] mechanicsData)
		{
			// Only direct children of the panel are searched. A child whose Tag equals a row's
			// column 3 gets column 0 if it is a Label, or column 1 if it is a TextBox or
			// InertiaProvider. The first matching row wins, and controls without a Tag are
			// skipped.
			foreach (Control ctrl in pnl.Controls)
			{
				if(ctrl is TextBox || ctrl is InertiaProvider || ctrl is Label)
				{
					for(int j = 0; j < mechanicsData.GetLength(0); j++)
					{
						if(ctrl.Tag != null && ctrl.Tag.ToString().Equals(mechanicsData[j, 3]))
						{
							if(ctrl is Label)
							{
								ctrl.Text = mechanicsData[j, 0];
								break;
							}
							ctrl.Text = mechanicsData[j, 1];
							break;
						}						
					}
				}
			}
		}

		#endregion

        #region RESULT SCREENS FILLING

        #region Reduction Data Screen

        /// <summary>
        /// Method to Fill the Reduction Data Form
        /// </summary>
        /// <param name="reductionNo"> 
        /// DriveSize - 1 Reduction (1)
        /// SerDriveSize - 2 Reductions (1, 2)
        /// Track/Turn - 3 Reductions (1, 2, 3) 
        /// </param>
        /// <param name="reductionType"></param>
        /// <param name="reductionData"></param>
        internal void SetReductionDataScreen(string reductionNo, string reductionType, string[,] reductionData)
        {
            // "Reduction1" and "Reduction2" pick their own controls, and any other text uses the
            // third set. pnlNone1 stays the panel when the type is not recognised.
            PictureBox pb;
            Label lblTeeth;
            Label lblInertia;
            var reducType = GearType.None;
            Panel pnl = pnlNone1;

            if (reductionNo.Equals("Reduction1"))
            {
                hideAllReductionPanels(1);
                pb = picRdctnRslt1;
                lblTeeth = lblTeeth1;
                lblInertia = lblInertia1;
            }
            else if (reductionNo.Equals("Reduction2"))
            {
                hideAllReductionPanels(2);
                pb = picRdctnRslt2;
                lblTeeth = lblTeeth2;
                lblInertia = lblInertia2;
            }
            else
            {
                hideAllReductionPanels(3);
                pb = picRdctnRslt3;
                lblTeeth = lblTeeth3;
                lblInertia = lblInertia3;
            }

            // Type codes: "0" none (picture hidden, labels cleared), "1" gear-gear, "2" gear box,
            // "3" chain and sprocket, "4" belt and pulley, "5" gearhead. For an unknown code, the
            // picture's visibility is left unchanged and the image is chosen for GearType.None.
            switch (reductionType) 
            {
                case "0": 
                    switch (reductionNo) 
                    {
                        case "Reduction1":
                            pnl = pnlNone1;
                            break;
                        case "Reduction2":
                            pnl = pnlNone2;
                            break;
                        case "Reduction3":
                            pnl = pnlNone3;
                            break;
                    }
                    pb.Visible = false;
                    lblTeeth.Text = string.Empty;
                    lblInertia.Text = string.Empty;
                    break;

                case "1":
                    switch (reductionNo) 
                    {
                        case "Reduction1":
                            pnl = pnlGeargear1;
                            break;
                        case "Reduction2":
                            pnl = pnlGeargear2;
                            break;
                        case "Reduction3":
                            pnl = pnlGeargear3;
                            break;
                    }
                    pb.Visible = true;
                    reducType = GearType.GearGear;
                    lblTeeth.Text = "Number of Teeth";
                    lblInertia.Text = isMetric ? "Inertia [Kgm^2]" : "Inertia [lbft^2]";
                    break;

                case "2":
                    switch (reductionNo) 
                    {
                        case "Reduction1":
                            pnl = pnlGearBox1;
                            break;
                        case "Reduction2":
                            pnl = pnlGearBox2;
                            break;
                        case "Reduction3":
                            pnl = pnlGearBox3;
                            break;
                    }
                    pb.Visible = true;
                    reducType = GearType.GearBox;
                    
                    lblTeeth.Text = string.Empty;
                    lblInertia.Text = string.Empty;
                    break;

                case "3":
                    switch (reductionNo)
                    {
                        case "Reduction1":
                            pnl = pnlChainSproc1;
                            break;
                        case "Reduction2":
                            pnl = pnlChainSproc2;
                            break;
                        case "Reduction3":
                            pnl = pnlChainSproc3;
                            break;
                    }
                    pb.Visible = true;
                    reducType = GearType.ChainSproc;
                    lblTeeth.Text = "Number of Teeth";
                    lblInertia.Text = isMetric ? "Inertia [Kgm^2]" : "Inertia [lbft^2]";
                    break;

                case "4":
                    switch (reductionNo)
                    {
                        case "Reduction1":
                            pnl = pnlBeltnPulley1;
                            break;
                        case "Reduction2":
                            pnl = pnlBeltnPulley2;
                            break;
                        case "Reduction3":
                            pnl = pnlBeltnPulley3;
                            break;
                    }
                    pb.Visible = true;
                    reducType = GearType.BeltnPulleys;
                    
                    if (isMetric)
                    {
                        lblTeeth.Text = "   Diameter [m]";
                        lblInertia.Text = "Inertia [Kgm^2]";
                    }
                    else
                    {
                        lblTeeth.Text = "   Diameter [ft]";
                        lblInertia.Text = "Inertia [lb-ft^2]";
                    }
                    break;

                // Only Reduction1 has a gearhead panel; for other slots pnl stays pnlNone1. The
                // gear selection button is enabled only in metric units.
                case "5":
                    if (reductionNo == "Reduction1")
                    {
                       pnl = pnlGearhead1;
                    }
                    pb.Visible = true;
                    reducType = GearType.Gearhead;
                    lblTeeth.Text = string.Empty;
                    lblInertia.Text = string.Empty;
                    if (isMetric)
                    {
                        lblRNGHIner1.Text = "Inertia [Kgm^2]";
                        btnRNGHSelect1.Enabled = true;
                    }
                    else
                    {
                        lblRNGHIner1.Text = "Inertia [lbft^2]";
                        btnRNGHSelect1.Enabled = false;
                    }
                    break;
            }

            fillReductionPanel(pnl, reductionData);
            pnl.Visible = true;
            pb.Image = Utility.GetImageFromFile(path, reducType);

            // All three reduction groups are shown on every call, whichever slot was filled.
            grpReduction1.Visible = true;
            grpReduction2.Visible = true;
            grpReduction3.Visible = true;
        }

        #endregion

        #region Motor Data Screen

        /// <summary>
        /// Method to Fill the Motor Data Form
        /// </summary>
        /// <param name="motorData"></param>
        /// <param name="gridData"></param>
        internal void SetMotorDataScreen(string[,] motorData, string[,] gridData)
        {
            string[,] visibility;

            // visibility rows come from the child unit's result data: column 0 names the flag, and
            // column 3 is "1" when that quadrant row should show.
            reductionObject.GetResultData(getChildId(unitId), out visibility);

            // All four quadrant rows are hidden first, so only the rows flagged in visibility end
            // up shown. motorData rows 2 to 9 hold, in pairs, the maximum torque and speed for Q1
            // to Q4.
            lblMOQ1.Visible = false;
            txtMOMaxTrqInp1.Visible = false;
            txtMOMaxSpdInp1.Visible = false;
            txtMOMaxTrqCalc1.Visible = false;
            txtMOMaxSpdCalc1.Visible = false;

            lblMOQ2.Visible = false;
            txtMOMaxTrqInp2.Visible = false;
            txtMOMaxSpdInp2.Visible = false;
            txtMOMaxTrqCalc2.Visible = false;
            txtMOMaxSpdCalc2.Visible = false;

            lblMOQ3.Visible = false;
            txtMOMaxTrqInp3.Visible = false;
            txtMOMaxSpdInp3.Visible = false;
            txtMOMaxTrqCalc3.Visible = false;
            txtMOMaxSpdCalc3.Visible = false;

            lblMOQ4.Visible = false;
            txtMOMaxTrqInp4.Visible = false;
            txtMOMaxSpdInp4.Visible = false;
            txtMOMaxTrqCalc4.Visible = false;
            txtMOMaxSpdCalc4.Visible = false;

            for (int i = 0; i < visibility.GetLength(0); i++)
            {
                if (visibility[i, 0].Equals("Q1Visible") && visibility[i, 3].Equals("1"))
                {
                    txtMOMaxTrqInp1.Text = motorData[2, 1];
                    txtMOMaxSpdInp1.Text = motorData[3, 1];
                    lblMOQ1.Visible = true;
                    txtMOMaxTrqInp1.Visible = true;
                    txtMOMaxSpdInp1.Visible = true;
                    txtMOMaxTrqCalc1.Visible = true;
                    txtMOMaxSpdCalc1.Visible = true;
                }
                else if (visibility[i, 0].Equals("Q2Visible") && visibility[i, 3].Equals("1"))
                {
                    txtMOMaxSpdInp2.Text = motorData[5, 1];
                    txtMOMaxTrqInp2.Text = motorData[4, 1];
                    lblMOQ2.Visible = true;
                    txtMOMaxTrqInp2.Visible = true;
                    txtMOMaxSpdInp2.Visible = true;
                    txtMOMaxTrqCalc2.Visible = true;
                    txtMOMaxSpdCalc2.Visible = true;
                }
                else if (visibility[i, 0].Equals("Q3Visible") && visibility[i, 3].Equals("1"))
                {
                    txtMOMaxSpdInp3.Text = motorData[7, 1];
                    txtMOMaxTrqInp3.Text = motorData[6, 1];
                    lblMOQ3.Visible = true;
                    txtMOMaxTrqInp3.Visible = true;
                    txtMOMaxSpdInp3.Visible = true;
                    txtMOMaxTrqCalc3.Visible = true;
                    txtMOMaxSpdCalc3.Visible = true;
                }
                else if (visibility[i, 0].Equals("Q4Visible") && visibility[i, 3].Equals("1"))
                {
                    txtMOMaxSpdInp4.Text = motorData[9, 1];
                    txtMOMaxTrqInp4.Text = motorData[8, 1];
                    lblMOQ4.Visible = true;
                    txtMOMaxTrqInp4.Visible = true;
                    txtMOMaxSpdInp4.Visible = true;
                    txtMOMaxTrqCalc4.Visible = true;
                    txtMOMaxSpdCalc4.Visible = true;
                }
            }

            lblMOMaxTorqInp.Text = isMetric ? "Torque [Nm]" : "Torque [lbf-ft]";
            
            // Rows 0 and 1 give the RMS torque and speed, with column 0 as the label and column 1
            // as the value.
            lblMORMSTorq.Text = motorData[0, 0];
            txtMORMSTrqInp.Text = motorData[0, 1];
            lblMORMSSpd.Text = motorData[1, 0];
            txtMORMSSpdInp.Text = motorData[1, 1];

            // The mechanics unit is two getChildId steps below unitId; its RequiredType is an
            // integer that is cast straight to MechanicsType.
            string mechanicsId = getChildId(getChildId(unitId));
            string[,] prop;

            ProjectBridge.ProjectInterface.GetUnitPar(mechanicsId, "RequiredType", out prop);

            var mType = (MechanicsType) int.Parse(prop[0, 0]);

            string mechanicsType = mType.ToString();
            if (mType == MechanicsType.UserDefined)
            {
                mechanicsType = "User defined";
            }
            else if (mType == MechanicsType.RackPinion)
            {
                // The doubled ampersand shows as a single "&" on the label, because Windows Forms
                // labels treat "&" as a mnemonic prefix.
                mechanicsType = "Rack && Pinion ";
            }

            // The child of the mechanics unit supplies LoadType: "0" adds " Simple cyclic", and
            // any other value adds " Multiform cyclic". For example, RackPinion with "0" shows
            // "Rack & Pinion  Simple cyclic".
            ProjectBridge.ProjectInterface.GetUnitPar(getChildId(mechanicsId), "LoadType", out prop);

            mechanicsType += prop[0, 0].Equals("0") ? " Simple cyclic" : " Multiform cyclic";
            
            lblMOLoadTypeVal.Text = mechanicsType;
            // All calculated motor fields are reset to "0" each time the screen is filled.
            txtMORMSTrqCalc.Text = "0";
            txtMORMSSpdCalc.Text = "0";
            txtMORMSPwrCalc.Text = "0";
            txtMOMaxTrqCalc1.Text = "0";
            txtMOMaxTrqCalc2.Text = "0";
            txtMOMaxTrqCalc3.Text = "0";
            txtMOMaxTrqCalc4.Text = "0";
            txtMOMaxSpdCalc1.Text = "0";
            txtMOMaxSpdCalc2.Text = "0";
            txtMOMaxSpdCalc3.Text = "0";
            txtMOMaxSpdCalc4.Text = "0";
            txtMOMaxPwr.Text = "0";
            txtMOReflInertia.Text = "0";

            fillGridDetails(gridData, "MotorGrid");

            grpMotorLoad.Visible = true;
            grpMOSpec.Visible = true;

            // Runs last because it reads the Visible flags set in the loop above.
            rearrangeMotorScreen();			
        }

        /// <summary>
        /// Arranges the Motor Data Screen in Ascending Order
        /// </summary>
        private void rearrangeMotorScreen()
        {
            // Quadrant rows are 24 pixels apart, counted from lblMOQ1.Top, and Q1 itself is never
            // moved. lines counts the visible rows so far, and each later visible row moves into
            // the next free slot. For example, with only Q1 and Q3 visible, Q3 moves to
            // lblMOQ1.Top + 24; with only Q3 visible, it moves to lblMOQ1.Top.
            int lines = 0, top = 0;
            for (int ctr = 1; ctr < 5; ctr++)
            {
                top = lblMOQ1.Top + lines*24;
                switch (ctr)
                {
                    case 1:
                        if (lblMOQ1.Visible)
                            lines++;
                        break;
                    case 2:
                        if (lblMOQ2.Visible)
                        {
                            if (lines < 2)
                            {
                                lblMOQ2.Top = top;
                                txtMOMaxTrqInp2.Top = top;
                                txtMOMaxSpdInp2.Top = top;
                                txtMOMaxTrqCalc2.Top = top;
                                txtMOMaxSpdCalc2.Top = top;
                            }
                            lines++;
                        }
                        break;
                    case 3:
                        if (lblMOQ3.Visible)
                        {
                            if (lines < 3)
                            {
                                lblMOQ3.Top = top;
                                txtMOMaxTrqInp3.Top = top;
                                txtMOMaxSpdInp3.Top = top;
                                txtMOMaxTrqCalc3.Top = top;
                                txtMOMaxSpdCalc3.Top = top;
                            }
                            lines++;
                        }
                        break;
                    case 4:
                        if (lblMOQ4.Visible)
                        {
                            if (lines < 4)
                            {
                                lblMOQ4.Top = top;
                                txtMOMaxTrqInp4.Top = top;
                                txtMOMaxSpdInp4.Top = top;
                                txtMOMaxTrqCalc4.Top = top;
                                txtMOMaxSpdCalc4.Top = top;
                            }
                        }
                        break;
                }
            }
        }

        #endregion

        #endregion
    }
}
