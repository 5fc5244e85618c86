using System;
using System.Drawing;
using System.Windows.Forms;
using DRAVEVIO.MCSize.UI.Controls;
using DRAVEVIO.MCSize.UI.Dialogs;

namespace DRAVEVIO.MCSize.UI
{
    public partial class MainApp : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private ImageList imageList;
        private HelpProvider helpProvider;
        private OpenFileDialog openFileDialog;
        private SaveFileDialog saveFileDialog;
        private PrintDialog printDialog;
        private TreeView tvwDriveTree;
        private ToolBar tlbMCSize;
        private ToolBarButton DimensionUnit;
        private StatusBar sbAmbientBar;
        private StatusBarPanel sbAltitude;
        private ProgressBar pbDimensionStatus;
        private MenuItem mnuiExamples, mnuiDrvMtrMech, mnuiSupDrvMtrMech, mnuiconvertToLC, mnuiUserSelection, mnuiDimUnit, mnuiDimAll,
            mnuiMotionProfile, mnuiDimResult, mnuiGraphs, mnuiListSelected, mnuiNetwork, mnuiReports,
            cnuCut, cnuCopy, cnuPaste, cnuDelete, cnuDimension, cnuDimensionAll;
        private GroupBox grpTransData, grpTransSpec, grpTransRslt, grpSuppData, grpSuppSpec, grpSuppRslt, grpInvData, grpINSpecification, grpINRslt,
            grpMotorLoad, grpMOSpec, grpMOResult, grpReduction1, grpReduction2, grpReduction3, grpRdctnRslt1, grpRdctnRslt2, grpRdctnRslt3, grpCoupling,
            grpMotionData, grpMechanicsData, grpMotionRslt, grpMechRslt, grpCmbndRslt, grpErrorInfo;
        private Panel pnlSupplyData, pnlConveyor, pnlLeadScrew, pnlRackPinion, pnlCylinder, pnlFeedRoll, pnlRotatingTable, pnlUserDefined, pnlWinder,
            pnlNone1, pnlNone2, pnlNone3, pnlGeargear1, pnlGeargear2, pnlGeargear3, pnlGearBox1, pnlGearBox2, pnlGearBox3,
            pnlChainSproc1, pnlChainSproc2, pnlChainSproc3, pnlBeltnPulley1, pnlBeltnPulley2, pnlBeltnPulley3, pnlGearhead1;
        private MCSizeGrid grdTransSpec, grdTransRslt, grdSuppSpec, grdSuppRslt, grdINSpec, grdINResult, grdMotorSpec, grdMORslt;
        private NewDataGrid grdSuppData;
        private MCSizeGraph motionGraph;
        private PictureBox picMechanics, picRdctnRslt1, picRdctnRslt2, picRdctnRslt3;
        private Button btnRNGHSelect1;
        private LinkLabel lblMNMovDist;
        private ComboBox cboFreq, cboSecVolt, cboSuppChangeProfile, cboINDutyType, cboTypeRed1, cboTypeRed2, cboTypeRed3,
            cboDutyType, cboProfileType, cboAccelType, cboMNUnitType, cboMechanics, cboGraphType;
        private Label lblTRLoadPwr, lblTRCalcLoadPwr, lblTypeDesVal, lblPdcmax, lblPdcmin, lblSupDriveSize, lblSupTypeCode, lblSupTypeCdeVal,
            lblINRMSCurrent, lblINMaxCurrent, lblINDriveSize, lblINTypeCode, lblINTypeCdeVal,
            lblMOLoadTypeVal, lblMOMaxTorqInp, lblMOMaxTorqCalc, lblMOQ1, lblMOQ2, lblMOQ3, lblMOQ4, lblMORMSTorq, lblMORMSSpd, lblMORMSPwr, lblMOMaxPwr,
            lblMOReflInertia, lblMOSelectionRes, lblResPrdtCode, lblMOProdctCode, lblMOResTypeCode, lblMOTypeCodeRes, lblMOMaxAirGap, lblMORmsTrq,
            lblTeeth1, lblTeeth2, lblTeeth3, lblInertia1, lblInertia2, lblInertia3, lblRNGHIner1,
            lblRedResTorq1, lblRedResTorq2, lblRedResTorq3, lblRedResRatio, lblRedResInertia, lblRefResEffy,
            lblMNProfileType, lblMNAccelType, lblMNMovTime, lblMNDwellTime, lblMSConDia, lblMSConInertia,
            lblAccelTime, lblDecelTime, lblAcclrtn, lblDecelrtn, lblMaxVelocity, lblMNMaxDynPwr,
            lblMSResOppTorq, lblMSResInertia, lblMSResMaxTorq, lblMSResMaxSpd, lblMSResMaxPwr, lblMSResRMSTorq, lblMSResRMSSpd, lblMSResDynSpd, lblErrorInfo;
        private TextBox txtLoadPwr, txtCalcLoadPwr, txtPdcmax, txtPdcmin, txtCycletime,
            txtINCurrentCalc1, txtINCurrentCalc2, txtINCurrentCalc3, txtINCurrentCalc4, txtINDurationCalc1, txtINDurationCalc2, txtINDurationCalc3, txtINDurationCalc4,
            txtINCurrentInp1, txtINCurrentInp2, txtINCurrentInp3, txtINCurrentInp4, txtINRMSCalc, txtINMaxCurrent,
            txtMOMaxTrqInp1, txtMOMaxTrqInp2, txtMOMaxTrqInp3, txtMOMaxTrqInp4, txtMOMaxSpdInp1, txtMOMaxSpdInp2, txtMOMaxSpdInp3, txtMOMaxSpdInp4,
            txtMOMaxTrqCalc1, txtMOMaxTrqCalc2, txtMOMaxTrqCalc3, txtMOMaxTrqCalc4, txtMOMaxSpdCalc1, txtMOMaxSpdCalc2, txtMOMaxSpdCalc3, txtMOMaxSpdCalc4,
            txtMORMSTrqInp, txtMORMSTrqCalc, txtMORMSSpdInp, txtMORMSSpdCalc, txtMORMSPwrCalc, txtMOMaxPwr, txtMOReflInertia, txtMOMaxAirGap, txtMORmsTrq, txtMOInrRatio,
            txtGHGearRatio1, txtRNGHEffy1, txtRNGHIner1, txtRedResTorq1, txtRedResTorq2, txtRedResTorq3, txtRedResSpeed1, txtRedResSpeed2, txtRedResSpeed3,
            txtResGearMax1, txtResGearMax2, txtResGearMax3, txtRedResTotRatio, txtRedResInertia, txtRedResEffy,
            txtMovDist, txtMveTime, txtDwellTime, txtMNResAccelTime, txtMNResDecelTime, txtMNResAccel, txtMNResDecel, txtMNResVel, txtMNResDynPwr,
            txtMSResTorq, txtMSResInertia, txtMSResMaxTorq, txtMSResMaxSpeed, txtMSResMaxPwr, txtMSResRMSTorq, txtMSResRMSSpeed, txtMSResDynPwr;

