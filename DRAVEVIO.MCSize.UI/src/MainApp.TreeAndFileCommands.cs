using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using DRAVEVIO.MCSize.Globals;
using DRAVEVIO.MCSize.UI.Controls;
using DRAVEVIO.MCSize.UI.Dialogs;

namespace DRAVEVIO.MCSize.UI
{
    public partial class MainApp : Form
    {
        /// <summary>
        /// The event handler called when the user presses the delete button on the treeview. 
        /// First the list of selected nodes  is identified if there are any nodes in the selectedNode list.
        /// If there is only one node the selected node is deleted. 
        /// Each node is iterated over to get the unitids and call the deleteUnit and the removes the node from the selectedNode list.
        /// After the unit is deleted we create a TreeNode object and check to see if it is null. 
        /// This has been implimented for clearity because if you try to remove a null object from a HashList an exception is thrown.
        /// Performs the Delete operation.
        /// </summary>
        private void deleteUnit(object sender, System.EventArgs e)
        {
            string[] dlUnitIds;
            int index = 0;
            TreeNode node = null;


            // A non-empty multi-selection takes precedence; otherwise only the current unitId is
            // deleted.
            if (this.selectedUnits.Count > 0)
            {
                index = 0;
                dlUnitIds = new string[this.selectedUnits.Count];

                foreach (TreeNode n in this.selectedUnits.AllValues)
                {
                    dlUnitIds[index] = n.Tag.ToString();
                    index++;
                }
            }
            else
            {
                dlUnitIds = new string[1];
                dlUnitIds[0] = this.unitId;
            }

            index = 0;
            for (; index < dlUnitIds.GetLength(0); index++)
            {
                // A failed delete is reported, but the loop continues with the remaining ids.
                if (ProjectBridge.ProjectInterface.DeleteUnits(dlUnitIds[index]) != ReturnType.OK)
                {
                    ProjectBridge.ShowLastError();
                }
                node = (TreeNode)this.selectedUnits[dlUnitIds[index]];

                if (node != null)
                {
                    this.selectedUnits.Remove(dlUnitIds[index]);
                }
            }
            // The deleted units may include the current one, so the selection is reset to "TR1"
            // before the tree and screen are refreshed.
            this.unitId = "TR1";

            this.RefreshTree();

            this.hideAllDataPanels();
            this.hideAllResultPanels();
            this.refreshMainScreen(Utility.GetNodeType(this.unitId));
        }
        /// <summary>
        /// The event handler called when the user presses the cut button on the treeview.
        /// The tag of each selected node gives us the unitId of the unit selected.
        /// Then the selectedUnit list is checked to see if there is more than one node.
        /// If there is only one node then the selectedNode contains the single node.
        /// Then each node is iterated over to get the unitids and call the   CopyMultipleUnits function to add them to the clipboard. 
        /// Once these have been added each unit is deleted and then the node is removed from the selectedNode list.
        /// When all the units have been deleted we create a TreeNode object and check to see if it is null. 
        /// This has been implimented for clearity because if you try to remove a null object from a HashList an exception is thrown.
        /// Performs the Kill(cut) operation.
        /// </summary>
        private void cutUnit(object sender, System.EventArgs e)
        {
            int nodeCount = this.tvwDriveTree.SelectedNode.Nodes.Count;

            string[] dlUnitIds;
            int index;
            TreeNode node;

            if (this.selectedUnits.Count > 0)
            {
                index = 0;
                dlUnitIds = new string[this.selectedUnits.Count];

                foreach (TreeNode n in this.selectedUnits.AllValues)
                {
                    dlUnitIds[index] = n.Tag.ToString();
                    index++;
                }
            }
            else
            {
                dlUnitIds = new string[1];
                dlUnitIds[0] = this.unitId;
            }

            // Units are deleted only after CopyMultipleUnits succeeds; when the copy fails,
            // nothing is deleted.
            if (ProjectBridge.ProjectInterface.CopyMultipleUnits(dlUnitIds) == ReturnType.OK)
            {
                index = 0;
                for (; index < dlUnitIds.GetLength(0); index++)
                {
                    if (ProjectBridge.ProjectInterface.DeleteUnits(dlUnitIds[index]) != ReturnType.OK)
                    {
                        ProjectBridge.ShowLastError();
                    }
                    node = (TreeNode)this.selectedUnits[dlUnitIds[index]];

                    if (node != null)
                    {
                        this.selectedUnits.Remove(dlUnitIds[index]);
                    }
                }
                this.unitId = "TR1";

                this.RefreshTree();
                this.hideAllDataPanels();
                this.hideAllResultPanels();
                this.refreshMainScreen(Utility.GetNodeType(this.unitId));
            }
            else
            {
                ProjectBridge.ShowLastError();
            }
        }
        /// <summary>
        /// The event handler called when the user presses the copy button on the treeview.
        /// First if there are any nodes in the selectedNodeList, then the function is carried out for those nodes.
        /// Otherwise it is carried out on the selected node.
        /// Then the selectedUnit list is checked to see if there is more than one node.
        /// If there is only one node then the selectedNode contains the single node.
        /// Then each node is iterated over to get the unitids and call the CopyMultipleUnits function to add them to the clipboard. 
        /// Performs the Copy operation.
        /// </summary>
        private void copyUnit(object sender, System.EventArgs e)
        {
            string[] cpUnitIds;
            // A non-empty multi-selection takes precedence over the single current unitId.
            if (this.selectedUnits.Count > 0)
            {
                int index = 0;
                cpUnitIds = new string[this.selectedUnits.Count];

                foreach (TreeNode n in this.selectedUnits.AllValues)
                {
                    cpUnitIds[index] = n.Tag.ToString();
                    index++;
                }
            }
            else
            {
                cpUnitIds = new string[1];
                cpUnitIds[0] = this.unitId;
            }

            if (ProjectBridge.ProjectInterface.CopyMultipleUnits(cpUnitIds) != ReturnType.OK)
            {
                ProjectBridge.ShowLastError();
            }
        }
        /// <summary>
        /// The event handler called when the user presses the paste button on the treeview.
        /// Paste the contents of the clipboard into the currently selected tree node.
        /// Performs the Paste operation.
        /// </summary>
        private void pasteUnit(object sender, System.EventArgs e)
        {
            // The clipboard is pasted under the current unitId. On success the current node is
            // reselected so its panels reflect the change.
            if (ProjectBridge.ProjectInterface.PasteUnits(this.unitId) == ReturnType.OK)
            {
                this.RefreshTree();
                this.nodeSelected(this.currentNode);
                return;
            }
            ProjectBridge.ShowLastError();
        }
        /// <summary>
        /// The event handler called when the user selects the dimension option from the context menu on the treeview.
        /// The event handler handles the insertion options when the context menu item is selected.
        /// </summary>
        private void dimUnit(object sender, System.EventArgs e)
        {
            this.toolBarMainMenuHandler("Select Unit");
        }
        /// <summary>
        /// The event handler called when the user selects the dimension all option from the context menu on the treeview.
        /// The event handler handles the insertion options when the context menu item is selected.
        /// </summary>
        private void dimUnitAll(object sender, System.EventArgs e)
        {
            this.toolBarMainMenuHandler("Select All");
        }
        /// <summary>
        /// The private event handler. It handles the insertion of drive, motor and mechanics in a booksize drive.
        /// </summary>
        private void insertDriveMotorMech()
        {
            string[,] unitTree = null;
            string trId = string.Empty;
            string[,] nodeVal = null;

            // The title is marked as modified before the insert is attempted, whatever its
            // outcome.
            this.setFormTitle(this.fileName, true);

            string tagSelVal = this.tvwDriveTree.SelectedNode.Tag.ToString();
            // With an INDRIVE project and insertDMM set, or with insertDMM clear and a selected
            // tag not starting with "SU", insertion goes under the first "TR" unit. Otherwise it
            // goes under the selected unit itself.
            if ((ProjectBridge.ProjectType == ProductType.INDRIVE && this.insertDMM) || (!this.insertDMM && !tagSelVal.Substring(0, 2).Equals("SU")))
                // check whether plus or minus button is invoked
            {
                // if minus button is invoked
                // OR inserted in a Line side converter
                ProjectBridge.ProjectInterface.GetUnitTree(out unitTree);
                if (unitTree != null)
                {
                    // Unit tree rows hold the type prefix in column 0 and the unit id in column 3.
                    // A null tree or no matching row leaves trId empty.
                    for (int index = 0; index < unitTree.GetLength(0); index++)
                    {
                        if (unitTree[index, 0].Equals("TR"))
                        {
                            trId = unitTree[index, 3];
                            break;
                        }
                    }
                }
            }
            else
            {
                // if plus button is invoked
                ProjectBridge.ProjectInterface.GetUnitTree(out unitTree);
                if (unitTree != null)
                {
                    // This loop only confirms that the selected tag exists in the unit tree; trId
                    // ends up equal to tagSelVal.
                    for (int i = 0; i < unitTree.GetLength(0); i++)
                    {
                        if (!unitTree[i, 3].Equals(tagSelVal)) continue;
                        trId = unitTree[i, 3];
                        break;
                    }
                }
            }

            if (ProjectBridge.ProjectInterface.InsertUnits(trId, this.insertDMM) == ReturnType.OK)
            {
                // if servo unit inserted
                if (trId.Substring(0, 2).Equals("SU") && !this.insertDMM)
                {
                    ProjectBridge.ProjectInterface.ProjAction("Calculate", "partial", unitId, ref nodeVal);

                    if (this.cboSuppChangeProfile.SelectedIndex == 0)
                        this.setSupplyScreenForDutyType(false, false);
                }
                this.hideAllResultPanels();

                this.RefreshTree();
            }
            else
            {
                ProjectBridge.ShowLastError();
            }
        }
        /// <summary>
        /// The private event handler. It handles the conversion of a generic drive to a line converter in a booksize drive.
        /// </summary>
        private void convertToLineConverter()
        {
            string[,] unitTree = null;
            string trId = string.Empty;
            string[] newUnitId = new string[1];
            string lcId, pasteLcId;
            string tagSelVal = this.tvwDriveTree.SelectedNode.Tag.ToString();
            string[,] defaultVal = new string[1, 1];

            // Only a unit whose tag starts with "IN" and whose father starts with "TR" can be
            // converted. Anything else gets the warning below and the project is left untouched.
            if (tagSelVal.Substring(0, 2).Equals("IN") && ProjectBridge.ProjectInterface.GetFatherId(this.unitId).Substring(0, 2).Equals("TR"))
            {
                this.setFormTitle(this.fileName, true);

                ProjectBridge.ProjectInterface.GetUnitTree(out unitTree);
                for (int index = 0; index < unitTree.GetLength(0); index++)
                {
                    if (unitTree[index, 0].Equals("TR"))
                    {
                        trId = unitTree[index, 3];
                        break;
                    }
                }
                // The new unit goes under the first "TR" row of the unit tree. If there is none,
                // trId stays empty and is still passed on.
                if (ProjectBridge.ProjectInterface.InsertUnits(trId, true) == ReturnType.OK)
                {
                    // lcId becomes the paste target below and receives the same ProdTypes value as
                    // the drive.
                    lcId = getRecentId(trId);
                    newUnitId[0] = this.unitId;

                    // Both the new unit and the drive get ProdTypes set to "1" before the copy is
                    // taken, so the copied drive already carries that value.
                    defaultVal[0, 0] = "1";

                    ProjectBridge.ProjectInterface.SetUnitPar(lcId, "ProdTypes", defaultVal);
                    ProjectBridge.ProjectInterface.SetUnitPar(this.unitId, "ProdTypes", defaultVal);

                    // The type is switched before the paste. The insert handler reads ProjectType
                    // == INDRIVE to decide where new units go.
                    ProjectBridge.ProjectType = ProductType.INDRIVE;

                    // Move order: copy the drive, delete it, read lcId's existing child, paste
                    // under lcId, then delete that child. pasteLcId is read before PasteUnits so
                    // that it names the child that was there before the paste, which is the one
                    // removed afterwards.
                    if (ProjectBridge.ProjectInterface.CopyMultipleUnits(newUnitId) == ReturnType.OK)
                    {
                        ProjectBridge.ProjectInterface.DeleteUnits(this.unitId);
                        pasteLcId = getChildId(lcId);
                        ProjectBridge.ProjectInterface.PasteUnits(lcId);
                        ProjectBridge.ProjectInterface.DeleteUnits(pasteLcId);

                        // The drive's id no longer exists after the move, so the selection falls
                        // back to "TR1".
                        this.unitId = "TR1";

                        this.RefreshTree();
                        this.hideAllDataPanels();
                        this.hideAllResultPanels();

                        this.refreshMainScreen(Utility.GetNodeType(this.unitId));
                    }
                }
            }
            else
            {
                MessageBox.Show("Only drives can be converted to Line converters", "MCSize", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return;
        }

        private void TreeView_DblClick(object sender, System.EventArgs e)
        {
            // Only motor units whose required type is an existing servo or induction motor open
            // the ExistingMotor window, and that window is modeless.
            if (this.unitId.Substring(0, 2).Equals("MO"))
            {
                string unitType = ProjectBridge.GetRequiredType(this.unitId);
                if (unitType.Equals("ExistingServoMotor") ||
                    unitType.Equals("ExistingInductionMotor"))
                {
                    ExistingMotor exMotor = new ExistingMotor(this.unitId);
                    exMotor.Show();
                }
            }
        }

        private void TreeView_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter behaves like a double click.
            if (e.KeyChar == '\r')
            {
                TreeView_DblClick(sender, e);
            }
        }

        private void TreeView_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Releasing Ctrl ends multi-select mode and forgets the prefix, so the next Ctrl
            // selection may start with another unit type.
            if (e.KeyCode == Keys.ControlKey)
            {
                this.cntrlKey = false;
                this.firstNode = string.Empty;
            }

            // Arrow keys move the selection without a mouse click, so nodeSelected must be called
            // here to update the panels. By key-up, SelectedNode already holds the new node.
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)
            {
                System.Windows.Forms.TreeNode selNode = this.tvwDriveTree.SelectedNode;
                this.nodeSelected(selNode);
            }
        }
        private void TreeView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            System.Windows.Forms.TreeNode uniqueValue = null;
            String tag;

