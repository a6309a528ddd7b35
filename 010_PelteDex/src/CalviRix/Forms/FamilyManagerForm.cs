/*
 * Runs a batch over Revit files: the user picks a folder and the file kinds (.rfa, .rvt, .rte),
 * builds an ordered list of actions and a separate list of post-actions, and then runs them. All
 * settings live in one FamilyManagerDocument held in Vars, which can be saved to or loaded from
 * .ffm files. After Vars is replaced, RefreshForm must run to rebind both tree lists and the
 * checkboxes. A run first deletes .rfa files whose names match a backup pattern, then collects the
 * matching files, opens each one in Revit in turn and runs every action on it, and finally runs
 * the post-actions once. Progress and cancellation go through a wait form that shares a Locker
 * object with the run loop.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.CalviRix.Forms.FamilyManager;
using PelteDex.RenraBex;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using ActionProgressForm = CalviRix.Forms.FamilyManager.ActionProgressForm;

namespace CalviRix.Forms
{
    public class FamilyManagerForm : RibbonForm
    {
        /// <summary>
        /// Revit command context. It supplies the UI application used to open each file and is
        /// passed on to every action and post-action.
        /// </summary>
        private ExternalCommandData externalCommandData;
        private RibbonControl ribbonControl1;
        private RibbonPage ribbonPage1;
        private RibbonPageGroup ribbonPageGroup1;
        private RibbonStatusBar ribbonStatusBar1;
        private BarButtonItem bbiOpenFile;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private BarButtonItem bbiNewActions;
        private BarButtonItem bbiAddActions;
        private RibbonPageGroup ribbonPageGroup2;
        public ButtonEdit FamilyFolderPath;
        private XtraFolderBrowserDialog dialogFolderBrowse;
        private TreeList ActionsTreelist;
        private BarButtonItem bbiExecuteAction;
        private RibbonPageGroup ribbonPageGroup4;
        private CheckEdit chkRTE;
        public CheckEdit UseRFA;
        public CheckEdit UseRVT;
        private DevExpress.XtraLayout.TabbedControlGroup tabbedControlGroup1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private BarStaticItem barStaticItem1;
        private TreeListColumn treeListColumn2;
        private RepositoryItemButtonEdit btnRemoveAction;
        public SplashScreenManager splashScreenManager1;
        private XtraSaveFileDialog saveActions;
        private XtraOpenFileDialog actions;
        private BarButtonItem bbiSave;
        private BarButtonItem bbiAddAction;
        private RibbonPageGroup ribbonPageGroup3;
        private TreeList FilesTreelist;
        private TreeListColumn treeListColumn3;
        private RepositoryItemButtonEdit btnRemovePostAction;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private SimpleButton bbiActionMoveUp;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private SimpleButton bbiActionMoveDown;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private TreeListColumn columnId;
        private List<FileInfo> familyFiles = new List<FileInfo>();
        private IContainer components = null;

        public FamilyManagerForm(ExternalCommandData commandData)
        {
            InitializeComponent();
            externalCommandData = commandData;
        }


        /// <summary>
        /// Current settings and action lists. It is replaced whole on load or reset, and the tree
        /// lists bind directly to its Actions and PostActions collections, so RefreshForm has to
        /// run after each replacement.
        /// </summary>
        private FamilyManagerDocument Vars { get; set; } = new FamilyManagerDocument();


        /// <summary>
        /// Sets the .ffm filter and shows the save dialog. The file is written in
        /// saveActions_FileOk only if the user confirms; the designer wires this handler to the
        /// Save All button.
        /// </summary>
        private void bbiOpenFile_ItemClick(object sender, ItemClickEventArgs e)
        {
            saveActions.Filter = "Family Manager|*.ffm|All Files (*.*)|*.*";
            saveActions.ShowDialog();
        }

        /// <summary>
        /// The chosen folder goes into Vars and the text box only on OK. RefreshForm rebinds from
        /// Vars, so Vars is written first.
        /// </summary>
        private void FamilyFolderPath_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            bool selected = dialogFolderBrowse.ShowDialog(this) == DialogResult.OK;
            if (selected)
            {
                Vars.Path = dialogFolderBrowse.SelectedPath;
                FamilyFolderPath.Text = dialogFolderBrowse.SelectedPath;
                RefreshForm();
            }
        }

        /// <summary>
        /// Offers ActionType entries; on OK the choice is routed by AddAction and the lists are
        /// rebound, which also re-enables Execute when actions exist.
        /// </summary>
        private void bbiAddActions_ItemClick(object sender, ItemClickEventArgs e)
        {
            var dlg = new AddActionForm(typeof(ActionType));
            bool accepted = dlg.ShowDialog(this) == DialogResult.OK;
            if (accepted)
            {
                AddAction(dlg);
                RefreshForm();
            }
        }

        /// <summary>
        /// Same flow as the handler above, but the picker is built over PostActionType, so its
        /// choices land in the post-action list.
        /// </summary>
        private void bbiAddAction_ItemClick(object sender, ItemClickEventArgs e)
        {
            var dlg = new AddActionForm(typeof(PostActionType));
            bool accepted = dlg.ShowDialog(this) == DialogResult.OK;
            if (accepted)
            {
                AddAction(dlg);
                RefreshForm();
            }
        }

        /// <summary>
        /// The runtime enum type of the selected item picks the target list: an ActionType goes
        /// through Vars.AddAction and a PostActionType through Vars.AddPostAction. A selection of
        /// neither type, or no selection, adds nothing.
        /// </summary>
        private void AddAction(AddActionForm papDlg)
        {
            object selectedItem = papDlg.ActionsListBox.SelectedItem;
            if (selectedItem is ActionType actionType)
                Vars.AddAction(papDlg, actionType);

            selectedItem = papDlg.ActionsListBox.SelectedItem;
            if (selectedItem is PostActionType postActionType)
                Vars.AddPostAction(papDlg, postActionType);
        }

        private void bbiExecuteAction_ItemClick(object sender, ItemClickEventArgs e)
        {
            ExecuteActions();
        }

        /// <summary>
        /// Runs the whole batch and returns false when file collection fails or an exception
        /// escapes. The execute button stays disabled while it runs. Errors are caught in one
        /// place, so the wait form is closed and the button re-enabled before the message box
        /// appears.
        /// </summary>
        private bool ExecuteActions()
        {
            long executedCount = 0;
            List<FileInfo> files;
            bool success = true;
            Exception error = null;
            // Handed to the wait form below. Its IsCanceled flag is polled between files and
            // between actions, so a cancel takes effect at the next check and not in the middle of
            // an action.
            var locker = new Locker();
            bbiExecuteAction.Enabled = false;
            try
            {
                var path = FamilyFolderPath.Text;
                // Runs before collection so that deleted backup files are not picked up as work
                // items.
                CleanUpBackupFiles(path);
                files = CollectFiles();
                // Null means CollectFiles has already shown its message. The wait form is not open
                // yet, so only the button needs restoring.
                if (files == null)
                {
                    bbiExecuteAction.Enabled = true;
                    return false;
                }

                executedCount = 0;
                if (!splashScreenManager1.IsSplashFormVisible)
                    splashScreenManager1.ShowWaitForm();

                splashScreenManager1.SendCommand(ActionProgressForm.WaitFormCommand.SendObject, locker);

                int fileIndex = 0;
                UIDocument previousDocument = null;
                foreach (var file in files)
                {
                    // The next file is opened and activated before the previous one is saved and
                    // closed. Revit does not close the active document, so the old file can only
                    // be closed once the new one has taken focus.
                    UIDocument uiDocument = externalCommandData.Application.OpenAndActivateDocument(file.FullName);
                    if (previousDocument != null)
                        previousDocument.SaveAndClose();

                    previousDocument = uiDocument;
                    Document doc = uiDocument.Document;
                    if (locker.IsCanceled)
                        break;

                    fileIndex += 1;
                    splashScreenManager1.SendCommand(ActionProgressForm.WaitFormCommand.SetFileProgress, fileIndex);
                    splashScreenManager1.SendCommand(ActionProgressForm.WaitFormCommand.SetFileName, file.Name);
                    int actionIndex = 0;
                    splashScreenManager1.SendCommand(ActionProgressForm.WaitFormCommand.SetActionProgressMax,
                        Vars.Actions.Count);
                    foreach (var action in Vars.Actions)
                    {
                        // Null entries are skipped without advancing actionIndex.
                        if (action == null)
                            continue;

                        if (locker.IsCanceled)
                            break;

                        actionIndex += 1;
                        splashScreenManager1.SendCommand(ActionProgressForm.WaitFormCommand.SetActionProgress,
                            actionIndex);
                        splashScreenManager1.SendCommand(ActionProgressForm.WaitFormCommand.SetActionName,
                            action.Name);
                        splashScreenManager1.SendCommand(ActionProgressForm.WaitFormCommand.SetFileProgressMax,
                            files.Count);
                        // Only actions whose Execute returns true are counted; with 3 files and 2
                        // actions that all succeed the count reaches 6 before the post-actions
                        // run.
                        if (action.Execute(uiDocument, doc, externalCommandData, file))
                            executedCount += 1;
                    }
                }

                // Post-actions run once for the whole batch, after the file loop, with no document
                // or file passed. They still stop on cancel.
                foreach (var postAction in Vars.PostActions)
                {
                    if (postAction == null)
                        continue;

                    if (locker.IsCanceled)
                        break;

                    splashScreenManager1.SendCommand(ActionProgressForm.WaitFormCommand.SetActionName,
                        postAction.Name);
                    if (postAction.Execute(null, null, externalCommandData, null))
                        executedCount += 1;
                }
            } catch (Exception ex)
            {
                // Any exception, whether from collection, Revit or an action, ends the whole
                // batch, and files not yet reached are left unprocessed.
                success = false;
                error = ex;
            }

            // Placed outside the try so the wait form also closes after a failure.
            if (splashScreenManager1.IsSplashFormVisible)
                splashScreenManager1.CloseWaitForm();

            if (error != null)
                XtraMessageBox.Show(error.Message, "Error");

            bbiExecuteAction.Enabled = true;
            return success;
        }

        /// <summary>
        /// Returns the files to process, or null after a message box when no kind is ticked, the
        /// folder does not exist, or its tree holds no .rfa file. Every search includes subfolders.
        /// </summary>
        private List<FileInfo> CollectFiles()
        {
            List<string> types = new List<string>();
            if (UseRFA.Checked)
                types.Add("*" + ".rfa");

            if (UseRVT.Checked)
                types.Add("*" + ".rvt");

            if (chkRTE.Checked)
                types.Add("*" + ".rte");

            // The list is only tested for emptiness; the search below reads the checkboxes again.
            if (types.Count == 0)
            {
                XtraMessageBox.Show("No types selected.", "Error");
                return null;
            }

            var directory = new DirectoryInfo(FamilyFolderPath.Text);
            if (!directory.Exists)
            {
                XtraMessageBox.Show("Directory doesn't exist " + FamilyFolderPath.Text, "Error");
                return null;
            }

            var folder = new DirectoryInfo(FamilyFolderPath.Text);
            if (folder.GetFiles("*.rfa", SearchOption.AllDirectories).Count() == 0)
            {
                XtraMessageBox.Show("No files under this directory.", "Error");
                return null;
            }

            var searchOption = SearchOption.AllDirectories;
            // GetFamilyFiles lists every file that is no backup, so only its .rfa files are taken.
            var familyFileList = UseRFA.Checked ? Utils.GetFamilyFiles(folder, searchOption).Where(f => Regex.IsMatch(f.Name, Utils.STR_RFA_PATTERN)).ToList() : new List<FileInfo>();
            // Project and template lists are always gathered but appended only when their box is
            // ticked, after the family files, so the processing order is families, then projects,
            // then templates.
            var revitFiles = Utils.GetRevitFiles(folder, searchOption);
            var templateFiles = Utils.GetTemplateFiles(folder, searchOption);
            if (UseRVT.Checked)
                familyFileList.AddRange(revitFiles);
            if (chkRTE.Checked)
                familyFileList.AddRange(templateFiles);
            return familyFileList;
        }

        /// <summary>Cleans up all revit and family backup files from a folder</summary>
        /// <param name="path"></param>
        public void CleanUpBackupFiles(string path)
        {
            // Failures are only written to the console, so a missing or locked folder never stops
            // the batch that calls this.
            try
            {
                var directory = new DirectoryInfo(path);
                var files = directory.GetFiles("*.rfa", SearchOption.AllDirectories);
                // A name matches when it contains "~rvt", whitespace, four digits, a dash, two
                // digits, a dash, two digits and whitespace, in any letter case. Only .rfa files
                // are tested.
                var backupPattern = new Regex(@"~rvt\s\d{4}\-\d{2}-\d{2}\s", RegexOptions.IgnoreCase);
                foreach (var file in files)
                    if (backupPattern.IsMatch(file.Name))
                    {
                        file.Delete();
                        Console.WriteLine("BackupFile Deleted: " + file.FullName);
                    }
            } catch (Exception ex)
            {
                Console.WriteLine("Error in cleaning back-up files" + ex.Message);
            }
        }

        private void btnRemoveAction_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            HandleActionButton(ActionsTreelist, e);
        }

        private void btnRemovePostAction_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            HandleActionButton(FilesTreelist, e);
        }

        /// <summary>
        /// Shared by both tree lists' row editors. Each editor has a Glyph button tagged
        /// "configure" and a Delete-kind button tagged "delete". The tag is tested first, so the
        /// glyph opens the action's own settings and the delete button removes the action from the
        /// bound list, which the tree then reflects.
        /// </summary>
        private void HandleActionButton(TreeList treeList, ButtonPressedEventArgs e)
        {
            BindingList<FamilyManagerActionBase> actions = treeList.DataSource as BindingList<FamilyManagerActionBase>;
            FamilyManagerActionBase action = GetFocusedAction(treeList);
            if (action == null)
                return;

            if (e.Button.Tag.ToString() == "configure")
                action.Configure();
            else if (e.Button.Kind == ButtonPredefines.Delete)
                actions.Remove(action);
        }

        /// <summary>
        /// Maps the focused node back to its bound row object. Returns null when nothing is focused
        /// or the row is not an action.
        /// </summary>
        private FamilyManagerActionBase GetFocusedAction(TreeList treeList)
        {
            var node = treeList.FocusedNode;
            if (node == null)
                return null;

            return treeList.GetRow(node.Id) as FamilyManagerActionBase;
        }


        private void saveActions_FileOk(object sender, CancelEventArgs e)
        {
            Vars.Save(saveActions.FileName);
        }

        private void bbiNewActions_ItemClick(object sender, ItemClickEventArgs e)
        {
            actions.ShowDialog();
        }

        private void actions_FileOk(object sender, CancelEventArgs e)
        {
            // A null result leaves the current settings untouched.
            var document = FamilyManagerDocument.Load(actions.FileName);
            if (document != null)
            {
                Vars = document;
                RefreshForm();
            }
        }

        /// <summary>
        /// Rebinds everything from Vars. Key and parent field names let the tree lists build a
        /// hierarchy from ActionId and ParentId. Setting the text box and checkboxes fires their
        /// change handlers, which write the same values back into Vars. Execute is enabled only
        /// when at least one action exists, even if there are post-actions.
        /// </summary>
        private void RefreshForm()
        {
            bbiExecuteAction.Enabled = false;
            FamilyFolderPath.Text = Vars.Path;
            barStaticItem1.Caption = "Search folder: " + FamilyFolderPath.Text;
            ActionsTreelist.DataSource = Vars.Actions;
            ActionsTreelist.KeyFieldName = "ActionId";
            ActionsTreelist.ParentFieldName = "ParentId";
            FilesTreelist.DataSource = Vars.PostActions;
            FilesTreelist.KeyFieldName = "ActionId";
            FilesTreelist.ParentFieldName = "ParentId";
            UseRFA.Checked = Vars.FindRfaFiles;
            UseRVT.Checked = Vars.FindRvtFiles;
            chkRTE.Checked = Vars.FindRteFiles;
            ActionsTreelist.RefreshDataSource();
            FilesTreelist.RefreshDataSource();
            if (Vars.Actions.Count > 0)
                bbiExecuteAction.Enabled = true;
        }

        /// <summary>
        /// Keeps Vars.Path in step with typed text, so a path entered by hand is saved with the
        /// document.
        /// </summary>
        private void FamilyFolderPath_EditValueChanged(object sender, EventArgs e)
        {
            Vars.Path = FamilyFolderPath.Text;
            barStaticItem1.Caption = "Search folder: " + FamilyFolderPath.Text;
        }

        /// <summary>
        /// The RVT, RFA and RTE boxes each push their state into Vars as they change, so a save
        /// captures the current ticks.
        /// </summary>
        private void UseRVT_EditValueChanged(object sender, EventArgs e)
        {
            Vars.FindRvtFiles = UseRVT.Checked;
        }

        private void chkRTE_CheckedChanged(object sender, EventArgs e)
        {
            Vars.FindRteFiles = chkRTE.Checked;
        }

        /// <summary>
        /// Replaces the settings with a fresh document and rebinds, which clears both lists and
        /// disables Execute. The designer wires this handler to the New button.
        /// </summary>
        private void bbiSave_ItemClick(object sender, ItemClickEventArgs e)
        {
            var document = new FamilyManagerDocument();
            Vars = document;
            RefreshForm();
        }

        /// <summary>
        /// Both buttons start disabled and are enabled from the node's index among top-level nodes.
        /// With three nodes, focus on index 0 enables only Down, index 1 enables both, and index 2
        /// enables only Up.
        /// </summary>
        private void UpdateMoveButtons(TreeListNode node, SimpleButton upBtn, SimpleButton dnBtn)
        {
            upBtn.Enabled = false;
            dnBtn.Enabled = false;
            if (node == null)
                return;

            var treeList = node.TreeList;
            int lastIndex = treeList.GetNodeIndex(treeList.Nodes.LastNode);
            if (treeList.FocusedNode == null)
                return;

            int nodeIndex = treeList.GetNodeIndex(node);
            if (nodeIndex != 0)
                upBtn.Enabled = true;

            if (nodeIndex != lastIndex)
                dnBtn.Enabled = true;
        }

        /// <summary>
        /// Gives the focused node the index of its neighbour in the chosen direction; for example,
        /// moving index 1 down takes NextNode's index 2. The buttons are enabled only when such a
        /// neighbour exists, and the focused node must be set. Renumbering follows so the ActionId
        /// values match the new order.
        /// </summary>
        private void MoveAction(BindingList<FamilyManagerActionBase> actionList, TreeList tre, bool up)
        {
            int targetIndex;
            if (up)
                targetIndex = tre.GetNodeIndex(tre.FocusedNode.PrevNode);
            else
                targetIndex = tre.GetNodeIndex(tre.FocusedNode.NextNode);

            tre.SetNodeIndex(tre.FocusedNode, targetIndex);
            tre.MakeNodeVisible(tre.FocusedNode);
            RenumberActions(tre.FocusedNode, actionList);
        }

        /// <summary>
        /// Hides headers and turns off sorting, filtering, column moving and resizing, so the rows
        /// show in list order and only the move buttons reorder them. Called from the form's Load
        /// handler for both lists.
        /// </summary>
        private void ConfigureTreeList(TreeList treeList)
        {
            treeList.OptionsView.ShowColumns = false;
            foreach (TreeListColumn column in treeList.Columns) column.OptionsColumn.AllowSort = false;
            treeList.OptionsCustomization.AllowFilter = false;
            treeList.OptionsView.ShowAutoFilterRow = false;
            treeList.OptionsCustomization.AllowColumnMoving = false;
            treeList.OptionsCustomization.AllowColumnResizing = false;
            treeList.OptionsView.ShowIndicator = false;
        }

        /// <summary>
        /// Re-checks the move buttons when nodes change, since adding or removing a node shifts the
        /// last index.
        /// </summary>
        private void ActionsTreelist_NodeChanged(object sender, NodeChangedEventArgs e)
        {
            UpdateMoveButtons(ActionsTreelist.FocusedNode, bbiActionMoveUp, bbiActionMoveDown);
        }

        /// <summary>
        /// Rewrites ActionId as the 1-based visual position of each top-level node, then hands Vars
        /// the list ordered by each action's ID. It does nothing when the tree has no column bound
        /// to ActionId; in the designer only ActionsTreelist has one.
        /// </summary>
        private void RenumberActions(TreeListNode destination, BindingList<FamilyManagerActionBase> actionList)
        {
            var columns = destination.TreeList.Columns;
            var keyColumn = columns.Where(m => m.FieldName == "ActionId").FirstOrDefault();
            if (keyColumn == null)
                return;

            var nodes = destination.TreeList.Nodes;
            // For example, after moving C above B in A, B, C, the nodes A, C, B receive 1, 2, 3.
            for (int i = 0; i < nodes.Count; i++) nodes[i].SetValue(keyColumn, i + 1);
            if (actionList != null)
            {
                // BeginUpdate and EndUpdate around RefreshActions hold back redraws until Vars has
                // taken the new order.
                var ordered = new List<FamilyManagerActionBase>(actionList.OrderBy(m => m.ID).ToList());
                destination.TreeList.BeginUpdate();
                Vars.RefreshActions(ordered);
                destination.TreeList.EndUpdate();
            }
        }

        /// <summary>
        /// Moves the focused action one place down. Its Up counterpart is the lambda attached in
        /// InitializeComponent.
        /// </summary>
        private void bbiActionMoveDown_Click(object sender, EventArgs e)
        {
            MoveAction(Vars.Actions, ActionsTreelist, false);
        }


        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer-created components such as the dialogs, then lets the base
            // form release the rest.
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(FamilyManagerForm));

            var editorButtonImageOptions1 = new EditorButtonImageOptions();
            EditorButtonImageOptions editorButtonImageOptions3;
            var serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            var serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            var serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            var serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            var editorButtonImageOptions2 = new EditorButtonImageOptions();
            var serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            var serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            var serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
            var serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
            editorButtonImageOptions3 = new EditorButtonImageOptions();
            var serializableAppearanceObject9 = new DevExpress.Utils.SerializableAppearanceObject();
            var serializableAppearanceObject10 = new DevExpress.Utils.SerializableAppearanceObject();
            var serializableAppearanceObject11 = new DevExpress.Utils.SerializableAppearanceObject();
            var serializableAppearanceObject12 = new DevExpress.Utils.SerializableAppearanceObject();
            var editorButtonImageOptions4 = new EditorButtonImageOptions();
            var serializableAppearanceObject13 = new DevExpress.Utils.SerializableAppearanceObject();
            var serializableAppearanceObject14 = new DevExpress.Utils.SerializableAppearanceObject();
            var serializableAppearanceObject15 = new DevExpress.Utils.SerializableAppearanceObject();
            var serializableAppearanceObject16 = new DevExpress.Utils.SerializableAppearanceObject();

            ribbonControl1 = new RibbonControl();
            bbiOpenFile = new DevExpress.XtraBars.BarButtonItem();
            bbiNewActions = new DevExpress.XtraBars.BarButtonItem();
            bbiAddActions = new DevExpress.XtraBars.BarButtonItem();
            bbiExecuteAction = new DevExpress.XtraBars.BarButtonItem();
            barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
            bbiSave = new DevExpress.XtraBars.BarButtonItem();
            bbiAddAction = new DevExpress.XtraBars.BarButtonItem();
            ribbonPage1 = new RibbonPage();
            ribbonPageGroup1 = new RibbonPageGroup();
            ribbonPageGroup2 = new RibbonPageGroup();
            ribbonPageGroup3 = new RibbonPageGroup();
            ribbonPageGroup4 = new RibbonPageGroup();
            ribbonStatusBar1 = new RibbonStatusBar();
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            FilesTreelist = new TreeList();
            treeListColumn3 = new TreeListColumn();
            btnRemovePostAction = new RepositoryItemButtonEdit();
            chkRTE = new CheckEdit();
            UseRFA = new CheckEdit();
            UseRVT = new CheckEdit();
            ActionsTreelist = new TreeList();
            columnId = new TreeListColumn();
            treeListColumn2 = new TreeListColumn();
            btnRemoveAction = new RepositoryItemButtonEdit();
            FamilyFolderPath = new ButtonEdit();
            bbiActionMoveUp = new SimpleButton();
            bbiActionMoveDown = new SimpleButton();
            Root = new DevExpress.XtraLayout.LayoutControlGroup();
            tabbedControlGroup1 = new DevExpress.XtraLayout.TabbedControlGroup();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            dialogFolderBrowse = new DevExpress.XtraEditors.XtraFolderBrowserDialog(components);
            splashScreenManager1 = new SplashScreenManager(this, typeof(ActionProgressForm), false, false);
            saveActions = new DevExpress.XtraEditors.XtraSaveFileDialog(components);
            actions = new DevExpress.XtraEditors.XtraOpenFileDialog(components);
            ((System.ComponentModel.ISupportInitialize)(ribbonControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControl1)).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(FilesTreelist)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(btnRemovePostAction)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkRTE.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(UseRFA.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(UseRVT.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ActionsTreelist)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(btnRemoveAction)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(FamilyFolderPath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(tabbedControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem8)).BeginInit();
            SuspendLayout();
            // 
            // ribbonControl1
            // 
            ribbonControl1.ExpandCollapseItem.Id = 0;
            ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] { ribbonControl1.ExpandCollapseItem, bbiOpenFile, bbiNewActions, bbiAddActions, bbiExecuteAction, barStaticItem1, bbiSave, bbiAddAction });
            ribbonControl1.Location = new System.Drawing.Point(0, 0);
            ribbonControl1.MaxItemId = 8;
            ribbonControl1.Name = "ribbonControl1";
            ribbonControl1.Pages.AddRange(new RibbonPage[] { ribbonPage1 });
            ribbonControl1.Size = new System.Drawing.Size(1074, 158);
            ribbonControl1.StatusBar = ribbonStatusBar1;
            // 
            // bbiOpenFile
            // 
            bbiOpenFile.Caption = "&Open File";
            bbiOpenFile.Id = 1;
            bbiOpenFile.ImageOptions.SvgImage = (DevExpress.Utils.Svg.SvgImage)resources.GetObject("bbiOpenFile.ImageOptions.SvgImage");
            bbiOpenFile.Name = "bbiOpenFile";
            bbiOpenFile.ItemClick += this.bbiNewActions_ItemClick;
            
            // 
            // bbiNewActions
            // 
            bbiNewActions.Caption = "&New";
            bbiNewActions.Id = 2;
            bbiNewActions.ImageOptions.SvgImage = (DevExpress.Utils.Svg.SvgImage)resources.GetObject("bbiNewActions.ImageOptions.SvgImage");
            bbiNewActions.Name = "bbiNewActions";
            bbiNewActions.ItemClick += this.bbiSave_ItemClick;
            
            // 
            // bbiAddActions
            // 
            bbiAddActions.Caption = "&New";
            bbiAddActions.Id = 3;
            bbiAddActions.ImageOptions.SvgImage = (DevExpress.Utils.Svg.SvgImage)resources.GetObject("bbiAddActions.ImageOptions.SvgImage");
            bbiAddActions.Name = "bbiAddActions";
            bbiAddActions.ItemClick += this.bbiAddActions_ItemClick;
            
            // 
            // bbiExecuteAction
            // 
            bbiExecuteAction.Caption = "Execute Actions";
            bbiExecuteAction.Enabled = false;
            bbiExecuteAction.Id = 4;
            bbiExecuteAction.ImageOptions.SvgImage = (DevExpress.Utils.Svg.SvgImage)resources.GetObject("bbiExecuteAction.ImageOptions.SvgImage");
            bbiExecuteAction.Name = "bbiExecuteAction";
            bbiExecuteAction.ItemClick += this.bbiExecuteAction_ItemClick;
           
            // 
            // barStaticItem1
            // 
            barStaticItem1.Caption = "Files Folder";
            barStaticItem1.Id = 5;
            barStaticItem1.Name = "barStaticItem1";
            
            // 
            // bbiSave
            // 
            bbiSave.Caption = "&Save All";
            bbiSave.Id = 6;
            bbiSave.ImageOptions.SvgImage = (DevExpress.Utils.Svg.SvgImage)resources.GetObject("bbiSave.ImageOptions.SvgImage");
            bbiSave.Name = "bbiSave";
            bbiSave.RibbonStyle = RibbonItemStyles.Large;
            bbiSave.ItemClick += this.bbiOpenFile_ItemClick;
            
            // 
            // bbiAddAction
            // 
            bbiAddAction.Caption = "&New";
            bbiAddAction.Id = 7;
            bbiAddAction.ImageOptions.SvgImage = (DevExpress.Utils.Svg.SvgImage)resources.GetObject("bbiAddAction.ImageOptions.SvgImage");
            bbiAddAction.Name = "bbiAddAction";
            bbiAddAction.ItemClick += this.bbiAddAction_ItemClick;
            
            // 
            // ribbonPage1
            // 
            ribbonPage1.Groups.AddRange(new RibbonPageGroup[] { ribbonPageGroup1, ribbonPageGroup2, ribbonPageGroup3, ribbonPageGroup4 });
            ribbonPage1.Name = "ribbonPage1";
            ribbonPage1.Text = "Family Manager";
            // 
            // ribbonPageGroup1
            // 
            ribbonPageGroup1.AllowTextClipping = false;
            ribbonPageGroup1.ItemLinks.Add(bbiSave);
            ribbonPageGroup1.ItemLinks.Add(bbiNewActions);
            ribbonPageGroup1.ItemLinks.Add(bbiOpenFile);
            ribbonPageGroup1.Name = "ribbonPageGroup1";
            ribbonPageGroup1.Text = "Actions";
            // 
            // ribbonPageGroup2
            // 
            ribbonPageGroup2.AllowTextClipping = false;
            ribbonPageGroup2.ItemLinks.Add(bbiAddActions);
            ribbonPageGroup2.Name = "ribbonPageGroup2";
            ribbonPageGroup2.Text = "New Action";
            // 
            // ribbonPageGroup3
            // 
            ribbonPageGroup3.AllowTextClipping = false;
            ribbonPageGroup3.ItemLinks.Add(bbiAddAction);
            ribbonPageGroup3.Name = "ribbonPageGroup3";
            ribbonPageGroup3.Text = "Post-Actions";
            // 
            // ribbonPageGroup4
            // 
            ribbonPageGroup4.AllowTextClipping = false;
            ribbonPageGroup4.ItemLinks.Add(bbiExecuteAction);
            ribbonPageGroup4.Name = "ribbonPageGroup4";
            ribbonPageGroup4.Text = "Execute Actions";
            // 
            // ribbonStatusBar1
            // 
            ribbonStatusBar1.ItemLinks.Add(barStaticItem1);
            ribbonStatusBar1.Location = new System.Drawing.Point(0, 762);
            ribbonStatusBar1.Name = "ribbonStatusBar1";
            ribbonStatusBar1.Ribbon = ribbonControl1;
            ribbonStatusBar1.Size = new System.Drawing.Size(1074, 24);
            // 
            // layoutControl1
            // 
            layoutControl1.Controls.Add(FilesTreelist);
            layoutControl1.Controls.Add(chkRTE);
            layoutControl1.Controls.Add(UseRFA);
            layoutControl1.Controls.Add(UseRVT);
            layoutControl1.Controls.Add(ActionsTreelist);
            layoutControl1.Controls.Add(FamilyFolderPath);
            layoutControl1.Controls.Add(bbiActionMoveUp);
            layoutControl1.Controls.Add(bbiActionMoveDown);
            layoutControl1.Dock = DockStyle.Fill;
            layoutControl1.Location = new System.Drawing.Point(0, 158);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1705, 478, 650, 400);
            layoutControl1.Root = Root;
            layoutControl1.Size = new System.Drawing.Size(1074, 604);
            layoutControl1.TabIndex = 2;
            layoutControl1.Text = "layoutControl1";
            // 
            // FilesTreelist
            // 
            FilesTreelist.Columns.AddRange(new TreeListColumn[] { treeListColumn3 });
            FilesTreelist.Location = new System.Drawing.Point(12, 420);
            FilesTreelist.MenuManager = ribbonControl1;
            FilesTreelist.Name = "FilesTreelist";
            FilesTreelist.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { btnRemovePostAction });
            FilesTreelist.ShowButtonMode = ShowButtonModeEnum.ShowAlways;
            FilesTreelist.Size = new System.Drawing.Size(1050, 172);
            FilesTreelist.TabIndex = 9;
            // 
            // treeListColumn3
            // 
            treeListColumn3.Caption = "Name";
            treeListColumn3.ColumnEdit = btnRemovePostAction;
            treeListColumn3.FieldName = "Name";
            treeListColumn3.Name = "treeListColumn3";
            treeListColumn3.Visible = true;
            treeListColumn3.VisibleIndex = 0;
            // 
            // btnRemovePostAction
            // 
            btnRemovePostAction.AutoHeight = false;
            editorButtonImageOptions1.SvgImage = (DevExpress.Utils.Svg.SvgImage)resources.GetObject("btnRemovePostAction.Buttons.SvgImage");
            editorButtonImageOptions1.SvgImageSize = new System.Drawing.Size(16, 16);
            btnRemovePostAction.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Glyph, string.Empty, -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, string.Empty, "configure", null, DevExpress.Utils.ToolTipAnchor.Default), new EditorButton(ButtonPredefines.Delete, "delete", -1, true, true, false, editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, string.Empty, "delete", null, DevExpress.Utils.ToolTipAnchor.Default) });
            btnRemovePostAction.Name = "btnRemovePostAction";
            btnRemovePostAction.ButtonClick += this.btnRemovePostAction_ButtonClick;
            
            // 
            // chkRTE
            // 
            chkRTE.EditValue = true;
            chkRTE.Location = new System.Drawing.Point(171, 71);
            chkRTE.MenuManager = ribbonControl1;
            chkRTE.Name = "chkRTE";
            chkRTE.Properties.Caption = "RTE";
            chkRTE.Size = new System.Drawing.Size(79, 20);
            chkRTE.StyleController = layoutControl1;
            chkRTE.TabIndex = 8;
            chkRTE.CheckedChanged += this.chkRTE_CheckedChanged;
            
            // 
            // UseRFA
            // 
            UseRFA.EditValue = true;
            UseRFA.Location = new System.Drawing.Point(98, 71);
            UseRFA.MenuManager = ribbonControl1;
            UseRFA.Name = "UseRFA";
            UseRFA.Properties.Caption = "RFA";
            UseRFA.Size = new System.Drawing.Size(69, 20);
            UseRFA.StyleController = layoutControl1;
            UseRFA.TabIndex = 7;
            UseRFA.CheckedChanged += new EventHandler((_, __) => Vars.FindRfaFiles = UseRFA.Checked);
            // 
            // UseRVT
            // 
            UseRVT.EditValue = true;
            UseRVT.Location = new System.Drawing.Point(24, 71);
            UseRVT.MenuManager = ribbonControl1;
            UseRVT.Name = "UseRVT";
            UseRVT.Properties.Caption = "&RVT";
            UseRVT.Size = new System.Drawing.Size(70, 20);
            UseRVT.StyleController = layoutControl1;
            UseRVT.TabIndex = 6;
            UseRVT.EditValueChanged += this.UseRVT_EditValueChanged;
            
            // 
            // ActionsTreelist
            // 
            ActionsTreelist.Columns.AddRange(new TreeListColumn[] { columnId, treeListColumn2 });
            ActionsTreelist.Location = new System.Drawing.Point(24, 63);
            ActionsTreelist.MenuManager = ribbonControl1;
            ActionsTreelist.Name = "ActionsTreelist";
            ActionsTreelist.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { btnRemoveAction });
            ActionsTreelist.ShowButtonMode = ShowButtonModeEnum.ShowAlways;
            ActionsTreelist.Size = new System.Drawing.Size(973, 325);
            ActionsTreelist.TabIndex = 5;
            ActionsTreelist.NodeChanged += this.ActionsTreelist_NodeChanged;
            ActionsTreelist.FocusedNodeChanged += new FocusedNodeChangedEventHandler((_, e) => UpdateMoveButtons(e.Node, bbiActionMoveUp, bbiActionMoveDown));
            // 
            // columnId
            // 
            columnId.Caption = "ActionId";
            columnId.FieldName = "ActionId";
            columnId.Name = "columnId";
            columnId.OptionsColumn.AllowEdit = false;
            columnId.OptionsColumn.ReadOnly = true;
            // 
            // treeListColumn2
            // 
            treeListColumn2.Caption = "Name";
            treeListColumn2.ColumnEdit = btnRemoveAction;
            treeListColumn2.FieldName = "Name";
            treeListColumn2.Name = "treeListColumn2";
            treeListColumn2.Visible = true;
            treeListColumn2.VisibleIndex = 0;
            // 
            // btnRemoveAction
            // 
            btnRemoveAction.AutoHeight = false;
            editorButtonImageOptions3.SvgImage = (DevExpress.Utils.Svg.SvgImage)resources.GetObject("btnRemoveAction.Buttons.SvgImage");
            editorButtonImageOptions3.SvgImageSize = new System.Drawing.Size(16, 16);
            btnRemoveAction.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Glyph, string.Empty, -1, true, true, false, editorButtonImageOptions3, new DevExpress.Utils.KeyShortcut(Keys.None), serializableAppearanceObject9, serializableAppearanceObject10, serializableAppearanceObject11, serializableAppearanceObject12, string.Empty, "configure", null, DevExpress.Utils.ToolTipAnchor.Default), new EditorButton(ButtonPredefines.Delete, "delete", -1, true, true, false, editorButtonImageOptions4, new DevExpress.Utils.KeyShortcut(Keys.None), serializableAppearanceObject13, serializableAppearanceObject14, serializableAppearanceObject15, serializableAppearanceObject16, string.Empty, "delete", null, DevExpress.Utils.ToolTipAnchor.Default) });
            btnRemoveAction.Name = "btnRemoveAction";
            btnRemoveAction.ButtonClick += this.btnRemoveAction_ButtonClick;
            
            // 
            // FamilyFolderPath
            // 
            FamilyFolderPath.Location = new System.Drawing.Point(99, 47);
            FamilyFolderPath.MenuManager = ribbonControl1;
            FamilyFolderPath.Name = "FilesFolderPath";
            FamilyFolderPath.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            FamilyFolderPath.Size = new System.Drawing.Size(951, 20);
            FamilyFolderPath.StyleController = layoutControl1;
            FamilyFolderPath.TabIndex = 4;
            FamilyFolderPath.ButtonClick += this.FamilyFolderPath_ButtonClick;
            FamilyFolderPath.EditValueChanged += this.FamilyFolderPath_EditValueChanged;
            
            // 
            // bbiActionMoveUp
            // 
            bbiActionMoveUp.Enabled = false;
            bbiActionMoveUp.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            bbiActionMoveUp.ImageOptions.SvgImage = (DevExpress.Utils.Svg.SvgImage)resources.GetObject("bbiActionMoveUp.ImageOptions.SvgImage");
            bbiActionMoveUp.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            bbiActionMoveUp.Location = new System.Drawing.Point(1001, 91);
            bbiActionMoveUp.Name = "bbiActionMoveUp";
            bbiActionMoveUp.Size = new System.Drawing.Size(49, 42);
            bbiActionMoveUp.StyleController = layoutControl1;
            bbiActionMoveUp.TabIndex = 5;
            bbiActionMoveUp.Text = "Move Up";
            bbiActionMoveUp.Click += new EventHandler((sender, e) => MoveAction(Vars.Actions, ActionsTreelist, true));
            // 
            // bbiActionMoveDown
            // 
            bbiActionMoveDown.Enabled = false;
            bbiActionMoveDown.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            bbiActionMoveDown.ImageOptions.SvgImage = (DevExpress.Utils.Svg.SvgImage)resources.GetObject("bbiActionMoveDown.ImageOptions.SvgImage");
            bbiActionMoveDown.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            bbiActionMoveDown.Location = new System.Drawing.Point(1001, 137);
            bbiActionMoveDown.MinimumSize = new System.Drawing.Size(25, 25);
            bbiActionMoveDown.Name = "bbiActionMoveDown";
            bbiActionMoveDown.Size = new System.Drawing.Size(49, 42);
            bbiActionMoveDown.StyleController = layoutControl1;
            bbiActionMoveDown.TabIndex = 5;
            bbiActionMoveDown.Text = "Move Down";
            bbiActionMoveDown.Click += this.bbiActionMoveDown_Click;
            
            // 
            // Root
            // 
            Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            Root.GroupBordersVisible = false;
            Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { tabbedControlGroup1, layoutControlItem8 });
            Root.Name = "Root";
            Root.Size = new System.Drawing.Size(1074, 604);
            Root.TextVisible = false;
            // 
            // tabbedControlGroup1
            // 
            tabbedControlGroup1.Location = new System.Drawing.Point(0, 0);
            tabbedControlGroup1.Name = "tabbedControlGroup1";
            tabbedControlGroup1.SelectedTabPage = layoutControlGroup1;
            tabbedControlGroup1.Size = new System.Drawing.Size(1054, 392);
            tabbedControlGroup1.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlGroup1, layoutControlGroup2 });
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem3, layoutControlItem5, layoutControlItem7, emptySpaceItem1, emptySpaceItem3 });
            layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            layoutControlGroup1.Name = "layoutControlGroup1";
            layoutControlGroup1.Size = new System.Drawing.Size(1030, 345);
            layoutControlGroup1.Text = "Actions";
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = ActionsTreelist;
            layoutControlItem3.Location = new System.Drawing.Point(0, 0);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new System.Drawing.Size(977, 345);
            layoutControlItem3.Text = "Actions";
            layoutControlItem3.TextLocation = DevExpress.Utils.Locations.Left;
            layoutControlItem3.TextSize = new System.Drawing.Size(63, 13);
            // 
            // layoutControlItem5
            // 
            layoutControlItem5.AppearanceItemCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            layoutControlItem5.AppearanceItemCaption.Options.UseFont = true;
            layoutControlItem5.AppearanceItemCaptionDisabled.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            layoutControlItem5.AppearanceItemCaptionDisabled.Options.UseFont = true;
            layoutControlItem5.Control = bbiActionMoveUp;
            layoutControlItem5.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            layoutControlItem5.CustomizationFormText = "layoutControlItem4";
            layoutControlItem5.Location = new System.Drawing.Point(977, 44);
            layoutControlItem5.MaxSize = new System.Drawing.Size(53, 46);
            layoutControlItem5.MinSize = new System.Drawing.Size(53, 46);
            layoutControlItem5.Name = "layoutControlItem5";
            layoutControlItem5.OptionsPrint.AppearanceItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            layoutControlItem5.OptionsPrint.AppearanceItem.Options.UseFont = true;
            layoutControlItem5.OptionsPrint.AppearanceItemControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            layoutControlItem5.OptionsPrint.AppearanceItemControl.Options.UseFont = true;
            layoutControlItem5.OptionsPrint.AppearanceItemText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            layoutControlItem5.OptionsPrint.AppearanceItemText.Options.UseFont = true;
            layoutControlItem5.Size = new System.Drawing.Size(53, 46);
            layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem5.Text = "layoutControlItem4";
            layoutControlItem5.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            layoutControlItem7.AppearanceItemCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            layoutControlItem7.AppearanceItemCaption.Options.UseFont = true;
            layoutControlItem7.AppearanceItemCaptionDisabled.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            layoutControlItem7.AppearanceItemCaptionDisabled.Options.UseFont = true;
            layoutControlItem7.Control = bbiActionMoveDown;
            layoutControlItem7.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            layoutControlItem7.CustomizationFormText = "layoutControlItem4";
            layoutControlItem7.Location = new System.Drawing.Point(977, 90);
            layoutControlItem7.MaxSize = new System.Drawing.Size(53, 46);
            layoutControlItem7.MinSize = new System.Drawing.Size(53, 46);
            layoutControlItem7.Name = "layoutControlItem7";
            layoutControlItem7.OptionsPrint.AppearanceItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            layoutControlItem7.OptionsPrint.AppearanceItem.Options.UseFont = true;
            layoutControlItem7.OptionsPrint.AppearanceItemControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            layoutControlItem7.OptionsPrint.AppearanceItemControl.Options.UseFont = true;
            layoutControlItem7.OptionsPrint.AppearanceItemText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            layoutControlItem7.OptionsPrint.AppearanceItemText.Options.UseFont = true;
            layoutControlItem7.Size = new System.Drawing.Size(53, 46);
            layoutControlItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem7.Text = "layoutControlItem4";
            layoutControlItem7.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem7.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new System.Drawing.Point(977, 0);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(53, 44);
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem3
            // 
            emptySpaceItem3.AllowHotTrack = false;
            emptySpaceItem3.Location = new System.Drawing.Point(977, 136);
            emptySpaceItem3.Name = "emptySpaceItem3";
            emptySpaceItem3.Size = new System.Drawing.Size(53, 209);
            emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlGroup2
            // 
            layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem4, layoutControlItem2, layoutControlItem1, layoutControlItem6, emptySpaceItem2, emptySpaceItem4 });
            layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            layoutControlGroup2.Name = "layoutControlGroup2";
            layoutControlGroup2.Size = new System.Drawing.Size(1030, 345);
            layoutControlGroup2.Text = "Settings";
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = FamilyFolderPath;
            layoutControlItem4.Location = new System.Drawing.Point(0, 0);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Size = new System.Drawing.Size(1030, 24);
            layoutControlItem4.Text = "Files Folder";
            layoutControlItem4.TextSize = new System.Drawing.Size(63, 13);
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = UseRVT;
            layoutControlItem2.Location = new System.Drawing.Point(0, 24);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new System.Drawing.Size(74, 24);
            layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = UseRFA;
            layoutControlItem1.Location = new System.Drawing.Point(74, 24);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(73, 24);
            layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            layoutControlItem6.Control = chkRTE;
            layoutControlItem6.Location = new System.Drawing.Point(147, 24);
            layoutControlItem6.Name = "layoutControlItem6";
            layoutControlItem6.Size = new System.Drawing.Size(83, 24);
            layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem6.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            emptySpaceItem2.AllowHotTrack = false;
            emptySpaceItem2.Location = new System.Drawing.Point(0, 48);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new System.Drawing.Size(1030, 297);
            emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem4
            // 
            emptySpaceItem4.AllowHotTrack = false;
            emptySpaceItem4.Location = new System.Drawing.Point(230, 24);
            emptySpaceItem4.Name = "emptySpaceItem4";
            emptySpaceItem4.Size = new System.Drawing.Size(800, 24);
            emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem8
            // 
            layoutControlItem8.Control = FilesTreelist;
            layoutControlItem8.Location = new System.Drawing.Point(0, 392);
            layoutControlItem8.Name = "layoutControlItem8";
            layoutControlItem8.Size = new System.Drawing.Size(1054, 192);
            layoutControlItem8.Text = "Post-Actions";
            layoutControlItem8.TextLocation = DevExpress.Utils.Locations.Left;
            layoutControlItem8.TextSize = new System.Drawing.Size(63, 13);
            // 
            // dialogFolderBrowse
            // 
            dialogFolderBrowse.DialogStyle = DevExpress.Utils.CommonDialogs.FolderBrowserDialogStyle.Compact;
            // 
            // splashScreenManager1
            // 
            splashScreenManager1.ClosingDelay = 500;
            // 
            // saveActions
            // 
            saveActions.FileOk += this.saveActions_FileOk;
            // 
            // actions
            // 
            actions.Filter = "Family Manager|*.ffm|All Files (*.*)|*.*";
            actions.FileOk += this.actions_FileOk;
            // 
            // FileActionForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1074, 786);
            Controls.Add(layoutControl1);
            Controls.Add(ribbonStatusBar1);
            Controls.Add(ribbonControl1);
            Name = "FileActionForm";
            Ribbon = ribbonControl1;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            StatusBar = ribbonStatusBar1;
            Text = "Family Manager";
            Load += new EventHandler((sender, e) =>
            {
                ConfigureTreeList(ActionsTreelist);
                ConfigureTreeList(FilesTreelist);
            });
            
            ((System.ComponentModel.ISupportInitialize)(ribbonControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControl1)).EndInit();
            layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(FilesTreelist)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(btnRemovePostAction)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(chkRTE.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(UseRFA.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(UseRVT.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(ActionsTreelist)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(btnRemoveAction)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(FamilyFolderPath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(tabbedControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem8)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