        /// <summary>
        /// Builds the main window: the drive tree on the left, and on the right one data screen and
        /// one result screen per node type, all hidden and shown by the code. A specification group
        /// lies in its data group, which hides it with the screen.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            SuspendLayout();

            // No icon art exists: blank images, as many as the indexes of UIConstants need.
            imageList = new ImageList(components);
            for (int i = 0; i < 26; i++)
                imageList.Images.Add(new Bitmap(16, 16));
            helpProvider = new HelpProvider();
            openFileDialog = new OpenFileDialog();
            saveFileDialog = new SaveFileDialog();
            printDialog = new PrintDialog();

            // Transformer
            grpTransData = newGroup("Transformer", 210, 35, 360, 435);
            lblTRLoadPwr = newLabel(grpTransData, 8, 22, 170, "Load power [kW]");
            txtLoadPwr = newTextBox(grpTransData, 185, 20, 80, "LoadPower");
            newLabel(grpTransData, 8, 47, 170, "Frequency [Hz]");
            cboFreq = newCombo(grpTransData, 185, 45, 80, "Frequency", "50", "60");
            newLabel(grpTransData, 8, 72, 170, "Secondary voltage [V]");
            cboSecVolt = newCombo(grpTransData, 185, 70, 80, "SecondaryVoltage");
            lblTRCalcLoadPwr = newLabel(grpTransData, 8, 97, 170, "Calc load power [kVA]");
            txtCalcLoadPwr = newTextBox(grpTransData, 185, 95, 80, null);
            grpTransSpec = new GroupBox { Parent = grpTransData, Text = "Specification", Bounds = new Rectangle(8, 122, 344, 300) };
            grdTransSpec = new MCSizeGrid { Parent = grpTransSpec, Location = new Point(8, 18) };
            grpTransRslt = newGroup("Result", 580, 35, 370, 435);
            lblTypeDesVal = newLabel(grpTransRslt, 8, 20, 350, "");
            grdTransRslt = new MCSizeGrid { Parent = grpTransRslt, Location = new Point(8, 42) };

            // Supply
            grpSuppData = newGroup("Supply", 210, 35, 330, 610);
            newLabel(grpSuppData, 8, 22, 80, "Load type");
            cboSuppChangeProfile = newCombo(grpSuppData, 90, 20, 150, null, "Speed/torque", "Power vs time");
            grdSuppData = new NewDataGrid { Parent = grpSuppData, Bounds = new Rectangle(8, 48, 314, 240) };
            pnlSupplyData = new Panel { Parent = grpSuppData, Bounds = new Rectangle(8, 48, 314, 80) };
            lblPdcmax = newLabel(pnlSupplyData, 0, 3, 120, "Pdcmax [kW]");
            txtPdcmax = newTextBox(pnlSupplyData, 125, 0, 80, null);
            lblPdcmin = newLabel(pnlSupplyData, 0, 28, 120, "Pdcmin [kW]");
            txtPdcmin = newTextBox(pnlSupplyData, 125, 25, 80, null);
            newLabel(pnlSupplyData, 0, 53, 120, "Cycle time [s]");
            txtCycletime = newTextBox(pnlSupplyData, 125, 50, 80, null);
            grpSuppSpec = new GroupBox { Parent = grpSuppData, Text = "Specification", Bounds = new Rectangle(8, 295, 314, 305) };
            grdSuppSpec = new MCSizeGrid { Parent = grpSuppSpec, Location = new Point(8, 18) };
            grpSuppRslt = newGroup("Result", 550, 35, 405, 500);
            lblSupDriveSize = newLabel(grpSuppRslt, 8, 20, 390, "");
            lblSupTypeCode = newLabel(grpSuppRslt, 8, 42, 70, "Type code:");
            lblSupTypeCdeVal = newLabel(grpSuppRslt, 80, 42, 310, "");
            grdSuppRslt = new MCSizeGrid { Parent = grpSuppRslt, Location = new Point(8, 64) };

            // Inverter
            grpInvData = newGroup("Drive", 210, 35, 420, 520);
            newLabel(grpInvData, 8, 22, 80, "Duty type");
            cboINDutyType = newCombo(grpInvData, 90, 20, 150, null, "Simple cyclic", "Multiform cyclic");
            cboINDutyType.Enabled = false;
            newLabel(grpInvData, 40, 48, 90, "Current [A]");
            newLabel(grpInvData, 135, 48, 90, "Duration [s]");
            newLabel(grpInvData, 230, 48, 100, "User current [A]");
            newLabel(grpInvData, 8, 71, 30, "1");
            txtINCurrentCalc1 = newTextBox(grpInvData, 40, 68, 85, null);
            txtINDurationCalc1 = newTextBox(grpInvData, 135, 68, 85, null);
            txtINCurrentInp1 = newTextBox(grpInvData, 230, 68, 85, "Current1");
            newLabel(grpInvData, 8, 95, 30, "2");
            txtINCurrentCalc2 = newTextBox(grpInvData, 40, 92, 85, null);
            txtINDurationCalc2 = newTextBox(grpInvData, 135, 92, 85, null);
            txtINCurrentInp2 = newTextBox(grpInvData, 230, 92, 85, "Current2");
            newLabel(grpInvData, 8, 119, 30, "3");
            txtINCurrentCalc3 = newTextBox(grpInvData, 40, 116, 85, null);
            txtINDurationCalc3 = newTextBox(grpInvData, 135, 116, 85, null);
            txtINCurrentInp3 = newTextBox(grpInvData, 230, 116, 85, "Current3");
            newLabel(grpInvData, 8, 143, 30, "4");
            txtINCurrentCalc4 = newTextBox(grpInvData, 40, 140, 85, null);
            txtINDurationCalc4 = newTextBox(grpInvData, 135, 140, 85, null);
            txtINCurrentInp4 = newTextBox(grpInvData, 230, 140, 85, "Current4");
            lblINRMSCurrent = newLabel(grpInvData, 8, 171, 215, "RMS current [A]");
            txtINRMSCalc = newTextBox(grpInvData, 230, 168, 85, null);
            lblINMaxCurrent = newLabel(grpInvData, 8, 195, 215, "Max current [A]");
            txtINMaxCurrent = newTextBox(grpInvData, 230, 192, 85, null);
            grpINSpecification = new GroupBox { Parent = grpInvData, Text = "Specification", Bounds = new Rectangle(8, 222, 404, 290) };
            grdINSpec = new MCSizeGrid { Parent = grpINSpecification, Location = new Point(8, 18) };
            grpINRslt = newGroup("Result", 640, 35, 315, 500);
            lblINDriveSize = newLabel(grpINRslt, 8, 20, 300, "");
            lblINTypeCode = newLabel(grpINRslt, 8, 42, 70, "Type code:");
            lblINTypeCdeVal = newLabel(grpINRslt, 80, 42, 225, "");
            grdINResult = new MCSizeGrid { Parent = grpINRslt, Location = new Point(8, 64) };