            // Shift+Alt+F12 opens a modal debug window for the current unit, and multi-select mode
            // is reset afterwards.
            if (e.Shift && e.Alt && e.KeyCode == Keys.F12)
            {
                DebugWindow debugWindow = new DebugWindow(this.unitId);
                debugWindow.ShowDialog(this);

                this.cntrlKey = false;
                this.firstNode = string.Empty;
            }
            // Escape forgets the selection prefix and asks the project to drop copy units for the
            // current unit. The tree is refreshed only when that succeeds.
            if (e.KeyCode == Keys.Escape)
            {
                firstNode = String.Empty;
                if (ProjectBridge.ProjectInterface.RemoveCopyUnits(this.unitId) == ReturnType.OK)
                {
                    RefreshTree();
                }
                else
                {
                    ProjectBridge.ShowLastError();
                }
            }

            // Ctrl multi-selection exists only in DRIVE and INDRIVE projects. The first
            // Ctrl-selected node fixes the two-letter prefix in firstNode, and later nodes with
            // another prefix are not added here.
            if (ProjectBridge.ProjectType == ProductType.DRIVE || ProjectBridge.ProjectType == ProductType.INDRIVE)
            {
                if (e.Control && (this.tvwDriveTree.SelectedNode != null))
                {
                    tag = this.tvwDriveTree.SelectedNode.Tag.ToString();
                    if (this.firstNode.Equals(string.Empty))
                    {
                        this.firstNode = tag.Substring(0, 2);
                    }
                    this.cntrlKey = true;

                    if ((this.tvwDriveTree.SelectedNode.Tag.ToString().Substring(0, 2).Equals(this.firstNode)))
                    {
                        this.tvwDriveTree.SelectedNode.BackColor = SystemColors.Highlight;
                        // The lookup keeps the same tag from being added twice.
                        uniqueValue = (TreeNode)this.selectedUnits[this.tvwDriveTree.SelectedNode.Tag.ToString()];
                        if (uniqueValue == null)
                        {
                            this.selectedUnits.Add(this.tvwDriveTree.SelectedNode.Tag.ToString(), this.tvwDriveTree.SelectedNode);
                        }
                    }
                }
            }
        }

        private void TreeView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            System.Windows.Forms.TreeNode node = (TreeNode)this.tvwDriveTree.GetNodeAt(e.X, e.Y);
            if (node != null)
            {
                // When checkTextChange returns false, a click on the node that is already selected
                // is ignored. Tag is compared with object ==, so this is reference equality, not
                // string equality.
                if (!checkTextChange())
                {
                    if (tvwDriveTree.SelectedNode.Tag == node.Tag)
                    {
                        return;
                    }
                }
                this.unitId1 = node.Tag.ToString();
                this.tvwDriveTree.SelectedNode = node;
                this.nodeSelected(node);
                // A right-click also sets the context menu entries for the node's type; a
                // left-click only selects.
                if (e.Button == MouseButtons.Right)
                {
                    this.cntrlKey = false;
                    this.unitId1 = node.Tag.ToString();
                    NodeType nodeType = Utility.GetNodeType(this.unitId1);
                    bool deletable = this.isNodeDeletable(nodeType, this.unitId1);
                    switch (nodeType)
                    {
                        // IO, CTL and FB units allow none of cut, copy, paste or delete, and they
                        // also leave multi-select mode.
                        case NodeType.IO:
                        case NodeType.CTL:
                        case NodeType.FB:
                            this.cnuCut.Enabled = false;
                            this.cnuCopy.Enabled = false;
                            this.cnuPaste.Enabled = false;
                            this.cnuDelete.Enabled = false;
                            this.cntrlKey = false;
                            break;
                        case NodeType.MECH:
                            this.cnuCut.Enabled = false;
                            this.cnuCopy.Enabled = false;
                            this.cnuPaste.Enabled = false;
                            this.cnuDelete.Enabled = false;

                            break;
                        // A motor can be copied but never pasted into; cut and delete follow
                        // isNodeDeletable.
                        case NodeType.MOT:
                            if (deletable)
                            {
                                this.cnuCut.Enabled = true;
                                this.cnuDelete.Enabled = true;
                            }
                            else
                            {
                                this.cnuCut.Enabled = false;
                                this.cnuDelete.Enabled = false;
                            }
                            this.cnuCopy.Enabled = true;
                            this.cnuPaste.Enabled = false;
                            break;
                        // Drives accept paste in addition to copy.
                        case NodeType.DRIVE:
                            if (deletable)
                            {
                                this.cnuCut.Enabled = true;
                                this.cnuDelete.Enabled = true;
                            }
                            else
                            {
                                this.cnuCut.Enabled = false;
                                this.cnuDelete.Enabled = false;
                            }
                            this.cnuCopy.Enabled = true;
                            this.cnuPaste.Enabled = true;
                            break;
                        // Line converters accept only paste. Dimensioning is enabled only when the
                        // selected secondary voltage exceeds 199: 230 enables it, while no
                        // selection counts as 0 and disables it.
                        case NodeType.LC:
                            this.cnuCut.Enabled = false;
                            this.cnuCopy.Enabled = false;
                            this.cnuPaste.Enabled = true;
                            this.cnuDelete.Enabled = false;
                            uint supplyVoltage = 0;
                            object secVoltValue = this.cboSecVolt.SelectedItem;
                            if (secVoltValue != null)
                            {
                                supplyVoltage = System.Convert.ToUInt32(secVoltValue);
                            }
                            this.EnableDimension(supplyVoltage > 199);
                            break;
                    }
                }
            }
            else
            {
                // A click on empty space disables all four entries.
                this.cnuCut.Enabled = false;
                this.cnuCopy.Enabled = false;
                this.cnuPaste.Enabled = false;
                this.cnuDelete.Enabled = false;
            }
        }

        #region Methods
        // Reasons to delete a node    1) the node must be deletable  
        //                             2) must keep at least two drive nodes
        private bool isNodeDeletable(NodeType nodeType, string unitId)
        {
            bool deletable = false;

            if (nodeType == NodeType.DRIVE || nodeType == NodeType.MOT)
            {
                // GetNodeCount(true) counts nodes on every level, so deleting is allowed only
                // while the whole tree holds at least 7 nodes, and only for DRIVE and MOT nodes.
                if (this.tvwDriveTree.GetNodeCount(true) > 6)
                {
                    deletable = true;
                }
            }
            return deletable;
        }

        private void nodeSelected(System.Windows.Forms.TreeNode node)
        {
            string[,] nodeResults;

            string secondTag = node.Tag.ToString();
            this.FillNodeList(tvwDriveTree.Nodes);

            // In Ctrl mode a node joins the multi-selection only when its two-letter tag prefix
            // matches firstNode. A different prefix drops the whole selection and starts a new one
            // of the new type with this node.
            if (this.cntrlKey)
            {
                if (secondTag.Substring(0, 2).Equals(this.firstNode))
                {
                    TreeNode uniqueValue;
                    uniqueValue = (TreeNode)this.selectedUnits[secondTag];
                    if (uniqueValue == null)
                    {
                        node.BackColor = SystemColors.Highlight;
                        this.selectedUnits.Add(node.Tag.ToString(), node);
                    }
                }
                else
                {
                    foreach (TreeNode n in this.selectedUnits.AllValues)
                    {
                        n.BackColor = SystemColors.Window;
                        this.selectedUnits.Remove(n.Tag.ToString());
                    }

                    this.selectedUnits.Clear();
                    this.firstNode = secondTag.Substring(0, 2);
                    this.selectedUnits.Add(node.Tag.ToString(), node);
                }
            }
            else
            {
                // Without Ctrl, every selection clears the multi-selection and its highlighting.
                foreach (System.Windows.Forms.TreeNode n in this.selectedUnits.AllValues)
                {
                    n.BackColor = SystemColors.Window;
                    this.selectedUnits.Remove(n.Tag.ToString());
                }
            }

            // confirmUserAction runs while unitId still names the previously selected unit, since
            // it is reassigned only further down. It is skipped on trees of 4 nodes or fewer and
            // when no unit was selected yet.
            if (this.tvwDriveTree.GetNodeCount(true) > 4)
            {
                if (this.unitId.Length != 0)
                {
                    this.confirmUserAction();
                }
            }

            this.currentNode = node;
            hideAllDataPanels();
            hideAllResultPanels();


            this.unitId = node.Tag.ToString();
            ProjectBridge.GetDimErrors(this.unitId, out nodeResults, "unit");
            if (nodeResults != null)
            {
                printErrors(nodeResults);
            }
            // childId is refreshed only for CTL units; for other types it keeps its earlier value.
            if (Utility.GetNodeType(this.unitId) == NodeType.CTL)
            {
                this.childId = getChildId(this.unitId);
            }

            this.refreshMainScreen(Utility.GetNodeType(unitId));

            this.prevNode = currentNode;
            this.isUpdateValid = true;
        }

        private void doSaveFile()
        {
            string cbPath = string.Empty;
            string cbFile = string.Empty;

            this.saveFileDialog.Title = "Specify Destination Filename";
            this.saveFileDialog.FileName = this.fileName; //save file name to the dialog box
            this.saveFileDialog.Filter = "Machinery drive file(*.MDD)|*.mdd";
            this.saveFileDialog.FilterIndex = 1;
            this.saveFileDialog.OverwritePrompt = true;

            if (this.saveFileDialog.ShowDialog() != DialogResult.Cancel)
            {
                this.pathFileName = this.saveFileDialog.FileName;
                // For "D:\work\plant.mdd", fileName becomes "plant", cbPath becomes "D:\work" and
                // cbFile becomes ".mdd" with its dot.
                this.fileName = Path.GetFileNameWithoutExtension(this.pathFileName);
                cbPath = Path.GetDirectoryName(this.pathFileName);
                cbFile = Path.GetExtension(this.pathFileName); // Returns the extension

                // A read-only target is refused with a message and isSaved set to false; nothing
                // is written.
                if (File.Exists(this.pathFileName))
                {
                    if ((File.GetAttributes(this.pathFileName) & FileAttributes.ReadOnly) != FileAttributes.ReadOnly)
                    {
                        ProjectBridge.ProjectInterface.SaveProject(this.pathFileName);
                        ProjectBridge.ProjectName = this.fileName;
                        this.setFormTitle(this.fileName, false);
                        this.isSaved = true;
                    }
                    else
                    {
                        MessageBox.Show("This file is read-only.\r\n" + this.pathFileName, "MCSize");
                        this.isSaved = false;
                    }
                }
                else
                {
                    ProjectBridge.ProjectInterface.SaveProject(this.pathFileName);
                    ProjectBridge.ProjectName = this.fileName;
                    this.setFormTitle(this.fileName, false);

                    // Only a newly created file is added to the recent list; overwriting an
                    // existing one is not registered.
                    appInterface.RegisterRecent(this.fileName + cbFile, cbPath);

                    this.isSaved = true;
                }
            }
        }

        private void saveProject()
        {
            // "Untitled" marks a project that was never saved, so it needs a file name first. A
            // read-only or missing file falls back to the Save As dialog.
            if (this.fileName.Equals("Untitled"))
            {
                this.doSaveFile();
            }
            else
            {
                if (File.Exists(this.pathFileName))
                {
                    if ((File.GetAttributes(this.pathFileName) & FileAttributes.ReadOnly) != FileAttributes.ReadOnly)
                    {
                        ProjectBridge.ProjectInterface.SaveProject(this.pathFileName);
                        this.setFormTitle(this.fileName, false);
                        this.isSaved = true;
                    }
                    else
                    {
                        this.doSaveFile();
                    }
                }
                else
                {
                    this.doSaveFile();
                }
            }
        }

        private void openProject()
        {
            this.appInterface.RegisterState("Open");
        }

        public ReturnType OpenProject(string pathFileName, string projType)
        {
            this.Cursor = Cursors.WaitCursor;
            ReturnType errNumber = ReturnType.OK;

            // Only an "mdd" type, in any case, sets DRIVE here. updateTreeviewPostOpen settles the
            // final type from the loaded tree.
            if (string.Compare(projType, "mdd", true) == 0)
            {
                ProjectBridge.ProjectType = ProductType.DRIVE;
            }

            this.setProductDescription();

            try
            {
                this.unitId = string.Empty; //If there was a calculation on project 
                //and you open few new projects with point in the tree, it would proc an exception
                errNumber = ProjectBridge.ProjectInterface.OpenProject(pathFileName);
            }
            catch
            {
                //If the document is broken OpenProject throws an exception.

                this.Cursor = Cursors.Default;
                // A thrown exception is reported as MD_FILE_BROKEN, and path and fileName keep the
                // previous project's values.
                return ReturnType.MD_FILE_BROKEN;
            }

            if (errNumber != ReturnType.OK)
            {
                ProjectBridge.ShowLastError();
                //To ensure that the cursor is always restored in case of any error while opening the project.
                this.Cursor = Cursors.Default;
                return errNumber;
            }
            else
            {
                // Path and name are taken over only after a successful open;
                // updateTreeviewPostOpen restores the cursor.
                this.pathFileName = pathFileName;
                this.fileName = System.IO.Path.GetFileNameWithoutExtension(pathFileName);
                this.updateTreeviewPostOpen();
            }
            return errNumber;
        }

        private void updateTreeviewPostOpen()
        {
            ProjectBridge.ProjectName = this.fileName;
            this.initValues();
            this.UpdateAmbientBar();

            string[,] unitTree;
            ProjectBridge.ProjectInterface.GetUnitTree(out unitTree);

            // Any "SU" row makes the project INDRIVE with default unit "MS6" and the supply menu
            // shown. Otherwise it is DRIVE with "MS5" and the menu hidden. This overrides the type
            // set before opening.
            ProjectBridge.ProjectType = ProductType.DRIVE;
            this.mnuiSupDrvMtrMech.Visible = false;
            this.unitId = "MS5";
            for (int index = 0; index < unitTree.GetLength(0); index++)
            {
                if (unitTree[index, 0].Equals("SU"))
                {
                    ProjectBridge.ProjectType = ProductType.INDRIVE;
                    this.unitId = "MS6";
                    this.mnuiSupDrvMtrMech.Enabled = true;
                    this.mnuiSupDrvMtrMech.Visible = true;
                    break;
                }
            }
            this.setProductDescription();
            this.setFormTitle(this.fileName, true);

            // An existing currentNode takes precedence over these default unit ids.
            if (this.currentNode != null)
            {
                this.unitId = this.currentNode.Tag.ToString();
            }
            this.nodeSelected(this.currentNode);
            this.UpdateTree();
                        
            this.Cursor = Cursors.Default;
        }

        private void ImportUserMotors(string motorType)
        {
            string filePath;
            this.openFileDialog.Title = "Open";
            if (motorType.Equals("Servo motors"))
            {
                this.openFileDialog.Filter = "User servo motors(*.xls)|*.xls";
            }
            else
            {
                this.openFileDialog.Filter = "User induction motors(*.xls)|*.xls";
            }
            this.openFileDialog.FilterIndex = 1;
            if (this.openFileDialog.ShowDialog() != DialogResult.Cancel)
            {
                filePath = this.openFileDialog.FileName;
                DRAVEVIO.MCSize.Import.AppInterface importInterface = new DRAVEVIO.MCSize.Import.AppInterface();
                // Any motorType other than "Servo motors" is imported as induction motors.
                if (motorType.Equals("Servo motors"))
                {
                    importInterface.OpenProject(filePath, ImportType.SERVO_MOTOR);
                }
                else
                {
                    importInterface.OpenProject(filePath, ImportType.INDUCT_MOTOR);
                }
            }
        }

        private void ImportUserGears()
        {
            string filePath;
            this.openFileDialog.Title = "Open";
            this.openFileDialog.Filter = "User gearheads(*.xls)|*.xls";
            this.openFileDialog.FilterIndex = 1;
            if (this.openFileDialog.ShowDialog() != DialogResult.Cancel)
            {
                filePath = this.openFileDialog.FileName;
                DRAVEVIO.MCSize.Import.AppInterface importInterface = new DRAVEVIO.MCSize.Import.AppInterface();
                importInterface.OpenProject(filePath, ImportType.GEARHEAD);
            }
        }

        private void printProject()
        {
            PrintScreen printScr = new PrintScreen();
            printScr.ShowDialog(this);
        }

        private void projectReports()
        {
            this.Cursor = Cursors.WaitCursor;

            string[,] result;

            ProjectBridge.ProjectInterface.GetUnitResult(this.unitId, "DimState", out result);
            // Units that are not dimensioned produce no report and no message.
            if (result[0, 0].Equals("NotDimensioned"))
            {
                this.Cursor = Cursors.Default;
                return;
            }

            ReturnType ret;
            string[,] lntUnitId = { { "" } };

            ret = ProjectBridge.ProjectInterface.ProjAction("PrintReportPreview", "unit", this.unitId, ref lntUnitId);
            if (ret != ReturnType.OK)
            {
                this.Cursor = Cursors.Default;
                ProjectBridge.ShowLastError();
            }
            this.Cursor = Cursors.Default;
        }

        private void projectOptions()
        {
            OptionsScreen optScreen = new OptionsScreen();
            optScreen.ShowDialog();
        }

        private void displayAmbientDialog()
        {
            Ambient ambScreen = new Ambient();
            ambScreen.ShowDialog(this);
            this.UpdateAmbientBar();
        }

        private void projectDetails()
        {
            ProjectDetails projDetails = new ProjectDetails();
            projDetails.ShowDialog(this);
        }

        private bool changesSaved()
        {
            DialogResult msgboxResult = DialogResult.None;
            bool userActionConfirmed = false;

            {
                msgboxResult = MessageBox.Show(this, "Save changes to " + this.fileName + " ?", "Save", MessageBoxButtons.YesNoCancel);
                if (msgboxResult == DialogResult.Yes)
                {
                    // Yes saves only when there are unsaved changes. Yes confirms the action only
                    // when the project ends up saved, and No always confirms it; Cancel, which
                    // closing the box also returns, does not.
                    if (!this.isSaved)
                    {
                        this.saveProject();
                    }
                    userActionConfirmed = this.isSaved;
                }
                else if (msgboxResult == DialogResult.No)
                {
                    userActionConfirmed = true;
                }
                else if (msgboxResult == DialogResult.Cancel)
                {
                    userActionConfirmed = false;
                }
            }
            return userActionConfirmed;
        }
        #endregion
    }
}
