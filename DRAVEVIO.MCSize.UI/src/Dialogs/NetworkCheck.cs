/*
 * Edits the network, transformer, cable and supply-unit inputs of one unit, has the project layer
 * simulate harmonics from them, and shows the results as THD labels plus a table or bar graph for
 * the primary or secondary side. The constructor fetches parameter XML through
 * ProjAction("Harmonics", "GetDefaults"), ReadXMLParams parses it into nwkChkParams, the filter
 * fields and the captions, and PrintResultsToScreen copies the values into the boxes. Each edited
 * box writes back into nwkChkParams through UpdateModifiedData when it loses focus. btnCalc_Click
 * validates the inputs, has WriteXMLParams copy nwkChkParams into the same xmlPar document, sends
 * it to Simulate, and parses the reply with ReadXMLParams or ReadXMLResults depending on its root
 * element. The radio-button handlers then redraw through DisplayHarmonics, which reads the shared
 * result objects and the two harmonics-exist flags. ReadXMLParams must have run before
 * WriteXMLParams or the report, because both need xmlPar.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using DRAVEVIO.MCSize.Globals;

using DataGridTableStyle			= System.Windows.Forms.DataGridTableStyle;
using DataGrid						= System.Windows.Forms.DataGrid;
using DataGridCell					= System.Windows.Forms.DataGridCell;
using DRAVEVIO.MCSize.UI.Controls;
using DRAVEVIO.MCSize.UI.Controls.Utils;

namespace DRAVEVIO.MCSize.UI.Dialogs
{
	/// <summary>
	/// Summary description for NetworkCheck.
	/// </summary>
	internal class NetworkCheck : System.Windows.Forms.Form
	{
		/// <summary>
		/// PRIM_SIDE and SEC_SIDE select the side. WriteXMLParams also uses them as indices 0 and 1
		/// into trafodefval, so their values must stay 0 and 1.
		/// </summary>
		private const int PRIM_SIDE						= 0;
		private	const int SEC_SIDE						= 1;
		/// <summary>
		/// dataType values for PaintGraphAndGrid. In graph mode they choose result column 3 (In/I1)
		/// or column 5 (Un/U1) as the bar height. Table mode ignores them.
		/// </summary>
		private const int CURRENT_SELECTED				= 0;
		private const int VOLTAGE_SELECTED				= 1;
		
		/// <summary>
		/// Each input box has a Tag that UpdateModifiedData maps to one nwkChkParams field when
		/// focus leaves the box, and that ValidateKeyPress uses to decide which keys the box
		/// accepts.
		/// </summary>
		private System.Windows.Forms.TextBox txtPrimVolt;
		private System.Windows.Forms.TextBox txtFreq;
		private System.Windows.Forms.TextBox txtTransSn;
		private System.Windows.Forms.TextBox txtTransPk;
		private System.Windows.Forms.TextBox txtTransZk;
		private System.Windows.Forms.TextBox txtCblQnty;
		private System.Windows.Forms.TextBox txtCblLen;
		private System.Windows.Forms.TextBox txtCblImpde;
		/// <summary>
		/// Ticking this clears the Sk box. CheckValues ticks it when Sk is zero or less.
		/// </summary>
		private System.Windows.Forms.CheckBox chkUnknown;

		private System.Windows.Forms.GroupBox grpHarmonics;
		private System.Windows.Forms.GroupBox grpTHD;
		private System.Windows.Forms.GroupBox grpData;
		private System.Windows.Forms.GroupBox grpMode;
		private System.Windows.Forms.GroupBox grpResult;

		/// <summary>
		/// Side and view selectors. Their CheckedChanged handlers redraw the labels and the
		/// harmonics view.
		/// </summary>
		private System.Windows.Forms.RadioButton rbSecSide;
		private System.Windows.Forms.RadioButton rbPrimSide;
		private System.Windows.Forms.RadioButton rbGraph;
		private System.Windows.Forms.RadioButton rbTable;

		private System.Windows.Forms.Button btnReturn;
		private System.Windows.Forms.Button btnCalc;
		private System.Windows.Forms.Button btnReport;

		/// <summary>
		/// InitializeComponent never assigns this field, so Dispose finds it null.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The two panels share one location and size inside grpHarmonics. ToggleGraphGrid shows
		/// one at a time.
		/// </summary>
		private System.Windows.Forms.Panel PnlGraph;
		private System.Windows.Forms.Panel PnlGrid;
		private MCSizeDataGrid grdNetwork;

		/// <summary>
		/// Holds the data table built from the display rows. InitGrid reloads it on each refresh,
		/// and FillGrid binds the grid to it by table name.
		/// </summary>
		private GridColumnProvider		GrdColProvider;
		/// <summary>
		/// Rebuilt on every InitGrid call. FillGrid then makes it the grid's only table style.
		/// </summary>
		private DataGridTableStyle		TableStyle;
		private GroupBox GrpGraphData;
		private MCSizeGraph GraphNetwork;
		private RadioButton rbBusBar;
		private RadioButton rbCable;

		private GroupBox grpTrafoData;
		private Label lblSupplyCableType;
		private Label lblCableImpedance;
		private Label lblPrimVolt;
		private Label lblFrequency;
		private Label lblNetworkSk;
		private Label lblTrafoSn;
		private Label lblTrafoPk;
		private Label lblTrafoZk;
		private Label lblCableQty;
		private Label lblCableLength;
		private GroupBox grpSUnitDta;
		private TextBox txtPdc;
		private TextBox txtCdc;
		private TextBox txtLac;
		private Label lblPdc;
		private Label lblCdc;
		private Label lblLac;
		private GroupBox grpCombined;
		private Label lblFilterType;
		private Label lblDCFilter;
		private Label lblACFilter;
		private Label lblISUFilter;
		private Label lblCombinedPdc;
		private Label lblCombinedUdc;
		private Label lblCombinedL;
		private Label lblCombinedLdcVal;
		private Label lblCombinedLacVal;
		private Label lblCombinedLISUVal;
		private Label lblCombinedCdc;
		private Label lblCombinedCdcVal;
		private Label lblCombinedCacVal;
		private Label lblCombinedCISUVal;
		private Label lblCombinedCac;
		private Label lblCombinedCAIS;
		private TextBox txtCombinedPdc1;
		private TextBox txtCombinedPdc2;
		private TextBox txtCombinedPdc3;
		private TextBox txtCombinedUdc1;
		private TextBox txtCombinedUdc2;
		private TextBox txtCombinedUdc3;
		private Label lblIEEELimit;
		private Label lblIEEECalc;
		private Label lblIECResult;
		private Label lblTHDVoltage;
		private Label lblTHDCurrent;
		private Label lblSecVolt;
		private TextBox txtNetworkSk;
		/// <summary>
		/// Unit key passed to every ProjAction call. SetDefaultScreen takes its first two
		/// characters, so it must be at least two characters long.
		/// </summary>
		private string			unitId						= string.Empty;
		/// <summary>
		/// True only when GetDefaults returned a non-empty first cell. Nothing sets it later, so
		/// ChkNetworkLoad reads the value fixed at construction.
		/// </summary>
		private bool			nwkDataExist;
		/// <summary>
		/// Each flag becomes true once ReadXMLResults stores at least one harmonic row for its
		/// side. PaintGraphAndGrid does nothing for a side while its flag is false, and
		/// btnCalc_Click clears both flags before each simulation.
		/// </summary>
		private bool			harmonicsArrPrimExist;
		private bool			harmonicsArrSecExist;
		/// <summary>
		/// nwkChkParams holds the edited inputs. WriteXMLParams copies them back into xmlPar before
		/// each simulation.
		/// </summary>
		private NetworkCheckParams	nwkChkParams;
		/// <summary>
		/// Primary-side THD values, IEEE summaries and the harmonics rows, all filled by
		/// ReadXMLResults.
		/// </summary>
		private NetworkCheckResults	nwkChkResultsPrim;
		/// <summary>
		/// Cosfi, TotPowerFactor, Udc, Udmax and bmin results are always stored here, whichever
		/// side is shown.
		/// </summary>
		private NetworkCheckResults	nwkChkResultsSec;
		/// <summary>
		/// Parameter document loaded by ReadXMLParams and edited in place by WriteXMLParams. Its
		/// OuterXml is what Simulate and the report preview receive.
		/// </summary>
		private XmlDocument		xmlPar						= null;
		/// <summary>
		/// Latest result document. Only ReadXMLResults reads it.
		/// </summary>
		private XmlDocument		xmlResult					= null;
		/// <summary>
		/// Per-filter values for the DC, AC and ISU columns of the combined group. The Pdc and Udc
		/// values can be edited and are written back to the XML. The C and L values are only
		/// displayed.
		/// </summary>
		private	float			pdcDCFilter, pdcACFilter, pdcISUFilter;
		private float			udcDCFilter, udcACFilter, udcISUFilter;
		private float			cdcDCFilter, cdcACFilter, cdcISUFilter, cacISUFilter;
		private float			lDCFilter, lACFilter, lISUFilter;
		private float			l2ISUFilter;
		/// <summary>
		/// Three flags set by WriteXMLParams when Sn, Pk or Zk was zero and a fallback was used.
		/// btnCalc_Click reports each one once, then clears it.
		/// </summary>
		private bool[]			trafodefval;
		/// <summary>
		/// Choose current or voltage bars in graph mode. Both send CheckedChanged to
		/// TogglePrimarySecondary.
		/// </summary>
		private RadioButton rbVoltage;
		private RadioButton rbCurrent;
		/// <summary>
		/// Value labels of the THD group. PrintResultsToScreen blanks them at the start of every
		/// call and refills them for the chosen side.
		/// </summary>
		private Label lblIECCurrVal;

		private Label lblIECVoltVal;
		private Label lblSecVoltVal;
		private Label lblIEEELmtCurrVal;
		private Label lblIEEElmtVoltVal;
		private Label lblIEEECalcVoltVal;
		private Label lblRsltUdcVal;
		private Label lblRsltTotPwrFactorVal;
		private Label lblRsltCosfiVal;
		private Label lblRsltUdc;
		private Label lblRsltTotPwrFactor;
		private Label lblRsltCosfi;
		private Label lblRsltUdmaxfwd;
		private Label lblRsltUdmaxrev;
		private Label lblRsltmin;
		private Label lblRsltUdmaxfwdVal;
		private Label lblRsltUdmaxrevVal;
		private Label lblRsltminVal;
		private Label lblLdc;
		private TextBox txtLdc;
		private Label lblCac;
		private TextBox txtCac;
		/// <summary>
		/// btnCalc_Click sets this only when the reply held results. btnReport_Click returns early
		/// while it is false.
		/// </summary>
		private bool			allowRapport				= false;
		private HelpProvider helpProvider;
		/// <summary>
		/// Taken from the result root's TypeDesignation attribute. A later result without the
		/// attribute leaves the previous value in place.
		/// </summary>
		private string			typeDesignation				= string.Empty;
		private PictureBox pictureBox1;
		/// <summary>
		/// Wait message shown while Simulate runs. btnCalc_Click hides it again on both of its
		/// return paths.
		/// </summary>
		private GroupBox grpWaitbox;
		private Label lblWait;
		private Label lblIEEECalcCurrVal;


		
		internal NetworkCheck()
		{
			// This constructor leaves nwkDataExist false, so ChkNetworkLoad closes the form the
			// first time it is activated.
			this.InitializeComponent();
			// The help file is looked up in the executable's folder. Controls marked with
			// SetShowHelp open the NetworkCheck.htm topic.
			this.helpProvider.HelpNamespace = ProjectBridge.UI.GetExecutablePath() + "MCSizeHelp.chm";
		}
		
		/// <summary>
		/// Loads the defaults for unitId. If the returned cell [0,0] is empty, nwkDataExist stays
		/// false and ChkNetworkLoad closes the form on its first activation.
		/// </summary>
		internal NetworkCheck( string unitId )
		{
			typeDesignation				= string.Empty;
			ReturnType				ret					= ReturnType.SUCCESS;
			string[,]				networkCheckParams	= null;
			
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();

			// The parameter and result holders must exist before SetDefaultScreen, ReadXMLParams
			// and PrintResultsToScreen use them below.
			nwkChkParams				= new NetworkCheckParams();
			nwkChkResultsPrim			= new NetworkCheckResults();
			nwkChkResultsSec			= new NetworkCheckResults();
			this.unitId					= unitId;
			nwkDataExist				= false;
			harmonicsArrPrimExist		= false;
			harmonicsArrSecExist		= false;
			// A new bool array already starts all false. The loop only restates that starting
			// state.
			trafodefval					= new bool[3];
			for( int i=0 ; i < 3 ; i++ )	trafodefval[i]	= false;
			
			// Asks the project layer for this unit's parameter XML. The reply comes back in
			// networkCheckParams[0,0] through the ref argument.
			ret = ProjectBridge.ProjectInterface.ProjAction( "Harmonics", "GetDefaults", unitId, 
				ref networkCheckParams );
			
			// Only a failed call that also returned no array aborts. A failure that still returns
			// an array goes on and is read as usual.
			if( ret != ReturnType.SUCCESS && networkCheckParams == null )
			{
				ProjectBridge.ShowLastError();
				this.Close();
				return;
			}
			
			if( networkCheckParams[0,0] != string.Empty )
				nwkDataExist			= true;

			// Created before any InitGrid call, because InitGrid stores its table in this
			// provider.
			GrdColProvider				= new GridColumnProvider();

			// Placeholder title. PrintResultsToScreen replaces it with the type designation in
			// brackets.
			this.Text					= "Network Check - [ ]";
			
			// SetDefaultScreen must run before ReadXMLParams, because it blanks the labels that
			// the XML then fills in.
			this.SetDefaultScreen();
			// On first open no harmonics exist yet, so this returns at once. The call is kept so
			// the order matches later refreshes.
			this.PaintGraphAndGrid( PRIM_SIDE, CURRENT_SELECTED );
			if( networkCheckParams[0,0] != string.Empty )
			{
				this.ReadXMLParams( networkCheckParams[0,0] );
				// A null argument builds a single blank row, so the grid shows its eight headers
				// before any calculation.
				this.InitGrid( null );
			}
			// Shows the parsed inputs in the boxes. With no results yet, every result value is
			// zero, so the result captions and THD labels stay hidden.
			this.PrintResultsToScreen( PRIM_SIDE );
			this.helpProvider.HelpNamespace = ProjectBridge.UI.GetExecutablePath() + "MCSizeHelp.chm";
		}

		/// <summary>
		/// Resets the radio buttons and clears the labels that ReadXMLParams and ReadXMLResults
		/// fill from the XML.
		/// </summary>
		private void SetDefaultScreen()
		{
			// The designer already checks these three buttons, so on this first call no
			// CheckedChanged handler fires.
			rbCable.Checked			= true;
			rbTable.Checked			= true;
			rbPrimSide.Checked		= true;
			//set default values to the textfield
			lblPrimVolt.Text		= string.Empty;
			lblSecVolt.Text		= string.Empty;
			lblTrafoPk.Text			= string.Empty;
			lblTrafoSn.Text			= string.Empty;
			lblTrafoZk.Text			= string.Empty;
			lblCableImpedance.Text	= string.Empty;
			lblCableLength.Text		= string.Empty;
			lblCableQty.Text		= string.Empty;
			lblRsltCosfi.Text		= string.Empty;
			lblRsltTotPwrFactor.Text= string.Empty;
			lblRsltUdc.Text			= string.Empty;
			lblRsltUdmaxfwd.Text	= string.Empty;
			lblRsltUdmaxrev.Text	= string.Empty;
			lblRsltmin.Text			= string.Empty;
			lblRsltUdc.Text			= string.Empty;
			lblLac.Text				= string.Empty;
			lblCdc.Text				= string.Empty;
			lblPdc.Text				= string.Empty;
			lblLdc.Text				= string.Empty;
			lblCac.Text				= string.Empty;
			lblCombinedUdc.Text		= string.Empty;
			
			// Stays hidden until PrintResultsToScreen finds a non-zero filter inductance.
			lblCombinedL.Visible	= false;
			//EDMPLC ACS 1000 PLC is not in use for TR production. It however can be combined with TR.
			if( unitId.Substring( 0, 2 ).Equals( "TR" ) && ProjectBridge.ProjectType == ProductType.EDM )
			{
				// The two groups share one place on the form, so exactly one is visible. TR units
				// of that project type get the combined filter group, and every other unit gets
				// the plain supply-unit group.
				grpSUnitDta.Visible	= false;
				grpCombined.Visible	= true;
			}
			else
			{
				grpSUnitDta.Visible	= true;
				grpCombined.Visible	= false;
			}
		
		}

		/// <summary>
		/// The grid uses MouseUp so that a click anywhere in a cell selects the whole row. Clicks
		/// on headers or empty space are ignored.
		/// </summary>
		private void SelectRow( object sender, MouseEventArgs e )
		{
			// The coordinates are already relative to the grid, because this handler is attached
			// to the grid's own MouseUp.
			System.Drawing.Point		p		= new System.Drawing.Point( e.X,e.Y );
			DataGrid.HitTestInfo		hti		= ((DataGrid)grdNetwork).HitTest( p );
			
			if( hti.Type == DataGrid.HitTestType.Cell )
			{
				((DataGrid)grdNetwork).CurrentCell	= new DataGridCell( hti.Row, hti.Column );
				((DataGrid)grdNetwork).Select(hti.Row);
			}	

		}

		/// <summary>
		/// Builds the grid table from grdData. The name is the type designation once results have
		/// set one, otherwise "NetworkCheck".
		/// </summary>
		private void InitGrid( string[,] grdData )
		{
			string			tablename;
			int				i;
			// The same name is later used by FillGrid to fetch the table with GetTable, so both
			// must agree.
			if ( typeDesignation == string.Empty )
				tablename				= "NetworkCheck";
			else
				tablename				= typeDesignation;
			
			if( grdData != null )
			{
				// Replaces the provider's rows under this name before the style is rebuilt for
				// them.
				GrdColProvider.SetDataSource( tablename, grdData );

				// One column type per input column. PaintGraphAndGrid always passes 8 columns,
				// which matches the eight styles FillGrid configures.
				ColType[] colType		= new ColType[grdData.GetLength(1)];
				// This value is overwritten by the loop below, which starts at 0, so every column
				// ends up ReadOnlyNumber.
				colType[0]				= ColType.ReadOnlyText;
				for(i=0; i<grdData.GetLength(1); i++)
				{
					colType[i]			= ColType.ReadOnlyNumber;
				}
				
				TableStyle				= GrdColProvider.CreateTableStyle( tablename, colType );
		
				FillGrid( tablename, TableStyle );
			}
			else
			{
				// Placeholder row with eight empty cells, matching the eight column styles that
				// FillGrid sets up.
				grdData					= new string[1,8];
				for(i=0; i<8; i++) grdData[0,i] = string.Empty;
				GrdColProvider.SetDataSource( tablename, grdData );

				ColType[] colType		= new ColType[8];
				colType[0]				= ColType.ReadOnlyText;
				for(i=0; i<8; i++)
				{
					colType[i]			= ColType.ReadOnlyNumber;
				}

				TableStyle				= GrdColProvider.CreateTableStyle( tablename, colType );

				FillGrid( tablename, TableStyle );
			}
				
		}
		/// <summary>
		/// Sets width and header for column styles 0 to 7, so the table style must have at least
		/// eight columns. Each display row comes from a 10-column result row with columns 6-9
		/// merged into two.
		/// </summary>
		private void FillGrid( string tableName, DataGridTableStyle TableStyle )
		{
			// Clearing first leaves only the new style, so the grid always follows the latest
			// column layout.
			grdNetwork.TableStyles.Clear();

			// The widths add up to 535 pixels (30+40+80+60+80+60+95+90), which fits within the
			// 662-pixel grid.
			TableStyle.GridColumnStyles[0].Width	= 30;
			TableStyle.GridColumnStyles[0].HeaderText	= "n";
			
			TableStyle.GridColumnStyles[1].Width	= 40;
			TableStyle.GridColumnStyles[1].HeaderText	= "f [Hz]";

			TableStyle.GridColumnStyles[2].Width	= 80;
			TableStyle.GridColumnStyles[2].HeaderText	= "Current [A]";

			TableStyle.GridColumnStyles[3].Width	= 60;
			TableStyle.GridColumnStyles[3].HeaderText	= "In/I1";

			TableStyle.GridColumnStyles[4].Width	= 80;
			TableStyle.GridColumnStyles[4].HeaderText	= "Voltage [V]";

			TableStyle.GridColumnStyles[5].Width	= 60;
			TableStyle.GridColumnStyles[5].HeaderText	= "Un/U1";

			TableStyle.GridColumnStyles[6].Width	= 95;
			TableStyle.GridColumnStyles[6].HeaderText	= "IEEECurrent";

			TableStyle.GridColumnStyles[7].Width	= 90;
			TableStyle.GridColumnStyles[7].HeaderText	= "IEEEVoltage";

			TableStyle.GridLineColor				= Color.DimGray;
			TableStyle.RowHeadersVisible			= false;
			TableStyle.AllowSorting					= false;
		
			grdNetwork.TableStyles.Add( TableStyle );
		
			// Binds to the table that InitGrid has just filled under tableName.
			grdNetwork.DataSource					= GrdColProvider.GetTable( tableName );
			// Turns off the grid's empty "new row" line, so only result rows appear.
			CurrencyManager cm						= (CurrencyManager)this.BindingContext[grdNetwork.DataSource, grdNetwork.DataMember];
			((DataView)cm.List).AllowNew			= false;
		}

		/// <summary>
		/// Refreshes the table or the bar graph for one side. dataType matters only in graph mode.
		/// Nothing happens until a simulation has filled that side's harmonics array.
		/// </summary>
		private void PaintGraphAndGrid( int side, int dataType )
		{
			string[,]			grdData				= null;
			int					i					= 0;
			int					j					= 0;
			
			// Table and graph buttons share grpMode, so only one of them is checked and only one
			// branch below runs.
			if( rbTable.Checked )
			{
				switch( side )
				{
					case PRIM_SIDE:
						if( !harmonicsArrPrimExist )
						{
							return;
						}
						// i is the number of harmonic rows and j the 10 stored columns. The grid
						// gets j-2 = 8 columns.
						i	= nwkChkResultsPrim.HarmonicsResults.GetLength(0);
						j	= nwkChkResultsPrim.HarmonicsResults.GetLength(1);
						// The result rows have 10 columns: n, f, Current, InI1, Voltage, UnU1,
						// IEEE calc/limit current and IEEE calc/limit voltage. The grid merges the
						// four IEEE columns into two, so it has 8 columns.
						grdData		= new string[i,j-2];
						for( int ind1=0 ; ind1<i ; ind1++ )
						{
							for( int ind2=0 ; ind2 < j ; ind2++ )
							{
								// At ind2 == 6 both merged cells are written and ind2 is moved to
								// 9, so the loop ends after this step. Result column 6/7 goes into
								// grid column 6, and 8/9 goes into grid column 7.
								if( ind2 > 5 )
								{
									// Row 0 is shown without " %" suffixes. The other rows carry
									// percentages, for example "3.1 %/5 %".
									if( ind1 == 0 )
									{
										grdData[ind1,ind2]		= nwkChkResultsPrim.HarmonicsResults[ind1,ind2]		+ "/" + nwkChkResultsPrim.HarmonicsResults[ind1,ind2+1];
										ind2++;
										grdData[ind1,ind2]		= nwkChkResultsPrim.HarmonicsResults[ind1,ind2+1]	+ "/" + nwkChkResultsPrim.HarmonicsResults[ind1,ind2+2];
										ind2					+= 2;
									}
									else
									{
										grdData[ind1,ind2]		= nwkChkResultsPrim.HarmonicsResults[ind1,ind2]		+ " %/" + nwkChkResultsPrim.HarmonicsResults[ind1,ind2+1]	+ " %";
										ind2++;
										grdData[ind1,ind2]		= nwkChkResultsPrim.HarmonicsResults[ind1,ind2+1]	+ " %/" + nwkChkResultsPrim.HarmonicsResults[ind1,ind2+2]	+ " %";
										ind2					+= 2;
									}
								}
								else
								{
									// Only the ratio columns InI1 (3) and UnU1 (5) get a " %"
									// suffix. The absolute current, voltage, n and f are copied as
									// they are.
									if( ind2 == 3 || ind2 == 5 )
									{
										grdData[ind1,ind2]		= nwkChkResultsPrim.HarmonicsResults[ind1,ind2] + " %";
									}
									else if( ind2 == 2 || ind2 == 4 )
									{
										grdData[ind1,ind2]		= nwkChkResultsPrim.HarmonicsResults[ind1,ind2];
									}
									else
									{
										grdData[ind1,ind2]		= nwkChkResultsPrim.HarmonicsResults[ind1,ind2];
									}
								}
							}
						}
						// Passing a non-null array makes InitGrid size the columns from its width,
						// which is 8 here.
						InitGrid( grdData );
						break;
					case SEC_SIDE:
						if( !harmonicsArrSecExist )
						{
							return;
						}
						i		= nwkChkResultsSec.HarmonicsResults.GetLength(0);
						j		= nwkChkResultsSec.HarmonicsResults.GetLength(1);
						// Same 8-column layout as the primary side.
						grdData			= new string[i,j-2];
						// On the secondary side the grid is first filled with empty strings, so
						// that cells skipped below for empty IEEE values stay blank instead of
						// null.
						for( int ind1=0 ; ind1 < i ; ind1++ )
						{
							for( int ind2=0 ; ind2 < j-2 ; ind2++ )
							{
								grdData[ind1,ind2]		= "";
							}
						}

						for( int ind1=0 ; ind1<i ; ind1++ )
						{
							// Unlike the primary loop, this one ends with the break below as soon
							// as it reaches column 6, whether or not the IEEE cells were filled.
							for( int ind2=0 ; ind2 < j ; ind2++ )
							{
								if( ind2 > 5 )
								{
									if( ind1 == 0 )
									{
										// Only the calculated-current cell is tested. If it is
										// empty, the whole IEEE step is skipped for that row.
										if( nwkChkResultsSec.HarmonicsResults[ind1,ind2] != "" )
										{
											grdData[ind1,ind2]		= nwkChkResultsSec.HarmonicsResults[ind1,ind2]		+ "/" + nwkChkResultsSec.HarmonicsResults[ind1,ind2+1];
											ind2++;
											grdData[ind1,ind2]		= nwkChkResultsSec.HarmonicsResults[ind1,ind2+1]	+ "/" + nwkChkResultsSec.HarmonicsResults[ind1,ind2+2];
											ind2					+= 2;
										}
									}
									else
									{
										if( nwkChkResultsSec.HarmonicsResults[ind1,ind2] != "" )
										{
											grdData[ind1,ind2]		= nwkChkResultsSec.HarmonicsResults[ind1,ind2]		+ " %/" + nwkChkResultsSec.HarmonicsResults[ind1,ind2+1]	+ " %";
											ind2++;
											grdData[ind1,ind2]		= nwkChkResultsSec.HarmonicsResults[ind1,ind2+1]	+ " %/" + nwkChkResultsSec.HarmonicsResults[ind1,ind2+2]	+ " %";
											ind2					+= 2;
										}
									}
									// Leaves the column loop after the IEEE step. For a row whose
									// column 6 is empty, grid columns 6 and 7 keep the blank from
									// the first pass.
									break;
								}
								else
								{
									if( ind2 == 3 || ind2 == 5 )
									{
										grdData[ind1,ind2]		= nwkChkResultsSec.HarmonicsResults[ind1,ind2] + " %";
									}
									else if( ind2 == 2 || ind2 == 4 )
									{
										grdData[ind1,ind2]		= nwkChkResultsSec.HarmonicsResults[ind1,ind2];
									}
									else
									{
										grdData[ind1,ind2]		= nwkChkResultsSec.HarmonicsResults[ind1,ind2];
									}
								}
							}
						}
						InitGrid( grdData );
						break;
				}
			}
			
			if( rbGraph.Checked )
			{
				switch( side )
				{
					case PRIM_SIDE:
						if( !harmonicsArrPrimExist )
							return;
						// The graph leaves out result row 0. For example, 11 result rows give 10
						// bars, taken from rows 1 to 10.
						i			= nwkChkResultsPrim.HarmonicsResults.GetLength(0) - 1;
						j			= 2;
						if( grdData != null )
						{
							grdData	= null;
						}
						// Two columns per bar: the x value (frequency) and the bar height.
						grdData		= new string[i,j];
						if( dataType == CURRENT_SELECTED )
						{
							for(j=0; j<i; j++)
							{
								// Each bar uses frequency (column 1) on the x axis and the In/I1
								// ratio (column 3) as its height. Voltage mode uses Un/U1 (column
								// 5) instead.
								grdData[j,0]	= nwkChkResultsPrim.HarmonicsResults[j+1,1];
								grdData[j,1]	= nwkChkResultsPrim.HarmonicsResults[j+1,3];
							}
						}
						else if( dataType == VOLTAGE_SELECTED )
						{
							for( j=0 ; j < i ; j++ )
							{
								grdData[j,0]	= nwkChkResultsPrim.HarmonicsResults[j+1,1];
								grdData[j,1]	= nwkChkResultsPrim.HarmonicsResults[j+1,5];
							}
						}
						// Both sides and both data types are drawn in red.
						InitGraph( dataType, grdData, Color.Red );
						break;
					case SEC_SIDE:
						if( !harmonicsArrSecExist )
							return;
						// The secondary side uses the same mapping as the primary side, taking
						// rows from row 1 onward.
						i			= nwkChkResultsSec.HarmonicsResults.GetLength(0) - 1;
						j			= 2;
						if( grdData != null )
						{
							grdData	= null;
						}
						grdData		= new string[i,j];
						if( dataType == CURRENT_SELECTED )
						{
							for(j=0; j<i; j++)
							{
								grdData[j,0]	= nwkChkResultsSec.HarmonicsResults[j+1,1];
								grdData[j,1]	= nwkChkResultsSec.HarmonicsResults[j+1,3];
							}
						}
						else if( dataType == VOLTAGE_SELECTED )
						{
							for(j=0; j<i; j++)
							{
								grdData[j,0]	= nwkChkResultsSec.HarmonicsResults[j+1,1];
								grdData[j,1]	= nwkChkResultsSec.HarmonicsResults[j+1,5];
							}
						}
						InitGraph( dataType, grdData, Color.Red );
						break;
				}
			}
		}

		/// <summary>
		/// Runs on Activated, not in the constructor. Closing inside the constructor cannot dismiss
		/// a form that has not been shown yet.
		/// </summary>
		private void ChkNetworkLoad(object sender, System.EventArgs e)
		{
			// Activated fires each time the form gains focus. Because the flag never changes after
			// construction, the first activation already decides whether the form closes.
			if( !nwkDataExist )
			{
				this.Hide();
				this.Close();
			}
		}
		/// <summary>
		/// Cable lengths above 1000 m stop the calculation. Non-numeric Sk or transformer fields
		/// become "0" instead of stopping it.
		/// </summary>
		private bool CheckValues()
		{
			// A non-numeric length is first turned into "0" so that the parse below gets a number.
			// For example, "abc" becomes 0 and passes the length check.
			if( !Globals.Validate.IsNumeric( txtCblLen.Text ) )
			{
				txtCblLen.Text			= "0";
			}
			// Exactly 1000 passes. 1000.5 is rejected and focus returns to the box.
			if( float.Parse( txtCblLen.Text ) > 1000 )
			{
				MessageBox.Show( "The maximum cable lenght must be less than 1000 m.", "MCSize", MessageBoxButtons.OK, MessageBoxIcon.Information );
				txtCblLen.Focus();
				// On false, btnCalc_Click skips the simulation and only hides the wait box and
				// restores the cursor.
				return false;
			}
			// These replacements change only the text. nwkChkParams keeps its old value until the
			// box's Leave handler runs, and setting Text does not raise Leave.
			if( !Globals.Validate.IsNumeric( txtNetworkSk.Text ) )
			{
				txtNetworkSk.Text		= "0";
			}
			if( !Globals.Validate.IsNumeric( txtTransSn.Text ) )
			{
				txtTransSn.Text			= "0";
			}
			if( !Globals.Validate.IsNumeric( txtTransPk.Text ) )
			{
				txtTransPk.Text			= "0";
			}
			if( !Globals.Validate.IsNumeric( txtTransZk.Text ) )
			{
				txtTransZk.Text			= "0";
			}
			// An Sk of zero or less ticks "Unknown", and its handler then clears txtNetworkSk.
			if( float.Parse( txtNetworkSk.Text ) <= 0 )
				chkUnknown.Checked = true; 
			return true;
		}
		/// <summary>
		/// The document element's first child holds the parameter items (Name, Label, Value). If
		/// its last child is named "Messages", each message is shown: ErrorLevel "1" as
		/// information, "2" as an error, any other level not at all.
		/// </summary>
		private void ReadXMLParams( string xmlInputData )
		{
			XmlElement			root;
			XmlNode				subnodes;
			XmlNode				lastsub;
			XmlNamedNodeMap		namedAttributes;
			int					count;
			string				errorMsg			= string.Empty;
			string				errorLevel			= string.Empty;

			// xmlPar is replaced on every call. WriteXMLParams therefore edits the most recently
			// read parameter set, which includes one sent back by Simulate.
			xmlPar						= new XmlDocument();
			xmlPar.LoadXml( xmlInputData );

			root						= xmlPar.DocumentElement;

			if( root.HasChildNodes )
			{
				// Items are read from the first child, and messages may sit in the last child.
				// When there is only one child, both variables refer to the same node.
				subnodes				= root.FirstChild;
				lastsub					= root.LastChild;
				count					= subnodes.ChildNodes.Count;
				for(int childIndex=0; childIndex<count; childIndex++)
				{
					namedAttributes		= subnodes.ChildNodes[childIndex].Attributes;
					
					// Each item needs a Name attribute, and each named case needs a Value that
					// float.Parse can read in the current culture. A missing attribute or an
					// unreadable number throws.
					XmlNode				attrName		= namedAttributes.GetNamedItem("Name");
					XmlNode				attrLbl			= namedAttributes.GetNamedItem("Label");
					XmlNode				attrValue		= namedAttributes.GetNamedItem("Value");

					// Each item sets both the stored value and the caption from the XML label. An
					// empty label hides the matching input field. Unknown names are skipped.
					switch( attrName.Value )
					{
						// Icontmax and Pulse have no caption. WriteXMLParams writes Pulse back and
						// leaves the Icontmax item as read.
						case "Icontmax":
							nwkChkParams.Icontmax		= float.Parse( attrValue.Value );
							break;
						case "PrimVolt":
							nwkChkParams.PrimVolt		= float.Parse( attrValue.Value );
							lblPrimVolt.Text			= attrLbl.Value;
							break;
						case "SecVolt":
						    nwkChkParams.SecVolt		= float.Parse( attrValue.Value );
							lblSecVolt.Text				= attrLbl.Value;
							break;
						case "Frequency":
							nwkChkParams.Frequency		= float.Parse( attrValue.Value );
							lblFrequency.Text			= attrLbl.Value;
							break;
						case "NetworkSk":
							nwkChkParams.NetworkSk		= float.Parse( attrValue.Value );
							lblNetworkSk.Text			= attrLbl.Value;
							break;
						case "TransformerSn":
							nwkChkParams.TrafoSn		= float.Parse( attrValue.Value );
							lblTrafoSn.Text				= attrLbl.Value;
							break;
						case "TransformerPk":
							nwkChkParams.TrafoPk		= float.Parse( attrValue.Value );
							lblTrafoPk.Text				= attrLbl.Value;
							break;
						case "TransformerZk":
							nwkChkParams.TrafoZk		= float.Parse( attrValue.Value );
							lblTrafoZk.Text				= attrLbl.Value;
							break;
						case "CableType":
							nwkChkParams.CableType		= float.Parse( attrValue.Value );
							lblSupplyCableType.Text		= attrLbl.Value;
							break;
						case "CableQty":
							nwkChkParams.CableQty		= float.Parse( attrValue.Value );	
							lblCableQty.Text			= attrLbl.Value;
							break;
						case "CableZ":
							nwkChkParams.CableZ			= float.Parse( attrValue.Value );	
							lblCableImpedance.Text		= attrLbl.Value;
							break;
						case "CableLength":
							nwkChkParams.CableLength	= float.Parse( attrValue.Value );
							lblCableLength.Text			= attrLbl.Value;
							break;
						case "Pulse":
							nwkChkParams.Pulse			= float.Parse( attrValue.Value );
							break;
						case "Inductance":
							nwkChkParams.Inductance			= float.Parse( attrValue.Value );
							lblLdc.Text						= attrLbl.Value;
							// Ldc is hidden when the label is empty or the inductance is zero.
							// PrintResultsToScreen then checks it again using the text "0".
							if( lblLdc.Text == string.Empty || nwkChkParams.Inductance == 0 )
							{
								txtLdc.Visible				= false;
							}
							else
							{
								txtLdc.Visible				= true;
							}
							break;
						case "Capacitance":
							nwkChkParams.Capacitance		= float.Parse( attrValue.Value );
							lblCdc.Text						= attrLbl.Value;
							// Unlike Ldc, both the Cdc caption and the box are hidden, and only an
							// empty caption hides them, not a zero value.
							if( lblCdc.Text == string.Empty )
							{
								lblCdc.Visible				= false;
								txtCdc.Visible				= false;
							}
							else
							{
								lblCdc.Visible				= true;
								txtCdc.Visible				= true;
							}
							break;
						case "Capacitance2":
							nwkChkParams.Capacitance2		= float.Parse( attrValue.Value );
							lblCac.Text						= attrLbl.Value;
							if( lblCac.Text == string.Empty )
								txtCac.Visible				= false;
							else
								txtCac.Visible				= true;
							break;
						case "Voltage":
							nwkChkParams.Voltage			= float.Parse( attrValue.Value );
							// The Voltage item's caption goes to the result label lblRsltUdc, and
							// an empty caption hides the matching value label.
							lblRsltUdc.Text					= attrLbl.Value;
							if( lblRsltUdc.Text == string.Empty )
								lblRsltUdcVal.Visible		= false;
							else
								lblRsltUdcVal.Visible		= true;
							break;
						case "Power":
							nwkChkParams.Power				= float.Parse( attrValue.Value );
							// Pdc is never hidden here. Only its caption is replaced.
							lblPdc.Text						= attrLbl.Value;
							break;
						case "Inductance2":
							nwkChkParams.Inductance2		= float.Parse( attrValue.Value );
							lblLac.Text						= attrLbl.Value;
							if( lblLac.Text == string.Empty )
								txtLac.Visible				= false;
							else
								txtLac.Visible				= true;
							break;
						case "PdcDCFilter":
							pdcDCFilter						= float.Parse( attrValue.Value );
							// In the combined group, a filter whose Pdc is zero has its Pdc box
							// hidden. The Udc boxes are always hidden once their item has been
							// read.
							if( pdcDCFilter == 0 )
								txtCombinedPdc1.Visible		= false;
							else
								txtCombinedPdc1.Visible		= true;
							break;
						case "UdcDCFilter":
							udcDCFilter						= float.Parse( attrValue.Value );
							txtCombinedUdc1.Visible			= false;
							break;
						case "CdcDCFilter":
							cdcDCFilter						= float.Parse( attrValue.Value );
							break;
						case "LDCFilter":
							lDCFilter						= float.Parse( attrValue.Value );
							break;
						case "PdcACFilter":
							pdcACFilter						= float.Parse( attrValue.Value );
							if( pdcACFilter == 0 )
								txtCombinedPdc2.Visible		= false;
							else
								txtCombinedPdc2.Visible		= true;
							break;
						case "UdcACFilter":
							udcACFilter						= float.Parse( attrValue.Value );
							txtCombinedUdc2.Visible			= false;
							break;
						case "CdcACFilter":
							cdcACFilter						= float.Parse( attrValue.Value );
							break;
						case "LACFilter":
							lACFilter						= float.Parse( attrValue.Value );
							break;
						case "PdcISUFilter":
							pdcISUFilter					= float.Parse( attrValue.Value );
							if( pdcISUFilter == 0 )
								txtCombinedPdc3.Visible		= false;
							else
								txtCombinedPdc3.Visible		= true;
							break;
						case "UdcISUFilter":
							udcISUFilter					= float.Parse( attrValue.Value );
							txtCombinedUdc3.Visible			= false;
							break;
						case "CdcISUFilter":
							cdcISUFilter					= float.Parse( attrValue.Value );
							break;
						case "CacISUFilter":
							cacISUFilter					= float.Parse( attrValue.Value );
							break;
						case "LISUFilter":
							lISUFilter						= float.Parse( attrValue.Value );
							break;
						case "L2ISUFilter":
							l2ISUFilter						= float.Parse( attrValue.Value );
							break;
						default:
							break;
					}
				}
				// Messages are shown only after every parameter item has been applied.
				if( lastsub.Name == "Messages" )
				{
					count			= lastsub.ChildNodes.Count;
					for(int childIndex=0; childIndex<count; childIndex++)
					{
						namedAttributes		= lastsub.ChildNodes[childIndex].Attributes;
						// Each message node needs both ErrorMessage and ErrorLevel, or the Value
						// access throws.
						errorMsg			= namedAttributes.GetNamedItem("ErrorMessage").Value;
						errorLevel			= namedAttributes.GetNamedItem("ErrorLevel").Value;
						if( errorLevel == "1" )
						{
							if(errorMsg != string.Empty)
							{
								MessageBox.Show(errorMsg, "MCSize", MessageBoxButtons.OK, MessageBoxIcon.Information );
							}
						}
						else if( errorLevel == "2" )
						{
							if(errorMsg != string.Empty)
							{
								MessageBox.Show(errorMsg, "MCSize", MessageBoxButtons.OK, MessageBoxIcon.Error );
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Expected layout: child 0 holds the scalar results, and child 1 holds the primary and
		/// secondary nodes. Each of those has child 0 with THD and IEEE summary items and child 1
		/// with one element per harmonic.
		/// </summary>
		private void ReadXMLResults( string xmlInputData )
		{
			xmlResult					= new XmlDocument();
			xmlResult.LoadXml( xmlInputData );
			XmlElement				rootRes			= xmlResult.DocumentElement;
			// rootAtt and rootRes are the same element. rootAtt is used only for the attribute
			// lookup.
			XmlNode					rootAtt			= xmlResult.DocumentElement;
			if( rootRes.HasChildNodes )
			{
				XmlNode				attrName;
				XmlNode				attrLbl;
				XmlNode				attrValue;
				// TypeDesignation is optional. When present, it names the grid table and appears
				// in the window title.
				XmlNode				tmpNode			= rootAtt.Attributes.GetNamedItem( "TypeDesignation" );
				if( tmpNode != null )
				{
					typeDesignation				= tmpNode.Value;
				}

				//IEC parameters
				XmlNode				paramSubnodes	= rootRes.ChildNodes[0];

				int					count			= paramSubnodes.ChildNodes.Count;
				for(int childIndex=0; childIndex<count; childIndex++)
				{
					XmlNamedNodeMap		namedAttributes		= paramSubnodes.ChildNodes[childIndex].Attributes;
					attrName									= namedAttributes.GetNamedItem("Name");
					attrLbl										= namedAttributes.GetNamedItem("Label");
					attrValue									= namedAttributes.GetNamedItem("Value");
					switch( attrName.Value )
					{
						// Only matching items are written, so a value absent from a later reply
						// keeps its previous number.
						case "Cosfi":
							nwkChkResultsSec.Cosfii				= float.Parse( attrValue.Value );
							lblRsltCosfi.Text					= attrLbl.Value;
							break;
						case "TotPowerFactor":
							nwkChkResultsSec.TotPowerFactor		= float.Parse( attrValue.Value );
							lblRsltTotPwrFactor.Text			= attrLbl.Value;
							break;
						case "Udc":
							nwkChkResultsSec.Udc				= float.Parse( attrValue.Value );
							lblRsltUdc.Text						= attrLbl.Value;
							break;
						case "Udmaxfwd":
							nwkChkResultsSec.Udmaxfwd			= float.Parse( attrValue.Value );
							lblRsltUdmaxfwd.Text				= attrLbl.Value;
							break;
						case "Udmaxrev":
							nwkChkResultsSec.Udmaxrev			= float.Parse( attrValue.Value );
							lblRsltUdmaxrev.Text				= attrLbl.Value;
							break;
						case "bmin":
							nwkChkResultsSec.Bmin				= float.Parse( attrValue.Value );
							lblRsltmin.Text						= attrLbl.Value;
							break;
						default:
							break;
					}
				}

				XmlNode				resSubnodes			= rootRes.ChildNodes[1];
				// Child 0 is the primary side and child 1 is the secondary side.
				XmlNode				primeSubnodes		= resSubnodes.ChildNodes[0];
				XmlNode				secondSubnodes		= resSubnodes.ChildNodes[1];


				XmlNode				thdSummaryNodes		= primeSubnodes.ChildNodes[0];
				count				= thdSummaryNodes.ChildNodes.Count;
				for(int childIndex=0; childIndex<count; childIndex++)
				{
					XmlNamedNodeMap		namedAttributes		= thdSummaryNodes.ChildNodes[childIndex].Attributes;
					attrName									= namedAttributes.GetNamedItem("Name");
					attrLbl										= namedAttributes.GetNamedItem("Label");
					attrValue									= namedAttributes.GetNamedItem("Value");
					switch( attrName.Value )
					{
						// THD and IEEE summaries arrive as fractions. PrintResultsToScreen
						// multiplies them by 100 for display.
						case "THDCurrent":
							nwkChkResultsPrim.THDCurrent		= float.Parse( attrValue.Value );
							break;
						case "THDVoltage":
							nwkChkResultsPrim.THDVoltage		= float.Parse( attrValue.Value );
							break;
						case "IEEECalcCurrent":
							nwkChkResultsPrim.IEEECalcCurrent	= float.Parse( attrValue.Value );
							break;
						case "IEEELimitCurrent":
							nwkChkResultsPrim.IEEELimitCurrent	= float.Parse( attrValue.Value );
							break;
						case "IEEECalcVoltage":
							nwkChkResultsPrim.IEEECalcVoltage	= float.Parse( attrValue.Value );
							break;
						case "IEEELimitVoltage":
							nwkChkResultsPrim.IEEELimitVoltage	= float.Parse( attrValue.Value );
							break;
						default:
							break;
					}
				}

				XmlNode				valSubnodes			= primeSubnodes.ChildNodes[1];
				// Each harmonic element becomes one row of 10 strings in the fixed column order
				// below, and PaintGraphAndGrid depends on that order.
				int numOfHarmonicsPrim	= valSubnodes.ChildNodes.Count;
				if( nwkChkResultsPrim.HarmonicsResults != null )
				{
					nwkChkResultsPrim.HarmonicsResults	= null;
				}
				// The array is replaced on every read, so its row count always equals the number
				// of harmonic elements in the latest result.
				nwkChkResultsPrim.HarmonicsResults		= new string[numOfHarmonicsPrim,10];
				for(int childIndex=0; childIndex<numOfHarmonicsPrim; childIndex++)
				{
					XmlNamedNodeMap		namedAttributes		= valSubnodes.ChildNodes[childIndex].Attributes;
					// GetNamedItem returns null for a missing attribute, so a harmonic element
					// without one of these ten attributes makes the .Value access throw.
					nwkChkResultsPrim.HarmonicsResults[childIndex,0]		= namedAttributes.GetNamedItem("n").Value;
					nwkChkResultsPrim.HarmonicsResults[childIndex,1]		= namedAttributes.GetNamedItem("f").Value;
					nwkChkResultsPrim.HarmonicsResults[childIndex,2]		= namedAttributes.GetNamedItem("Current").Value;
					nwkChkResultsPrim.HarmonicsResults[childIndex,3]		= namedAttributes.GetNamedItem("InI1").Value;
					nwkChkResultsPrim.HarmonicsResults[childIndex,4]		= namedAttributes.GetNamedItem("Voltage").Value;
					nwkChkResultsPrim.HarmonicsResults[childIndex,5]		= namedAttributes.GetNamedItem("UnU1").Value;
					nwkChkResultsPrim.HarmonicsResults[childIndex,6]		= namedAttributes.GetNamedItem("IEEECalcCurrent").Value;
					nwkChkResultsPrim.HarmonicsResults[childIndex,7]		= namedAttributes.GetNamedItem("IEEELimitCurrent").Value;
					nwkChkResultsPrim.HarmonicsResults[childIndex,8]		= namedAttributes.GetNamedItem("IEEECalcVoltage").Value;
					nwkChkResultsPrim.HarmonicsResults[childIndex,9]		= namedAttributes.GetNamedItem("IEEELimitVoltage").Value;
					// Set inside the loop, so a side with no harmonic elements stays marked as
					// having no data and is not drawn.
					harmonicsArrPrimExist				= true;
				}

				// The secondary summary and harmonic rows follow the same layout as the primary
				// ones.
				XmlNode				thdSummarySecNodes		= secondSubnodes.ChildNodes[0];
				count				= thdSummarySecNodes.ChildNodes.Count;
				for(int childIndex=0; childIndex<count; childIndex++)
				{
					XmlNamedNodeMap		namedAttributes		= thdSummarySecNodes.ChildNodes[childIndex].Attributes;
					attrName									= namedAttributes.GetNamedItem("Name");
					attrLbl										= namedAttributes.GetNamedItem("Label");
					attrValue									= namedAttributes.GetNamedItem("Value");
					switch( attrName.Value )
					{
						case "THDCurrent":
							nwkChkResultsSec.THDCurrent			= float.Parse( attrValue.Value );
							break;
						case "THDVoltage":
							nwkChkResultsSec.THDVoltage			= float.Parse( attrValue.Value );
							break;
						case "IEEECalcCurrent":
							nwkChkResultsSec.IEEECalcCurrent	= float.Parse( attrValue.Value );
							break;
						case "IEEELimitCurrent":
							nwkChkResultsSec.IEEELimitCurrent	= float.Parse( attrValue.Value );
							break;
						case "IEEECalcVoltage":
							nwkChkResultsSec.IEEECalcVoltage	= float.Parse( attrValue.Value );
							break;
						case "IEEELimitVoltage":
							nwkChkResultsSec.IEEELimitVoltage	= float.Parse( attrValue.Value );
							break;
						default:
							break;
					}
				}

				XmlNode				valSecSubnodes			= secondSubnodes.ChildNodes[1];
				int numOfHarmonicsSec	= valSecSubnodes.ChildNodes.Count;
				if( nwkChkResultsSec.HarmonicsResults != null )
				{
					nwkChkResultsSec.HarmonicsResults	= null;
				}
				// Replaced on every read, just like the primary array.
				nwkChkResultsSec.HarmonicsResults		= new string[numOfHarmonicsSec,10];
				for(int childIndex=0; childIndex<numOfHarmonicsSec; childIndex++)
				{
					XmlNamedNodeMap		namedAttributes		= valSecSubnodes.ChildNodes[childIndex].Attributes;
					nwkChkResultsSec.HarmonicsResults[childIndex,0]		= namedAttributes.GetNamedItem("n").Value;
					nwkChkResultsSec.HarmonicsResults[childIndex,1]		= namedAttributes.GetNamedItem("f").Value;
					nwkChkResultsSec.HarmonicsResults[childIndex,2]		= namedAttributes.GetNamedItem("Current").Value;
					nwkChkResultsSec.HarmonicsResults[childIndex,3]		= namedAttributes.GetNamedItem("InI1").Value;
					nwkChkResultsSec.HarmonicsResults[childIndex,4]		= namedAttributes.GetNamedItem("Voltage").Value;
					nwkChkResultsSec.HarmonicsResults[childIndex,5]		= namedAttributes.GetNamedItem("UnU1").Value;
					nwkChkResultsSec.HarmonicsResults[childIndex,6]		= namedAttributes.GetNamedItem("IEEECalcCurrent").Value;
					nwkChkResultsSec.HarmonicsResults[childIndex,7]		= namedAttributes.GetNamedItem("IEEELimitCurrent").Value;
					nwkChkResultsSec.HarmonicsResults[childIndex,8]		= namedAttributes.GetNamedItem("IEEECalcVoltage").Value;
					nwkChkResultsSec.HarmonicsResults[childIndex,9]		= namedAttributes.GetNamedItem("IEEELimitVoltage").Value;
					harmonicsArrSecExist				= true;
				}
			}
		}
		/// <summary>
		/// Copies nwkChkParams back into the same xmlPar document that ReadXMLParams loaded. It
		/// must not run before ReadXMLParams, because xmlPar is null until then.
		/// </summary>
		private void WriteXMLParams()
		{
			string				value			= string.Empty;
			// The secondary voltage is not editable, so it is taken back from the label
			// PrintResultsToScreen wrote.
			nwkChkParams.SecVolt				= float.Parse( this.lblSecVoltVal.Text );
			
			XmlElement				root			= xmlPar.DocumentElement;

			if( root.HasChildNodes )
			{
				// Walks the same item list that ReadXMLParams read. Item order is kept, and items
				// with unlisted names pass through unchanged.
				XmlNode				subnodes		= root.FirstChild;
				int					count			= subnodes.ChildNodes.Count;
				for(int childIndex=0; childIndex<count; childIndex++)
				{
					XmlNamedNodeMap		namedAttributes		= subnodes.ChildNodes[childIndex].Attributes;

					XmlNode				attrName		= namedAttributes.GetNamedItem("Name");
					XmlNode				attrLbl			= namedAttributes.GetNamedItem("Label");
					XmlNode				attrValue		= namedAttributes.GetNamedItem("Value");

					switch( attrName.Value )
					{
						case "PrimVolt":
							// float.ToString uses the current culture, matching the float.Parse
							// used when the document is read again.
							attrValue.Value				= nwkChkParams.PrimVolt.ToString();
							attrLbl.Value				= lblPrimVolt.Text;
							break;
						case "SecVolt":
							attrValue.Value				= nwkChkParams.SecVolt.ToString();
							attrLbl.Value				= lblSecVolt.Text;
							break;
						case "Frequency":
							attrValue.Value				= nwkChkParams.Frequency.ToString();
							attrLbl.Value				= lblFrequency.Text;
							break;
						case "NetworkSk":
							attrValue.Value				= nwkChkParams.NetworkSk.ToString();
							attrLbl.Value				= lblNetworkSk.Text;
							break;
						case "TransformerSn":
							// A zero Sn, Pk or Zk is replaced by 19 kVA, 0.55 kW or 3 % before it
							// is sent. The flag makes btnCalc_Click tell the user which value was
							// used.
							if( nwkChkParams.TrafoSn == 0 )
							{
								trafodefval[PRIM_SIDE]	= true;
								// The substitute stays in nwkChkParams. After the calculation,
								// PrintResultsToScreen shows 19 in the Sn box, and later runs no
								// longer fall back.
								nwkChkParams.TrafoSn	= 19;//Trafo min power in kVA
							}
							attrValue.Value				= nwkChkParams.TrafoSn.ToString();
							attrLbl.Value				= lblTrafoSn.Text;
							break;
						case "TransformerPk":
							if( nwkChkParams.TrafoPk == 0 )
							{
								trafodefval[SEC_SIDE]	= true;
								nwkChkParams.TrafoPk	= 0.55f;//Trafo min power in kW
							}
							attrValue.Value				= nwkChkParams.TrafoPk.ToString();
							attrLbl.Value				= lblTrafoPk.Text;
							break;
						case "TransformerZk":
							if( nwkChkParams.TrafoZk == 0 )
							{
								trafodefval[2]			= true;
								nwkChkParams.TrafoZk	= 3f;//Trafo min Zk in %
							}
							attrValue.Value				= nwkChkParams.TrafoZk.ToString();
							attrLbl.Value				= lblTrafoZk.Text;
							break;
						case "CableType":
							attrValue.Value				= nwkChkParams.CableType.ToString();
							attrLbl.Value				= lblSupplyCableType.Text;
							break;
						case "CableQty":
							attrValue.Value				= nwkChkParams.CableQty.ToString();	
							attrLbl.Value				= lblCableQty.Text;
							break;
						case "CableZ":
							attrValue.Value				= nwkChkParams.CableZ.ToString();	
							attrLbl.Value				= lblCableImpedance.Text;
							break;
						case "CableLength":
							attrValue.Value				= nwkChkParams.CableLength.ToString();
							attrLbl.Value				= lblCableLength.Text;
							break;
						case "Pulse":
							attrValue.Value				= nwkChkParams.Pulse.ToString();
							break;
						case "Inductance":
							if( nwkChkParams.Inductance.ToString() == string.Empty )
								attrValue.Value			= "0";
							else
								attrValue.Value			= Convert.ToString( nwkChkParams.Inductance );
							
							// Captions are also written back from the labels, so the document
							// carries the text the screen showed.
							attrLbl.Value				= lblLdc.Text;
							break;
						case "Capacitance":
							if( nwkChkParams.Capacitance.ToString() == string.Empty )
								attrValue.Value			= "0";
							else
								attrValue.Value			= Convert.ToString( nwkChkParams.Capacitance );
							
							attrLbl.Value				= lblCdc.Text;
							break;
						case "Capacitance2":
							if( nwkChkParams.Capacitance2.ToString() == string.Empty )
							{
								attrValue.Value			= "0";	
							}
							else
							{
								attrValue.Value			= Convert.ToString( nwkChkParams.Capacitance2 );
							}

							attrLbl.Value				= lblCac.Text;
							break;
						case "Voltage":
							if( nwkChkParams.Voltage.ToString() == string.Empty )
								attrValue.Value			= "0";
							else
								attrValue.Value			= Convert.ToString( nwkChkParams.Voltage );
							
							attrLbl.Value				= lblRsltUdc.Text;
							break;
						case "Power":
							if( nwkChkParams.Power.ToString() == string.Empty )
								attrValue.Value			= "0";
							else
								attrValue.Value			= Convert.ToString( nwkChkParams.Power );
							
							attrLbl.Value				= lblPdc.Text;
							break;
						case "Inductance2":
							if( nwkChkParams.Inductance2.ToString() == string.Empty )
							{
								attrValue.Value			= "0";	
							}
							else
							{
								attrValue.Value			= Convert.ToString( nwkChkParams.Inductance2 );
							}
							// For Inductance2 the direction is reversed: the label takes the
							// document's caption instead of writing its own.
							lblLac.Text					= attrLbl.Value;
							break;
						// Only the Pdc and Udc value of each filter is written. The C and L filter
						// items stay as they were read.
						case "PdcDCFilter":
							if( pdcDCFilter.ToString() == string.Empty )
								attrValue.Value			= "0";
							else
								attrValue.Value			= Convert.ToString( pdcDCFilter );
							break;
						case "UdcDCFilter":
							if( udcDCFilter.ToString() == string.Empty )
								attrValue.Value			= "0";
							else
								attrValue.Value			= Convert.ToString( udcDCFilter );
							break;
						case "PdcACFilter":
							if( pdcACFilter.ToString() == string.Empty )
								attrValue.Value			= "0";
							else
								attrValue.Value			= Convert.ToString( pdcACFilter );
							break;
						case "UdcACFilter":
							if( udcACFilter.ToString() == string.Empty )
								attrValue.Value			= "0";
							else
								attrValue.Value			= Convert.ToString( udcACFilter );
							break;
						case "PdcISUFilter":
							if( pdcISUFilter.ToString() == string.Empty )
								attrValue.Value			= "0";
							else
								attrValue.Value			= Convert.ToString( pdcISUFilter );
							break;
						case "UdcISUFilter":
							if( udcISUFilter.ToString() == string.Empty )
								attrValue.Value			= "0";
							else
								attrValue.Value			= Convert.ToString( udcISUFilter );
							break;
						default:
							break;
					}
				}
			}
		}
		/// <summary>
		/// Copies the inputs into the text boxes and shows the result labels for one side. Results
		/// are stored as fractions, so they are multiplied by 100; for example THD 0.0423 is shown
		/// as "4.23 %".
		/// </summary>
		private void PrintResultsToScreen( int side )
		{
			// The boxes are refilled from nwkChkParams on every call, so text not yet committed by
			// a Leave event is overwritten.
			this.txtPrimVolt.Text			= nwkChkParams.PrimVolt.ToString();	
			this.txtFreq.Text				= nwkChkParams.Frequency.ToString();
			this.txtNetworkSk.Text			= nwkChkParams.NetworkSk.ToString();
			this.txtTransZk.Text			= nwkChkParams.TrafoZk.ToString();
			this.txtTransPk.Text			= nwkChkParams.TrafoPk.ToString();
			this.txtTransSn.Text			= nwkChkParams.TrafoSn.ToString();
			this.lblSecVoltVal.Text			= nwkChkParams.SecVolt.ToString();
			this.txtCblImpde.Text			= nwkChkParams.CableZ.ToString();
			this.txtCblLen.Text				= nwkChkParams.CableLength.ToString();
			this.txtCblQnty.Text			= nwkChkParams.CableQty.ToString();
			//result data
			txtCombinedPdc1.Text			= Math.Round( pdcDCFilter, 4 ).ToString();
			txtCombinedPdc2.Text			= Math.Round( pdcACFilter, 4 ).ToString();
			txtCombinedPdc3.Text			= Math.Round( pdcISUFilter, 4 ).ToString();
			txtCombinedUdc1.Text			= Math.Round( udcDCFilter, 4 ).ToString();
			txtCombinedUdc2.Text			= Math.Round( udcACFilter, 4 ).ToString();
			txtCombinedUdc3.Text			= Math.Round( udcISUFilter, 4 ).ToString();
			txtCac.Text						= nwkChkParams.Capacitance2.ToString();
			txtLac.Text						= nwkChkParams.Inductance2.ToString();
			txtCdc.Text						= nwkChkParams.Capacitance.ToString();
			txtPdc.Text						= nwkChkParams.Power.ToString();
			txtLdc.Text						= nwkChkParams.Inductance.ToString();
			//hide or show ldc
			if( txtLdc.Text == "0" )
			{
				// Only an exact "0" hides Ldc here. A non-zero inductance shows the box even when
				// ReadXMLParams hid it because of an empty caption.
				lblLdc.Visible				= false;
				txtLdc.Visible				= false;
			}
			else
			{
				lblLdc.Visible				= true;
				txtLdc.Visible				= true;
			}
			// CableType 1 selects busbar. Any other value selects cable.
			if(nwkChkParams.CableType == 1)
				rbBusBar.Checked				= true;
			else
				rbCable.Checked					= true;
			// A zero filter capacitance leaves its value label blank, so unused filter columns
			// stay empty. For example, 4.567 is shown as 4.57.
			if( cdcDCFilter != 0 )
				lblCombinedCdcVal.Text			= Math.Round( cdcDCFilter, 2 ).ToString();
			else
				lblCombinedCdcVal.Text			= string.Empty;
			if( cdcACFilter != 0 )
				lblCombinedCacVal.Text			= Math.Round( cdcACFilter, 2 ).ToString();
			else
				lblCombinedCacVal.Text			= string.Empty;
			if( cdcISUFilter != 0 )
				lblCombinedCISUVal.Text			= Math.Round( cdcISUFilter, 2 ).ToString();
			else
				lblCombinedCISUVal.Text			= string.Empty;
			// lblCombinedCAIS is blanked in both branches. cacISUFilter only decides whether the
			// Cac caption is visible.
			if( cacISUFilter != 0 )
			{
				lblCombinedCAIS.Text			= string.Empty;
				lblCombinedCac.Visible			= true;
			}
			else
			{
				lblCombinedCAIS.Text			= string.Empty;
				lblCombinedCac.Visible			= false;
			}
			// The L caption appears if any filter inductance is non-zero. This method never hides
			// it again; only SetDefaultScreen does.
			if( lDCFilter != 0 )
			{
				lblCombinedLdcVal.Text			= Math.Round( lDCFilter, 4 ).ToString();
				lblCombinedL.Visible			= true;
			}
			else
				lblCombinedLdcVal.Text			= string.Empty;
			if( lACFilter != 0 )
			{
				lblCombinedLacVal.Text			= Math.Round( lACFilter, 4 ).ToString();
				lblCombinedL.Visible			= true;
			}
			else
				lblCombinedLacVal.Text			= string.Empty;
			if( lISUFilter != 0 )
			{
				// The ISU inductance label is blanked in every branch. lISUFilter only decides
				// whether the L caption appears.
				lblCombinedLISUVal.Text			= string.Empty;
				if( l2ISUFilter != 0 )
				{
					lblCombinedLISUVal.Text		= string.Empty;
				}
				lblCombinedL.Visible			= true;
			}
			else
				lblCombinedLISUVal.Text			= string.Empty;

			// The THD labels are cleared first, so a side without values does not keep text from
			// the other side.
			lblIECCurrVal.Text						= string.Empty;    
			lblIECVoltVal.Text						= string.Empty;
			lblIEEECalcCurrVal.Text					= string.Empty;    
			lblIEEECalcVoltVal.Text					= string.Empty;
			lblIEEELmtCurrVal.Text					= string.Empty;    
			lblIEEElmtVoltVal.Text					= string.Empty;


			// Result captions are hidden first and shown again only for non-zero values, so values
			// that were never computed stay invisible.
			lblRsltCosfi.Visible = false; 
			lblRsltTotPwrFactor.Visible = false;
			lblRsltUdc.Visible = false;
			lblRsltUdmaxfwd.Visible = false;
			lblRsltUdmaxrev.Visible = false;
			lblRsltmin.Visible = false;


			// A value of exactly 0 counts as not computed, so both its caption and its value stay
			// hidden.
			if( nwkChkResultsSec.Cosfii != 0 )
			{
				lblRsltCosfiVal.Text				= nwkChkResultsSec.Cosfii.ToString();
				lblRsltCosfi.Visible = true;
			}
			if( nwkChkResultsSec.TotPowerFactor != 0 )
			{
				lblRsltTotPwrFactorVal.Text			= nwkChkResultsSec.TotPowerFactor.ToString();
				lblRsltTotPwrFactor.Visible = true;
			}
			if( nwkChkResultsSec.Udc != 0 )
			{
				// Udc is shown to one decimal. For example, 1034.56 is shown as 1034.6.
				lblRsltUdcVal.Text					= Math.Round( nwkChkResultsSec.Udc, 1 ).ToString();
				lblRsltUdc.Visible = true;
			}
			if( nwkChkResultsSec.Udmaxfwd != 0 )
			{
				// Udmax is a fraction; 0.052 is shown as "5.2 %".
				lblRsltUdmaxfwdVal.Text				= Math.Round( 100*nwkChkResultsSec.Udmaxfwd, 1 ).ToString() + " %";
				lblRsltUdmaxfwd.Visible = true;
			}
			if( nwkChkResultsSec.Udmaxrev != 0 )
			{
				lblRsltUdmaxrevVal.Text				= Math.Round( 100*nwkChkResultsSec.Udmaxrev, 1 ).ToString() + " %";
				lblRsltUdmaxrev.Visible = true;
			}
			if( nwkChkResultsSec.Bmin != 0 )
			{
				// bmin is shown as a plain number with one decimal, not as a percentage.
				lblRsltminVal.Text					= Math.Round( nwkChkResultsSec.Bmin, 1 ).ToString();
				lblRsltmin.Visible = true;
			}


			// With no results yet, the title reads "Network Check - []".
			this.Text					= "Network Check - [" + typeDesignation + "]";
			
			bool				bValuePrim;
			bool				bValueSec;
			
			switch( side )
			{
				case PRIM_SIDE:
					bValuePrim						= false;
					if( nwkChkResultsPrim.THDCurrent != 0 )
					{
						bValuePrim					= true;
						// For example, THDCurrent 0.04237 is shown as "4.24 %".
						lblIECCurrVal.Text				= Math.Round( nwkChkResultsPrim.THDCurrent*100, 2 ).ToString() + " %";
					}
					if( nwkChkResultsPrim.THDVoltage != 0 )
					{
						bValuePrim					= true;
						lblIECVoltVal.Text				= Math.Round( nwkChkResultsPrim.THDVoltage*100, 2 ).ToString() + " %";
					}
					// The IEEE values are shown only when at least one IEC THD value is non-zero.
					// Otherwise the whole THD block is hidden.
					if( bValuePrim )
					{
						// The IEEE values use the same fraction-to-percent scaling. For example,
						// 0.05 is shown as "5 %/".
						lblIEEECalcCurrVal.Text			= Math.Round( nwkChkResultsPrim.IEEECalcCurrent*100, 2 ).ToString() + " %/";
						lblIEEECalcVoltVal.Text			= Math.Round( nwkChkResultsPrim.IEEECalcVoltage*100, 2 ).ToString() + " %/";
						lblIEEELmtCurrVal.Text			= Math.Round( nwkChkResultsPrim.IEEELimitCurrent*100, 2 ).ToString() + " %/";
						lblIEEElmtVoltVal.Text			= Math.Round( nwkChkResultsPrim.IEEELimitVoltage*100, 2 ).ToString() + " %/";

						lblIECCurrVal.Visible		= true;   
						lblIECVoltVal.Visible		= true;
						lblIEEECalcCurrVal.Visible	= true;   
						lblIEEECalcVoltVal.Visible	= true;
						lblIEEELmtCurrVal.Visible	= true;   
						lblIEEElmtVoltVal.Visible	= true;
					}
					else
					{
						lblIECCurrVal.Visible		= false;   
						lblIECVoltVal.Visible		= false;
						lblIEEECalcCurrVal.Visible	= false;   
						lblIEEECalcVoltVal.Visible	= false;
						lblIEEELmtCurrVal.Visible	= false;   
						lblIEEElmtVoltVal.Visible	= false;
					}
					break;
				case SEC_SIDE:
					// Secondary THD follows the same rules as the primary branch, with values read
					// from nwkChkResultsSec.
					bValueSec						= false;
					if( nwkChkResultsSec.THDCurrent != 0 )
					{
						bValueSec					= true;
						lblIECCurrVal.Text			= Math.Round( nwkChkResultsSec.THDCurrent*100, 2 ).ToString() + " %";
					}
					if( nwkChkResultsSec.THDVoltage != 0 )
					{
						bValueSec					= true;
						lblIECVoltVal.Text			= Math.Round( nwkChkResultsSec.THDVoltage*100, 2 ).ToString() + " %";
					}
					if( bValueSec )
					{
						lblIEEECalcCurrVal.Text		= Math.Round( nwkChkResultsSec.IEEECalcCurrent*100, 2 ).ToString() + " %/";
						lblIEEECalcVoltVal.Text		= Math.Round( nwkChkResultsSec.IEEECalcVoltage*100, 2 ).ToString() + " %/";
						lblIEEELmtCurrVal.Text		= Math.Round( nwkChkResultsSec.IEEELimitCurrent*100, 2 ).ToString() + " %/";
						lblIEEElmtVoltVal.Text		= Math.Round( nwkChkResultsSec.IEEELimitVoltage*100, 2 ).ToString() + " %/";

						lblIECCurrVal.Visible		= true;   
						lblIECVoltVal.Visible		= true;
						lblIEEECalcCurrVal.Visible	= true;   
						lblIEEECalcVoltVal.Visible	= true;
						lblIEEELmtCurrVal.Visible	= true;   
						lblIEEElmtVoltVal.Visible	= true;
					}
					else
					{
						lblIECCurrVal.Visible		= false;   
						lblIECVoltVal.Visible		= false;
						lblIEEECalcCurrVal.Visible	= false;   
						lblIEEECalcVoltVal.Visible	= false;
						lblIEEELmtCurrVal.Visible	= false;   
						lblIEEElmtVoltVal.Visible	= false;
					}

					// In MODRIVE projects the secondary side shows only the IEC values.
					if( ProjectBridge.ProjectType == ProductType.MODRIVE )
					{
						lblIEEECalcCurrVal.Visible	= false;
						lblIEEECalcVoltVal.Visible	= false;
						lblIEEELmtCurrVal.Visible	= false;
						lblIEEElmtVoltVal.Visible	= false;
					}	
					break;
			}
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Cleans up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is disposed only on an explicit Dispose, not on the finalizer path.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetworkCheck));
			this.grpTrafoData = new System.Windows.Forms.GroupBox();
			this.chkUnknown = new System.Windows.Forms.CheckBox();
			this.lblSecVoltVal = new System.Windows.Forms.Label();
			this.rbBusBar = new System.Windows.Forms.RadioButton();
			this.rbCable = new System.Windows.Forms.RadioButton();
			this.lblSupplyCableType = new System.Windows.Forms.Label();
			this.lblSecVolt = new System.Windows.Forms.Label();
			this.txtCblImpde = new System.Windows.Forms.TextBox();
			this.lblCableImpedance = new System.Windows.Forms.Label();
			this.txtPrimVolt = new System.Windows.Forms.TextBox();
			this.lblPrimVolt = new System.Windows.Forms.Label();
			this.lblFrequency = new System.Windows.Forms.Label();
			this.txtFreq = new System.Windows.Forms.TextBox();
			this.txtNetworkSk = new System.Windows.Forms.TextBox();
			this.lblNetworkSk = new System.Windows.Forms.Label();
			this.lblTrafoSn = new System.Windows.Forms.Label();
			this.txtTransSn = new System.Windows.Forms.TextBox();
			this.lblTrafoPk = new System.Windows.Forms.Label();
			this.txtTransPk = new System.Windows.Forms.TextBox();
			this.lblTrafoZk = new System.Windows.Forms.Label();
			this.txtTransZk = new System.Windows.Forms.TextBox();
			this.lblCableQty = new System.Windows.Forms.Label();
			this.txtCblQnty = new System.Windows.Forms.TextBox();
			this.lblCableLength = new System.Windows.Forms.Label();
			this.txtCblLen = new System.Windows.Forms.TextBox();
			this.grpHarmonics = new System.Windows.Forms.GroupBox();
			this.GrpGraphData = new System.Windows.Forms.GroupBox();
			this.rbVoltage = new System.Windows.Forms.RadioButton();
			this.rbCurrent = new System.Windows.Forms.RadioButton();
			this.grpMode = new System.Windows.Forms.GroupBox();
			this.rbGraph = new System.Windows.Forms.RadioButton();
			this.rbTable = new System.Windows.Forms.RadioButton();
			this.grpData = new System.Windows.Forms.GroupBox();
			this.rbSecSide = new System.Windows.Forms.RadioButton();
			this.rbPrimSide = new System.Windows.Forms.RadioButton();
			this.grpTHD = new System.Windows.Forms.GroupBox();
			this.lblIEEElmtVoltVal = new System.Windows.Forms.Label();
			this.lblIEEECalcVoltVal = new System.Windows.Forms.Label();
			this.lblIECVoltVal = new System.Windows.Forms.Label();
			this.lblIEEELmtCurrVal = new System.Windows.Forms.Label();
			this.lblIEEECalcCurrVal = new System.Windows.Forms.Label();
			this.lblIECCurrVal = new System.Windows.Forms.Label();
			this.lblIEEELimit = new System.Windows.Forms.Label();
			this.lblIEEECalc = new System.Windows.Forms.Label();
			this.lblIECResult = new System.Windows.Forms.Label();
			this.lblTHDVoltage = new System.Windows.Forms.Label();
			this.lblTHDCurrent = new System.Windows.Forms.Label();
			this.PnlGrid = new System.Windows.Forms.Panel();
			this.grdNetwork = new DRAVEVIO.MCSize.Globals.MCSizeDataGrid();
			this.PnlGraph = new System.Windows.Forms.Panel();
			this.GraphNetwork = new MCSizeGraph();
			this.grpResult = new System.Windows.Forms.GroupBox();
			this.lblRsltminVal = new System.Windows.Forms.Label();
			this.lblRsltUdmaxrevVal = new System.Windows.Forms.Label();
			this.lblRsltUdmaxfwdVal = new System.Windows.Forms.Label();
			this.lblRsltmin = new System.Windows.Forms.Label();
			this.lblRsltUdmaxrev = new System.Windows.Forms.Label();
			this.lblRsltUdmaxfwd = new System.Windows.Forms.Label();
			this.lblRsltUdcVal = new System.Windows.Forms.Label();
			this.lblRsltTotPwrFactorVal = new System.Windows.Forms.Label();
			this.lblRsltCosfiVal = new System.Windows.Forms.Label();
			this.lblRsltUdc = new System.Windows.Forms.Label();
			this.lblRsltTotPwrFactor = new System.Windows.Forms.Label();
			this.lblRsltCosfi = new System.Windows.Forms.Label();
			this.btnReturn = new System.Windows.Forms.Button();
			this.btnCalc = new System.Windows.Forms.Button();
			this.btnReport = new System.Windows.Forms.Button();
			this.grpSUnitDta = new System.Windows.Forms.GroupBox();
			this.txtCac = new System.Windows.Forms.TextBox();
			this.lblCac = new System.Windows.Forms.Label();
			this.txtLdc = new System.Windows.Forms.TextBox();
			this.lblLdc = new System.Windows.Forms.Label();
			this.txtPdc = new System.Windows.Forms.TextBox();
			this.txtCdc = new System.Windows.Forms.TextBox();
			this.txtLac = new System.Windows.Forms.TextBox();
			this.lblPdc = new System.Windows.Forms.Label();
			this.lblCdc = new System.Windows.Forms.Label();
			this.lblLac = new System.Windows.Forms.Label();
			this.grpCombined = new System.Windows.Forms.GroupBox();
			this.lblCombinedCAIS = new System.Windows.Forms.Label();
			this.lblCombinedCac = new System.Windows.Forms.Label();
			this.lblCombinedCISUVal = new System.Windows.Forms.Label();
			this.lblCombinedCacVal = new System.Windows.Forms.Label();
			this.lblCombinedCdcVal = new System.Windows.Forms.Label();
			this.lblCombinedCdc = new System.Windows.Forms.Label();
			this.lblCombinedLISUVal = new System.Windows.Forms.Label();
			this.lblCombinedLacVal = new System.Windows.Forms.Label();
			this.lblCombinedLdcVal = new System.Windows.Forms.Label();
			this.lblCombinedL = new System.Windows.Forms.Label();
			this.txtCombinedUdc3 = new System.Windows.Forms.TextBox();
			this.txtCombinedUdc2 = new System.Windows.Forms.TextBox();
			this.txtCombinedUdc1 = new System.Windows.Forms.TextBox();
			this.lblCombinedUdc = new System.Windows.Forms.Label();
			this.txtCombinedPdc3 = new System.Windows.Forms.TextBox();
			this.txtCombinedPdc2 = new System.Windows.Forms.TextBox();
			this.txtCombinedPdc1 = new System.Windows.Forms.TextBox();
			this.lblCombinedPdc = new System.Windows.Forms.Label();
			this.lblISUFilter = new System.Windows.Forms.Label();
			this.lblACFilter = new System.Windows.Forms.Label();
			this.lblDCFilter = new System.Windows.Forms.Label();
			this.lblFilterType = new System.Windows.Forms.Label();
			this.grpWaitbox = new System.Windows.Forms.GroupBox();
			this.lblWait = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.grpTrafoData.SuspendLayout();
			this.grpHarmonics.SuspendLayout();
			this.GrpGraphData.SuspendLayout();
			this.grpMode.SuspendLayout();
			this.grpData.SuspendLayout();
			this.grpTHD.SuspendLayout();
			this.PnlGrid.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdNetwork)).BeginInit();
			this.PnlGraph.SuspendLayout();
			this.grpResult.SuspendLayout();
			this.grpSUnitDta.SuspendLayout();
			this.grpCombined.SuspendLayout();
			this.grpWaitbox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// grpTrafoData
			// 
			this.grpTrafoData.Controls.Add(this.chkUnknown);
			this.grpTrafoData.Controls.Add(this.lblSecVoltVal);
			this.grpTrafoData.Controls.Add(this.rbBusBar);
			this.grpTrafoData.Controls.Add(this.rbCable);
			this.grpTrafoData.Controls.Add(this.lblSupplyCableType);
			this.grpTrafoData.Controls.Add(this.lblSecVolt);
			this.grpTrafoData.Controls.Add(this.txtCblImpde);
			this.grpTrafoData.Controls.Add(this.lblCableImpedance);
			this.grpTrafoData.Controls.Add(this.txtPrimVolt);
			this.grpTrafoData.Controls.Add(this.lblPrimVolt);
			this.grpTrafoData.Controls.Add(this.lblFrequency);
			this.grpTrafoData.Controls.Add(this.txtFreq);
			this.grpTrafoData.Controls.Add(this.txtNetworkSk);
			this.grpTrafoData.Controls.Add(this.lblNetworkSk);
			this.grpTrafoData.Controls.Add(this.lblTrafoSn);
			this.grpTrafoData.Controls.Add(this.txtTransSn);
			this.grpTrafoData.Controls.Add(this.lblTrafoPk);
			this.grpTrafoData.Controls.Add(this.txtTransPk);
			this.grpTrafoData.Controls.Add(this.lblTrafoZk);
			this.grpTrafoData.Controls.Add(this.txtTransZk);
			this.grpTrafoData.Controls.Add(this.lblCableQty);
			this.grpTrafoData.Controls.Add(this.txtCblQnty);
			this.grpTrafoData.Controls.Add(this.lblCableLength);
			this.grpTrafoData.Controls.Add(this.txtCblLen);
			this.grpTrafoData.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.helpProvider.SetHelpKeyword(this.grpTrafoData, "NetworkCheck.htm");
			this.helpProvider.SetHelpNavigator(this.grpTrafoData, System.Windows.Forms.HelpNavigator.Topic);
			this.grpTrafoData.Location = new System.Drawing.Point(10, 9);
			this.grpTrafoData.Name = "grpTrafoData";
			this.helpProvider.SetShowHelp(this.grpTrafoData, true);
			this.grpTrafoData.Size = new System.Drawing.Size(518, 305);
			this.grpTrafoData.TabIndex = 0;
			this.grpTrafoData.TabStop = false;
			this.grpTrafoData.Text = "Transformer data";
			// 
			// chkUnknown
			// 
			this.chkUnknown.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.chkUnknown.Location = new System.Drawing.Point(278, 83);
			this.chkUnknown.Name = "chkUnknown";
			this.chkUnknown.Size = new System.Drawing.Size(96, 19);
			this.chkUnknown.TabIndex = 9;
			this.chkUnknown.Text = "Unknown";
			this.chkUnknown.CheckedChanged += new System.EventHandler(this.ChkUnknownRBClicked);
			this.chkUnknown.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ChkUnKnownRBKeyPress);
			// 
			// lblSecVoltVal
			// 
			this.lblSecVoltVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblSecVoltVal.Location = new System.Drawing.Point(442, 28);
			this.lblSecVoltVal.Name = "lblSecVoltVal";
			this.lblSecVoltVal.Size = new System.Drawing.Size(67, 23);
			this.lblSecVoltVal.TabIndex = 8;
			// 
			// rbBusBar
			// 
			this.rbBusBar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.rbBusBar.Location = new System.Drawing.Point(278, 212);
			this.rbBusBar.Name = "rbBusBar";
			this.rbBusBar.Size = new System.Drawing.Size(77, 19);
			this.rbBusBar.TabIndex = 7;
			this.rbBusBar.Text = "Busbar";
			// 
			// rbCable
			// 
			this.rbCable.Checked = true;
			this.rbCable.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.rbCable.Location = new System.Drawing.Point(202, 212);
			this.rbCable.Name = "rbCable";
			this.rbCable.Size = new System.Drawing.Size(76, 19);
			this.rbCable.TabIndex = 6;
			this.rbCable.TabStop = true;
			this.rbCable.Text = "Cable";
			// 
			// lblSupplyCableType
			// 
			this.lblSupplyCableType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblSupplyCableType.Location = new System.Drawing.Point(19, 212);
			this.lblSupplyCableType.Name = "lblSupplyCableType";
			this.lblSupplyCableType.Size = new System.Drawing.Size(120, 19);
			this.lblSupplyCableType.TabIndex = 5;
			this.lblSupplyCableType.Text = "Suppy cable type";
			// 
			// lblSecVolt
			// 
			this.lblSecVolt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblSecVolt.Location = new System.Drawing.Point(278, 28);
			this.lblSecVolt.Name = "lblSecVolt";
			this.lblSecVolt.Size = new System.Drawing.Size(154, 18);
			this.lblSecVolt.TabIndex = 4;
			this.lblSecVolt.Text = "Secondary voltage [V] ";
			// 
			// txtCblImpde
			// 
			this.txtCblImpde.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.helpProvider.SetHelpKeyword(this.txtCblImpde, "NetworkCheck.htm");
			this.helpProvider.SetHelpNavigator(this.txtCblImpde, System.Windows.Forms.HelpNavigator.Topic);
			this.txtCblImpde.Location = new System.Drawing.Point(442, 240);
			this.txtCblImpde.Name = "txtCblImpde";
			this.helpProvider.SetShowHelp(this.txtCblImpde, true);
			this.txtCblImpde.Size = new System.Drawing.Size(67, 23);
			this.txtCblImpde.TabIndex = 9;
			this.txtCblImpde.Tag = "CableImpedance";
			this.txtCblImpde.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ValidateKeyPress);
			this.txtCblImpde.Leave += new System.EventHandler(this.UpdateModifiedData);
			// 
			// lblCableImpedance
			// 
			this.lblCableImpedance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCableImpedance.Location = new System.Drawing.Point(278, 240);
			this.lblCableImpedance.Name = "lblCableImpedance";
			this.lblCableImpedance.Size = new System.Drawing.Size(164, 18);
			this.lblCableImpedance.TabIndex = 2;
			this.lblCableImpedance.Text = "Cable impedence [uOhm]";
			// 
			// txtPrimVolt
			// 
			this.txtPrimVolt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.helpProvider.SetHelpKeyword(this.txtPrimVolt, "NetworkCheck.htm");
			this.helpProvider.SetHelpNavigator(this.txtPrimVolt, System.Windows.Forms.HelpNavigator.Topic);
			this.txtPrimVolt.Location = new System.Drawing.Point(202, 28);
			this.txtPrimVolt.Name = "txtPrimVolt";
			this.helpProvider.SetShowHelp(this.txtPrimVolt, true);
			this.txtPrimVolt.Size = new System.Drawing.Size(67, 23);
			this.txtPrimVolt.TabIndex = 1;
			this.txtPrimVolt.Tag = "PrimaryVoltage";
			this.txtPrimVolt.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ValidateKeyPress);
			this.txtPrimVolt.Leave += new System.EventHandler(this.UpdateModifiedData);
			// 
			// lblPrimVolt
			// 
			this.lblPrimVolt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblPrimVolt.Location = new System.Drawing.Point(19, 28);
			this.lblPrimVolt.Name = "lblPrimVolt";
			this.lblPrimVolt.Size = new System.Drawing.Size(120, 18);
			this.lblPrimVolt.TabIndex = 0;
			this.lblPrimVolt.Text = "Primary voltage [V]";
			// 
			// lblFrequency
			// 
			this.lblFrequency.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblFrequency.Location = new System.Drawing.Point(19, 55);
			this.lblFrequency.Name = "lblFrequency";
			this.lblFrequency.Size = new System.Drawing.Size(120, 19);
			this.lblFrequency.TabIndex = 0;
			this.lblFrequency.Text = "Frequency [Hz]";
			// 
			// txtFreq
			// 
			this.txtFreq.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.helpProvider.SetHelpKeyword(this.txtFreq, "NetworkCheck.htm");
			this.helpProvider.SetHelpNavigator(this.txtFreq, System.Windows.Forms.HelpNavigator.Topic);
			this.txtFreq.Location = new System.Drawing.Point(202, 55);
			this.txtFreq.Name = "txtFreq";
			this.helpProvider.SetShowHelp(this.txtFreq, true);
			this.txtFreq.Size = new System.Drawing.Size(67, 23);
			this.txtFreq.TabIndex = 2;
			this.txtFreq.Tag = "Frequency";
			this.txtFreq.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ValidateKeyPress);
			this.txtFreq.Leave += new System.EventHandler(this.UpdateModifiedData);
			// 
			// txtNetworkSk
			// 
			this.txtNetworkSk.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.helpProvider.SetHelpKeyword(this.txtNetworkSk, "NetworkCheck.htm");
			this.helpProvider.SetHelpNavigator(this.txtNetworkSk, System.Windows.Forms.HelpNavigator.Topic);
			this.txtNetworkSk.Location = new System.Drawing.Point(202, 83);
			this.txtNetworkSk.Name = "txtNetworkSk";
			this.helpProvider.SetShowHelp(this.txtNetworkSk, true);
			this.txtNetworkSk.Size = new System.Drawing.Size(67, 23);
			this.txtNetworkSk.TabIndex = 3;
			this.txtNetworkSk.Tag = "NetworkSk";
			this.txtNetworkSk.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ValidateKeyPress);
			this.txtNetworkSk.Leave += new System.EventHandler(this.UpdateModifiedData);
			// 
			// lblNetworkSk
			// 
			this.lblNetworkSk.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblNetworkSk.Location = new System.Drawing.Point(19, 83);
			this.lblNetworkSk.Name = "lblNetworkSk";
			this.lblNetworkSk.Size = new System.Drawing.Size(120, 19);
			this.lblNetworkSk.TabIndex = 0;
			this.lblNetworkSk.Text = "Network Sk [Mva]";
			// 
			// lblTrafoSn
			// 
			this.lblTrafoSn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblTrafoSn.Location = new System.Drawing.Point(19, 120);
			this.lblTrafoSn.Name = "lblTrafoSn";
			this.lblTrafoSn.Size = new System.Drawing.Size(154, 18);
			this.lblTrafoSn.TabIndex = 0;
			this.lblTrafoSn.Text = "Transformer Sn [kVA]";
			// 
			// txtTransSn
			// 
			this.txtTransSn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.helpProvider.SetHelpKeyword(this.txtTransSn, "NetworkCheck.htm");
			this.helpProvider.SetHelpNavigator(this.txtTransSn, System.Windows.Forms.HelpNavigator.Topic);
			this.txtTransSn.Location = new System.Drawing.Point(202, 120);
			this.txtTransSn.Name = "txtTransSn";
			this.helpProvider.SetShowHelp(this.txtTransSn, true);
			this.txtTransSn.Size = new System.Drawing.Size(67, 23);
			this.txtTransSn.TabIndex = 4;
			this.txtTransSn.Tag = "TrafoSn";
			this.txtTransSn.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ValidateKeyPress);
			this.txtTransSn.Leave += new System.EventHandler(this.UpdateModifiedData);
			// 
			// lblTrafoPk
			// 
			this.lblTrafoPk.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblTrafoPk.Location = new System.Drawing.Point(19, 148);
			this.lblTrafoPk.Name = "lblTrafoPk";
			this.lblTrafoPk.Size = new System.Drawing.Size(135, 18);
			this.lblTrafoPk.TabIndex = 0;
			this.lblTrafoPk.Text = "Transformer Pk [kW]";
			// 
			// txtTransPk
			// 
			this.txtTransPk.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.helpProvider.SetHelpKeyword(this.txtTransPk, "NetworkCheck.htm");
			this.helpProvider.SetHelpNavigator(this.txtTransPk, System.Windows.Forms.HelpNavigator.Topic);
			this.txtTransPk.Location = new System.Drawing.Point(202, 148);
			this.txtTransPk.Name = "txtTransPk";
			this.helpProvider.SetShowHelp(this.txtTransPk, true);
			this.txtTransPk.Size = new System.Drawing.Size(67, 23);
			this.txtTransPk.TabIndex = 5;
			this.txtTransPk.Tag = "TrafoPk";
			this.txtTransPk.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ValidateKeyPress);
			this.txtTransPk.Leave += new System.EventHandler(this.UpdateModifiedData);
			// 
			// lblTrafoZk
			// 
			this.lblTrafoZk.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblTrafoZk.Location = new System.Drawing.Point(19, 175);
			this.lblTrafoZk.Name = "lblTrafoZk";
			this.lblTrafoZk.Size = new System.Drawing.Size(125, 19);
			this.lblTrafoZk.TabIndex = 0;
			this.lblTrafoZk.Text = "Transformer Zk [%]";
			// 
			// txtTransZk
			// 
			this.txtTransZk.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.helpProvider.SetHelpKeyword(this.txtTransZk, "NetworkCheck.htm");
			this.helpProvider.SetHelpNavigator(this.txtTransZk, System.Windows.Forms.HelpNavigator.Topic);
			this.txtTransZk.Location = new System.Drawing.Point(202, 175);
			this.txtTransZk.Name = "txtTransZk";
			this.helpProvider.SetShowHelp(this.txtTransZk, true);
			this.txtTransZk.Size = new System.Drawing.Size(67, 23);
			this.txtTransZk.TabIndex = 6;
			this.txtTransZk.Tag = "TrafoZk";
			this.txtTransZk.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ValidateKeyPress);
			this.txtTransZk.Leave += new System.EventHandler(this.UpdateModifiedData);
			// 
			// lblCableQty
			// 
			this.lblCableQty.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCableQty.Location = new System.Drawing.Point(19, 240);
			this.lblCableQty.Name = "lblCableQty";
			this.lblCableQty.Size = new System.Drawing.Size(120, 18);
			this.lblCableQty.TabIndex = 0;
			this.lblCableQty.Text = "Cable quantity";
			// 
			// txtCblQnty
			// 
			this.txtCblQnty.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.helpProvider.SetHelpKeyword(this.txtCblQnty, "NetworkCheck.htm");
			this.helpProvider.SetHelpNavigator(this.txtCblQnty, System.Windows.Forms.HelpNavigator.Topic);
			this.txtCblQnty.Location = new System.Drawing.Point(202, 240);
			this.txtCblQnty.Name = "txtCblQnty";
			this.helpProvider.SetShowHelp(this.txtCblQnty, true);
			this.txtCblQnty.Size = new System.Drawing.Size(67, 23);
			this.txtCblQnty.TabIndex = 7;
			this.txtCblQnty.Tag = "CableQuantity";
			this.txtCblQnty.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ValidateKeyPress);
			this.txtCblQnty.Leave += new System.EventHandler(this.UpdateModifiedData);
			// 
			// lblCableLength
			// 
			this.lblCableLength.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCableLength.Location = new System.Drawing.Point(19, 268);
			this.lblCableLength.Name = "lblCableLength";
			this.lblCableLength.Size = new System.Drawing.Size(120, 18);
			this.lblCableLength.TabIndex = 0;
			this.lblCableLength.Text = "Cable length [m]";
			// 
			// txtCblLen
			// 
			this.txtCblLen.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.helpProvider.SetHelpKeyword(this.txtCblLen, "NetworkCheck.htm");
			this.helpProvider.SetHelpNavigator(this.txtCblLen, System.Windows.Forms.HelpNavigator.Topic);
			this.txtCblLen.Location = new System.Drawing.Point(202, 268);
			this.txtCblLen.Name = "txtCblLen";
			this.helpProvider.SetShowHelp(this.txtCblLen, true);
			this.txtCblLen.Size = new System.Drawing.Size(67, 23);
			this.txtCblLen.TabIndex = 8;
			this.txtCblLen.Tag = "CableLength";
			this.txtCblLen.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ValidateKeyPress);
			this.txtCblLen.Leave += new System.EventHandler(this.UpdateModifiedData);
			// 
			// grpHarmonics
			// 
			this.grpHarmonics.Controls.Add(this.GrpGraphData);
			this.grpHarmonics.Controls.Add(this.grpMode);
			this.grpHarmonics.Controls.Add(this.grpData);
			this.grpHarmonics.Controls.Add(this.grpTHD);
			this.grpHarmonics.Controls.Add(this.PnlGrid);
			this.grpHarmonics.Controls.Add(this.PnlGraph);
			this.helpProvider.SetHelpKeyword(this.grpHarmonics, "NetworkCheck.htm");
			this.helpProvider.SetHelpNavigator(this.grpHarmonics, System.Windows.Forms.HelpNavigator.Topic);
			this.grpHarmonics.Location = new System.Drawing.Point(10, 314);
			this.grpHarmonics.Name = "grpHarmonics";
			this.helpProvider.SetShowHelp(this.grpHarmonics, true);
			this.grpHarmonics.Size = new System.Drawing.Size(960, 415);
			this.grpHarmonics.TabIndex = 1;
			this.grpHarmonics.TabStop = false;
			this.grpHarmonics.Text = "Harmonics";
			// 
			// GrpGraphData
			// 
			this.GrpGraphData.Controls.Add(this.rbVoltage);
			this.GrpGraphData.Controls.Add(this.rbCurrent);
			this.GrpGraphData.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.helpProvider.SetHelpKeyword(this.GrpGraphData, "NetworkCheck.htm");
			this.helpProvider.SetHelpNavigator(this.GrpGraphData, System.Windows.Forms.HelpNavigator.Topic);
			this.GrpGraphData.Location = new System.Drawing.Point(10, 323);
			this.GrpGraphData.Name = "GrpGraphData";
			this.helpProvider.SetShowHelp(this.GrpGraphData, true);
			this.GrpGraphData.Size = new System.Drawing.Size(268, 74);
			this.GrpGraphData.TabIndex = 11;
			this.GrpGraphData.TabStop = false;
			this.GrpGraphData.Text = "Graph data";
			this.GrpGraphData.Visible = false;
			// 
			// rbVoltage
			// 
			this.rbVoltage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.helpProvider.SetHelpKeyword(this.rbVoltage, "NetworkCheck.htm");
			this.helpProvider.SetHelpNavigator(this.rbVoltage, System.Windows.Forms.HelpNavigator.Topic);
			this.rbVoltage.Location = new System.Drawing.Point(10, 46);
			this.rbVoltage.Name = "rbVoltage";
			this.helpProvider.SetShowHelp(this.rbVoltage, true);
			this.rbVoltage.Size = new System.Drawing.Size(76, 19);
			this.rbVoltage.TabIndex = 9;
			this.rbVoltage.Text = "Voltage";
			this.rbVoltage.CheckedChanged += new System.EventHandler(this.TogglePrimarySecondary);
			// 
			// rbCurrent
			// 
			this.rbCurrent.Checked = true;
			this.rbCurrent.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.helpProvider.SetHelpKeyword(this.rbCurrent, "NetworkCheck.htm");
			this.helpProvider.SetHelpNavigator(this.rbCurrent, System.Windows.Forms.HelpNavigator.Topic);
			this.rbCurrent.Location = new System.Drawing.Point(10, 18);
			this.rbCurrent.Name = "rbCurrent";
			this.helpProvider.SetShowHelp(this.rbCurrent, true);
			this.rbCurrent.Size = new System.Drawing.Size(76, 19);
			this.rbCurrent.TabIndex = 8;
			this.rbCurrent.TabStop = true;
			this.rbCurrent.Text = "Current";
			this.rbCurrent.CheckedChanged += new System.EventHandler(this.TogglePrimarySecondary);
			// 
			// grpMode
			// 
			this.grpMode.Controls.Add(this.rbGraph);
			this.grpMode.Controls.Add(this.rbTable);
			this.grpMode.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.helpProvider.SetHelpKeyword(this.grpMode, "NetworkCheck.htm");
			this.helpProvider.SetHelpNavigator(this.grpMode, System.Windows.Forms.HelpNavigator.Topic);
			this.grpMode.Location = new System.Drawing.Point(10, 240);
			this.grpMode.Name = "grpMode";
			this.helpProvider.SetShowHelp(this.grpMode, true);
			this.grpMode.Size = new System.Drawing.Size(268, 74);
			this.grpMode.TabIndex = 2;
			this.grpMode.TabStop = false;
			this.grpMode.Text = "Show mode";
			// 
			// rbGraph
			// 
			this.rbGraph.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.helpProvider.SetHelpKeyword(this.rbGraph, "NetworkCheck.htm");
			this.helpProvider.SetHelpNavigator(this.rbGraph, System.Windows.Forms.HelpNavigator.Topic);
			this.rbGraph.Location = new System.Drawing.Point(10, 46);
			this.rbGraph.Name = "rbGraph";
			this.helpProvider.SetShowHelp(this.rbGraph, true);
			this.rbGraph.Size = new System.Drawing.Size(76, 19);
			this.rbGraph.TabIndex = 9;
			this.rbGraph.Text = "Graph";
			this.rbGraph.CheckedChanged += new System.EventHandler(this.ToggleGraphGrid);
			// 
			// rbTable
			// 
			this.rbTable.Checked = true;
			this.rbTable.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.helpProvider.SetHelpKeyword(this.rbTable, "NetworkCheck.htm");
			this.helpProvider.SetHelpNavigator(this.rbTable, System.Windows.Forms.HelpNavigator.Topic);
			this.rbTable.Location = new System.Drawing.Point(10, 18);
			this.rbTable.Name = "rbTable";
			this.helpProvider.SetShowHelp(this.rbTable, true);
			this.rbTable.Size = new System.Drawing.Size(76, 19);
			this.rbTable.TabIndex = 8;
			this.rbTable.TabStop = true;
			this.rbTable.Text = "Table";
			this.rbTable.CheckedChanged += new System.EventHandler(this.ToggleGraphGrid);
			// 
			// grpData
			// 
			this.grpData.Controls.Add(this.rbSecSide);
			this.grpData.Controls.Add(this.rbPrimSide);
			this.grpData.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.helpProvider.SetHelpKeyword(this.grpData, "NetworkCheck.htm");
			this.helpProvider.SetHelpNavigator(this.grpData, System.Windows.Forms.HelpNavigator.Topic);
			this.grpData.Location = new System.Drawing.Point(10, 157);
			this.grpData.Name = "grpData";
			this.helpProvider.SetShowHelp(this.grpData, true);
			this.grpData.Size = new System.Drawing.Size(268, 74);
			this.grpData.TabIndex = 1;
			this.grpData.TabStop = false;
			this.grpData.Text = "Data";
			// 
			// rbSecSide
			// 
			this.rbSecSide.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.helpProvider.SetHelpKeyword(this.rbSecSide, "NetworkCheck.htm");
			this.helpProvider.SetHelpNavigator(this.rbSecSide, System.Windows.Forms.HelpNavigator.Topic);
			this.rbSecSide.Location = new System.Drawing.Point(10, 46);
			this.rbSecSide.Name = "rbSecSide";
			this.helpProvider.SetShowHelp(this.rbSecSide, true);
			this.rbSecSide.Size = new System.Drawing.Size(124, 19);
			this.rbSecSide.TabIndex = 9;
			this.rbSecSide.Text = "Secondary side";
			this.rbSecSide.CheckedChanged += new System.EventHandler(this.TogglePrimarySecondary);
			// 
			// rbPrimSide
			// 
			this.rbPrimSide.Checked = true;
			this.rbPrimSide.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.helpProvider.SetHelpKeyword(this.rbPrimSide, "NetworkCheck.htm");
			this.helpProvider.SetHelpNavigator(this.rbPrimSide, System.Windows.Forms.HelpNavigator.Topic);
			this.rbPrimSide.Location = new System.Drawing.Point(10, 18);
			this.rbPrimSide.Name = "rbPrimSide";
			this.helpProvider.SetShowHelp(this.rbPrimSide, true);
			this.rbPrimSide.Size = new System.Drawing.Size(124, 19);
			this.rbPrimSide.TabIndex = 8;
			this.rbPrimSide.TabStop = true;
			this.rbPrimSide.Text = "Primary side";
			this.rbPrimSide.CheckedChanged += new System.EventHandler(this.TogglePrimarySecondary);
			// 
			// grpTHD
			// 
			this.grpTHD.Controls.Add(this.lblIEEElmtVoltVal);
			this.grpTHD.Controls.Add(this.lblIEEECalcVoltVal);
			this.grpTHD.Controls.Add(this.lblIECVoltVal);
			this.grpTHD.Controls.Add(this.lblIEEELmtCurrVal);
			this.grpTHD.Controls.Add(this.lblIEEECalcCurrVal);
			this.grpTHD.Controls.Add(this.lblIECCurrVal);
			this.grpTHD.Controls.Add(this.lblIEEELimit);
			this.grpTHD.Controls.Add(this.lblIEEECalc);
			this.grpTHD.Controls.Add(this.lblIECResult);
			this.grpTHD.Controls.Add(this.lblTHDVoltage);
			this.grpTHD.Controls.Add(this.lblTHDCurrent);
			this.grpTHD.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.helpProvider.SetHelpKeyword(this.grpTHD, "NetworkCheck.htm");
			this.helpProvider.SetHelpNavigator(this.grpTHD, System.Windows.Forms.HelpNavigator.Topic);
			this.grpTHD.Location = new System.Drawing.Point(8, 18);
			this.grpTHD.Name = "grpTHD";
			this.helpProvider.SetShowHelp(this.grpTHD, true);
			this.grpTHD.Size = new System.Drawing.Size(270, 130);
			this.grpTHD.TabIndex = 0;
			this.grpTHD.TabStop = false;
			this.grpTHD.Text = "THD";
			// 
			// lblIEEElmtVoltVal
			// 
			this.lblIEEElmtVoltVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblIEEElmtVoltVal.Location = new System.Drawing.Point(192, 102);
			this.lblIEEElmtVoltVal.Name = "lblIEEElmtVoltVal";
			this.lblIEEElmtVoltVal.Size = new System.Drawing.Size(67, 18);
			this.lblIEEElmtVoltVal.TabIndex = 11;
			// 
			// lblIEEECalcVoltVal
			// 
			this.lblIEEECalcVoltVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblIEEECalcVoltVal.Location = new System.Drawing.Point(192, 74);
			this.lblIEEECalcVoltVal.Name = "lblIEEECalcVoltVal";
			this.lblIEEECalcVoltVal.Size = new System.Drawing.Size(67, 18);
			this.lblIEEECalcVoltVal.TabIndex = 10;
			// 
			// lblIECVoltVal
			// 
			this.lblIECVoltVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblIECVoltVal.Location = new System.Drawing.Point(192, 46);
			this.lblIECVoltVal.Name = "lblIECVoltVal";
			this.lblIECVoltVal.Size = new System.Drawing.Size(67, 19);
			this.lblIECVoltVal.TabIndex = 9;
			// 
			// lblIEEELmtCurrVal
			// 
			this.lblIEEELmtCurrVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblIEEELmtCurrVal.Location = new System.Drawing.Point(96, 102);
			this.lblIEEELmtCurrVal.Name = "lblIEEELmtCurrVal";
			this.lblIEEELmtCurrVal.Size = new System.Drawing.Size(86, 18);
			this.lblIEEELmtCurrVal.TabIndex = 8;
			// 
			// lblIEEECalcCurrVal
			// 
			this.lblIEEECalcCurrVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblIEEECalcCurrVal.Location = new System.Drawing.Point(96, 74);
			this.lblIEEECalcCurrVal.Name = "lblIEEECalcCurrVal";
			this.lblIEEECalcCurrVal.Size = new System.Drawing.Size(86, 18);
			this.lblIEEECalcCurrVal.TabIndex = 7;
			// 
			// lblIECCurrVal
			// 
			this.lblIECCurrVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblIECCurrVal.Location = new System.Drawing.Point(96, 46);
			this.lblIECCurrVal.Name = "lblIECCurrVal";
			this.lblIECCurrVal.Size = new System.Drawing.Size(86, 19);
			this.lblIECCurrVal.TabIndex = 6;
			// 
			// lblIEEELimit
			// 
			this.lblIEEELimit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblIEEELimit.Location = new System.Drawing.Point(10, 102);
			this.lblIEEELimit.Name = "lblIEEELimit";
			this.lblIEEELimit.Size = new System.Drawing.Size(76, 18);
			this.lblIEEELimit.TabIndex = 5;
			this.lblIEEELimit.Text = "IEEE Limit";
			// 
			// lblIEEECalc
			// 
			this.lblIEEECalc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblIEEECalc.Location = new System.Drawing.Point(10, 74);
			this.lblIEEECalc.Name = "lblIEEECalc";
			this.lblIEEECalc.Size = new System.Drawing.Size(76, 18);
			this.lblIEEECalc.TabIndex = 4;
			this.lblIEEECalc.Text = "IEEE Calc";
			// 
			// lblIECResult
			// 
			this.lblIECResult.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.helpProvider.SetHelpKeyword(this.lblIECResult, "NetworkCheck.htm");
			this.helpProvider.SetHelpNavigator(this.lblIECResult, System.Windows.Forms.HelpNavigator.Topic);
			this.lblIECResult.Location = new System.Drawing.Point(10, 46);
			this.lblIECResult.Name = "lblIECResult";
			this.helpProvider.SetShowHelp(this.lblIECResult, true);
			this.lblIECResult.Size = new System.Drawing.Size(76, 19);
			this.lblIECResult.TabIndex = 3;
			this.lblIECResult.Text = "IEC Result";
			// 
			// lblTHDVoltage
			// 
			this.lblTHDVoltage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblTHDVoltage.Location = new System.Drawing.Point(202, 18);
			this.lblTHDVoltage.Name = "lblTHDVoltage";
			this.lblTHDVoltage.Size = new System.Drawing.Size(57, 19);
			this.lblTHDVoltage.TabIndex = 2;
			this.lblTHDVoltage.Text = "Voltage";
			// 
			// lblTHDCurrent
			// 
			this.lblTHDCurrent.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblTHDCurrent.Location = new System.Drawing.Point(96, 18);
			this.lblTHDCurrent.Name = "lblTHDCurrent";
			this.lblTHDCurrent.Size = new System.Drawing.Size(67, 19);
			this.lblTHDCurrent.TabIndex = 1;
			this.lblTHDCurrent.Text = "Current";
			// 
			// PnlGrid
			// 
			this.PnlGrid.Controls.Add(this.grdNetwork);
			this.PnlGrid.Location = new System.Drawing.Point(288, 18);
			this.PnlGrid.Name = "PnlGrid";
			this.PnlGrid.Size = new System.Drawing.Size(662, 388);
			this.PnlGrid.TabIndex = 9;
			// 
			// grdNetwork
			// 
			this.grdNetwork.CaptionVisible = false;
			this.grdNetwork.DataMember = "";
			this.grdNetwork.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.grdNetwork.Location = new System.Drawing.Point(0, 0);
			this.grdNetwork.Name = "grdNetwork";
			this.grdNetwork.Size = new System.Drawing.Size(662, 388);
			this.grdNetwork.TabIndex = 4;
			this.grdNetwork.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SelectRow);
			// 
			// PnlGraph
			// 
			this.PnlGraph.Controls.Add(this.GraphNetwork);
			this.PnlGraph.Location = new System.Drawing.Point(288, 18);
			this.PnlGraph.Name = "PnlGraph";
			this.PnlGraph.Size = new System.Drawing.Size(662, 388);
			this.PnlGraph.TabIndex = 8;
			// 
			// GraphNetwork
			// 
			this.GraphNetwork.IsMultiCurve = false;
			this.GraphNetwork.Location = new System.Drawing.Point(10, 9);
			this.GraphNetwork.Name = "GraphNetwork";
			this.GraphNetwork.Size = new System.Drawing.Size(648, 375);
			this.GraphNetwork.TabIndex = 0;
			// 
			// grpResult
			// 
			this.grpResult.Controls.Add(this.lblRsltminVal);
			this.grpResult.Controls.Add(this.lblRsltUdmaxrevVal);
			this.grpResult.Controls.Add(this.lblRsltUdmaxfwdVal);
			this.grpResult.Controls.Add(this.lblRsltmin);
			this.grpResult.Controls.Add(this.lblRsltUdmaxrev);
			this.grpResult.Controls.Add(this.lblRsltUdmaxfwd);
			this.grpResult.Controls.Add(this.lblRsltUdcVal);
			this.grpResult.Controls.Add(this.lblRsltTotPwrFactorVal);
			this.grpResult.Controls.Add(this.lblRsltCosfiVal);
			this.grpResult.Controls.Add(this.lblRsltUdc);
			this.grpResult.Controls.Add(this.lblRsltTotPwrFactor);
			this.grpResult.Controls.Add(this.lblRsltCosfi);
			this.grpResult.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.helpProvider.SetHelpKeyword(this.grpResult, "NetworkCheck.htm");
			this.helpProvider.SetHelpNavigator(this.grpResult, System.Windows.Forms.HelpNavigator.Topic);
			this.grpResult.Location = new System.Drawing.Point(538, 194);
			this.grpResult.Name = "grpResult";
			this.helpProvider.SetShowHelp(this.grpResult, true);
			this.grpResult.Size = new System.Drawing.Size(422, 120);
			this.grpResult.TabIndex = 3;
			this.grpResult.TabStop = false;
			this.grpResult.Text = "Result";
			// 
			// lblRsltminVal
			// 
			this.lblRsltminVal.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblRsltminVal.Location = new System.Drawing.Point(336, 92);
			this.lblRsltminVal.Name = "lblRsltminVal";
			this.lblRsltminVal.Size = new System.Drawing.Size(67, 19);
			this.lblRsltminVal.TabIndex = 22;
			// 
			// lblRsltUdmaxrevVal
			// 
			this.lblRsltUdmaxrevVal.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblRsltUdmaxrevVal.Location = new System.Drawing.Point(336, 65);
			this.lblRsltUdmaxrevVal.Name = "lblRsltUdmaxrevVal";
			this.lblRsltUdmaxrevVal.Size = new System.Drawing.Size(67, 18);
			this.lblRsltUdmaxrevVal.TabIndex = 21;
			// 
			// lblRsltUdmaxfwdVal
			// 
			this.lblRsltUdmaxfwdVal.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblRsltUdmaxfwdVal.Location = new System.Drawing.Point(336, 37);
			this.lblRsltUdmaxfwdVal.Name = "lblRsltUdmaxfwdVal";
			this.lblRsltUdmaxfwdVal.Size = new System.Drawing.Size(67, 18);
			this.lblRsltUdmaxfwdVal.TabIndex = 20;
			// 
			// lblRsltmin
			// 
			this.lblRsltmin.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblRsltmin.Location = new System.Drawing.Point(250, 92);
			this.lblRsltmin.Name = "lblRsltmin";
			this.lblRsltmin.Size = new System.Drawing.Size(76, 19);
			this.lblRsltmin.TabIndex = 19;
			this.lblRsltmin.Text = "-min";
			// 
			// lblRsltUdmaxrev
			// 
			this.lblRsltUdmaxrev.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblRsltUdmaxrev.Location = new System.Drawing.Point(240, 65);
			this.lblRsltUdmaxrev.Name = "lblRsltUdmaxrev";
			this.lblRsltUdmaxrev.Size = new System.Drawing.Size(77, 18);
			this.lblRsltUdmaxrev.TabIndex = 18;
			this.lblRsltUdmaxrev.Text = "Udmax rev";
			// 
			// lblRsltUdmaxfwd
			// 
			this.lblRsltUdmaxfwd.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblRsltUdmaxfwd.Location = new System.Drawing.Point(240, 37);
			this.lblRsltUdmaxfwd.Name = "lblRsltUdmaxfwd";
			this.lblRsltUdmaxfwd.Size = new System.Drawing.Size(86, 18);
			this.lblRsltUdmaxfwd.TabIndex = 17;
			this.lblRsltUdmaxfwd.Text = "Udmax fwd";
			// 
			// lblRsltUdcVal
			// 
			this.lblRsltUdcVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblRsltUdcVal.Location = new System.Drawing.Point(154, 92);
			this.lblRsltUdcVal.Name = "lblRsltUdcVal";
			this.lblRsltUdcVal.Size = new System.Drawing.Size(76, 19);
			this.lblRsltUdcVal.TabIndex = 16;
			// 
			// lblRsltTotPwrFactorVal
			// 
			this.lblRsltTotPwrFactorVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblRsltTotPwrFactorVal.Location = new System.Drawing.Point(154, 65);
			this.lblRsltTotPwrFactorVal.Name = "lblRsltTotPwrFactorVal";
			this.lblRsltTotPwrFactorVal.Size = new System.Drawing.Size(76, 18);
			this.lblRsltTotPwrFactorVal.TabIndex = 15;
			// 
			// lblRsltCosfiVal
			// 
			this.lblRsltCosfiVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblRsltCosfiVal.Location = new System.Drawing.Point(154, 37);
			this.lblRsltCosfiVal.Name = "lblRsltCosfiVal";
			this.lblRsltCosfiVal.Size = new System.Drawing.Size(76, 18);
			this.lblRsltCosfiVal.TabIndex = 14;
			// 
			// lblRsltUdc
			// 
			this.lblRsltUdc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblRsltUdc.Location = new System.Drawing.Point(10, 92);
			this.lblRsltUdc.Name = "lblRsltUdc";
			this.lblRsltUdc.Size = new System.Drawing.Size(76, 19);
			this.lblRsltUdc.TabIndex = 13;
			this.lblRsltUdc.Text = "Udc [V]";
			// 
			// lblRsltTotPwrFactor
			// 
			this.lblRsltTotPwrFactor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblRsltTotPwrFactor.Location = new System.Drawing.Point(10, 65);
			this.lblRsltTotPwrFactor.Name = "lblRsltTotPwrFactor";
			this.lblRsltTotPwrFactor.Size = new System.Drawing.Size(124, 18);
			this.lblRsltTotPwrFactor.TabIndex = 12;
			this.lblRsltTotPwrFactor.Text = "Tot Power factor";
			// 
			// lblRsltCosfi
			// 
			this.lblRsltCosfi.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblRsltCosfi.Location = new System.Drawing.Point(10, 37);
			this.lblRsltCosfi.Name = "lblRsltCosfi";
			this.lblRsltCosfi.Size = new System.Drawing.Size(76, 18);
			this.lblRsltCosfi.TabIndex = 11;
			this.lblRsltCosfi.Text = "Cos Ø 1";
			// 
			// btnReturn
			// 
			this.helpProvider.SetHelpKeyword(this.btnReturn, "NetworkCheck.htm");
			this.helpProvider.SetHelpNavigator(this.btnReturn, System.Windows.Forms.HelpNavigator.Topic);
			this.btnReturn.Location = new System.Drawing.Point(864, 28);
			this.btnReturn.Name = "btnReturn";
			this.helpProvider.SetShowHelp(this.btnReturn, true);
			this.btnReturn.Size = new System.Drawing.Size(106, 27);
			this.btnReturn.TabIndex = 4;
			this.btnReturn.Text = "&Return";
			this.btnReturn.Click += new System.EventHandler(this.btnReturn_Click);
			// 
			// btnCalc
			// 
			this.helpProvider.SetHelpKeyword(this.btnCalc, "NetworkCheck.htm");
			this.helpProvider.SetHelpNavigator(this.btnCalc, System.Windows.Forms.HelpNavigator.Topic);
			this.btnCalc.Location = new System.Drawing.Point(864, 65);
			this.btnCalc.Name = "btnCalc";
			this.helpProvider.SetShowHelp(this.btnCalc, true);
			this.btnCalc.Size = new System.Drawing.Size(106, 27);
			this.btnCalc.TabIndex = 5;
			this.btnCalc.Text = "&Calculate";
			this.btnCalc.Click += new System.EventHandler(this.btnCalc_Click);
			// 
			// btnReport
			// 
			this.helpProvider.SetHelpKeyword(this.btnReport, "NetworkCheck.htm");
			this.helpProvider.SetHelpNavigator(this.btnReport, System.Windows.Forms.HelpNavigator.Topic);
			this.btnReport.Location = new System.Drawing.Point(864, 102);
			this.btnReport.Name = "btnReport";
			this.helpProvider.SetShowHelp(this.btnReport, true);
			this.btnReport.Size = new System.Drawing.Size(106, 27);
			this.btnReport.TabIndex = 5;
			this.btnReport.Text = "Re&port";
			this.btnReport.Click += new System.EventHandler(this.btnReport_Click);
			// 
			// grpSUnitDta
			// 
			this.grpSUnitDta.Controls.Add(this.txtCac);
			this.grpSUnitDta.Controls.Add(this.lblCac);
			this.grpSUnitDta.Controls.Add(this.txtLdc);
			this.grpSUnitDta.Controls.Add(this.lblLdc);
			this.grpSUnitDta.Controls.Add(this.txtPdc);
			this.grpSUnitDta.Controls.Add(this.txtCdc);
			this.grpSUnitDta.Controls.Add(this.txtLac);
			this.grpSUnitDta.Controls.Add(this.lblPdc);
			this.grpSUnitDta.Controls.Add(this.lblCdc);
			this.grpSUnitDta.Controls.Add(this.lblLac);
			this.grpSUnitDta.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.grpSUnitDta.ImeMode = System.Windows.Forms.ImeMode.On;
			this.grpSUnitDta.Location = new System.Drawing.Point(538, 9);
			this.grpSUnitDta.Name = "grpSUnitDta";
			this.grpSUnitDta.Size = new System.Drawing.Size(316, 185);
			this.grpSUnitDta.TabIndex = 6;
			this.grpSUnitDta.TabStop = false;
			this.grpSUnitDta.Text = "Supply unit data";
			// 
			// txtCac
			// 
			this.txtCac.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.helpProvider.SetHelpKeyword(this.txtCac, "NetworkCheck.htm");
			this.helpProvider.SetHelpNavigator(this.txtCac, System.Windows.Forms.HelpNavigator.Topic);
			this.txtCac.Location = new System.Drawing.Point(240, 102);
			this.txtCac.Name = "txtCac";
			this.helpProvider.SetShowHelp(this.txtCac, true);
			this.txtCac.Size = new System.Drawing.Size(67, 23);
			this.txtCac.TabIndex = 10;
			this.txtCac.Tag = "Cac";
			this.txtCac.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ValidateKeyPress);
			this.txtCac.Leave += new System.EventHandler(this.UpdateModifiedData);
			// 
			// lblCac
			// 
			this.lblCac.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCac.Location = new System.Drawing.Point(173, 102);
			this.lblCac.Name = "lblCac";
			this.lblCac.Size = new System.Drawing.Size(67, 18);
			this.lblCac.TabIndex = 16;
			this.lblCac.Text = "Cac [mF]";
			// 
			// txtLdc
			// 
			this.txtLdc.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.helpProvider.SetHelpKeyword(this.txtLdc, "NetworkCheck.htm");
			this.helpProvider.SetHelpNavigator(this.txtLdc, System.Windows.Forms.HelpNavigator.Topic);
			this.txtLdc.Location = new System.Drawing.Point(96, 28);
			this.txtLdc.Name = "txtLdc";
			this.helpProvider.SetShowHelp(this.txtLdc, true);
			this.txtLdc.Size = new System.Drawing.Size(67, 23);
			this.txtLdc.TabIndex = 15;
			this.txtLdc.Tag = "Ldc";
			this.txtLdc.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ValidateKeyPress);
			this.txtLdc.Leave += new System.EventHandler(this.UpdateModifiedData);
			// 
			// lblLdc
			// 
			this.lblLdc.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblLdc.Location = new System.Drawing.Point(19, 28);
			this.lblLdc.Name = "lblLdc";
			this.lblLdc.Size = new System.Drawing.Size(67, 18);
			this.lblLdc.TabIndex = 14;
			this.lblLdc.Text = "Ldc";
			// 
			// txtPdc
			// 
			this.txtPdc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.helpProvider.SetHelpKeyword(this.txtPdc, "NetworkCheck.htm");
			this.helpProvider.SetHelpNavigator(this.txtPdc, System.Windows.Forms.HelpNavigator.Topic);
			this.txtPdc.Location = new System.Drawing.Point(96, 129);
			this.txtPdc.Name = "txtPdc";
			this.helpProvider.SetShowHelp(this.txtPdc, true);
			this.txtPdc.Size = new System.Drawing.Size(67, 23);
			this.txtPdc.TabIndex = 13;
			this.txtPdc.Tag = "Pdc";
			this.txtPdc.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ValidateKeyPress);
			this.txtPdc.Leave += new System.EventHandler(this.UpdateModifiedData);
			// 
			// txtCdc
			// 
			this.txtCdc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.helpProvider.SetHelpKeyword(this.txtCdc, "NetworkCheck.htm");
			this.helpProvider.SetHelpNavigator(this.txtCdc, System.Windows.Forms.HelpNavigator.Topic);
			this.txtCdc.Location = new System.Drawing.Point(96, 74);
			this.txtCdc.Name = "txtCdc";
			this.helpProvider.SetShowHelp(this.txtCdc, true);
			this.txtCdc.Size = new System.Drawing.Size(67, 23);
			this.txtCdc.TabIndex = 12;
			this.txtCdc.Tag = "Cdc";
			this.txtCdc.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ValidateKeyPress);
			this.txtCdc.Leave += new System.EventHandler(this.UpdateModifiedData);
			// 
			// txtLac
			// 
			this.txtLac.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.helpProvider.SetHelpKeyword(this.txtLac, "NetworkCheck.htm");
			this.helpProvider.SetHelpNavigator(this.txtLac, System.Windows.Forms.HelpNavigator.Topic);
			this.txtLac.Location = new System.Drawing.Point(240, 55);
			this.txtLac.Name = "txtLac";
			this.helpProvider.SetShowHelp(this.txtLac, true);
			this.txtLac.Size = new System.Drawing.Size(67, 23);
			this.txtLac.TabIndex = 11;
			this.txtLac.Tag = "Lac";
			this.txtLac.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ValidateKeyPress);
			this.txtLac.Leave += new System.EventHandler(this.UpdateModifiedData);
			// 
			// lblPdc
			// 
			this.lblPdc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblPdc.Location = new System.Drawing.Point(19, 129);
			this.lblPdc.Name = "lblPdc";
			this.lblPdc.Size = new System.Drawing.Size(67, 19);
			this.lblPdc.TabIndex = 10;
			this.lblPdc.Text = "Pdc [kW]";
			// 
			// lblCdc
			// 
			this.lblCdc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCdc.Location = new System.Drawing.Point(19, 74);
			this.lblCdc.Name = "lblCdc";
			this.lblCdc.Size = new System.Drawing.Size(67, 18);
			this.lblCdc.TabIndex = 9;
			this.lblCdc.Text = "Cdc [mF]";
			// 
			// lblLac
			// 
			this.lblLac.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblLac.Location = new System.Drawing.Point(173, 55);
			this.lblLac.Name = "lblLac";
			this.lblLac.Size = new System.Drawing.Size(57, 19);
			this.lblLac.TabIndex = 8;
			this.lblLac.Text = "Lac [uH]";
			// 
			// grpCombined
			// 
			this.grpCombined.Controls.Add(this.lblCombinedCAIS);
			this.grpCombined.Controls.Add(this.lblCombinedCac);
			this.grpCombined.Controls.Add(this.lblCombinedCISUVal);
			this.grpCombined.Controls.Add(this.lblCombinedCacVal);
			this.grpCombined.Controls.Add(this.lblCombinedCdcVal);
			this.grpCombined.Controls.Add(this.lblCombinedCdc);
			this.grpCombined.Controls.Add(this.lblCombinedLISUVal);
			this.grpCombined.Controls.Add(this.lblCombinedLacVal);
			this.grpCombined.Controls.Add(this.lblCombinedLdcVal);
			this.grpCombined.Controls.Add(this.lblCombinedL);
			this.grpCombined.Controls.Add(this.txtCombinedUdc3);
			this.grpCombined.Controls.Add(this.txtCombinedUdc2);
			this.grpCombined.Controls.Add(this.txtCombinedUdc1);
			this.grpCombined.Controls.Add(this.lblCombinedUdc);
			this.grpCombined.Controls.Add(this.txtCombinedPdc3);
			this.grpCombined.Controls.Add(this.txtCombinedPdc2);
			this.grpCombined.Controls.Add(this.txtCombinedPdc1);
			this.grpCombined.Controls.Add(this.lblCombinedPdc);
			this.grpCombined.Controls.Add(this.lblISUFilter);
			this.grpCombined.Controls.Add(this.lblACFilter);
			this.grpCombined.Controls.Add(this.lblDCFilter);
			this.grpCombined.Controls.Add(this.lblFilterType);
			this.grpCombined.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.helpProvider.SetHelpKeyword(this.grpCombined, "NetworkCheck.htm");
			this.helpProvider.SetHelpNavigator(this.grpCombined, System.Windows.Forms.HelpNavigator.Topic);
			this.grpCombined.Location = new System.Drawing.Point(538, 9);
			this.grpCombined.Name = "grpCombined";
			this.helpProvider.SetShowHelp(this.grpCombined, true);
			this.grpCombined.Size = new System.Drawing.Size(316, 185);
			this.grpCombined.TabIndex = 15;
			this.grpCombined.TabStop = false;
			this.grpCombined.Text = "Supply unit data";
			// 
			// lblCombinedCAIS
			// 
			this.lblCombinedCAIS.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCombinedCAIS.Location = new System.Drawing.Point(230, 157);
			this.lblCombinedCAIS.Name = "lblCombinedCAIS";
			this.lblCombinedCAIS.Size = new System.Drawing.Size(58, 18);
			this.lblCombinedCAIS.TabIndex = 50;
			this.lblCombinedCAIS.Text = "lblCAIS";
			// 
			// lblCombinedCac
			// 
			this.lblCombinedCac.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCombinedCac.Location = new System.Drawing.Point(19, 157);
			this.lblCombinedCac.Name = "lblCombinedCac";
			this.lblCombinedCac.Size = new System.Drawing.Size(58, 18);
			this.lblCombinedCac.TabIndex = 50;
			this.lblCombinedCac.Text = "Cac[mF]";
			// 
			// lblCombinedCISUVal
			// 
			this.lblCombinedCISUVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCombinedCISUVal.Location = new System.Drawing.Point(230, 138);
			this.lblCombinedCISUVal.Name = "lblCombinedCISUVal";
			this.lblCombinedCISUVal.Size = new System.Drawing.Size(58, 19);
			this.lblCombinedCISUVal.TabIndex = 19;
			this.lblCombinedCISUVal.Text = "lblCISU";
			// 
			// lblCombinedCacVal
			// 
			this.lblCombinedCacVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCombinedCacVal.Location = new System.Drawing.Point(163, 138);
			this.lblCombinedCacVal.Name = "lblCombinedCacVal";
			this.lblCombinedCacVal.Size = new System.Drawing.Size(58, 19);
			this.lblCombinedCacVal.TabIndex = 50;
			this.lblCombinedCacVal.Text = "lblCac";
			// 
			// lblCombinedCdcVal
			// 
			this.lblCombinedCdcVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCombinedCdcVal.Location = new System.Drawing.Point(96, 138);
			this.lblCombinedCdcVal.Name = "lblCombinedCdcVal";
			this.lblCombinedCdcVal.Size = new System.Drawing.Size(58, 19);
			this.lblCombinedCdcVal.TabIndex = 50;
			this.lblCombinedCdcVal.Text = "lblCdc";
			// 
			// lblCombinedCdc
			// 
			this.lblCombinedCdc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCombinedCdc.Location = new System.Drawing.Point(19, 138);
			this.lblCombinedCdc.Name = "lblCombinedCdc";
			this.lblCombinedCdc.Size = new System.Drawing.Size(58, 19);
			this.lblCombinedCdc.TabIndex = 50;
			this.lblCombinedCdc.Text = "Cdc[mF]";
			// 
			// lblCombinedLISUVal
			// 
			this.lblCombinedLISUVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCombinedLISUVal.Location = new System.Drawing.Point(230, 111);
			this.lblCombinedLISUVal.Name = "lblCombinedLISUVal";
			this.lblCombinedLISUVal.Size = new System.Drawing.Size(58, 18);
			this.lblCombinedLISUVal.TabIndex = 50;
			this.lblCombinedLISUVal.Text = "lblLISU";
			// 
			// lblCombinedLacVal
			// 
			this.lblCombinedLacVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCombinedLacVal.Location = new System.Drawing.Point(163, 111);
			this.lblCombinedLacVal.Name = "lblCombinedLacVal";
			this.lblCombinedLacVal.Size = new System.Drawing.Size(48, 18);
			this.lblCombinedLacVal.TabIndex = 50;
			this.lblCombinedLacVal.Text = "lblLac";
			// 
			// lblCombinedLdcVal
			// 
			this.lblCombinedLdcVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCombinedLdcVal.Location = new System.Drawing.Point(96, 111);
			this.lblCombinedLdcVal.Name = "lblCombinedLdcVal";
			this.lblCombinedLdcVal.Size = new System.Drawing.Size(58, 18);
			this.lblCombinedLdcVal.TabIndex = 50;
			this.lblCombinedLdcVal.Text = "lblLdc";
			// 
			// lblCombinedL
			// 
			this.lblCombinedL.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCombinedL.Location = new System.Drawing.Point(19, 111);
			this.lblCombinedL.Name = "lblCombinedL";
			this.lblCombinedL.Size = new System.Drawing.Size(48, 18);
			this.lblCombinedL.TabIndex = 50;
			this.lblCombinedL.Text = "L[uH]";
			// 
			// txtCombinedUdc3
			// 
			this.helpProvider.SetHelpKeyword(this.txtCombinedUdc3, "NetworkCheck.htm");
			this.helpProvider.SetHelpNavigator(this.txtCombinedUdc3, System.Windows.Forms.HelpNavigator.Topic);
			this.txtCombinedUdc3.Location = new System.Drawing.Point(250, 83);
			this.txtCombinedUdc3.Name = "txtCombinedUdc3";
			this.helpProvider.SetShowHelp(this.txtCombinedUdc3, true);
			this.txtCombinedUdc3.Size = new System.Drawing.Size(57, 23);
			this.txtCombinedUdc3.TabIndex = 15;
			this.txtCombinedUdc3.Tag = "CombinedUdcISU";
			this.txtCombinedUdc3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ValidateKeyPress);
			this.txtCombinedUdc3.Leave += new System.EventHandler(this.UpdateModifiedData);
			// 
			// txtCombinedUdc2
			// 
			this.helpProvider.SetHelpKeyword(this.txtCombinedUdc2, "NetworkCheck.htm");
			this.helpProvider.SetHelpNavigator(this.txtCombinedUdc2, System.Windows.Forms.HelpNavigator.Topic);
			this.txtCombinedUdc2.Location = new System.Drawing.Point(173, 83);
			this.txtCombinedUdc2.Name = "txtCombinedUdc2";
			this.helpProvider.SetShowHelp(this.txtCombinedUdc2, true);
			this.txtCombinedUdc2.Size = new System.Drawing.Size(57, 23);
			this.txtCombinedUdc2.TabIndex = 14;
			this.txtCombinedUdc2.Tag = "CombinedUdcAC";
			this.txtCombinedUdc2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ValidateKeyPress);
			this.txtCombinedUdc2.Leave += new System.EventHandler(this.UpdateModifiedData);
			// 
			// txtCombinedUdc1
			// 
			this.helpProvider.SetHelpKeyword(this.txtCombinedUdc1, "NetworkCheck.htm");
			this.helpProvider.SetHelpNavigator(this.txtCombinedUdc1, System.Windows.Forms.HelpNavigator.Topic);
			this.txtCombinedUdc1.Location = new System.Drawing.Point(96, 83);
			this.txtCombinedUdc1.Name = "txtCombinedUdc1";
			this.helpProvider.SetShowHelp(this.txtCombinedUdc1, true);
			this.txtCombinedUdc1.Size = new System.Drawing.Size(58, 23);
			this.txtCombinedUdc1.TabIndex = 13;
			this.txtCombinedUdc1.Tag = "CombinedUdcDC";
			this.txtCombinedUdc1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ValidateKeyPress);
			this.txtCombinedUdc1.Leave += new System.EventHandler(this.UpdateModifiedData);
			// 
			// lblCombinedUdc
			// 
			this.lblCombinedUdc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCombinedUdc.Location = new System.Drawing.Point(19, 83);
			this.lblCombinedUdc.Name = "lblCombinedUdc";
			this.lblCombinedUdc.Size = new System.Drawing.Size(58, 19);
			this.lblCombinedUdc.TabIndex = 50;
			this.lblCombinedUdc.Text = "Udc[V]";
			// 
			// txtCombinedPdc3
			// 
			this.helpProvider.SetHelpKeyword(this.txtCombinedPdc3, "NetworkCheck.htm");
			this.helpProvider.SetHelpNavigator(this.txtCombinedPdc3, System.Windows.Forms.HelpNavigator.Topic);
			this.txtCombinedPdc3.Location = new System.Drawing.Point(250, 46);
			this.txtCombinedPdc3.Name = "txtCombinedPdc3";
			this.helpProvider.SetShowHelp(this.txtCombinedPdc3, true);
			this.txtCombinedPdc3.Size = new System.Drawing.Size(57, 23);
			this.txtCombinedPdc3.TabIndex = 12;
			this.txtCombinedPdc3.Tag = "CombinedPdcISU";
			this.txtCombinedPdc3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ValidateKeyPress);
			this.txtCombinedPdc3.Leave += new System.EventHandler(this.UpdateModifiedData);
			// 
			// txtCombinedPdc2
			// 
			this.helpProvider.SetHelpKeyword(this.txtCombinedPdc2, "NetworkCheck.htm");
			this.helpProvider.SetHelpNavigator(this.txtCombinedPdc2, System.Windows.Forms.HelpNavigator.Topic);
			this.txtCombinedPdc2.Location = new System.Drawing.Point(173, 46);
			this.txtCombinedPdc2.Name = "txtCombinedPdc2";
			this.helpProvider.SetShowHelp(this.txtCombinedPdc2, true);
			this.txtCombinedPdc2.Size = new System.Drawing.Size(57, 23);
			this.txtCombinedPdc2.TabIndex = 11;
			this.txtCombinedPdc2.Tag = "CombinedPdcAC";
			this.txtCombinedPdc2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ValidateKeyPress);
			this.txtCombinedPdc2.Leave += new System.EventHandler(this.UpdateModifiedData);
			// 
			// txtCombinedPdc1
			// 
			this.helpProvider.SetHelpKeyword(this.txtCombinedPdc1, "NetworkCheck.htm");
			this.helpProvider.SetHelpNavigator(this.txtCombinedPdc1, System.Windows.Forms.HelpNavigator.Topic);
			this.txtCombinedPdc1.Location = new System.Drawing.Point(96, 46);
			this.txtCombinedPdc1.Name = "txtCombinedPdc1";
			this.helpProvider.SetShowHelp(this.txtCombinedPdc1, true);
			this.txtCombinedPdc1.Size = new System.Drawing.Size(58, 23);
			this.txtCombinedPdc1.TabIndex = 10;
			this.txtCombinedPdc1.Tag = "CombinedPdcDC";
			this.txtCombinedPdc1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ValidateKeyPress);
			this.txtCombinedPdc1.Leave += new System.EventHandler(this.UpdateModifiedData);
			// 
			// lblCombinedPdc
			// 
			this.lblCombinedPdc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCombinedPdc.Location = new System.Drawing.Point(19, 46);
			this.lblCombinedPdc.Name = "lblCombinedPdc";
			this.lblCombinedPdc.Size = new System.Drawing.Size(58, 19);
			this.lblCombinedPdc.TabIndex = 50;
			this.lblCombinedPdc.Text = "Pdc[kW]";
			// 
			// lblISUFilter
			// 
			this.lblISUFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblISUFilter.Location = new System.Drawing.Point(250, 18);
			this.lblISUFilter.Name = "lblISUFilter";
			this.lblISUFilter.Size = new System.Drawing.Size(57, 19);
			this.lblISUFilter.TabIndex = 50;
			this.lblISUFilter.Text = "ISU filter";
			// 
			// lblACFilter
			// 
			this.lblACFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblACFilter.Location = new System.Drawing.Point(173, 18);
			this.lblACFilter.Name = "lblACFilter";
			this.lblACFilter.Size = new System.Drawing.Size(57, 19);
			this.lblACFilter.TabIndex = 50;
			this.lblACFilter.Text = "AC filter";
			// 
			// lblDCFilter
			// 
			this.lblDCFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblDCFilter.Location = new System.Drawing.Point(96, 18);
			this.lblDCFilter.Name = "lblDCFilter";
			this.lblDCFilter.Size = new System.Drawing.Size(58, 19);
			this.lblDCFilter.TabIndex = 50;
			this.lblDCFilter.Text = "DC filter";
			// 
			// lblFilterType
			// 
			this.lblFilterType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblFilterType.Location = new System.Drawing.Point(10, 18);
			this.lblFilterType.Name = "lblFilterType";
			this.lblFilterType.Size = new System.Drawing.Size(67, 19);
			this.lblFilterType.TabIndex = 50;
			this.lblFilterType.Text = "Filter type";
			// 
			// grpWaitbox
			// 
			this.grpWaitbox.Controls.Add(this.lblWait);
			this.grpWaitbox.Controls.Add(this.pictureBox1);
			this.grpWaitbox.Location = new System.Drawing.Point(380, 268);
			this.grpWaitbox.Name = "grpWaitbox";
			this.grpWaitbox.Size = new System.Drawing.Size(282, 101);
			this.grpWaitbox.TabIndex = 16;
			this.grpWaitbox.TabStop = false;
			this.grpWaitbox.Visible = false;
			// 
			// lblWait
			// 
			this.lblWait.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblWait.Location = new System.Drawing.Point(67, 37);
			this.lblWait.Name = "lblWait";
			this.lblWait.Size = new System.Drawing.Size(183, 37);
			this.lblWait.TabIndex = 1;
			this.lblWait.Text = "Please, wait. MCSize  is simulating harmonics...";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(19, 28);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(48, 46);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// NetworkCheck
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(981, 733);
			this.Controls.Add(this.grpResult);
			this.Controls.Add(this.btnCalc);
			this.Controls.Add(this.btnReturn);
			this.Controls.Add(this.btnReport);
			this.Controls.Add(this.grpHarmonics);
			this.Controls.Add(this.grpTrafoData);
			this.Controls.Add(this.grpWaitbox);
			this.Controls.Add(this.grpCombined);
			this.Controls.Add(this.grpSUnitDta);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.helpProvider.SetHelpKeyword(this, "NetworkCheck.htm");
			this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NetworkCheck";
			this.helpProvider.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Network check";
			this.Activated += new System.EventHandler(this.ChkNetworkLoad);
			this.grpTrafoData.ResumeLayout(false);
			this.grpTrafoData.PerformLayout();
			this.grpHarmonics.ResumeLayout(false);
			this.GrpGraphData.ResumeLayout(false);
			this.grpMode.ResumeLayout(false);
			this.grpData.ResumeLayout(false);
			this.grpTHD.ResumeLayout(false);
			this.PnlGrid.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdNetwork)).EndInit();
			this.PnlGraph.ResumeLayout(false);
			this.grpResult.ResumeLayout(false);
			this.grpSUnitDta.ResumeLayout(false);
			this.grpSUnitDta.PerformLayout();
			this.grpCombined.ResumeLayout(false);
			this.grpCombined.PerformLayout();
			this.grpWaitbox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Draws the side's (frequency, percent) pairs as a single bar series.
		/// </summary>
		private void InitGraph( int dataType, string[,] graphData, Color clr )
		{
			// The graph is rebuilt on every refresh in this order: font, bar series, offset, then
			// axis labels.
			GraphNetwork.SetGraphFont( new Font( "Arial", 8 ) );
			GraphNetwork.DrawBarGraph( "HarmonicsGraph", graphData, clr );
			GraphNetwork.SetOffset();
			// The y axis is labelled only with [%], which fits both In/I1 and Un/U1 bars.
			GraphNetwork.AxisLabels( "Frequency [Hz]", " [%] " );
		}

		/// <summary>
		/// Shared by the side radio buttons and the current/voltage radio buttons. CheckedChanged
		/// fires for the button being unchecked as well as the one being checked, so one click can
		/// refresh twice.
		/// </summary>
		private void TogglePrimarySecondary(object sender, System.EventArgs e)
		{
			// A side button is normally checked, so this branch also handles data-type changes.
			// ToggleGraphGrid calls DisplayHarmonics, which reads rbCurrent and rbVoltage.
			if( this.rbSecSide.Checked )
			{
				this.ToggleGraphGrid( sender, e );
				this.PrintResultsToScreen( SEC_SIDE );
			}
			else if( this.rbPrimSide.Checked )
			{
				this.ToggleGraphGrid( sender, e );
				this.PrintResultsToScreen( PRIM_SIDE );
			}
			else if( this.rbCurrent.Checked )
			{
				if( this.rbPrimSide.Checked )		PaintGraphAndGrid( PRIM_SIDE, CURRENT_SELECTED );
				else if( this.rbSecSide.Checked )	PaintGraphAndGrid( SEC_SIDE, CURRENT_SELECTED );
			}
			else if( this.rbVoltage.Checked )
			{
				if( this.rbPrimSide.Checked )		PaintGraphAndGrid( PRIM_SIDE, VOLTAGE_SELECTED );
				else if( this.rbSecSide.Checked )	PaintGraphAndGrid( SEC_SIDE, VOLTAGE_SELECTED );
			}
		}

		/// <summary>
		/// Redraws the THD labels and the table or graph for the selected side and data type.
		/// </summary>
		private void DisplayHarmonics()
		{
			// Labels are updated before the grid or graph. The paint step returns early for a side
			// without harmonics, but the labels still refresh.
			if( this.rbPrimSide.Checked )
			{
				PrintResultsToScreen( PRIM_SIDE );
				if( this.rbCurrent.Checked )		PaintGraphAndGrid( PRIM_SIDE, CURRENT_SELECTED );
				else if( this.rbVoltage.Checked )	PaintGraphAndGrid( PRIM_SIDE, VOLTAGE_SELECTED );
			}
			else if( this.rbSecSide.Checked )
			{
				PrintResultsToScreen( SEC_SIDE );
				if( this.rbCurrent.Checked )		PaintGraphAndGrid( SEC_SIDE, CURRENT_SELECTED );
				else if( this.rbVoltage.Checked )	PaintGraphAndGrid( SEC_SIDE, VOLTAGE_SELECTED );
			}
		}
		/// <summary>
		/// The grid and graph panels sit on top of each other, so exactly one is made visible. The
		/// current/voltage choice is shown only in graph mode.
		/// </summary>
		private void ToggleGraphGrid(object sender, System.EventArgs e)
		{
			// Unchecking one mode button also fires this handler. The branches read the current
			// state, so both calls produce the same layout.
			if( this.rbGraph.Checked )
			{
				this.PnlGraph.Visible			= true;
				this.GrpGraphData.Visible		= true;
				this.PnlGrid.Visible			= false;
			}
			else if( this.rbTable.Checked )
			{
				this.PnlGrid.Visible			= true;
				this.PnlGraph.Visible			= false;
				this.GrpGraphData.Visible		= false;
			}
			this.DisplayHarmonics();
		}

		private void btnReturn_Click(object sender, System.EventArgs e)
		{
			// Nothing is sent to the project layer on return. Edited values exist only in this
			// form's fields.
			this.Close();
		}

		/// <summary>
		/// Recalculates first so the preview matches the current inputs. The preview opens only
		/// when that simulation returned results, not parameters.
		/// </summary>
		private void btnReport_Click(object sender, System.EventArgs e)
		{
			ReturnType			ret					= ReturnType.SUCCESS;
			string[,]			networkCheckParams	= null;
			// btnCalc_Click restores the default cursor before it returns. The early return below
			// therefore leaves the default cursor, and the preview runs with it.
			this.Cursor							= Cursors.WaitCursor;
			this.btnCalc_Click( sender, e );
			if( !allowRapport )
				return;
	
			networkCheckParams					= new string[1,1];
			// Sends the parameter document that WriteXMLParams just updated during the
			// calculation, not the result document.
			networkCheckParams[0,0]				= xmlPar.OuterXml;
			if( this.rbPrimSide.Checked )
			{
				// The action argument chooses the side shown in the preview: primarySide or
				// secondarySide.
				ret = ProjectBridge.ProjectInterface.ProjAction( "PrintHarmonicsPreview", "primarySide", unitId, 
					ref networkCheckParams );

				if( ret != ReturnType.SUCCESS )
					ProjectBridge.ShowLastError();
			}
			else if( this.rbSecSide.Checked )
			{
				ret = ProjectBridge.ProjectInterface.ProjAction( "PrintHarmonicsPreview", "secondarySide", unitId, 
					ref networkCheckParams );
				if( ret != ReturnType.SUCCESS )
					ProjectBridge.ShowLastError();
			}
			this.Cursor							= Cursors.Default;
		}

		/// <summary>
		/// Sends the edited parameters to the simulation and reads the reply.
		/// </summary>
		private void btnCalc_Click(object sender, System.EventArgs e)
		{
			XmlDocument			xmlResDoc;
			ReturnType			ret					= ReturnType.SUCCESS;
			XmlElement			xmlResRoot;
			string[,]			networkCheckParams	= null;
			string				message				= string.Empty;
			this.Cursor								= Cursors.WaitCursor;

			// Messages below break lines with a carriage return only.
			char nl='\r';
			// Cleared at the start, so a rejected or failed run cannot keep an earlier permission.
			this.allowRapport						= false;

			if( this.CheckValues() )
			{
				grpWaitbox.Visible					= true;
				// Both existence flags are cleared before the call, so a failed or parameter-only
				// reply does not redraw old harmonics.
				harmonicsArrPrimExist				= false;
				harmonicsArrSecExist				= false;
				// WriteXMLParams may replace a zero Sn, Pk or Zk and set the trafodefval flags
				// read below.
				this.WriteXMLParams();
				networkCheckParams					= new string[1,1];
				networkCheckParams[0,0]				= xmlPar.OuterXml;
				ret = ProjectBridge.ProjectInterface.ProjAction( "Harmonics", "Simulate", unitId, 
					ref networkCheckParams );
			
				// On this early return nothing is redrawn, so the screen keeps its previous
				// output. A later toggle draws no harmonics, because both flags are already false.
				if( ret != ReturnType.SUCCESS && networkCheckParams == null )
				{
					ProjectBridge.ShowLastError();
					grpWaitbox.Visible			= false;
					this.Cursor					= Cursors.Default;
					return;
				}
				xmlResDoc			= new XmlDocument();
				// The reply is loaded here only to read its root name. The chosen reader then
				// parses the string again.
				xmlResDoc.LoadXml( networkCheckParams[0,0] );
				xmlResRoot			= xmlResDoc.DocumentElement;
				// A reply whose root is NetworkCheckParams means the simulation sent back
				// parameters, usually with messages, instead of results. In that case the form
				// shows them and blocks the report.
				if( xmlResRoot.Name == "NetworkCheckParams" )
				{
					this.allowRapport			= false;
					this.ReadXMLParams( networkCheckParams[0,0] );
				}
				else
				{
					this.allowRapport			= true;
					this.ReadXMLResults( networkCheckParams[0,0] );
				}

				// Flags are reported in the order Sn, Pk, Zk, each in its own message box. Each
				// flag is reset so the next run starts clear.
				if( trafodefval[0] )
				{
					message							= "Calculated network short-circuit power " + nwkChkParams.TrafoSn.ToString() + "MVA is too little" + nl + "for formulas of the DriveSize." + nl + "That's why transformer Sn = 19 kVA is used in formulas.";
					MessageBox.Show( message, "MCSize", MessageBoxButtons.OK, MessageBoxIcon.Information );
					trafodefval[0]					= false;
				}
				if( trafodefval[1] )
				{
					message							= "Transformer nominal power " + nwkChkParams.TrafoPk.ToString() + "[kW] is too little" + nl + "for formulas of the DriveSize." + nl + "That's why transformer Pk = 0.55 [kW] is used in formulas.";
					MessageBox.Show( message, "MCSize", MessageBoxButtons.OK, MessageBoxIcon.Information );
					trafodefval[1]					= false;
				}
				if( trafodefval[2] )
				{
					message							= "Calculated network short-circuit power " + nwkChkParams.TrafoZk.ToString() + "is too little" + nl + "for formulas of the DriveSize." + nl + "That's why transformer Zk = 3 % is used in formulas.";
					MessageBox.Show( message, "MCSize", MessageBoxButtons.OK, MessageBoxIcon.Information );
					trafodefval[2]					= false;
				}
				// Redraws the labels and the current view from the stored results, or from the
				// parameters when a parameter reply came back.
				this.DisplayHarmonics();
			}
			// Runs whether or not CheckValues passed.
			grpWaitbox.Visible					= false;
			this.Cursor							= Cursors.Default;
		}

		/// <summary>
		/// Accepts digits, control keys and the culture's decimal separator once per box. A '.' is
		/// accepted for decimal fields, and a '-' once for the two Pdc boxes.
		/// </summary>
		private void ValidateKeyPress(object sender, KeyPressEventArgs e)
		{
			// Calls the form's own OnKeyPress with the box's event arguments before filtering the
			// key.
			base.OnKeyPress(e);
			string			decSep					= System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
			// char.Parse throws if the culture's decimal separator is longer than one character.
			char			sep						= char.Parse( decSep );
			bool			decimalOk				= false;
			bool			negSignOk				= false;
			bool			decSepOk				= false;
			// Under a comma culture, ',' is refused in "1,5" but accepted in "15".
			if(e.KeyChar==sep)
			{
				if( (sender as TextBox).Text.IndexOf( sep ) >=0 )
				{
					decimalOk				= false;
				}
				else
				{
					decimalOk				= true;
				}
			}
			// For boxes listed in IsDecimalAllowed, '.' is accepted even if a '.' is already
			// present or the culture uses another separator.
			if( e.KeyChar.Equals('.') && this.IsDecimalAllowed( sender ) )
				decSepOk				= true;
			// '-' is accepted once per box, at any position, and only in the boxes that
			// IsNegativeAllowed names.
			if( e.KeyChar.Equals( '-' ) && this.IsNegativeAllowed( sender ) && (sender as TextBox).Text.IndexOf("-") < 0 )
				negSignOk				= true;
			// Setting Handled to true drops the key, so it never reaches the box's text.
			if( !Char.IsControl( e.KeyChar )&&!Char.IsDigit( e.KeyChar ) && !decimalOk && !negSignOk && !decSepOk )
				e.Handled				= true;
		}
		/// <summary>
		/// Decides by the box's Tag. The "Udc" entry does not match any Tag set in the designer.
		/// </summary>
		private bool IsDecimalAllowed( object sender )
		{
			TextBox				sTextBox			= sender as TextBox;
			// Tag.ToString needs a non-null Tag. Every designer box wired to ValidateKeyPress has
			// one.
			switch( sTextBox.Tag.ToString() )
			{
				case "TrafoZk":
				case "Cac":
				case "Lac":
				case "Cdc":
				case "Pdc":
				case "Ldc":
				case "Udc":

				case "CombinedPdcDC":
				case "CombinedPdcAC":
				case "CombinedPdcISU":
				case "CombinedUdcDC":
				case "CombinedUdcAC":
				case "CombinedUdcISU":
					// Boxes with other tags, such as PrimaryVoltage or CableLength, accept a
					// decimal point only when it is the culture's separator.
					return true;
			}
			return false;
		}
		private bool IsNegativeAllowed( object sender )
		{
			TextBox				sTextBox			= sender as TextBox;
			// The boxes are compared by reference, not by Tag.
			if( sTextBox == this.txtPdc	|| this.txtCombinedPdc3 == sTextBox )
				return true;
			return false;
		}
		/// <summary>
		/// Ticking "Unknown" clears Sk. When the box is left, UpdateModifiedData turns the empty
		/// text into "0".
		/// </summary>
		private void ChkUnknownRBClicked(object sender, System.EventArgs e)
		{
			// Unticking does not restore the previous Sk. The box stays empty until it is edited.
			if( this.chkUnknown.Checked )
			{
				this.txtNetworkSk.Text					= string.Empty;
			}
		}

		/// <summary>
		/// Lets Enter toggle the checkbox as Space does.
		/// </summary>
		private void ChkUnKnownRBKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Setting Checked raises CheckedChanged, so ticking with Enter also clears Sk.
			if( e.KeyChar == '\r' )
			{
				if( this.chkUnknown.Checked )
				{
					this.chkUnknown.Checked = false;
				}
				else
				{
					this.chkUnknown.Checked = true;
				}
			}
		}

		/// <summary>
		/// Runs when a box loses focus. An empty box is set to "0", and non-numeric text is stored
		/// as 0. The Tag decides which parameter or filter field receives the value.
		/// </summary>
		private void UpdateModifiedData(object sender, System.EventArgs e)
		{
			string				tag				= string.Empty;
			string				txtName			= string.Empty;
			string				text			= string.Empty;
			float				number			= 0.0f;
			// A sender without a Tag leaves tag empty, so no case below matches and nothing is
			// stored.
			if( sender is TextBox && (sender as TextBox).Tag != null )
			{
				TextBox				tBox		= sender as TextBox;
				tag								= tBox.Tag.ToString();
				txtName							= tBox.Name;
				// An emptied box shows "0", keeping its text in step with the stored 0.
				if( tBox.Text.Length == 0 )
					tBox.Text					= "0";
				text							= tBox.Text;
			}
			// The parse depends on the current culture, as elsewhere. For example, "abc" stores 0
			// while the box keeps showing "abc" until PrintResultsToScreen refreshes it.
			if( Globals.Validate.IsNumeric( text ) )	number = float.Parse( text );
			else								number = 0;
			switch( tag )
			{
				case "PrimaryVoltage":
					nwkChkParams.PrimVolt		= number;
					break;
				case "Frequency":
					nwkChkParams.Frequency		= number;
					break;
				case "NetworkSk":
					nwkChkParams.NetworkSk		= number;
					break;
				case "TrafoSn":
					nwkChkParams.TrafoSn		= number;
					break;
				case "TrafoPk":
					nwkChkParams.TrafoPk		= number;
					break;
				case "TrafoZk":
					nwkChkParams.TrafoZk		= number;
					break;
				case "CableQuantity":
					nwkChkParams.CableQty		= number;
					break;
				case "CableLength":
					nwkChkParams.CableLength	= number;
					break;
				case "CableImpedance":
					nwkChkParams.CableZ			= number;
					break;
				case "Cac":
					nwkChkParams.Capacitance2	= number;
					break;
				case "Lac":
					nwkChkParams.Inductance2	= number;
					break;
				case "Cdc":
					nwkChkParams.Capacitance	= number;
					break;
				case "Pdc":
					nwkChkParams.Power			= number;
					break;
				case "Ldc":
					nwkChkParams.Inductance		= number;
					break;
				case "Udc":
					nwkChkParams.Voltage		= number;
					break;
				// The combined filter boxes write straight into the filter fields that
				// WriteXMLParams sends back.
				case "CombinedPdcDC":
					pdcDCFilter					= number;
					break;
				case "CombinedPdcAC":
					pdcACFilter					= number;
					break;
				case "CombinedPdcISU":
					pdcISUFilter				= number;
					break;
				case "CombinedUdcDC":
					udcDCFilter					= number;
					break;
				case "CombinedUdcAC":
					udcACFilter					= number;
					break;
				case "CombinedUdcISU":
					udcISUFilter				= number;
					break;
			}
		}
	}
}