            // Motor: the quadrant rows stand 24 pixels apart (rearrangeMotorScreen).
            grpMotorLoad = newGroup("Motor load", 210, 35, 440, 630);
            lblMOLoadTypeVal = newLabel(grpMotorLoad, 8, 20, 420, "");
            newLabel(grpMotorLoad, 130, 42, 150, "User input");
            newLabel(grpMotorLoad, 285, 42, 150, "Calculated");
            lblMOMaxTorqInp = newLabel(grpMotorLoad, 130, 60, 72, "Torque [Nm]");
            newLabel(grpMotorLoad, 205, 60, 72, "Speed [rpm]");
            lblMOMaxTorqCalc = newLabel(grpMotorLoad, 285, 60, 72, "Torque [Nm]");
            newLabel(grpMotorLoad, 360, 60, 72, "Speed [rpm]");
            lblMOQ1 = newLabel(grpMotorLoad, 8, 80, 118, "Q1");
            txtMOMaxTrqInp1 = newTextBox(grpMotorLoad, 130, 80, 70, "Q1Torque", nameof(txtMOMaxTrqInp1));
            txtMOMaxSpdInp1 = newTextBox(grpMotorLoad, 205, 80, 70, "Q1Speed", nameof(txtMOMaxSpdInp1));
            txtMOMaxTrqCalc1 = newTextBox(grpMotorLoad, 285, 80, 70, null);
            txtMOMaxSpdCalc1 = newTextBox(grpMotorLoad, 360, 80, 70, null);
            lblMOQ2 = newLabel(grpMotorLoad, 8, 104, 118, "Q2");
            txtMOMaxTrqInp2 = newTextBox(grpMotorLoad, 130, 104, 70, "Q2Torque", nameof(txtMOMaxTrqInp2));
            txtMOMaxSpdInp2 = newTextBox(grpMotorLoad, 205, 104, 70, "Q2Speed", nameof(txtMOMaxSpdInp2));
            txtMOMaxTrqCalc2 = newTextBox(grpMotorLoad, 285, 104, 70, null);
            txtMOMaxSpdCalc2 = newTextBox(grpMotorLoad, 360, 104, 70, null);
            lblMOQ3 = newLabel(grpMotorLoad, 8, 128, 118, "Q3");
            txtMOMaxTrqInp3 = newTextBox(grpMotorLoad, 130, 128, 70, "Q3Torque", nameof(txtMOMaxTrqInp3));
            txtMOMaxSpdInp3 = newTextBox(grpMotorLoad, 205, 128, 70, "Q3Speed", nameof(txtMOMaxSpdInp3));
            txtMOMaxTrqCalc3 = newTextBox(grpMotorLoad, 285, 128, 70, null);
            txtMOMaxSpdCalc3 = newTextBox(grpMotorLoad, 360, 128, 70, null);
            lblMOQ4 = newLabel(grpMotorLoad, 8, 152, 118, "Q4");
            txtMOMaxTrqInp4 = newTextBox(grpMotorLoad, 130, 152, 70, "Q4Torque", nameof(txtMOMaxTrqInp4));
            txtMOMaxSpdInp4 = newTextBox(grpMotorLoad, 205, 152, 70, "Q4Speed", nameof(txtMOMaxSpdInp4));
            txtMOMaxTrqCalc4 = newTextBox(grpMotorLoad, 285, 152, 70, null);
            txtMOMaxSpdCalc4 = newTextBox(grpMotorLoad, 360, 152, 70, null);
            lblMORMSTorq = newLabel(grpMotorLoad, 8, 183, 118, "RMS torque");
            txtMORMSTrqInp = newTextBox(grpMotorLoad, 130, 180, 70, "RMSTorque", nameof(txtMORMSTrqInp));
            txtMORMSTrqCalc = newTextBox(grpMotorLoad, 285, 180, 70, null);
            lblMORMSSpd = newLabel(grpMotorLoad, 8, 207, 118, "RMS speed");
            txtMORMSSpdInp = newTextBox(grpMotorLoad, 130, 204, 70, "RMSSpeed", nameof(txtMORMSSpdInp));
            txtMORMSSpdCalc = newTextBox(grpMotorLoad, 285, 204, 70, null);
            lblMORMSPwr = newLabel(grpMotorLoad, 8, 231, 270, "RMS power [kW]");
            txtMORMSPwrCalc = newTextBox(grpMotorLoad, 285, 228, 70, null);
            lblMOMaxPwr = newLabel(grpMotorLoad, 8, 255, 270, "Max power [kW]");
            txtMOMaxPwr = newTextBox(grpMotorLoad, 285, 252, 70, null);
            lblMOReflInertia = newLabel(grpMotorLoad, 8, 279, 270, "Reflected inertia [kgm^2]");
            txtMOReflInertia = newTextBox(grpMotorLoad, 285, 276, 70, null);
            grpMOSpec = new GroupBox { Parent = grpMotorLoad, Text = "Specification", Bounds = new Rectangle(8, 305, 424, 318) };
            grdMotorSpec = new MCSizeGrid { Parent = grpMOSpec, Location = new Point(8, 18) };
            grpMOResult = newGroup("Result", 655, 35, 300, 500);
            lblMOSelectionRes = newLabel(grpMOResult, 8, 20, 285, "");
            lblResPrdtCode = newLabel(grpMOResult, 8, 42, 80, "Product code:");
            lblMOProdctCode = newLabel(grpMOResult, 90, 42, 200, "");
            lblMOResTypeCode = newLabel(grpMOResult, 8, 62, 80, "Type code:");
            lblMOTypeCodeRes = newLabel(grpMOResult, 90, 62, 200, "");
            lblMOMaxAirGap = newLabel(grpMOResult, 8, 85, 200, "Max air gap torque [Nm]");
            txtMOMaxAirGap = newTextBox(grpMOResult, 210, 82, 80, null);
            lblMORmsTrq = newLabel(grpMOResult, 8, 109, 200, "RMS-torque [Nm]");
            txtMORmsTrq = newTextBox(grpMOResult, 210, 106, 80, null);
            newLabel(grpMOResult, 8, 133, 200, "Inertia ratio");
            txtMOInrRatio = newTextBox(grpMOResult, 210, 130, 80, null);
            grdMORslt = new MCSizeGrid { Parent = grpMOResult, Location = new Point(8, 156) };

