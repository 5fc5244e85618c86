/*
 * Shows computed curves for a drive-tree unit in a fixed dialog: either one large graph for a
 * single unit, or a master graph plus a scrollable second graph to compare several selected units.
 * The constructors read the metric/imperial setting, size the layout through setGraphScreen, check
 * each unit's DimState, and enable or check the mode radio buttons. SetLoadGraph, SetInverterGraph
 * and SetPerformanceGraph then fetch graph data from ProjectBridge and draw it into graphMaster or
 * graphSlave. The radio button and scroll handlers call those same methods, first walking the tree
 * with GetFatherId and GetChildID to reach the unit a mode needs, and then restore unitId.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

using DRAVEVIO.MCSize.Globals;
using DRAVEVIO.MCSize.UI.Controls;

namespace DRAVEVIO.MCSize.UI.Dialogs
{
	/// <summary>
	/// Dialog that shows the graphs of one unit or compares the graphs of several units.
	/// </summary>
	internal class Graphs : System.Windows.Forms.Form
	{
		//
		// This dialog works in two modes: 1 is to just show a single graph for a unit
		//
		string	unitId;

		//
		// The other is to put up multiple graphs to allow comparison between units.
		//
		HashList selectedUnits; 
		/// <summary>
		/// Set only by the HashList constructor when more than one unit is selected, and read by
		/// setGraphScreen, so it must be set before that call.
		/// </summary>
		bool isMultiGraph;
		/// <summary>
		/// Last scroll bar value, written only by vScrollSlaveNodes_ValueChanged.
		/// </summary>
		int currentNode;
		
		/// <summary>
		/// Stays empty unless the compare constructor finds a unit that is not dimensioned; callers
		/// read it through GetGraphError after construction.
		/// </summary>
		string errString = string.Empty;
		/// <summary>
		/// True when the GL0 ParUnit parameter reads anything other than "0". It is passed to
		/// ConvertGraphData and picks the unit text of the axis labels.
		/// </summary>
		bool metricImperial;
		/// <summary>
		/// When false, the next changeGraph call only sets it to true and draws nothing; when true,
		/// changeGraph redraws the master graph for the checked mode.
		/// </summary>
		bool isFirstTime = false;

		/// <summary>
		/// Symmetric torque axis range, filled by minMaxValue in SetPerformanceGraph.
		/// </summary>
		float minFloat;
		float maxFloat;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button btnReport;
		private System.Windows.Forms.Button btnReturn;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Panel PnlLoadGraph;
		private System.Windows.Forms.GroupBox grpLegend;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label label25;
		/// <summary>
		/// Scratch buffer reused for the Name, Catno and TypeDesignation lookups; only element
		/// [0,0] is read.
		/// </summary>
		string[,] loadData;
		private System.Windows.Forms.RadioButton rdoLoadMtr;
		private System.Windows.Forms.RadioButton rdoInverter;
		private System.Windows.Forms.RadioButton rdoPerfProfile;
		private System.Windows.Forms.PictureBox picLegend;
		private DRAVEVIO.MCSize.UI.Controls.MCSizeGraph graphSlave;
		private DRAVEVIO.MCSize.UI.Controls.MCSizeGraph graphMaster;
		private System.Windows.Forms.VScrollBar vScrollSlaveNodes;
		private System.Windows.Forms.Label lblSlaveType;
		private System.Windows.Forms.Label lblSlaveTitle;
		private System.Windows.Forms.Label lblSlave;
		private System.Windows.Forms.Label lblMasterType;
		private System.Windows.Forms.Label lblMasterTitle;
		private System.Windows.Forms.Label lblMaster;
        private System.Windows.Forms.HelpProvider helpProvider;
		private System.Windows.Forms.GroupBox grpInvGrphs;
		private System.Windows.Forms.RadioButton rdoSupply;
		private System.Windows.Forms.RadioButton rdoCurrent;
		private System.Windows.Forms.RadioButton rdoPdc;
		/// <summary>
		/// Folder of the executing assembly, used as the prefix for the legend images under Image.
		/// </summary>
		private string path;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		//
		// Constructor
		//
		internal Graphs()
		{
			// Must run first, because the lines below use helpProvider and the constructors that
			// chain here use every designer control.
			InitializeComponent();
 
			helpProvider.HelpNamespace = ProjectBridge.UI.GetExecutablePath() + "MCSizeHelp.chm";
			path= Assembly.GetExecutingAssembly().Location;
			// Removes the DLL file name from the full location, leaving the folder with its
			// trailing separator.
			path=path.Replace("DRAVEVIO.MCSize.UI.dll","");
			// Windows clicks the checked radio button when the shown dialog first focuses it, which
			// draws the first graph (see changeGraph); Mono does not.
			Shown += changeGraph;
		}

		/// <summary>
		/// Single-unit mode. The unit's node type decides which mode radio buttons are enabled or
		/// checked, and which graph is drawn now or left to the first changeGraph call.
		/// </summary>
		internal Graphs(string unitId) : this ()
		{
			string[,] result =null;
			this.unitId = unitId;
			isMultiGraph= false;
			isFirstTime = false;

			// isMultiGraph is false here, so this picks the one large graph layout.
			setGraphScreen();

			errString = string.Empty;

			lblSlaveType.Visible = false;

			// When this read fails, metricImperial stays false and the labels show Nm, kW and m/s.
			ReturnType ret = ProjectBridge.ProjectInterface.GetUnitPar("GL0","ParUnit", out result);
			if(ret != ReturnType.RET_SUCCESS)
			{
				metricImperial = false;
			}
			else
			{
				// For example "0" gives false, and "1" or any other text gives true.
				if (result[0, 0].Equals("0"))
					metricImperial = false; 
				else
					metricImperial = true;	
			}
			
	
			// For a motor, the parent's DimState decides whether Inverter mode is allowed. The
			// load graph is drawn right here because isFirstTime stays false, so the first
			// changeGraph call only arms the flag.
			if(Utility.GetNodeType(unitId) == NodeType.MOTOR )
			{
				ret = ProjectBridge.ProjectInterface.GetUnitResult(ProjectBridge.ProjectInterface.GetFatherId(unitId), "DimState",  out result);
				// These early returns keep the designer defaults, with Load / Motor checked and
				// isFirstTime false.
				if(ret != ReturnType.RET_SUCCESS )
					return;
				if(result == null)
					return;
				if( result[0,0] != State.DIMENSIONED.ToString() )
				{
					rdoInverter.Enabled = false;
				}
				rdoSupply.Enabled = false;
				lblMasterTitle.Text = "Selected motor: ";
				grpInvGrphs.Visible = false;
				SetLoadGraph(true, unitId);
			}
			else if(Utility.GetNodeType(unitId) == NodeType.INVERTER )
			{
				// For an inverter, the child's DimState decides whether the Load / Motor and
				// Performance modes are allowed. isFirstTime is set to true, so the first
				// changeGraph call draws the inverter current graph.
				ret = ProjectBridge.ProjectInterface.GetUnitResult(ProjectBridge.ProjectInterface.GetChildID(unitId), "DimState",  out result);
				if(ret != ReturnType.RET_SUCCESS )
					return;
				if(result == null)
					return;
				if( result[0,0] != State.DIMENSIONED.ToString() )
				{
					rdoLoadMtr.Enabled = false;
					rdoPerfProfile.Enabled = false;
				}
				rdoSupply.Enabled = false;
				rdoInverter.Checked = true;
				rdoCurrent.Checked = true;
				lblMasterTitle.Text = "Selected inverter: ";
				isFirstTime = true;
				grpInvGrphs.Visible = true;
			}
			else if(Utility.GetNodeType(unitId) == NodeType.SU )
			{
				// For a supply unit, the child's DimState is only checked for success and a
				// non-null result. Every mode except Supply unit is then disabled.
				ret = ProjectBridge.ProjectInterface.GetUnitResult(ProjectBridge.ProjectInterface.GetChildID(unitId), "DimState",  out result);
				if(ret != ReturnType.RET_SUCCESS )
					return;
				if(result == null)
					return;
				rdoLoadMtr.Enabled = false;
				rdoPerfProfile.Enabled = false;
				rdoInverter.Enabled = false;
				rdoSupply.Checked = true;
				lblMasterTitle.Text = "Selected supply unit: ";
				isFirstTime = true;
				grpInvGrphs.Visible = false;
			}
			else if (Utility.GetNodeType(unitId) == NodeType.MACHINEREF)
			{
				// For a machine reference, the grandparent's DimState gates Load / Motor and the
				// great-grandparent's DimState gates Inverter. Performance mode is checked, so the
				// first changeGraph call draws it.
				string tmpId;
				tmpId = ProjectBridge.ProjectInterface.GetFatherId(unitId);
				tmpId = ProjectBridge.ProjectInterface.GetFatherId(tmpId);

				ret = ProjectBridge.ProjectInterface.GetUnitResult(tmpId, "DimState",  out result);
				if( result[0,0] != State.DIMENSIONED.ToString() )
				{
					rdoLoadMtr.Enabled = false;
				}

				tmpId = ProjectBridge.ProjectInterface.GetFatherId(tmpId);
				ret = ProjectBridge.ProjectInterface.GetUnitResult(tmpId, "DimState",  out result);
				if( result[0,0] != State.DIMENSIONED.ToString() )
				{
					rdoInverter.Enabled = false;
				}
				rdoSupply.Enabled = false;
				rdoPerfProfile.Checked = true;
				isFirstTime = true;
				grpInvGrphs.Visible = false;
			}
		}

		/// <summary>
		/// Compare mode. Each selectedUnits entry holds a TreeNode whose Tag is a unit id. Entry 0
		/// is drawn in the master graph and entry 1 in the slave graph.
		/// </summary>
		internal Graphs(HashList selectedUnits) : this ()
		{
			string[,] result =null;
			bool machineDimensioned = false;
			bool satisfied = true;

			isFirstTime = false;
			grpInvGrphs.Visible = false;
			this.selectedUnits = selectedUnits;

			ReturnType ret = ProjectBridge.ProjectInterface.GetUnitPar("GL0", "ParUnit", out result);
			if(ret != ReturnType.RET_SUCCESS)
			{
				metricImperial = false;
			}
			else
			{
				if (result[0, 0].Equals("0"))
					metricImperial = false; 
				else
					metricImperial = true;	
			}
			
			// With a single entry, isMultiGraph stays false, so the single-graph layout is used
			// even here.
			if (selectedUnits.Count > 1)
				isMultiGraph = true;

			setGraphScreen();

			// The first entry's type decides the graph kind for all entries. When more than one
			// unit is selected, unitId holds entry 1's id after the drawing below, and the Report
			// button and changeInvGraphType use that id.
			DictionaryEntry de = selectedUnits[0];
			TreeNode node = (TreeNode)de.Value;
			unitId = node.Tag.ToString();

			// Machine and gear references skip the dimension check and go straight to the
			// performance graph.
			if(Utility.GetNodeType(unitId) != NodeType.MACHINEREF &&
				Utility.GetNodeType(unitId) != NodeType.GEARREF )
				machineDimensioned = true;

			if(machineDimensioned)
			{
				// Stops at the first unit whose DimState is not DIMENSIONED. Nothing is then
				// drawn, and errString is set.
				for(int i=0; i<selectedUnits.Count; i++)
				{
					de = selectedUnits[i];
					node = (TreeNode)de.Value;
					string Id = node.Tag.ToString();
					ret = ProjectBridge.ProjectInterface.GetUnitResult( Id, "DimState",  out result);
					if (result[0,0] != State.DIMENSIONED.ToString())
					{
						satisfied = false;
						break;
					}
				}
			}

			if ( machineDimensioned)
			{
				if(satisfied)
				{
					if(Utility.GetNodeType(unitId) == NodeType.MOTOR )
					{
						lblMasterTitle.Text = "Selected motor: ";
						SetLoadGraph(true, unitId);
						if(selectedUnits.Count>1)
						{
							de = selectedUnits[1];
							node = (TreeNode)de.Value;
							unitId = node.Tag.ToString();
							SetLoadGraph(false, unitId);
						}
					}
					else if(Utility.GetNodeType(unitId) == NodeType.INVERTER 
						|| Utility.GetNodeType(unitId) == NodeType.SU )
					{
						// An inverter shows the Current / DC Power selector with Current checked.
						// A supply unit hides Current and checks DC Power; SetInverterGraph then
						// takes its supply-unit branch.
						if (Utility.GetNodeType(unitId) == NodeType.INVERTER)
						{
							grpInvGrphs.Visible = true;
							rdoCurrent.Checked = true;
						}
						else
						{
							rdoCurrent.Visible = false;
							rdoPdc.Checked = true;
						}
						SetInverterGraph(true,unitId);
						if(selectedUnits.Count>1)
						{
							de = selectedUnits[1];
							node = (TreeNode)de.Value;
							unitId = node.Tag.ToString();
							SetInverterGraph(false, unitId);
						}
					}
				}
				else
				{
					// Neither graph is drawn, so the caller must check GetGraphError before
					// showing the dialog.
					errString = "All selected units are not dimensiond for comparing the graphs.";
					return;
				}
			}
			else
			{
				SetPerformanceGraph(true, unitId);
				if(selectedUnits.Count>1)
				{
					de = selectedUnits[1];
					node = (TreeNode)de.Value;
					unitId = node.Tag.ToString();
					SetPerformanceGraph(false, unitId);
				}
			}
		}

		
		/// <summary>
		/// Draws the motor speed curve and the performance torque curve on one graph, with torque
		/// on an additional axis. unitDir names the unit shown in the label, and motorId is the
		/// unit whose SpeedGraph is read.
		/// </summary>
		private void SetPerformanceGraph(bool master, string unitId)
		{
			DRAVEVIO.MCSize.UI.Controls.MCSizeGraph workingGraph;
			Label typeLabel;
			Label unitNameLabel;
			string motorId = string.Empty;
			string unitDir = string.Empty;
			float conversionFactor = 1f;
			bool IsMultiCurve = false;
			if (master)
			{
				workingGraph = graphMaster;
				typeLabel = lblMasterType;
				unitNameLabel = lblMaster;
			}
			else
			{
				workingGraph = graphSlave;
				typeLabel = lblSlaveType;
				unitNameLabel = lblSlave;
			}
			workingGraph.IsMultiCurve =false;
			
			picLegend.Image = Image.FromFile(path+"/Image/PPLegend.png");

			// Both titles are cleared, because this mode shows only the unit name.
			lblMasterTitle.Text ="";
			lblSlaveTitle.Text ="";

			conversionFactor = 0.7375f;
			motorId =unitId;
			// Starting from a motor, the speed graph is read three child levels down and the name
			// comes from the motor itself. Starting from any other node, the name comes from the
			// grandparent and the speed graph from the first child.
			if(Utility.GetNodeType(motorId) == NodeType.MOTOR)
			{
				unitDir = unitId;
				motorId = ProjectBridge.ProjectInterface.GetChildID(unitId);
				motorId = ProjectBridge.ProjectInterface.GetChildID(motorId);
				motorId = ProjectBridge.ProjectInterface.GetChildID(motorId);
			}
			else
			{
				unitDir = ProjectBridge.ProjectInterface.GetFatherId(unitId);
				unitDir = ProjectBridge.ProjectInterface.GetFatherId(unitDir);
				motorId = ProjectBridge.ProjectInterface.GetChildID(unitId);
			}
			
			workingGraph.ResetXYAxisLocation();
			//Draw the motor curve
			HashList graphs ;

			ProjectBridge.ProjectInterface.GetUnitGraphResult(motorId, "SpeedGraph", out graphs );

			ArrayList tmpGraph = (ArrayList) graphs["SpeedGraph"];

 			conversionFactor = 3.2786884f;

			ArrayList result = new ArrayList();
			if(tmpGraph != null)
			{
				// This pattern repeats for every curve here and in SetLoadGraph: IsMultiCurve is
				// false for the first curve drawn and true for later ones.
				workingGraph.IsMultiCurve =IsMultiCurve;
				Utility.ConvertGraphData(metricImperial, conversionFactor,tmpGraph,result);
				workingGraph.DrawLineGraph("Max Speed Graph", result, Color.Blue);
				IsMultiCurve = true;
			}
			double temp;
			double val;
			double val1;
			// Only the third value is used later, as the fallback torque axis limit.
			workingGraph.GetRange(out temp,out val,out val1);
			temp= -1.0 * val;
			if(metricImperial)
				workingGraph.AxisLabels("Time [s]","Speed [ft/s]");
			else
				workingGraph.AxisLabels("Time [s]","Speed [m/s]");

			workingGraph.IsMultiCurve =true;
			
			ProjectBridge.ProjectInterface.GetUnitGraphResult(unitId, "PerformanceGraph", out graphs );
			tmpGraph = (ArrayList) graphs["PerformanceCurve"];
			conversionFactor = 0.7375f;

			if(tmpGraph != null)
			{
				workingGraph.IsMultiCurve =IsMultiCurve;
				Utility.ConvertGraphData( metricImperial, conversionFactor,tmpGraph,result);
				workingGraph.DrawLineGraph("Max Torque Graph", result, Color.Red);
				IsMultiCurve = true;
			}
			// The torque axis range is taken from the converted points in result.
			minMaxValue( result, out minFloat, out maxFloat);

			workingGraph.SetGraphFont(new Font("Arial",8));
			ProjectBridge.ProjectInterface.GetUnitPar( unitDir, "Name", out loadData);
			unitNameLabel.Text = "Unit name: " + loadData[0, 0];

			typeLabel.Visible = false;

			// When both extremes are zero, the range falls back to GetRange's third value; for
			// example, 40 gives an axis from -40 to 40.
			if(maxFloat == 0.0 && minFloat == 0.0)
			{
				maxFloat = (float)val1;
				minFloat = -1f * maxFloat;
			}

			if(metricImperial)
				workingGraph.AddAdditionalAxis(minFloat, maxFloat, "Torque [lbf-ft]");
			else
				workingGraph.AddAdditionalAxis(minFloat, maxFloat, "Torque [Nm]");
		}

		/// <summary>
		/// Both extremes start at zero, so the range always includes zero, and the output is
		/// symmetric. For example, Y values 12, -30 and 5 give min -30 and max 12, so the output is
		/// -30 to 30. An empty list gives 0 and 0.
		/// </summary>
		private void minMaxValue(ArrayList tmpGraph, out float minFloat, out float maxFloat)
		{
			minFloat = 0.0f;
			maxFloat = 0.0f;
			FloatPoint fp;
			foreach(FloatPoint fp1 in tmpGraph)
			{
				fp = (FloatPoint) fp1;
				if(fp.Y > maxFloat )
					maxFloat = fp.Y;
				if(fp.Y < minFloat )
					minFloat = fp.Y;
			}

			maxFloat = Utility.Max(Math.Abs(maxFloat), Math.Abs(minFloat));
			minFloat = -1 * maxFloat;
		}


		/// <summary>
		/// Draws, in order, the four quadrant max torque curves (Q1, Q4, Q3, Q2) in red, the
		/// continuous loadability curve in green, RMS torque in blue, and any dynamic curves in
		/// black, all through ConvertGraphData with the same factor. The catalogue number then goes
		/// into the type label, and the name into the unit name label.
		/// </summary>
		private void SetLoadGraph(bool master, string unitId)
		{
			DRAVEVIO.MCSize.UI.Controls.MCSizeGraph workingGraph;
			Label typeLabel;
			Label unitNameLabel;
			HashList graphs, dynamicGraph ;
			
			ArrayList tmpGraph;
			ArrayList result = new ArrayList();
			bool IsMultiCurve = false;
			float conversionFactor = 0.7375f;
			picLegend.Visible = true;

			picLegend.Image = Image.FromFile(path+"/Image/LoadLegend.PNG");

			if(master)
			{
				workingGraph = graphMaster;
				typeLabel = lblMasterType;
				unitNameLabel = lblMaster;
			}
			else
			{
				workingGraph = graphSlave;
				typeLabel = lblSlaveType;
				unitNameLabel = lblSlave;
			}

			workingGraph.ResetXYAxisLocation();
			ProjectBridge.ProjectInterface.GetUnitGraphResult(unitId, "MotorGraph", out graphs );
			// MaxTorqueCurves is indexed directly. DynamicCurves below is checked for null first
			// and skipped when missing.
			dynamicGraph = (HashList) graphs["MaxTorqueCurves"];

			tmpGraph = (ArrayList) dynamicGraph["Q1"];
			if(tmpGraph != null)
			{
				workingGraph.IsMultiCurve =IsMultiCurve;
				Utility.ConvertGraphData(metricImperial,conversionFactor,tmpGraph,result);
				workingGraph.DrawLineGraph("Max Torque Graph", result, Color.Red);
				IsMultiCurve = true;
			}

			tmpGraph = (ArrayList) dynamicGraph["Q4"];
			if(tmpGraph != null)
			{
				workingGraph.IsMultiCurve =IsMultiCurve;
				Utility.ConvertGraphData(metricImperial,conversionFactor,tmpGraph,result);
				workingGraph.DrawLineGraph("Max Torque Graph", result, Color.Red);
				IsMultiCurve = true;
			}

			tmpGraph = (ArrayList) dynamicGraph["Q3"];
			if(tmpGraph != null)
			{
				workingGraph.IsMultiCurve =IsMultiCurve;
				Utility.ConvertGraphData(metricImperial,conversionFactor,tmpGraph,result);
				workingGraph.DrawLineGraph("Max Torque Graph", result, Color.Red);
				IsMultiCurve = true;
			}

			tmpGraph = (ArrayList) dynamicGraph["Q2"];
			if(tmpGraph != null)
			{
				workingGraph.IsMultiCurve =IsMultiCurve;
				Utility.ConvertGraphData(metricImperial,conversionFactor,tmpGraph,result);
				workingGraph.DrawLineGraph("Max Torque Graph", result, Color.Red);
				IsMultiCurve = true;
			}

			tmpGraph = (ArrayList) graphs["ContLoadabilityCurve"];
			if(tmpGraph != null)
			{
				workingGraph.IsMultiCurve =IsMultiCurve;
				Utility.ConvertGraphData(metricImperial,conversionFactor,tmpGraph,result);
				workingGraph.DrawLineGraph("ContLoadabilityGraph", result, Color.Green);
				IsMultiCurve = true;
			}

			tmpGraph = (ArrayList) graphs["RMSTorque"];
			if(tmpGraph != null)
			{
				workingGraph.IsMultiCurve =IsMultiCurve;
				Utility.ConvertGraphData(metricImperial,conversionFactor,tmpGraph,result);
				workingGraph.DrawLineGraph("RMSTorque", result, Color.Blue);
				IsMultiCurve = true;
			}

			// Axis labels follow metricImperial; the speed axis stays in rpm either way.
			if(metricImperial)
				workingGraph.AxisLabels("Speed [rpm]","Torque [lbf-ft]");
			else
				workingGraph.AxisLabels("Speed [rpm]","Torque [Nm]");

			workingGraph.SetGraphFont(new Font("Arial",8));

			dynamicGraph = (HashList) graphs["DynamicCurves"];
			if(dynamicGraph != null)
			{
				tmpGraph = (ArrayList) dynamicGraph["Q1MaxSpeed"];
				if(tmpGraph != null)
				{
					workingGraph.IsMultiCurve =IsMultiCurve;
					Utility.ConvertGraphData(metricImperial,conversionFactor,tmpGraph,result);
					workingGraph.DrawLineGraph("Dynamic Torque Graph", result, Color.Black);
					IsMultiCurve = true;
				}
				tmpGraph = (ArrayList) dynamicGraph["Q1MaxTorque"];
				if(tmpGraph != null)
				{
					workingGraph.IsMultiCurve =IsMultiCurve;
					Utility.ConvertGraphData(metricImperial,conversionFactor,tmpGraph,result);
					workingGraph.DrawLineGraph("Dynamic Torque Graph", result, Color.Black);
					IsMultiCurve = true;
				}

				tmpGraph = (ArrayList) dynamicGraph["Q2MaxSpeed"];
				if(tmpGraph != null)
				{
					workingGraph.IsMultiCurve =IsMultiCurve;
					Utility.ConvertGraphData(metricImperial,conversionFactor,tmpGraph,result);
					workingGraph.DrawLineGraph("Dynamic Torque Graph", result, Color.Black);
					IsMultiCurve = true;
				}
				tmpGraph = (ArrayList) dynamicGraph["Q2MaxTorque"];
				if(tmpGraph != null)
				{
					workingGraph.IsMultiCurve =IsMultiCurve;
					Utility.ConvertGraphData(metricImperial,conversionFactor,tmpGraph,result);
					workingGraph.DrawLineGraph("Dynamic Torque Graph", result, Color.Black);
					IsMultiCurve = true;
				}

				tmpGraph = (ArrayList) dynamicGraph["Q3MaxSpeed"];
				if(tmpGraph != null)
				{
					workingGraph.IsMultiCurve =IsMultiCurve;
					Utility.ConvertGraphData(metricImperial,conversionFactor,tmpGraph,result);
					workingGraph.DrawLineGraph("Dynamic Torque Graph", result, Color.Black);
					IsMultiCurve = true;
				}
				tmpGraph = (ArrayList) dynamicGraph["Q3MaxTorque"];
				if(tmpGraph != null)
				{
					workingGraph.IsMultiCurve =IsMultiCurve;
					Utility.ConvertGraphData(metricImperial,conversionFactor,tmpGraph,result);
					workingGraph.DrawLineGraph("Dynamic Torque Graph", result, Color.Black);
					IsMultiCurve = true;
				}

				tmpGraph = (ArrayList) dynamicGraph["Q4MaxSpeed"];
				if(tmpGraph != null)
				{
					workingGraph.IsMultiCurve =IsMultiCurve;
					Utility.ConvertGraphData(metricImperial,conversionFactor,tmpGraph,result);
					workingGraph.DrawLineGraph("Dynamic Torque Graph", result, Color.Black);
					IsMultiCurve = true;
				}
				tmpGraph = (ArrayList) dynamicGraph["Q4MaxTorque"];
				if(tmpGraph != null)
				{
					workingGraph.IsMultiCurve =IsMultiCurve;
					Utility.ConvertGraphData(metricImperial,conversionFactor,tmpGraph,result);
					workingGraph.DrawLineGraph("Dynamic Torque Graph", result, Color.Black);
					IsMultiCurve = true;
				}
			}

			ProjectBridge.ProjectInterface.GetUnitResult( unitId, "Catno",  out loadData);
			typeLabel.Visible = true;
			typeLabel.Text = loadData[0, 0];

			ProjectBridge.ProjectInterface.GetUnitPar( unitId, "Name", out loadData);
			unitNameLabel.Text = "Unit name: " + loadData[0, 0];
			// This sets the slave title even when drawing the master graph.
			lblSlaveTitle.Text = "Selected motor";
			// The axis line is drawn only after all curves are in place.
			workingGraph.DrawXYAxisLine();
		}

		/// <summary>
		/// A supply unit gets its long-term Pdc curve. An inverter gets either the current curves
		/// or the Pdc curve, chosen by rdoCurrent at draw time, so callers set that radio button
		/// before calling.
		/// </summary>
		private void SetInverterGraph(bool master, string unitId)
		{
			DRAVEVIO.MCSize.UI.Controls.MCSizeGraph workingGraph;
			Label typeLabel;
			Label unitNameLabel;

			HashList graphs;
			bool IsMultiCurve = false;
			float conversionFactor = 1.3404826f;
			ArrayList tmpGraph, result = new ArrayList();

			if(master)
			{
				workingGraph = graphMaster;
				typeLabel = lblMasterType;
				unitNameLabel = lblMaster;
			}
			else
			{
				workingGraph = graphSlave;
				typeLabel = lblSlaveType;
				unitNameLabel = lblSlave;
			}
			// Cleared before the graph data lookups and again before the type lookup below.
			loadData = null;
			picLegend.Visible = true;
			workingGraph.ResetXYAxisLocation();
			workingGraph.IsMultiCurve =false;
			workingGraph.SetGraphFont(new Font("Arial",8));

			if(Utility.GetNodeType(unitId) == NodeType.SU)
			{
				picLegend.Image = Image.FromFile(path + "/Image/PdcLegend.PNG");
				ProjectBridge.ProjectInterface.GetUnitGraphResult(unitId, "PdcLongGraph", out graphs);

				tmpGraph = (ArrayList) graphs["PdcLongGraph"];
				if(tmpGraph != null)
				{
					workingGraph.IsMultiCurve =IsMultiCurve;
					Utility.ConvertGraphData(metricImperial,conversionFactor,tmpGraph,result);
					workingGraph.DrawLineGraph("pdc_long", result, Color.Blue);
					IsMultiCurve = true;
				}
				if(metricImperial)
					workingGraph.AxisLabels("Time [s]","Pdc [HP]");
				else
					workingGraph.AxisLabels("Time [s]","Pdc [kW]");
			}
			else
			{
				ProjectBridge.ProjectInterface.GetUnitGraphResult(unitId, "InverterGraph", out graphs );

				// The current curves below are drawn without ConvertGraphData, so metricImperial
				// does not affect them and the axis always reads amperes.
				if(rdoCurrent.Checked)
				{
					picLegend.Image = Image.FromFile(path + "/Image/InverterLegend.PNG");
					tmpGraph = (ArrayList) graphs["ActualCurrentGraph"];
					if(tmpGraph != null)
					{
						workingGraph.IsMultiCurve =IsMultiCurve;
						workingGraph.DrawLineGraph("Dynamic Torque Graph", tmpGraph, Color.Blue);
						IsMultiCurve = true;
					}

					tmpGraph = (ArrayList) graphs["RmsCurrentGraph"];
					if(tmpGraph != null)
					{
						workingGraph.IsMultiCurve =IsMultiCurve;
						workingGraph.DrawLineGraph("Dynamic Torque Graph", tmpGraph, System.Drawing.Color.Black);
						IsMultiCurve = true;
					}

					tmpGraph = (ArrayList) graphs["NominalCurrentGraph"];
					if(tmpGraph != null)
					{
						workingGraph.IsMultiCurve =IsMultiCurve;
						workingGraph.DrawLineGraph("Dynamic Torque Graph", tmpGraph, Color.Green);
						IsMultiCurve = true;
					}

					// The labels are set before the limit curve is drawn. Only the three curves
					// above come before them.
					workingGraph.AxisLabels("Speed [rpm]","Current [A]");

					tmpGraph = (ArrayList) graphs["LimitCurrentGraph"];
					if(tmpGraph != null)
					{
						workingGraph.IsMultiCurve =IsMultiCurve;
						workingGraph.DrawLineGraph("Limit Current Graph", tmpGraph, Color.Red);
						IsMultiCurve = true;
					}
				}
				else
				{
					picLegend.Image = Image.FromFile(path+ "/Image/PdcLegend.PNG");
					tmpGraph = (ArrayList) graphs["PdcGraph"];
					if(tmpGraph != null)
					{
						workingGraph.IsMultiCurve =IsMultiCurve;
						Utility.ConvertGraphData(metricImperial,conversionFactor,tmpGraph,result);
						workingGraph.DrawLineGraph("Pdc Graph", result, Color.Blue);
						IsMultiCurve = true;
						// The Pdc axis labels are set only when PdcGraph data exists.
						if(metricImperial)
							workingGraph.AxisLabels("Time [s]","Pdc [HP]");
						else
							workingGraph.AxisLabels("Time [s]","Pdc [kW]");
					}
				}
			}
			loadData = null;
			// The type designation fills the type label for both inverters and supply units.
			ProjectBridge.ProjectInterface.GetUnitResult( unitId, "TypeDesignation",  out loadData);
			typeLabel.Visible = true;
			typeLabel.Text = loadData[0, 0];
			ProjectBridge.ProjectInterface.GetUnitPar( unitId, "Name", out loadData);
			unitNameLabel.Text = "Unit name: " + loadData[0, 0];
			workingGraph.DrawXYAxisLine();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Graphs));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.rdoSupply = new System.Windows.Forms.RadioButton();
			this.rdoInverter = new System.Windows.Forms.RadioButton();
			this.rdoLoadMtr = new System.Windows.Forms.RadioButton();
			this.rdoPerfProfile = new System.Windows.Forms.RadioButton();
			this.btnReport = new System.Windows.Forms.Button();
			this.btnReturn = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.PnlLoadGraph = new System.Windows.Forms.Panel();
			this.vScrollSlaveNodes = new System.Windows.Forms.VScrollBar();
			this.lblSlaveTitle = new System.Windows.Forms.Label();
			this.lblSlave = new System.Windows.Forms.Label();
			this.graphSlave = new DRAVEVIO.MCSize.UI.Controls.MCSizeGraph();
			this.graphMaster = new DRAVEVIO.MCSize.UI.Controls.MCSizeGraph();
			this.grpLegend = new System.Windows.Forms.GroupBox();
			this.picLegend = new System.Windows.Forms.PictureBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.label25 = new System.Windows.Forms.Label();
			this.lblSlaveType = new System.Windows.Forms.Label();
			this.lblMasterType = new System.Windows.Forms.Label();
			this.lblMasterTitle = new System.Windows.Forms.Label();
			this.lblMaster = new System.Windows.Forms.Label();
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.grpInvGrphs = new System.Windows.Forms.GroupBox();
			this.rdoPdc = new System.Windows.Forms.RadioButton();
			this.rdoCurrent = new System.Windows.Forms.RadioButton();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.PnlLoadGraph.SuspendLayout();
			this.grpLegend.SuspendLayout();
			this.grpInvGrphs.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.rdoSupply);
			this.groupBox1.Controls.Add(this.rdoInverter);
			this.groupBox1.Controls.Add(this.rdoLoadMtr);
			this.groupBox1.Controls.Add(this.rdoPerfProfile);
			this.helpProvider.SetHelpKeyword(this.groupBox1, "MOGraph.htm");
			this.helpProvider.SetHelpNavigator(this.groupBox1, System.Windows.Forms.HelpNavigator.Topic);
			this.groupBox1.Location = new System.Drawing.Point(656, 88);
			this.groupBox1.Name = "groupBox1";
			this.helpProvider.SetShowHelp(this.groupBox1, true);
			this.groupBox1.Size = new System.Drawing.Size(144, 120);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			// 
			// rdoSupply
			// 
			this.rdoSupply.Location = new System.Drawing.Point(8, 88);
			this.rdoSupply.Name = "rdoSupply";
			this.rdoSupply.TabIndex = 4;
			this.rdoSupply.Text = "Supply unit";
			this.rdoSupply.Click += new System.EventHandler(this.changeGraph);
			// 
			// rdoInverter
			// 
			this.helpProvider.SetHelpKeyword(this.rdoInverter, "MOGraph.htm");
			this.helpProvider.SetHelpNavigator(this.rdoInverter, System.Windows.Forms.HelpNavigator.Topic);
			this.rdoInverter.Location = new System.Drawing.Point(8, 37);
			this.rdoInverter.Name = "rdoInverter";
			this.helpProvider.SetShowHelp(this.rdoInverter, true);
			this.rdoInverter.Size = new System.Drawing.Size(96, 16);
			this.rdoInverter.TabIndex = 2;
			this.rdoInverter.Text = "Inverter";
			this.rdoInverter.Click += new System.EventHandler(this.changeGraph);
			// 
			// rdoLoadMtr
			// 
			this.rdoLoadMtr.Checked = true;
			this.helpProvider.SetHelpKeyword(this.rdoLoadMtr, "MOGraph.htm");
			this.helpProvider.SetHelpNavigator(this.rdoLoadMtr, System.Windows.Forms.HelpNavigator.Topic);
			this.rdoLoadMtr.Location = new System.Drawing.Point(8, 16);
			this.rdoLoadMtr.Name = "rdoLoadMtr";
			this.helpProvider.SetShowHelp(this.rdoLoadMtr, true);
			this.rdoLoadMtr.Size = new System.Drawing.Size(96, 16);
			this.rdoLoadMtr.TabIndex = 0;
			this.rdoLoadMtr.TabStop = true;
			this.rdoLoadMtr.Text = "Load / Motor";
			this.rdoLoadMtr.Click += new System.EventHandler(this.changeGraph);
			// 
			// rdoPerfProfile
			// 
			this.helpProvider.SetHelpKeyword(this.rdoPerfProfile, "MOGraph.htm");
			this.helpProvider.SetHelpNavigator(this.rdoPerfProfile, System.Windows.Forms.HelpNavigator.Topic);
			this.rdoPerfProfile.Location = new System.Drawing.Point(8, 56);
			this.rdoPerfProfile.Name = "rdoPerfProfile";
			this.helpProvider.SetShowHelp(this.rdoPerfProfile, true);
			this.rdoPerfProfile.Size = new System.Drawing.Size(104, 32);
			this.rdoPerfProfile.TabIndex = 3;
			this.rdoPerfProfile.Text = "Performance and profile";
			this.rdoPerfProfile.Click += new System.EventHandler(this.changeGraph);
			// 
			// btnReport
			// 
			this.helpProvider.SetHelpKeyword(this.btnReport, "MOGraph.htm");
			this.helpProvider.SetHelpNavigator(this.btnReport, System.Windows.Forms.HelpNavigator.Topic);
			this.btnReport.Location = new System.Drawing.Point(712, 64);
			this.btnReport.Name = "btnReport";
			this.helpProvider.SetShowHelp(this.btnReport, true);
			this.btnReport.Size = new System.Drawing.Size(80, 24);
			this.btnReport.TabIndex = 5;
			this.btnReport.Text = "Report";
			this.btnReport.Click += new System.EventHandler(this.cmdHandler);
			// 
			// btnReturn
			// 
			this.helpProvider.SetHelpKeyword(this.btnReturn, "MOGraph.htm");
			this.helpProvider.SetHelpNavigator(this.btnReturn, System.Windows.Forms.HelpNavigator.Topic);
			this.btnReturn.Location = new System.Drawing.Point(712, 32);
			this.btnReturn.Name = "btnReturn";
			this.helpProvider.SetShowHelp(this.btnReturn, true);
			this.btnReturn.Size = new System.Drawing.Size(80, 24);
			this.btnReturn.TabIndex = 6;
			this.btnReturn.Text = "Return";
			this.btnReturn.Click += new System.EventHandler(this.cmdHandler);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.PnlLoadGraph);
			this.groupBox2.Location = new System.Drawing.Point(0, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(656, 624);
			this.groupBox2.TabIndex = 11;
			this.groupBox2.TabStop = false;
			// 
			// PnlLoadGraph
			// 
			this.PnlLoadGraph.Controls.Add(this.vScrollSlaveNodes);
			this.PnlLoadGraph.Controls.Add(this.lblSlaveTitle);
			this.PnlLoadGraph.Controls.Add(this.lblSlave);
			this.PnlLoadGraph.Controls.Add(this.graphSlave);
			this.PnlLoadGraph.Controls.Add(this.graphMaster);
			this.helpProvider.SetHelpKeyword(this.PnlLoadGraph, "MOGraph.htm");
			this.helpProvider.SetHelpNavigator(this.PnlLoadGraph, System.Windows.Forms.HelpNavigator.Topic);
			this.PnlLoadGraph.Location = new System.Drawing.Point(4, 8);
			this.PnlLoadGraph.Name = "PnlLoadGraph";
			this.helpProvider.SetShowHelp(this.PnlLoadGraph, true);
			this.PnlLoadGraph.Size = new System.Drawing.Size(648, 592);
			this.PnlLoadGraph.TabIndex = 17;
			// 
			// vScrollSlaveNodes
			// 
			this.vScrollSlaveNodes.Location = new System.Drawing.Point(632, 336);
			this.vScrollSlaveNodes.Name = "vScrollSlaveNodes";
			this.vScrollSlaveNodes.Size = new System.Drawing.Size(16, 256);
			this.vScrollSlaveNodes.TabIndex = 10;
			this.vScrollSlaveNodes.ValueChanged += new System.EventHandler(this.vScrollSlaveNodes_ValueChanged);
			// 
			// lblSlaveTitle
			// 
			this.lblSlaveTitle.Location = new System.Drawing.Point(168, 304);
			this.lblSlaveTitle.Name = "lblSlaveTitle";
			this.lblSlaveTitle.Size = new System.Drawing.Size(112, 16);
			this.lblSlaveTitle.TabIndex = 9;
			this.lblSlaveTitle.Text = "Selected inverter: ";
			// 
			// lblSlave
			// 
			this.lblSlave.Location = new System.Drawing.Point(24, 304);
			this.lblSlave.Name = "lblSlave";
			this.lblSlave.Size = new System.Drawing.Size(122, 16);
			this.lblSlave.TabIndex = 8;
			this.lblSlave.Text = "Unit name:     Graph";
			// 
			// graphSlave
			// 
			this.helpProvider.SetHelpKeyword(this.graphSlave, "MOGraph.htm");
			this.helpProvider.SetHelpNavigator(this.graphSlave, System.Windows.Forms.HelpNavigator.Topic);
			this.graphSlave.IsMultiCurve = false;
			this.graphSlave.Location = new System.Drawing.Point(0, 336);
			this.graphSlave.Name = "graphSlave";
			this.helpProvider.SetShowHelp(this.graphSlave, true);
			this.graphSlave.Size = new System.Drawing.Size(640, 250);
			this.graphSlave.TabIndex = 1;
			// 
			// graphMaster
			// 
			this.helpProvider.SetHelpKeyword(this.graphMaster, "MOGraph.htm");
			this.helpProvider.SetHelpNavigator(this.graphMaster, System.Windows.Forms.HelpNavigator.Topic);
			this.graphMaster.IsMultiCurve = false;
			this.graphMaster.Location = new System.Drawing.Point(0, 25);
			this.graphMaster.Name = "graphMaster";
			this.helpProvider.SetShowHelp(this.graphMaster, true);
			this.graphMaster.Size = new System.Drawing.Size(640, 250);
			this.graphMaster.TabIndex = 0;
			// 
			// grpLegend
			// 
			this.grpLegend.Controls.Add(this.picLegend);
			this.helpProvider.SetHelpKeyword(this.grpLegend, "MOGraph.htm");
			this.helpProvider.SetHelpNavigator(this.grpLegend, System.Windows.Forms.HelpNavigator.Topic);
			this.grpLegend.Location = new System.Drawing.Point(656, 504);
			this.grpLegend.Name = "grpLegend";
			this.helpProvider.SetShowHelp(this.grpLegend, true);
			this.grpLegend.Size = new System.Drawing.Size(144, 128);
			this.grpLegend.TabIndex = 12;
			this.grpLegend.TabStop = false;
			// 
			// picLegend
			// 
			this.picLegend.Image = ((System.Drawing.Image)(resources.GetObject("picLegend.Image")));
			this.picLegend.Location = new System.Drawing.Point(24, 16);
			this.picLegend.Name = "picLegend";
			this.picLegend.Size = new System.Drawing.Size(96, 104);
			this.picLegend.TabIndex = 0;
			this.picLegend.TabStop = false;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(104, 88);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(32, 16);
			this.label2.TabIndex = 9;
			this.label2.Text = "5";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(104, 64);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(32, 16);
			this.label3.TabIndex = 8;
			this.label3.Text = "10";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(104, 40);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(32, 16);
			this.label4.TabIndex = 7;
			this.label4.Text = "8";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(104, 16);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(32, 16);
			this.label5.TabIndex = 6;
			this.label5.Text = "70";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 88);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(96, 16);
			this.label6.TabIndex = 5;
			this.label6.Text = "Cont torque (Nm)";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 64);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(96, 16);
			this.label7.TabIndex = 4;
			this.label7.Text = "Cont power (kW)";
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(8, 40);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(96, 16);
			this.label16.TabIndex = 3;
			this.label16.Text = "Peak torque (Nm)";
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(8, 16);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(88, 16);
			this.label17.TabIndex = 2;
			this.label17.Text = "Max speed(rpm)";
			// 
			// label25
			// 
			this.label25.Location = new System.Drawing.Point(0, 0);
			this.label25.Name = "label25";
			this.label25.TabIndex = 0;
			// 
			// lblSlaveType
			// 
			this.lblSlaveType.Location = new System.Drawing.Point(312, 320);
			this.lblSlaveType.Name = "lblSlaveType";
			this.lblSlaveType.Size = new System.Drawing.Size(192, 16);
			this.lblSlaveType.TabIndex = 14;
			// 
			// lblMasterType
			// 
			this.lblMasterType.Location = new System.Drawing.Point(312, 24);
			this.lblMasterType.Name = "lblMasterType";
			this.lblMasterType.Size = new System.Drawing.Size(264, 16);
			this.lblMasterType.TabIndex = 17;
			// 
			// lblMasterTitle
			// 
			this.lblMasterTitle.Location = new System.Drawing.Point(168, 24);
			this.lblMasterTitle.Name = "lblMasterTitle";
			this.lblMasterTitle.Size = new System.Drawing.Size(138, 16);
			this.lblMasterTitle.TabIndex = 16;
			this.lblMasterTitle.Text = "Selected inverter: ";
			// 
			// lblMaster
			// 
			this.lblMaster.AutoSize = true;
			this.lblMaster.Location = new System.Drawing.Point(24, 24);
			this.lblMaster.Name = "lblMaster";
			this.lblMaster.Size = new System.Drawing.Size(105, 16);
			this.lblMaster.TabIndex = 15;
			this.lblMaster.Text = "Unit name:     Graph";
			// 
			// grpInvGrphs
			// 
			this.grpInvGrphs.Controls.Add(this.rdoPdc);
			this.grpInvGrphs.Controls.Add(this.rdoCurrent);
			this.grpInvGrphs.Location = new System.Drawing.Point(656, 218);
			this.grpInvGrphs.Name = "grpInvGrphs";
			this.grpInvGrphs.Size = new System.Drawing.Size(144, 73);
			this.grpInvGrphs.TabIndex = 18;
			this.grpInvGrphs.TabStop = false;
			// 
			// rdoPdc
			// 
			this.rdoPdc.Location = new System.Drawing.Point(16, 40);
			this.rdoPdc.Name = "rdoPdc";
			this.rdoPdc.TabIndex = 1;
			this.rdoPdc.Text = "DC Power";
			this.rdoPdc.Click += new System.EventHandler(this.changeInvGraphType);
			// 
			// rdoCurrent
			// 
			this.rdoCurrent.Location = new System.Drawing.Point(16, 16);
			this.rdoCurrent.Name = "rdoCurrent";
			this.rdoCurrent.TabIndex = 0;
			this.rdoCurrent.Text = "Current";
			this.rdoCurrent.Click += new System.EventHandler(this.changeInvGraphType);
			// 
			// Graphs
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(810, 639);
			this.Controls.Add(this.lblMaster);
			this.Controls.Add(this.grpInvGrphs);
			this.Controls.Add(this.lblMasterType);
			this.Controls.Add(this.lblMasterTitle);
			this.Controls.Add(this.lblSlaveType);
			this.Controls.Add(this.grpLegend);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.btnReturn);
			this.Controls.Add(this.btnReport);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.helpProvider.SetHelpKeyword(this, "MOGraph.htm");
			this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Graphs";
			this.helpProvider.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Graph";
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.PnlLoadGraph.ResumeLayout(false);
			this.grpLegend.ResumeLayout(false);
			this.grpInvGrphs.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Dispatches on the clicked button's Name. Report asks ProjAction for a print preview of
		/// the current unitId, and any other button, such as Return, closes the dialog.
		/// </summary>
		private void cmdHandler(object sender, System.EventArgs e)
		{
			string[,] result;
	
			string controlName = ((Button) sender).Name;

			string compare = controlName;
			switch(compare)
			{
				case("btnReport"):
					// ProjAction takes its result by ref, so a 1x1 array holding an empty string
					// is passed in.
					string[,] dummy=new string[1,1];
					dummy[0,0]="";
					result = dummy;
					ReturnType res = ProjectBridge.ProjectInterface.ProjAction("PrintReportPreview", "unit", unitId, ref result);
					
					if(res != ReturnType.RET_SUCCESS)
					{
						// On failure the last error is shown and the dialog stays open.
						ProjectBridge.ShowLastError();
						return;
					}
					break;
				default:
					Close();
					break;
			}
		 }

		/// <summary>
		/// Redraws the master graph for the checked mode. It first moves unitId to the unit that
		/// mode needs, draws, and then restores the dialog's own id. For example, opened on a
		/// machine reference in Inverter mode, unitId goes up two parents, and one more if that
		/// parent is a motor.
		/// </summary>
		private void changeGraph(object sender, System.EventArgs e)
		{
			string tempUnitId=string.Empty;

			tempUnitId = unitId;
			if(isFirstTime)
			{
				graphMaster.ResetXYAxisLocation();

				if(rdoLoadMtr.Checked)
				{
					// Load / Motor needs a motor: an inverter steps down to its child, and a
					// machine reference steps up to its grandparent.
					if(Utility.GetNodeType(unitId) == NodeType.INVERTER )
						unitId = ProjectBridge.ProjectInterface.GetChildID(unitId);

					if (Utility.GetNodeType(unitId) == NodeType.MACHINEREF)
					{
						unitId = ProjectBridge.ProjectInterface.GetFatherId(unitId);
						unitId = ProjectBridge.ProjectInterface.GetFatherId(unitId);
					}

					SetLoadGraph(true, unitId);
					grpLegend.Visible = true;
					grpInvGrphs.Visible = false;
					lblMasterTitle.Text = "Selected motor: ";
				}
				else if(rdoInverter.Checked)
				{
					if(Utility.GetNodeType(unitId) == NodeType.MACHINEREF)
					{
						unitId = ProjectBridge.ProjectInterface.GetFatherId(unitId);
						unitId = ProjectBridge.ProjectInterface.GetFatherId(unitId);
					}

					if(Utility.GetNodeType(unitId) == NodeType.MOTOR)
						unitId = ProjectBridge.ProjectInterface.GetFatherId(unitId);
					
					rdoInverter.Enabled = true;
					// Checking Current makes SetInverterGraph draw the current curves, not the Pdc
					// curve.
					rdoCurrent.Checked = true;
					SetInverterGraph(true,unitId);
					PnlLoadGraph.Visible = true;
					grpLegend.Visible = true;
					grpInvGrphs.Visible = true;
					lblMasterTitle.Text = "Selected inverter: ";
				}
				else if(rdoSupply.Checked)
				{
					// Supply mode uses unitId unchanged, because only the supply-unit constructor
					// leaves this button enabled.
					SetInverterGraph(true,unitId);
					PnlLoadGraph.Visible = true;
					grpLegend.Visible = true;
					grpInvGrphs.Visible = false;
					lblMasterTitle.Text = "Selected supply unit: ";
				}
				else if(rdoPerfProfile.Checked)
				{
					// Performance mode steps an inverter down to its child, and a motor down two
					// more levels, before calling SetPerformanceGraph.
					if(Utility.GetNodeType(unitId) == NodeType.INVERTER )
						unitId = ProjectBridge.ProjectInterface.GetChildID(unitId);

					if (Utility.GetNodeType(unitId) == NodeType.MOTOR)
					{
						unitId = ProjectBridge.ProjectInterface.GetChildID(unitId);
						unitId = ProjectBridge.ProjectInterface.GetChildID(unitId);
					}

					grpInvGrphs.Visible = false;
					SetPerformanceGraph(true, unitId );
					lblMasterTitle.Text = "";
				}
				// Restoring the id lets the next mode switch start again from the unit the dialog
				// was opened on.
				unitId = tempUnitId;
			}
			else
				isFirstTime = true;
		}

		/// <summary>
		/// This method is used to set visibility of the graph screen controls.
		/// </summary>
		private void setGraphScreen()
		{
			// The compare layout shows two 250-pixel graphs and hides the mode selector and
			// legend. The single layout shows one 560-pixel master graph.
			if(isMultiGraph)
			{
				graphMaster.Visible = true;
				graphMaster.Height = 250;
				graphMaster.Width = 640;
				graphSlave.Visible = true;
				groupBox1.Visible = false;
				grpLegend.Visible = false;
				if(selectedUnits.Count > 2)
				{
					vScrollSlaveNodes.Visible = true;
					// With LargeChange 1, the scroll bar reaches Maximum itself. For example, 5
					// selected units give Maximum 3, and values 0 to 3 map to entries 1 to 4.
					vScrollSlaveNodes.Maximum = selectedUnits.Count - 2;
					vScrollSlaveNodes.LargeChange=1;
					vScrollSlaveNodes.Value = 0;
				}
				else
					vScrollSlaveNodes.Visible = false;
			}
			else
			{
				lblSlave.Visible = false;
				lblSlaveTitle.Visible = false;
				lblSlaveType.Visible = false;
				graphMaster.Visible = true;
				graphMaster.Height = 560;
				graphMaster.Width = 640;
				graphSlave.Visible = false;
				grpLegend.Visible = true;
				vScrollSlaveNodes.Visible = false;
				groupBox1.Visible = true;
			}
			// Called after the height change so the master graph lays out at its new size.
			graphMaster.SetGraphSize();
		}

		private void vScrollSlaveNodes_ValueChanged(object sender, System.EventArgs e)
		{
			// currentNode follows the scroll value. The +1 skips the master at
			// index 0.
			int newValue = vScrollSlaveNodes.Value;
			currentNode = newValue;
			// The entry's node type picks the drawing method. Any other type leaves the slave
			// graph as it was.
			DictionaryEntry de = (DictionaryEntry )selectedUnits[currentNode+1];
			TreeNode node = (TreeNode)de.Value;
			string Id = node.Tag.ToString();
			if(Utility.GetNodeType(Id) == NodeType.MOTOR )
				SetLoadGraph(false, Id);
			else if(Utility.GetNodeType(Id) == NodeType.INVERTER || 
				Utility.GetNodeType(Id) == NodeType.SU)
				SetInverterGraph(false, Id);
			else if(Utility.GetNodeType(Id) == NodeType.MACHINEREF)
				SetPerformanceGraph(false, Id);
		}

		/// <summary>
		/// Method to send graph error 
		/// </summary>
		/// <returns></returns>
		internal string GetGraphError()
		{
			// Returns the text set by the compare constructor, or an empty string.
			return errString;
		}

		/// <summary>
		/// Handles the Current / DC Power radio buttons. In single mode it moves unitId up to the
		/// inverter, from a motor by one parent and from a machine reference by three, then redraws
		/// the master. In compare mode it redraws entry 0 and the entry chosen by the scroll bar.
		/// </summary>
		private void changeInvGraphType(object sender, System.EventArgs e)
		{
			string tempUnitId=string.Empty;
			tempUnitId = unitId;
			if(Utility.GetNodeType(unitId) == NodeType.MOTOR)
				unitId = ProjectBridge.ProjectInterface.GetFatherId(unitId);

			if(Utility.GetNodeType(unitId) == NodeType.MACHINEREF)
			{
				unitId = ProjectBridge.ProjectInterface.GetFatherId(unitId);
				unitId = ProjectBridge.ProjectInterface.GetFatherId(unitId);
				unitId = ProjectBridge.ProjectInterface.GetFatherId(unitId);
			}

			if(selectedUnits != null && selectedUnits.Count>=2)
			{
				DictionaryEntry de = selectedUnits[0];
				TreeNode node = (TreeNode)de.Value;
				unitId = node.Tag.ToString();
				SetInverterGraph(true, unitId);
				int nodeValue;
				// For example, 4 selected units with scroll value 2 give entry 3, and 2 selected
				// units always give entry 1.
				if(selectedUnits.Count>2)
					nodeValue = vScrollSlaveNodes.Value +1;
				else
					nodeValue = 1;
				de = selectedUnits[nodeValue];
				node = (TreeNode)de.Value;
				unitId = node.Tag.ToString();
				SetInverterGraph(false, unitId);
			}
			else
				SetInverterGraph(true,unitId);

			// Restores the original id so the Report button and later handlers see the same unit.
			unitId = tempUnitId;
		}
	}
}