            // Reduction: three stages; each stage shows the panel of its type.
            grpReduction1 = newGroup("Reduction 1", 210, 35, 245, 340);
            cboTypeRed1 = newCombo(grpReduction1, 8, 18, 160, "R1RequiredType", "None", "Gear-gear", "Gear box", "Chain and sprocket", "Belt and pulley", "Gearhead");
            picRdctnRslt1 = new PictureBox { Parent = grpReduction1, Bounds = new Rectangle(8, 44, 229, 70), SizeMode = PictureBoxSizeMode.Zoom };
            lblTeeth1 = newLabel(grpReduction1, 8, 118, 110, "");
            lblInertia1 = newLabel(grpReduction1, 120, 118, 115, "");
            pnlNone1 = newPanel(grpReduction1, 8, 138, 229, 195, "R1Inertia");
            pnlGeargear1 = newPanel(grpReduction1, 8, 138, 229, 195, "R1DriverGearTeeth", "R1DrivenGearTeeth", "R1DriverGearInertia", "R1DrivenGearInertia", "R1CouplingInertia", "R1Efficiency");
            pnlGearBox1 = newPanel(grpReduction1, 8, 138, 229, 195, "R1GearRatio", "R1GearBoxInertia", "R1CouplingInertia", "R1Efficiency");
            pnlChainSproc1 = newPanel(grpReduction1, 8, 138, 229, 195, "R1DriverSprocketTeeth", "R1DrivenSprocketTeeth", "R1DriverSprocketDia", "R1DriverSprocketInertia", "R1DrivenSprocketInertia", "R1ChainMass", "R1CouplingInertia", "R1Efficiency");
            pnlBeltnPulley1 = newPanel(grpReduction1, 8, 138, 229, 195, "R1DriverPulleyDia", "R1DrivenPulleyDia", "R1DriverPulleyInertia", "R1DrivenPulleyInertia", "R1BeltMass", "R1CouplingInertia", "R1Efficiency");
            // The gearhead values come from the catalogue (btnRNGHSelect1), so their boxes stay disabled.
            pnlGearhead1 = newPanel(grpReduction1, 8, 138, 229, 195);
            newLabel(pnlGearhead1, 0, 3, 140, "").Tag = "R1GearRatio";
            txtGHGearRatio1 = newTextBox(pnlGearhead1, 145, 0, 80, "R1GearRatio");
            newLabel(pnlGearhead1, 0, 26, 140, "").Tag = "R1Efficiency";
            txtRNGHEffy1 = newTextBox(pnlGearhead1, 145, 23, 80, "R1Efficiency");
            lblRNGHIner1 = newLabel(pnlGearhead1, 0, 49, 140, "Inertia [Kgm^2]");
            txtRNGHIner1 = newTextBox(pnlGearhead1, 145, 46, 80, "R1GearheadInertia");
            txtGHGearRatio1.Enabled = txtRNGHEffy1.Enabled = txtRNGHIner1.Enabled = false;
            addParamRows(pnlGearhead1, 69, "R1CouplingInertia");
            btnRNGHSelect1 = new Button { Parent = pnlGearhead1, Bounds = new Rectangle(145, 95, 80, 23), Text = "Select..." };
            grpReduction2 = newGroup("Reduction 2", 458, 35, 245, 340);
            cboTypeRed2 = newCombo(grpReduction2, 8, 18, 160, "R2RequiredType", "None", "Gear-gear", "Gear box", "Chain and sprocket", "Belt and pulley", "Gearhead");
            picRdctnRslt2 = new PictureBox { Parent = grpReduction2, Bounds = new Rectangle(8, 44, 229, 70), SizeMode = PictureBoxSizeMode.Zoom };
            lblTeeth2 = newLabel(grpReduction2, 8, 118, 110, "");
            lblInertia2 = newLabel(grpReduction2, 120, 118, 115, "");
            pnlNone2 = newPanel(grpReduction2, 8, 138, 229, 195, "R2Inertia");
            pnlGeargear2 = newPanel(grpReduction2, 8, 138, 229, 195, "R2DriverGearTeeth", "R2DrivenGearTeeth", "R2DriverGearInertia", "R2DrivenGearInertia", "R2CouplingInertia", "R2Efficiency");
            pnlGearBox2 = newPanel(grpReduction2, 8, 138, 229, 195, "R2GearRatio", "R2GearBoxInertia", "R2CouplingInertia", "R2Efficiency");
            pnlChainSproc2 = newPanel(grpReduction2, 8, 138, 229, 195, "R2DriverSprocketTeeth", "R2DrivenSprocketTeeth", "R2DriverSprocketDia", "R2DriverSprocketInertia", "R2DrivenSprocketInertia", "R2ChainMass", "R2CouplingInertia", "R2Efficiency");
            pnlBeltnPulley2 = newPanel(grpReduction2, 8, 138, 229, 195, "R2DriverPulleyDia", "R2DrivenPulleyDia", "R2DriverPulleyInertia", "R2DrivenPulleyInertia", "R2BeltMass", "R2CouplingInertia", "R2Efficiency");
            grpReduction3 = newGroup("Reduction 3", 706, 35, 245, 340);
            cboTypeRed3 = newCombo(grpReduction3, 8, 18, 160, "R3RequiredType", "None", "Gear-gear", "Gear box", "Chain and sprocket", "Belt and pulley", "Gearhead");
            picRdctnRslt3 = new PictureBox { Parent = grpReduction3, Bounds = new Rectangle(8, 44, 229, 70), SizeMode = PictureBoxSizeMode.Zoom };
            lblTeeth3 = newLabel(grpReduction3, 8, 118, 110, "");
            lblInertia3 = newLabel(grpReduction3, 120, 118, 115, "");
            pnlNone3 = newPanel(grpReduction3, 8, 138, 229, 195, "R3Inertia");
            pnlGeargear3 = newPanel(grpReduction3, 8, 138, 229, 195, "R3DriverGearTeeth", "R3DrivenGearTeeth", "R3DriverGearInertia", "R3DrivenGearInertia", "R3CouplingInertia", "R3Efficiency");
            pnlGearBox3 = newPanel(grpReduction3, 8, 138, 229, 195, "R3GearRatio", "R3GearBoxInertia", "R3CouplingInertia", "R3Efficiency");
            pnlChainSproc3 = newPanel(grpReduction3, 8, 138, 229, 195, "R3DriverSprocketTeeth", "R3DrivenSprocketTeeth", "R3DriverSprocketDia", "R3DriverSprocketInertia", "R3DrivenSprocketInertia", "R3ChainMass", "R3CouplingInertia", "R3Efficiency");
            pnlBeltnPulley3 = newPanel(grpReduction3, 8, 138, 229, 195, "R3DriverPulleyDia", "R3DrivenPulleyDia", "R3DriverPulleyInertia", "R3DrivenPulleyInertia", "R3BeltMass", "R3CouplingInertia", "R3Efficiency");
            grpRdctnRslt1 = newGroup("Reduction 1", 210, 380, 245, 95);
            lblRedResTorq1 = newLabel(grpRdctnRslt1, 8, 21, 140, "Torque");
            txtRedResTorq1 = newTextBox(grpRdctnRslt1, 150, 18, 85, null);
            newLabel(grpRdctnRslt1, 8, 45, 140, "Speed [rpm]");
            txtRedResSpeed1 = newTextBox(grpRdctnRslt1, 150, 42, 85, null);
            newLabel(grpRdctnRslt1, 8, 69, 140, "Max speed [rpm]");
            txtResGearMax1 = newTextBox(grpRdctnRslt1, 150, 66, 85, null);
            grpRdctnRslt2 = newGroup("Reduction 2", 458, 380, 245, 95);
            lblRedResTorq2 = newLabel(grpRdctnRslt2, 8, 21, 140, "Torque");
            txtRedResTorq2 = newTextBox(grpRdctnRslt2, 150, 18, 85, null);
            newLabel(grpRdctnRslt2, 8, 45, 140, "Speed [rpm]");
            txtRedResSpeed2 = newTextBox(grpRdctnRslt2, 150, 42, 85, null);
            newLabel(grpRdctnRslt2, 8, 69, 140, "Max speed [rpm]");
            txtResGearMax2 = newTextBox(grpRdctnRslt2, 150, 66, 85, null);
            grpRdctnRslt3 = newGroup("Reduction 3", 706, 380, 245, 95);
            lblRedResTorq3 = newLabel(grpRdctnRslt3, 8, 21, 140, "Torque");
            txtRedResTorq3 = newTextBox(grpRdctnRslt3, 150, 18, 85, null);
            newLabel(grpRdctnRslt3, 8, 45, 140, "Speed [rpm]");
            txtRedResSpeed3 = newTextBox(grpRdctnRslt3, 150, 42, 85, null);
            newLabel(grpRdctnRslt3, 8, 69, 140, "Max speed [rpm]");
            txtResGearMax3 = newTextBox(grpRdctnRslt3, 150, 66, 85, null);
            grpCoupling = newGroup("Total", 210, 480, 245, 95);
            lblRedResRatio = newLabel(grpCoupling, 8, 21, 140, "Total ratio");
            txtRedResTotRatio = newTextBox(grpCoupling, 150, 18, 85, null);
            lblRedResInertia = newLabel(grpCoupling, 8, 45, 140, "Inertia");
            txtRedResInertia = newTextBox(grpCoupling, 150, 42, 85, null);
            lblRefResEffy = newLabel(grpCoupling, 8, 69, 140, "Efficiency");
            txtRedResEffy = newTextBox(grpCoupling, 150, 66, 85, null);

            // Motion and mechanics
            grpMotionData = newGroup("Motion", 210, 35, 300, 175);
            newLabel(grpMotionData, 8, 21, 140, "Duty type");
            cboDutyType = newCombo(grpMotionData, 150, 18, 140, "Motion", "Simple cyclic", "Multiform cyclic");
            lblMNProfileType = newLabel(grpMotionData, 8, 46, 140, "Profile type");
            cboProfileType = newCombo(grpMotionData, 150, 43, 140, "Motion", "1/3-1/3-1/3", "1/4-1/2-1/4", "1/2-1/2", "User defined");
            lblMNAccelType = newLabel(grpMotionData, 8, 71, 140, "Accel/decel type");
            cboAccelType = newCombo(grpMotionData, 150, 68, 140, "Motion", "Linear", "1/4 S-curve", "5/8 S-curve", "Full S-curve");
            lblMNMovDist = new LinkLabel { Parent = grpMotionData, Bounds = new Rectangle(8, 96, 140, 17), Text = "Movement distance [m]" };
            cboMNUnitType = newCombo(grpMotionData, 8, 93, 140, "Motion");
            cboMNUnitType.Visible = false;
            txtMovDist = newTextBox(grpMotionData, 150, 93, 80, "Motion", nameof(txtMovDist));
            lblMNMovTime = newLabel(grpMotionData, 8, 121, 140, "Movement time [s]");
            txtMveTime = newTextBox(grpMotionData, 150, 118, 80, "Motion", nameof(txtMveTime));
            lblMNDwellTime = newLabel(grpMotionData, 8, 146, 140, "Dwell time [s]");
            txtDwellTime = newTextBox(grpMotionData, 150, 143, 80, "Motion", nameof(txtDwellTime));
            grpMechanicsData = newGroup("Mechanics", 210, 215, 300, 450);
            grpMechanicsData.TabIndex = 8;
            newLabel(grpMechanicsData, 8, 21, 60, "Type");
            cboMechanics = newCombo(grpMechanicsData, 70, 18, 150, "RequiredType",
                "Conveyor", "Cylinder", "Feed roll", "Lead screw", "Rack & Pinion", "Rotating table", "User defined", "Winder", "Unwinder");
            picMechanics = new PictureBox { Parent = grpMechanicsData, Bounds = new Rectangle(8, 44, 284, 90), SizeMode = PictureBoxSizeMode.Zoom };
            pnlConveyor = newPanel(grpMechanicsData, 8, 140, 284, 300, "LoadMass", "BeltMass", "Efficiency", "InclineAngle", "CoefficientFriction", "OpposingForce");
            lblMSConDia = newLabel(pnlConveyor, 90, 140, 85, "Diameters[m]");
            lblMSConInertia = newLabel(pnlConveyor, 180, 140, 100, "Inertia [kgm^2]");
            newLabel(pnlConveyor, 0, 163, 85, "Driver roller");
            newTextBox(pnlConveyor, 90, 160, 80, "DriverRollerDiameter");
            addInertia(pnlConveyor, 180, 160, "DriverRollerInertia");
            newLabel(pnlConveyor, 0, 186, 85, "Driven roller");
            newTextBox(pnlConveyor, 90, 183, 80, "DrivenRollerDiameter");
            addInertia(pnlConveyor, 180, 183, "DrivenRollerInertia");
            newLabel(pnlConveyor, 0, 209, 85, "Idler roller");
            newTextBox(pnlConveyor, 90, 206, 80, "IdlerRollerDiameter");
            addInertia(pnlConveyor, 180, 206, "IdlerRollerInertia");
            pnlCylinder = newPanel(grpMechanicsData, 8, 140, 284, 300, "LoadInertia", "ConversionDiameter", "Efficiency", "OpposingForce");
            pnlFeedRoll = newPanel(grpMechanicsData, 8, 140, 284, 300, "LoadMass", "NoOfDriveFeedRoll", "DriveFeedRollerDiameter", "DriveFeedRollInertia",
                "NoOfPinchFeedRoll", "PinchFeedRollerDiameter", "PinchFeedRollInertia", "StripTension", "FrictionalForce", "CoefficientFriction", "Efficiency");
            pnlLeadScrew = newPanel(grpMechanicsData, 8, 140, 284, 300, "LoadMass", "TableMass", "CounterBalanceMass", "LeadScrewPitch", "LeadScrewInertia",
                "Efficiency", "InclineAngle", "CoefficientFriction", "OpposingForce");
            pnlRackPinion = newPanel(grpMechanicsData, 8, 140, 284, 300, "LoadMass", "RackMass", "PinionDiameter", "PinionInertia", "Efficiency",
                "InclineAngle", "CoefficientFriction", "OpposingForce");
            pnlRotatingTable = newPanel(grpMechanicsData, 8, 140, 284, 300, "LoadMass", "TableInertia", "Load-centerDistance", "OpposingForce",
                "OpposingForceDistance", "Efficiency");
            pnlUserDefined = newPanel(grpMechanicsData, 8, 140, 284, 300, "LoadMass", "ConversionDiameter", "Efficiency", "CoefficientFriction", "OpposingForce");
            pnlWinder = newPanel(grpMechanicsData, 8, 140, 284, 300, "CoreInertia", "MaxRollerDiameter", "MinRollerDiameter", "Width", "Density", "Tension",
                "OpposingForce", "Efficiency");
            grpMotionRslt = newGroup("Motion result", 515, 35, 440, 272);
            grpMotionRslt.TabIndex = 9;
            cboGraphType = newCombo(grpMotionRslt, 8, 16, 130, null, "Speed", "Displacement");
            cboGraphType.SelectedIndex = 0;
            motionGraph = new MCSizeGraph { Parent = grpMotionRslt, Bounds = new Rectangle(8, 42, 270, 180) };
            lblAccelTime = newLabel(grpMotionRslt, 285, 16, 148, "Acceleration time [s]");
            txtMNResAccelTime = newTextBox(grpMotionRslt, 285, 32, 80, "Motion", nameof(txtMNResAccelTime));
            txtMNResAccelTime.ReadOnly = true;
            lblDecelTime = newLabel(grpMotionRslt, 285, 58, 148, "Deceleration time [s]");
            txtMNResDecelTime = newTextBox(grpMotionRslt, 285, 74, 80, "Motion", nameof(txtMNResDecelTime));
            txtMNResDecelTime.ReadOnly = true;
            lblAcclrtn = newLabel(grpMotionRslt, 285, 100, 148, "Acceleration");
            txtMNResAccel = newTextBox(grpMotionRslt, 285, 116, 80, null);
            lblDecelrtn = newLabel(grpMotionRslt, 285, 142, 148, "Deceleration");
            txtMNResDecel = newTextBox(grpMotionRslt, 285, 158, 80, null);
            lblMaxVelocity = newLabel(grpMotionRslt, 285, 184, 148, "Max velocity");
            txtMNResVel = newTextBox(grpMotionRslt, 285, 200, 80, null);
            lblMNMaxDynPwr = newLabel(grpMotionRslt, 285, 226, 148, "Max dynamic power");
            txtMNResDynPwr = newTextBox(grpMotionRslt, 285, 242, 80, null);
            // updateModifiedData and updateMotorData tell these controls apart by Name.
            cboDutyType.Name = nameof(cboDutyType);
            cboProfileType.Name = nameof(cboProfileType);
            cboAccelType.Name = nameof(cboAccelType);
            grpMechRslt = newGroup("Mechanics result", 515, 312, 440, 50);
            lblMSResOppTorq = newLabel(grpMechRslt, 8, 21, 140, "Opposing torque");
            txtMSResTorq = newTextBox(grpMechRslt, 150, 18, 65, null);
            lblMSResInertia = newLabel(grpMechRslt, 222, 21, 140, "Inertia");
            txtMSResInertia = newTextBox(grpMechRslt, 364, 18, 65, null);
            grpCmbndRslt = newGroup("Load result", 515, 367, 440, 100);
            lblMSResMaxTorq = newLabel(grpCmbndRslt, 8, 21, 140, "Max torque");
            txtMSResMaxTorq = newTextBox(grpCmbndRslt, 150, 18, 65, null);
            lblMSResMaxSpd = newLabel(grpCmbndRslt, 222, 21, 140, "Max speed");
            txtMSResMaxSpeed = newTextBox(grpCmbndRslt, 364, 18, 65, null);
            lblMSResMaxPwr = newLabel(grpCmbndRslt, 8, 45, 140, "Max power");
            txtMSResMaxPwr = newTextBox(grpCmbndRslt, 150, 42, 65, null);
            lblMSResRMSTorq = newLabel(grpCmbndRslt, 222, 45, 140, "RMS torque");
            txtMSResRMSTorq = newTextBox(grpCmbndRslt, 364, 42, 65, null);
            lblMSResRMSSpd = newLabel(grpCmbndRslt, 8, 69, 140, "RMS speed");
            txtMSResRMSSpeed = newTextBox(grpCmbndRslt, 150, 66, 65, null);
            lblMSResDynSpd = newLabel(grpCmbndRslt, 222, 69, 140, "Dynamic power");
            txtMSResDynPwr = newTextBox(grpCmbndRslt, 364, 66, 65, null);

            grpErrorInfo = newGroup("Errors", 665, 545, 290, 130);
            lblErrorInfo = newLabel(grpErrorInfo, 8, 16, 274, "");
            lblErrorInfo.Height = 108;

            // Menus: the item texts are the commands of toolBarMainMenuHandler (through mainMenuClick).
            mnuiExamples = new MenuItem("Examples", new[] { new MenuItem("") });
            mnuiExamples.Popup += updateMenu;
            // These two act only with OwnerDraw, which stays off: under Mono the item would stay blank
            // (its draw state never is the NoAccelerator that menuItemDynamicMenu_DrawItem draws).
            mnuiExamples.MeasureItem += menuItemDynamicMenu_MeasureItem;
            mnuiExamples.DrawItem += menuItemDynamicMenu_DrawItem;
            MenuItem mnuResults = new MenuItem("&Results", new[] { mnuiDimResult = newMenuItem("Dimensioning Result"), mnuiGraphs = newMenuItem("Graphs"),
                mnuiListSelected = newMenuItem("Units Selected"), mnuiNetwork = newMenuItem("Network Check"), mnuiReports = newMenuItem("Reports") });
            mnuResults.Popup += chkResultMenuItems;
            Menu = new MainMenu(new[] {
                new MenuItem("&File", new[] { newMenuItem("New"), newMenuItem("Open"), newMenuItem("Save"), newMenuItem("SaveAs.."), mnuiExamples,
                    new MenuItem("Import", new[] { newMenuItem("Servo motors"), newMenuItem("Induction motors"), newMenuItem("Gear heads") }),
                    newMenuItem("Print"), newMenuItem("Printer Setup"), newMenuItem("Project Info.."), newMenuItem("Exit") }),
                new MenuItem("&Edit", new[] { mnuiDrvMtrMech = newMenuItem("Drive + Motor + Mechanics"), mnuiSupDrvMtrMech = newMenuItem("Supply+Drive+Motor+Mechanics"),
                    mnuiconvertToLC = newMenuItem("ConvertToLineConverter") }),
                new MenuItem("&Dimension", new[] { newMenuItem("Ambient Condition"), mnuiUserSelection = newMenuItem("Manual Selection"),
                    mnuiDimUnit = newMenuItem("Dimension Unit"), mnuiDimAll = newMenuItem("Dimension All"), mnuiMotionProfile = newMenuItem("Motion Profile") }),
                mnuResults,
                new MenuItem("&Tools", new[] { newMenuItem("Options") }),
                new MenuItem("&Help", new[] { newMenuItem("Contents"), newMenuItem("About") }) });
            ContextMenu cnuTree = new ContextMenu(new[] { cnuCut = new MenuItem("Cut", cutUnit), cnuCopy = new MenuItem("Copy", copyUnit),
                cnuPaste = new MenuItem("Paste", pasteUnit), cnuDelete = new MenuItem("Delete", deleteUnit),
                cnuDimension = new MenuItem("Dimension", dimUnit), cnuDimensionAll = new MenuItem("Dimension All", dimUnitAll) });

            // Docked last, so that the tool bar and the status bar take the full width.
            tvwDriveTree = new TreeView { Parent = this, Dock = DockStyle.Left, Width = 200, ImageList = imageList, HideSelection = false, ContextMenu = cnuTree };
            pbDimensionStatus = new ProgressBar { Parent = this, Dock = DockStyle.Bottom, Visible = false };
            sbAltitude = new StatusBarPanel { Width = 85 };
            sbAmbientBar = new StatusBar { Parent = this, ShowPanels = true };
            sbAmbientBar.Panels.AddRange(new[] { sbAltitude, new StatusBarPanel(), new StatusBarPanel(), new StatusBarPanel() });
            // The toolbar indexes 2, 7, 9, 12, 13 and 17 are the ones the code switches.
            tlbMCSize = new ToolBar { Parent = this, ImageList = imageList, Appearance = ToolBarAppearance.Flat, TextAlign = ToolBarTextAlign.Right };
            tlbMCSize.Buttons.AddRange(new[] { newToolButton("New", "New", 0), newToolButton("Open", "Open", 1), newToolButton("Save", "Save", 2),
                newToolButton(null, null, -1), newToolButton("Print", "Print", 3), newToolButton(null, null, -1), newToolButton("Ambient", "Ambient", 4),
                newToolButton("Profile", "Motion Profile", 5), newToolButton(null, null, -1), newToolButton("Network", "NetworkCheck", 6),
                newToolButton(null, null, -1), DimensionUnit = newToolButton("Dimension", "Dimension", 7), newToolButton("Result", "ShowDetails", 8),
                newToolButton("Graph", "ShowGraph", 9), newToolButton("Selected", "UnitsSelected", 10), newToolButton("Manual", "UserSelection", 11),
                newToolButton(null, null, -1), newToolButton("Convert", "ConvertToLineConverter", -1) });

            // Events
            tlbMCSize.ButtonClick += toolBarClick;
            sbAmbientBar.DoubleClick += ambientBarDblClick;
            tvwDriveTree.KeyPress += TreeView_KeyPress;
            tvwDriveTree.KeyUp += TreeView_KeyUp;
            tvwDriveTree.KeyDown += TreeView_KeyDown;
            tvwDriveTree.MouseDown += TreeView_MouseDown;
            tvwDriveTree.DoubleClick += TreeView_DblClick;
            foreach (MCSizeGrid grid in new[] { grdTransSpec, grdSuppSpec, grdINSpec, grdMotorSpec })
            {
                grid.GetEnumTable += GetEnumTable;
                grid.UpdateDataGrid += UpdateDataGrid;
                grid.GridTextboxChanged += GridTextboxUpdate;
            }
            foreach (ComboBox cbo in new[] { cboDutyType, cboProfileType, cboAccelType, cboTypeRed1, cboTypeRed2, cboTypeRed3 })
                cbo.SelectedIndexChanged += updateModifiedData;
            // These are filled by code while their handler stays attached (FillCombo), so only a
            // user's choice reaches updateModifiedData.
            foreach (ComboBox cbo in new[] { cboMechanics, cboFreq, cboSecVolt })
                cbo.SelectionChangeCommitted += updateModifiedData;
            cboSuppChangeProfile.SelectedIndexChanged += updateSupplyDutyType;
            cboGraphType.SelectedIndexChanged += cboGraphType_SelectedIndexChanged;
            cboMNUnitType.SelectedIndexChanged += motionTypeChange;
            cboMNUnitType.LostFocus += motionUnitTypeLostFocus;
            lblMNMovDist.LinkClicked += changeMotionMovementUnit;
            btnRNGHSelect1.Click += btnRNGHSelect1_Click;
            foreach (TextBox t in new[] { txtLoadPwr, txtMovDist, txtMveTime, txtDwellTime, txtMNResAccelTime, txtMNResDecelTime, txtGHGearRatio1, txtRNGHEffy1, txtRNGHIner1 })
                wireInput(t, updateModifiedData);
            foreach (TextBox t in new[] { txtMOMaxTrqInp1, txtMOMaxTrqInp2, txtMOMaxTrqInp3, txtMOMaxTrqInp4, txtMOMaxSpdInp1, txtMOMaxSpdInp2,
                txtMOMaxSpdInp3, txtMOMaxSpdInp4, txtMORMSTrqInp, txtMORMSSpdInp })
                wireInput(t, updateMotorData);
            foreach (TextBox t in new[] { txtINCurrentInp1, txtINCurrentInp2, txtINCurrentInp3, txtINCurrentInp4 })
            {
                t.KeyPress += validateKeyPress;
                t.Leave += updateInverterData;
            }
            Closing += exitMainApp;
            Closed += closeStarter;
            Click += MainApp_Click;
            ResumeLayout(false);
        }

        private GroupBox newGroup(string text, int x, int y, int width, int height)
        {
            return new GroupBox { Parent = this, Text = text, Bounds = new Rectangle(x, y, width, height) };
        }

        private static Label newLabel(Control parent, int x, int y, int width, string text)
        {
            return new Label { Parent = parent, Text = text, Bounds = new Rectangle(x, y, width, 17) };
        }

        /// <summary>
        /// A box without a tag shows a result and is read-only; a tagged box is an input.
        /// </summary>
        private static TextBox newTextBox(Control parent, int x, int y, int width, string tag, string name = null)
        {
            return new TextBox { Parent = parent, Tag = tag, Name = name ?? string.Empty, ReadOnly = tag == null, Bounds = new Rectangle(x, y, width, 20) };
        }

        private static ComboBox newCombo(Control parent, int x, int y, int width, string tag, params string[] items)
        {
            ComboBox cbo = new ComboBox { Parent = parent, Tag = tag, DropDownStyle = ComboBoxStyle.DropDownList, Bounds = new Rectangle(x, y, width, 21) };
            cbo.Items.AddRange(items);
            return cbo;
        }

        private MenuItem newMenuItem(string text)
        {
            return new MenuItem(text, mainMenuClick);
        }

        private static ToolBarButton newToolButton(string text, string tag, int imageIndex)
        {
            if (tag == null)
                return new ToolBarButton { Style = ToolBarButtonStyle.Separator };
            return new ToolBarButton { Text = text, Tag = tag, ToolTipText = text, ImageIndex = imageIndex };
        }

        /// <summary>
        /// A data panel with one row per parameter: a caption and an input, both tagged with the
        /// parameter name, so that setMechanicsPanelValues and fillReductionPanel fill them from the
        /// unit's LOAD grid (caption from column 0, value from column 1).
        /// </summary>
        private Panel newPanel(Control parent, int x, int y, int width, int height, params string[] tags)
        {
            Panel pnl = new Panel { Parent = parent, Bounds = new Rectangle(x, y, width, height) };
            addParamRows(pnl, 0, tags);
            return pnl;
        }

        private void addParamRows(Panel pnl, int top, params string[] tags)
        {
            foreach (string tag in tags)
            {
                newLabel(pnl, 0, top + 3, 140, "").Tag = tag;
                if (tag.EndsWith("Inertia"))
                    addInertia(pnl, 145, top, tag);
                else
                    wireInput(newTextBox(pnl, 145, top, 80, tag), updateModifiedData);
                top += 23;
            }
        }

        private void addInertia(Panel pnl, int x, int y, string tag)
        {
            InertiaProvider inertia = new InertiaProvider { Parent = pnl, Tag = tag, Location = new Point(x, y) };
            inertia.InertiaKeyPress += validateKeyPress;
            inertia.TextBoxValueChange += updateModifiedData;
        }

        private void wireInput(TextBox box, EventHandler leave)
        {
            box.KeyPress += validateKeyPress;
            box.Leave += leave;
            box.TextChanged += textChangeTracker;
        }
    }
}
