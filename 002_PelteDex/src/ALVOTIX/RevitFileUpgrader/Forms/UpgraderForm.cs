/*
 * Copies the Revit files of one folder tree into a mirrored tree inside a Revit external command,
 * opening each file in Revit and writing it back through SaveAs. It can also write unit-flipped
 * copies with name suffixes, and it can reorder a family's parameters to match a matching source
 * family. UpgradeButton_Click checks both paths and builds _extensionsToUpgrade. It then opens the
 * log, fills _sourceFiles through TraverseInputFolders and Utils.GetFamilyFiles, and hands off to
 * TraverseAll. TraverseAll recurses folder by folder, calling CopyNoneFamilyDocument for each
 * file, which in turn chains ProcessImperialToMetric and OpenAndForceViewUpdate. Each step shares
 * the counters, _isFileSaved, _workingDoc, _sourceFamilyDoc and _errorLogFile, so the log must be
 * open before any traversal starts and closed only after it ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.CalviRix.Class.Extensions;
using CalviRix;
using Application = System.Windows.Forms.Application;
using CheckBox = System.Windows.Forms.CheckBox;
using Exception = System.Exception;
using Form = System.Windows.Forms.Form;
using TaskDialog = Autodesk.Revit.UI.TaskDialog;
using TextBox = System.Windows.Forms.TextBox;

namespace ALVOTIX.RevitFileUpgrader.Forms;

/// <summary>
/// Modal dialog that holds the whole run's state in fields, so it handles one upgrade at a time.
/// Each click of the Upgrade button resets the counters and lists before it starts.
/// </summary>
public class UpgraderForm : Form
{
    /// <summary>
    /// Supplies the Revit application used for every OpenAndActivateDocument call, so every
    /// document the form touches becomes the active one in turn.
    /// </summary>
    private ExternalCommandData _commandData;
    /// <summary>
    /// Counts files whose conversion threw; it is reset on each Upgrade click and added to the
    /// success count for the total in the result dialog.
    /// </summary>
    private int _skipDocumentCount;
    /// <summary>
    /// Counts files that reached a save (_isFileSaved true); a file that was neither saved nor
    /// failed adds to neither counter.
    /// </summary>
    private int _successDocumentCount;
    /// <summary>
    /// Its folder receives the traversal's copies and the upgrade log, and it is the tree that the
    /// backup cleanup runs on.
    /// </summary>
    private TextBox _textBoxInput;
    /// <summary>
    /// Its folder is the one that is scanned and read from: TraverseInputFolders,
    /// Utils.GetFamilyFiles and TraverseAll all start here.
    /// </summary>
    private TextBox _textBoxOutput;
    /// <summary>
    /// Its Maximum is the number of collected candidates; every saved or failed file advances it by
    /// one step.
    /// </summary>
    private ProgressBar _upgraderMainProgressBar;
    private Button buttonClose;
    private Button buttonInput;
    private Button buttonOutput;
    private Button buttonBrowse;
    /// <summary>
    /// Adds ".rvt" to the run, and it is also the switch that lets ".txt" companion files through.
    /// </summary>
    private CheckBox chkRvt;
    /// <summary>
    /// Adds ".adsklib" to _extensionsToUpgrade when checked.
    /// </summary>
    private CheckBox checkBoxDuplicateDocuments;
    /// <summary>
    /// Adds ".rfa" to _extensionsToUpgrade when checked.
    /// </summary>
    private CheckBox checkBoxRfa;
    private GroupBox groupBox2;
    private GroupBox groupBox1;
    private GroupBox groupBox3;
    /// <summary>
    /// Mirrors most log lines on screen; after each add, TopIndex is moved to the last item so the
    /// newest entry stays visible.
    /// </summary>
    private ListBox listBoxEventLogs;
    /// <summary>
    /// When checked, SaveAsOptions.Compact is set for every SaveAs in the run.
    /// </summary>
    private CheckBox checkBoxOverwrite;
    /// <summary>
    /// Read after the whole click handler, including the early exits, so the cleanup runs whenever
    /// the _textBoxInput path is not empty.
    /// </summary>
    public CheckBox CleanupBackupFiles;
    /// <summary>
    /// Together with chkProcessRecursive, this selects which set of unit-suffixed copies
    /// CopyNoneFamilyDocument writes.
    /// </summary>
    public CheckBox chkGenerateImperialMetric;
    /// <summary>
    /// Turns on the parameter-reordering pass in TraverseAll and, combined with
    /// chkGenerateImperialMetric, selects the four-file unit chain; folder recursion in TraverseAll
    /// happens whether or not it is checked.
    /// </summary>
    private CheckBox chkProcessRecursive;
    /// <summary>
    /// Reset at the start of each CopyNoneFamilyDocument call and set by a text copy or by any
    /// ProcessImperialToMetric save; it alone decides whether the file is logged and counted as a
    /// success.
    /// </summary>
    private bool _isFileSaved = false;
    /// <summary>
    /// Set only by the Cancel button; the traversal loops see it because they call
    /// Application.DoEvents, which lets that click be handled in the middle of a run.
    /// </summary>
    private bool _isCanceled = false;
    /// <summary>
    /// Collects "path, Exception - message" lines for failed files; they are written to the log and
    /// list box at the end of the run and then cleared.
    /// </summary>
    private IList<string> _sourceFilePaths = new List<string>();
    /// <summary>
    /// Holds the candidates gathered before traversal; its count sizes the progress bar, and
    /// CopyNoneFamilyDocument searches it for a .txt file's companion.
    /// </summary>
    private IList<FileInfo> _sourceFiles = new List<FileInfo>();
    /// <summary>
    /// Holds extension strings such as ".rvt"; ArrayList.Contains compares them with
    /// FileInfo.Extension by string equality, so ".RVT" would not match ".rvt".
    /// </summary>
    private ArrayList _extensionsToUpgrade = new ArrayList();
    /// <summary>
    /// The UIDocument from the most recent ProcessImperialToMetric save; CopyNoneFamilyDocument
    /// calls SaveAndClose on it before the next chain, which keeps one previous document from
    /// staying open.
    /// </summary>
    private UIDocument _workingDoc = null;
    /// <summary>
    /// The source family GetSharedFamilyParameters opened, closed once its target has been reordered.
    /// </summary>
    private Document _sourceFamilyDoc = null;
    /// <summary>
    /// Created fresh by each Upgrade click and written by every traversal method; those methods
    /// assume it is open, so they must not run outside the click handler.
    /// </summary>
    private StreamWriter _errorLogFile = null;
    /// <summary>
    /// Only used by Dispose; no control in InitializeComponent is added to it.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="commandData">command data from Revit</param>
    public UpgraderForm(ExternalCommandData commandData)
    {
        // Controls must exist before FontHelper walks them, so this call has to come first.
        InitializeComponent();
        FontHelper.ApplyFont(this, "Axis_ALVOTIX_RevitFileUpgrader_v20231201");
        _commandData = commandData;
        _workingDoc = null;
    }

    /// <summary>
    /// Linear scan of the folder for a file with the same Name, using case-sensitive ordinal
    /// equality; an empty folder returns false.
    /// </summary>
    private bool DoesFileExist(DirectoryInfo directory, FileInfo file)
    {
        foreach (var existingFile in directory.GetFiles())
        {
            if (existingFile.Name.Equals(file.Name))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Handler wired to the Inputs group's Browse button; the chosen path becomes the destination
    /// of the copies and the log location.
    /// </summary>
    private void btnBrowseInput_Click(object sender, EventArgs e)
    {
        var browserDialog = new FolderBrowserDialog
        {
            ShowNewFolderButton = true, Description = @"Select the folder with files you would like to upgrade."
        };
        // The dialog result is not inspected, so the next line copies SelectedPath whether the
        // user confirmed or cancelled.
        browserDialog.ShowDialog(this);
        _textBoxInput.Text = browserDialog.SelectedPath;
    }

    /// <summary>
    /// Handler wired to the Outputs group's Browse button; the chosen folder is the tree that gets
    /// scanned and read.
    /// </summary>
    private void btnBrowseOutput_Click(object sender, EventArgs e)
    {
        var browserDialog = new FolderBrowserDialog
        {
            ShowNewFolderButton = false, Description = @"Select the folder to place 2014 files in."
        };
        browserDialog.ShowDialog(this);
        // As with the other browse handler, the box takes SelectedPath regardless of which button
        // closed the dialog.
        _textBoxOutput.Text = browserDialog.SelectedPath;
    }

    /// <summary>
    /// Validates the two paths in a fixed order and stops at the first failure. Then it collects
    /// candidates, runs TraverseAll, reports totals and closes the log. Backup cleanup runs at the
    /// very end, outside every branch.
    /// </summary>
    private void UpgradeButton_Click(object sender, EventArgs e)
    {
        string errorLogName;
        DirectoryInfo directoryInfo;
        // An empty output box and an empty input box show the same message, so the user is not
        // told which of the two is missing.
        if (_textBoxOutput.Text == string.Empty)
        {
            TaskDialog.Show("Upgrader", "Please enter files to upgrade path.");
        }
        else if (_textBoxInput.Text == string.Empty)
        {
            TaskDialog.Show("Upgrader", "Please enter files to upgrade path.");
        }
        else if (_textBoxOutput.Text == _textBoxInput.Text)
        {
            TaskDialog.Show("Upgrader",
                "Input path and output path can't be the same. Please select a different output path.");
        }
        else if (_textBoxInput.Text.Contains(_textBoxOutput.Text))
        {
            TaskDialog.Show("Upgrader",
                "Input path can not me a sub folder of Output path. Please select a different input path.");
        }
        else
        {
            // Reset per click, so totals in the result dialog cover only this run.
            _skipDocumentCount = 0;
            _successDocumentCount = 0;
            _extensionsToUpgrade.Clear();
            if (chkRvt.Checked)
            {
                _extensionsToUpgrade.Add(".rvt");
            }

            if (checkBoxRfa.Checked)
            {
                _extensionsToUpgrade.Add(".rfa");
            }

            if (checkBoxDuplicateDocuments.Checked)
            {
                _extensionsToUpgrade.Add(".adsklib");
            }

            // At least one extension is needed; with none, the click ends here and no log file is
            // created.
            if (_extensionsToUpgrade.Count == 0)
            {
                TaskDialog.Show("Axis Upgrader", "Please select extensions to upgrade.");
            }
            else if (_textBoxInput.Text.Length > 0 &&
                     _textBoxOutput.Text.Length > 0)
            {
                directoryInfo = new DirectoryInfo(_textBoxOutput.Text);
                var inputDirectory = new DirectoryInfo(_textBoxInput.Text);
                // A folder that doesn't exist just clears its box with no message; the user sees
                // the empty field on the next click.
                if (directoryInfo.Exists == false)
                {
                    _textBoxOutput.Text = string.Empty;
                }
                else if (inputDirectory.Exists == false)
                {
                    _textBoxInput.Text = string.Empty;
                }
                else if (directoryInfo.GetFiles("*.*", SearchOption.AllDirectories).Count() == 0)
                {
                    TaskDialog.Show("Upgrader", "No files found to upgrade");
                }
                else
                {
                    // DateTime.Now.ToString() is culture-formatted and can contain separators such
                    // as '/' or ':', which the loop below turns into '_' so the text is usable as
                    // a file name.
                    errorLogName = DateTime.Now.ToString();
                    foreach (var invalidChar in Path.GetInvalidFileNameChars())
                    {
                        errorLogName = errorLogName.Replace(invalidChar, '_');
                    }

                    // File.CreateText replaces any existing file of that name; the log sits in the
                    // _textBoxInput folder, which is also where copies land.
                    _errorLogFile =
                        File.CreateText(_textBoxInput.Text + "\\upgrade_log_" + errorLogName + ".txt");

                    listBoxEventLogs.Items.Clear();
                    _sourceFiles.Clear();
                    // The bar counts from 1, so with N candidates the value runs from 1 up to a
                    // Maximum of N.
                    _upgraderMainProgressBar.Minimum = 1;
                    var searchOption = SearchOption.AllDirectories;
                    // Both sources append to _sourceFiles: first the extension scan done by
                    // TraverseInputFolders, then the family files returned here.
                    var familyFiles = Utils.GetFamilyFiles(directoryInfo, searchOption);
                    TraverseInputFolders(directoryInfo, true);
                    foreach (var fileInfos in familyFiles)
                    {
                        _sourceFiles.Add(fileInfos);
                    }

                    bool hasNoFiles = _sourceFiles.Count == 0;
                    if (hasNoFiles)
                    {
                        TaskDialog.Show("Upgrader", "Files details not found to upgrade.");
                    }
                    else
                    {
                        // PerformStep adds Step to Value and WinForms clamps it at Maximum, so
                        // extra steps past the candidate count do not throw.
                        _upgraderMainProgressBar.Maximum = _sourceFiles.Count;
                        _upgraderMainProgressBar.Value = 1;
                        _upgraderMainProgressBar.Step = 1;
                        // The tree typed in _textBoxOutput is the source and the _textBoxInput
                        // tree the target of the recursive copy.
                        TraverseAll(new DirectoryInfo(_textBoxOutput.Text), new DirectoryInfo(_textBoxInput.Text));
                        string message;
                        // Nothing was saved or failed: every candidate was skipped for access,
                        // name clashes, backups or a missing .txt companion.
                        if (_skipDocumentCount.Equals(0) && _successDocumentCount.Equals(0))
                        {
                            message = StringTable.bwk(-1962642914);
                            TaskDialog.Show(StringTable.bwk(-1962642741), message);
                            _errorLogFile.WriteLine(message);
                            _errorLogFile.Flush();
                        }
                        else
                        {
                            // Failures are listed only when at least one file threw during
                            // conversion.
                            if (_sourceFilePaths.Count > 0)
                            {
                                message = StringTable.bwk(-1962642726);
                                _errorLogFile.WriteLine("-----------------------------------------------------------");
                                _errorLogFile.WriteLine(message);
                                _errorLogFile.WriteLine("-----------------------------------------------------------");
                                _errorLogFile.Flush();
                                listBoxEventLogs.Items.Add("-----------------------------------------------------------");
                                listBoxEventLogs.Items.Add(message);
                                listBoxEventLogs.Items.Add("-----------------------------------------------------------");
                                listBoxEventLogs.TopIndex = listBoxEventLogs.Items.Count - 1;
                                foreach (string failedDocument in _sourceFilePaths)
                                {
                                    _errorLogFile.WriteLine(failedDocument);
                                    listBoxEventLogs.Items.Add("-----------------------------------------------------------" + failedDocument);
                                    listBoxEventLogs.TopIndex = listBoxEventLogs.Items.Count - 1;
                                }

                                // Cleared after writing so a second click does not repeat these
                                // entries.
                                _sourceFilePaths.Clear();
                                _errorLogFile.Flush();
                            }

                            var resultDialog = new TaskDialog(StringTable.bwk(-1962642590));
                            // Built as success count, text, total, text; with 3 saved and 1
                            // failed, the numbers shown are 3 and 4.
                            resultDialog.MainInstruction = _successDocumentCount + StringTable.bwk(-1962642564) +
                                                           (_successDocumentCount + _skipDocumentCount) +
                                                           StringTable.bwk(-1962642572);
                            resultDialog.MainContent = StringTable.bwk(-1962642650) + _textBoxInput.Text;
                            resultDialog.Show();
                        }

                        // Returns the bar to its Minimum so it starts from the beginning on the
                        // next click.
                        _upgraderMainProgressBar.Value = 1;
                        _errorLogFile.Close();
                        _errorLogFile.Dispose();
                    }
                }
            }
        }

        // Runs after every click path, including the validation messages, as long as the input box
        // still holds text; a box cleared because its folder was missing skips it.
        if (CleanupBackupFiles.Checked && _textBoxInput.Text != string.Empty)
        {
            var familyDirectory = new DirectoryInfo(_textBoxInput.Text);
            var searchAllDirectories = SearchOption.AllDirectories;
            Utils.CleanupBackupFiles(familyDirectory, searchAllDirectories);
        }
    }

    /// <summary>
    /// Collects upgrade candidates into _sourceFiles. The root call checks the root's own files;
    /// every deeper folder has its files checked by its parent before the recursion with isRoot
    /// false, so each folder is scanned exactly once.
    /// </summary>
    private void TraverseInputFolders(DirectoryInfo source, bool isRoot)
    {
        try
        {
            if (isRoot)
            {
                foreach (var fileInfo in source.GetFiles())
                {
                    // A file qualifies if Utils.IsNotBackupFile passes and its extension is
                    // selected or is ".txt".
                    bool isUpgradeCandidate = IsNotBackupFile(fileInfo) &&
                                            (_extensionsToUpgrade.Contains(fileInfo.Extension) ||
                                             fileInfo.Extension.Equals(".txt"));
                    if (isUpgradeCandidate)
                    {
                        bool isTextFile = fileInfo.Extension.Equals(".txt");
                        if (isTextFile)
                        {
                            // A .txt file is taken only while ".rvt" is selected and a sibling
                            // shares its name minus the last four characters: "Wall.txt" next to
                            // "Wall.rvt" both give "Wall", so it is added.
                            bool isRvt = _extensionsToUpgrade.Contains(".rvt");
                            if (isRvt)
                            {
                                foreach (var companionFile in source.GetFiles())
                                {
                                    // The Remove calls assume names of at least four characters; a
                                    // shorter name throws, and the catch at the bottom ends this
                                    // folder's scan.
                                    if (companionFile.Name.Remove(companionFile.Name.Length - 4, 4)
                                            .Equals(fileInfo.Name.Remove(fileInfo.Name.Length - 4, 4)) &&
                                        !companionFile.Extension.Equals(fileInfo.Extension))
                                    {
                                        _sourceFiles.Add(fileInfo);
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            _sourceFiles.Add(fileInfo);
                        }
                    }
                }
            }

            var directories = source.GetDirectories();
            foreach (var directoryInfo in directories)
            {
                // A folder whose access rules are protected, so it does not inherit them from its
                // parent, is neither scanned nor recursed into; it is only logged.
                bool inheritsAccessRules = !directoryInfo.GetAccessControl().AreAccessRulesProtected;
                if (inheritsAccessRules)
                {
                    foreach (var fileInfo in directoryInfo.GetFiles())
                    {
                        bool isNotBackupFile = IsNotBackupFile(fileInfo);
                        bool isSelectedExtension = _extensionsToUpgrade.Contains(fileInfo.Extension) ||
                                                fileInfo.Extension.Equals(".txt");
                        if (isNotBackupFile && isSelectedExtension)
                        {
                            bool isTextFile = fileInfo.Extension.Equals(".txt");
                            if (isTextFile)
                            {
                                bool isRvt = _extensionsToUpgrade.Contains(".rvt");
                                if (isRvt)
                                {
                                    foreach (var companionFile in directoryInfo.GetFiles())
                                    {
                                        if (companionFile.Name.Remove(companionFile.Name.Length - 4, 4)
                                                .Equals(fileInfo.Name.Remove(fileInfo.Name.Length - 4, 4)) &&
                                            !companionFile.Extension.Equals(fileInfo.Extension))
                                        {
                                            _sourceFiles.Add(fileInfo);
                                            break;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                _sourceFiles.Add(fileInfo);
                            }
                        }
                    }

                    // Recursion happens only for folders that passed the access test, so a
                    // protected folder hides its whole subtree.
                    TraverseInputFolders(directoryInfo, false);
                }
                else
                {
                    string message = " without asynchronous read/write access.";
                    _errorLogFile.WriteLine("-----------------------------------------------------------");
                    _errorLogFile.WriteLine("Source: " + directoryInfo.FullName + message);
                    _errorLogFile.WriteLine("-----------------------------------------------------------");
                    _errorLogFile.Flush();
                    listBoxEventLogs.Items.Add("-----------------------------------------------------------");
                    listBoxEventLogs.Items.Add("Source: " + directoryInfo.FullName + message);
                    listBoxEventLogs.Items.Add("-----------------------------------------------------------");
                    listBoxEventLogs.TopIndex = listBoxEventLogs.Items.Count - 1;
                }
            }
        }
        catch (Exception exception)
        {
            _errorLogFile.WriteLine("-----------------------------------------------------------");
            _errorLogFile.WriteLine("Exception: " + exception.Message);
            _errorLogFile.WriteLine("-----------------------------------------------------------");
            _errorLogFile.Flush();
        }
    }

    /// <summary>
    /// Thin wrapper so every check in this form goes through the same Utils rule.
    /// </summary>
    private bool IsNotBackupFile(FileInfo fileInfo)
    {
        return Utils.IsNotBackupFile(fileInfo);
    }

    /// <summary>
    /// Recursively copies source into target, then optionally reorders the parameters of converted
    /// files. It finally recurses into each subfolder and deletes any mirrored folder that ended up
    /// empty. DoEvents calls keep the dialog responsive and let a Cancel click register between
    /// files.
    /// </summary>
    public void TraverseAll(DirectoryInfo source, DirectoryInfo target)
    {
        Application.DoEvents();
        string accessMessage;
        // The target of every nested call comes from CreateSubdirectory, so this mainly covers the
        // top-level call.
        if (!Directory.Exists(target.FullName))
        {
            Directory.CreateDirectory(target.FullName);
        }

        var sourceFiles = source.GetFiles();
        foreach (var sourceFile in sourceFiles)
        {
            Application.DoEvents();
            // Once cancelled, the loop still runs but does no work, and the remaining folders are
            // still walked.
            if (!_isCanceled)
            {
                // As with folders, a file with protected access rules is logged and skipped.
                bool inheritsAccessRules = !sourceFile.GetAccessControl().AreAccessRulesProtected;
                if (inheritsAccessRules)
                {
                    bool isNotBackupFile = IsNotBackupFile(sourceFile);
                    if (isNotBackupFile)
                    {
                        // An existing file of the same name in the target is never overwritten;
                        // the clash is logged instead.
                        bool isNotExist = !DoesFileExist(target, sourceFile);
                        if (isNotExist)
                        {
                            CopyNoneFamilyDocument(sourceFile, target.FullName);
                        }
                        else
                        {
                            accessMessage = " without asynchronous read/write access.";
                            _errorLogFile.WriteLine("-----------------------------------------------------------");
                            _errorLogFile.WriteLine($"Source: {target.FullName}\\{sourceFile.Name}, Exception {accessMessage}");
                            _errorLogFile.WriteLine("-----------------------------------------------------------");
                            _errorLogFile.Flush();
                            listBoxEventLogs.Items.Add("-----------------------------------------------------------");
                            listBoxEventLogs.Items.Add($"Source: {target.FullName}\\{sourceFile.Name}, Exception {accessMessage}");
                            listBoxEventLogs.Items.Add("-----------------------------------------------------------");
                            listBoxEventLogs.TopIndex = listBoxEventLogs.Items.Count - 1;
                        }
                    }
                }
                else
                {
                    accessMessage = " without asynchronous read/write access.";
                    _errorLogFile.WriteLine("-----------------------------------------------------------");
                    _errorLogFile.WriteLine("Source: " + sourceFile.FullName + accessMessage);
                    _errorLogFile.WriteLine("-----------------------------------------------------------");
                    _errorLogFile.Flush();
                    listBoxEventLogs.Items.Add("-----------------------------------------------------------");
                    listBoxEventLogs.Items.Add("Source: " + sourceFile.FullName + accessMessage);
                    listBoxEventLogs.Items.Add("-----------------------------------------------------------");
                    listBoxEventLogs.TopIndex = listBoxEventLogs.Items.Count - 1;
                }
            }
        }

        // This second pass looks at files already in the target after the copies above, matching
        // each converted .rvt to a family found anywhere under source.
        bool isProcessRecursiveChecked = chkProcessRecursive.Checked;
        if (isProcessRecursiveChecked)
        {
            var familyFiles = Utils.GetFamilyFiles(source, SearchOption.AllDirectories);
            var targetFiles = target.GetFiles();
            foreach (var targetFile in targetFiles)
            {
                Application.DoEvents();
                if (!_isCanceled)
                {
                    bool inheritsAccessRules = !targetFile.GetAccessControl().AreAccessRulesProtected;
                    if (inheritsAccessRules)
                    {
                        bool isNotBackupFile = IsNotBackupFile(targetFile);
                        if (isNotBackupFile)
                        {
                            bool isExist = DoesFileExist(target, targetFile);
                            if (isExist)
                            {
                                // Only .rvt files whose name contains the StringTable text qualify
                                // for reordering.
                                bool isConvertedFile = targetFile.Name.Contains(StringTable.bwk(-1962640364)) &&
                                                       targetFile.Extension == ".rvt";
                                if (isConvertedFile)
                                {
                                    var sharedFamilyParameters = GetSharedFamilyParameters(familyFiles, targetFile);
                                    GenerateImperialMetricFile(targetFile, target.FullName, sharedFamilyParameters);
                                    // The target is the active document now, so the source family can close.
                                    _sourceFamilyDoc?.Close(false);
                                    _sourceFamilyDoc = null;
                                }
                            }
                            else
                            {
                                accessMessage = " without asynchronous read/write access.";
                                _errorLogFile.WriteLine("-----------------------------------------------------------");
                                _errorLogFile.WriteLine($"Source: {target.FullName}\\{targetFile.Name}, Exception {accessMessage}");
                                _errorLogFile.WriteLine("-----------------------------------------------------------");
                                _errorLogFile.Flush();
                                listBoxEventLogs.Items.Add("-----------------------------------------------------------");
                                listBoxEventLogs.Items.Add($"Source: {target.FullName}\\{targetFile.Name}, Exception {accessMessage}");
                                listBoxEventLogs.Items.Add("-----------------------------------------------------------");
                                listBoxEventLogs.TopIndex = listBoxEventLogs.Items.Count - 1;
                            }
                        }
                    }
                }
            }
        }

        Application.DoEvents();
        // The subfolders of source are mirrored one by one after this folder's files are done, so
        // a file's copy and parameter pass finish before any deeper folder starts.
        var directories = source.GetDirectories();
        foreach (var directoryInfo in directories)
        {
            // CreateSubdirectory returns the existing folder if it is already there.
            var targetSubfolder = target.CreateSubdirectory(directoryInfo.Name);
            TraverseAll(directoryInfo, targetSubfolder);
            // Removing mirrored folders that received nothing keeps the target tree limited to
            // folders with output.
            bool isEmpty = targetSubfolder.GetFiles().Count() == 0 && targetSubfolder.GetDirectories().Count() == 0;
            if (isEmpty)
            {
                Directory.Delete(targetSubfolder.FullName);
            }
        }
    }

    /// <summary>
    /// Finds the source family matching sourceFilePath by the first five characters of the name and
    /// opens it. It returns that family's parameters in FamilyManager order, which
    /// GenerateImperialMetricFile copies onto the target. It returns an empty list for a backup
    /// file or when no family matches.
    /// </summary>
    private List<FamilyParameter> GetSharedFamilyParameters(List<FileInfo> sourceFilePaths, FileInfo sourceFilePath)
    {
        var parameters = new List<FamilyParameter>();
        bool isNotBackupFile = IsNotBackupFile(sourceFilePath);
        if (isNotBackupFile)
        {
            // "BeamA_x.rvt" and "BeamA.rfa" both give "BeamA", so the first such file wins. The
            // matched family is opened and left active; TraverseAll closes it after the target.
            var correspondingSourceFamily = sourceFilePaths.FirstOrDefault(x => GetFirstFiveChars(x.Name)
                .Equals(GetFirstFiveChars(sourceFilePath.Name),
                    StringComparison.OrdinalIgnoreCase));
            if (correspondingSourceFamily != null)
            {
                // The returned FamilyParameter objects belong to this document, so it stays open
                // and is tracked in _sourceFamilyDoc until the caller closes it.
                var uiDoc = _commandData.Application.OpenAndActivateDocument(correspondingSourceFamily.FullName);
                var familyDoc = uiDoc.Document;
                _sourceFamilyDoc = familyDoc;
                var familyManager = familyDoc.FamilyManager;
                parameters = familyManager.GetParameters().ToList();
            }
            else
            {
                // The dialog blocks the run until dismissed, once per unmatched file.
                TaskDialog.Show("Upgrader",
                    "Source file for family file " + sourceFilePath.Name + " not found to upgrade.");
                _errorLogFile.WriteLine("Source file for family file " + sourceFilePath.Name +
                                        " not found to upgrade.");
                _errorLogFile.Flush();
            }
        }

        return parameters;
    }

    /// <summary>
    /// Returns at most the first five characters of the name without its last extension:
    /// "Column-Steel.rfa" gives "Colum", "Bm.rvt" gives "Bm", and "A.b.rvt" gives "A.b".
    /// </summary>
    public string GetFirstFiveChars(string fileName)
    {
        string stringWithoutExtension = Path.GetFileNameWithoutExtension(fileName);
        bool isShortName = stringWithoutExtension.Length <= 5;
        string result;
        if (isShortName)
        {
            result = stringWithoutExtension;
        }
        else
        {
            result = stringWithoutExtension.Substring(0, 5);
        }

        return result;
    }

    /// <summary>
    /// To convert and copy over existing file to a new location
    /// </summary>
    /// <param name="sourceFilePath">source file path</param>
    /// <param name="targetFilePath">target file path</param>
    private void CopyNoneFamilyDocument(FileInfo sourceFilePath, string targetFilePath)
    {
        _isFileSaved = false;
        // Files with extensions outside the selection fall through without any log line or count.
        if (_extensionsToUpgrade.Contains(sourceFilePath.Extension) || sourceFilePath.Extension.Equals(".txt"))
        {
            try
            {
                bool isTextFile = sourceFilePath.Extension.Equals(".txt");
                if (isTextFile)
                {
                    bool isRvt = _extensionsToUpgrade.Contains(".rvt");
                    if (isRvt)
                    {
                        bool isCompanionFound = false;
                        // The companion is searched in the collected _sourceFiles, not in the
                        // folder, with the same "name minus last four characters" rule as
                        // TraverseInputFolders.
                        foreach (var fileInfo in _sourceFiles)
                        {
                            bool isSameName = fileInfo.Name.Remove(fileInfo.Name.Length - 4, 4)
                                .Equals(sourceFilePath.Name.Remove(sourceFilePath.Name.Length - 4, 4));
                            bool isOtherExtension = !fileInfo.Extension.Equals(sourceFilePath.Extension);
                            bool isCompanion = isSameName && isOtherExtension;
                            if (isCompanion)
                            {
                                isCompanionFound = true;
                                break;
                            }
                        }

                        if (isCompanionFound)
                        {
                            // Overwrite is true here, though TraverseAll only reaches this when
                            // the target had no file of that name.
                            File.Copy(
                                sourceFilePath.DirectoryName + "\\" + sourceFilePath.Name,
                                targetFilePath + "\\" + sourceFilePath.Name, true);
                            _isFileSaved = true;
                        }
                    }
                }
                else
                {
                    // Opening activates the file, so it becomes the document every later step in
                    // this branch acts on.
                    var uiDoc          = _commandData.Application.OpenAndActivateDocument(sourceFilePath.FullName);
                    var doc            = uiDoc.Document;
                    var saveAsOptions  = new SaveAsOptions();
                    bool isCompact = checkBoxOverwrite.Checked;
                    if (isCompact)
                    {
                        saveAsOptions.Compact = true;
                    }

                    // OverwriteExistingFile lets each suffixed copy replace an earlier one;
                    // MaximumBackups of 1 limits the numbered backups Revit keeps beside it.
                    saveAsOptions.OverwriteExistingFile = true;
                    var documentPreviewSettings = doc.GetDocumentPreviewSettings();
                    documentPreviewSettings.ForceViewUpdate(true);
                    saveAsOptions.MaximumBackups = 1;
                    // Utils.UpdatePreviewView changes the document, so it needs this transaction;
                    // disposing in finally ends the transaction even if the update throws.
                    var transaction = new Transaction(doc, "Force view update");
                    try
                    {
                        transaction.Start();
                        Utils.UpdatePreviewView(doc);
                        transaction.Commit();
                    }
                    finally
                    {
                        transaction.Dispose();
                    }

                    bool hasWorkingDoc = _workingDoc != null;
                    if (hasWorkingDoc)
                    {
                        // Saves and closes the document the previous file's last save left behind,
                        // before this file's saves start.
                        _workingDoc.SaveAndClose();
                    }

                    string dest = targetFilePath + "\\" + sourceFilePath.Name;
                    // With both options, an imperial source is saved as metric to
                    // _Imperial-Metric. That copy, if it was written, is reopened and saved as
                    // imperial to _Metric-Imperial. The source is then reopened so the -D pair
                    // starts from the original again. A metric source runs the same chain with the
                    // units flipped. For Wall.rvt, imperialMetricPath is Wall_Imperial-Metric.rvt.
                    if (chkGenerateImperialMetric.Checked && chkProcessRecursive.Checked)
                    {
                        // For Wall.rvt these four give Wall_Imperial-Metric.rvt,
                        // Wall_Metric-Imperial.rvt, Wall_Metric-Imperial-D.rvt and
                        // Wall_Imperial-Metric-D.rvt in the same folder.
                        string imperialMetricPath = GetRevFilePath(dest, "_Imperial-Metric");
                        string metricImperialPath = GetRevFilePath(dest, "_Metric-Imperial");
                        string metricImperialDPath = GetRevFilePath(dest, "_Metric-Imperial-D");
                        string imperialMetricDPath = GetRevFilePath(dest, "_Imperial-Metric-D");
                        // Only IMPERIAL takes the first branch; any other display unit system
                        // takes the metric chain.
                        bool isImperial = doc.DisplayUnitSystem == DisplayUnit.IMPERIAL;
                        if (isImperial)
                        {
                            ProcessImperialToMetric(uiDoc, doc, saveAsOptions, imperialMetricPath, UnitSystem.Metric, false,
                                string.Empty, string.Empty);
                            // The second step depends on the first copy existing on disk, so a
                            // failed SaveAs skips it rather than opening a missing file.
                            bool imperialMetricExists = File.Exists(imperialMetricPath);
                            if (imperialMetricExists)
                            {
                                uiDoc = _commandData.Application.OpenAndActivateDocument(imperialMetricPath);
                                doc = uiDoc.Document;
                                ProcessImperialToMetric(uiDoc, doc, saveAsOptions, metricImperialPath, UnitSystem.Imperial,
                                    true, "_Imperial-Metric", "_Metric-Imperial");
                            }

                            uiDoc = _commandData.Application.OpenAndActivateDocument(sourceFilePath.FullName);
                            // Closes the document held from the last save, leaving the freshly
                            // reopened source active for the -D pair.
                            _workingDoc.SaveAndClose();
                            doc = uiDoc.Document;
                            ProcessImperialToMetric(uiDoc, doc, saveAsOptions, metricImperialDPath, UnitSystem.Metric, false,
                                string.Empty, string.Empty);
                            bool metricImperialDExists = File.Exists(metricImperialDPath);
                            if (metricImperialDExists)
                            {
                                uiDoc = _commandData.Application.OpenAndActivateDocument(metricImperialDPath);
                                doc = uiDoc.Document;
                                ProcessImperialToMetric(uiDoc, doc, saveAsOptions, imperialMetricDPath, UnitSystem.Imperial, true,
                                    "_Metric-Imperial-D", "_Imperial-Metric-D");
                            }
                        }
                        else
                        {
                            ProcessImperialToMetric(uiDoc, doc, saveAsOptions, metricImperialPath, UnitSystem.Imperial, false,
                                string.Empty, string.Empty);
                            bool metricImperialExists = File.Exists(metricImperialPath);
                            if (metricImperialExists)
                            {
                                uiDoc = _commandData.Application.OpenAndActivateDocument(metricImperialPath);
                                doc = uiDoc.Document;
                                ProcessImperialToMetric(uiDoc, doc, saveAsOptions, imperialMetricPath, UnitSystem.Metric, true,
                                    "_Metric-Imperial", "_Imperial-Metric");
                            }

                            uiDoc = _commandData.Application.OpenAndActivateDocument(sourceFilePath.FullName);
                            _workingDoc.SaveAndClose();
                            doc = uiDoc.Document;
                            ProcessImperialToMetric(uiDoc, doc, saveAsOptions, imperialMetricDPath, UnitSystem.Imperial, false,
                                string.Empty, string.Empty);
                            bool imperialMetricDExists = File.Exists(imperialMetricDPath);
                            if (imperialMetricDExists)
                            {
                                uiDoc = _commandData.Application.OpenAndActivateDocument(imperialMetricDPath);
                                doc = uiDoc.Document;
                                ProcessImperialToMetric(uiDoc, doc, saveAsOptions, metricImperialDPath, UnitSystem.Metric, true, "_Imperial-Metric-D",
                                    "_Metric-Imperial-D");
                            }
                        }
                    }

                    // With only chkGenerateImperialMetric, two copies are written: for an imperial
                    // Wall.rvt, Wall_Metric-D.rvt in metric, then that copy reopened and saved as
                    // Wall_Imperial-D.rvt in imperial.
                    bool isGenerateOnly = chkGenerateImperialMetric.Checked && !chkProcessRecursive.Checked;
                    if (isGenerateOnly)
                    {
                        string metricDPath = GetRevFilePath(dest, "_Metric-D");
                        string imperialDPath = GetRevFilePath(dest, "_Imperial-D");
                        bool isImperial = doc.DisplayUnitSystem == DisplayUnit.IMPERIAL;
                        if (isImperial)
                        {
                            ProcessImperialToMetric(uiDoc, doc, saveAsOptions, metricDPath, UnitSystem.Metric, false,
                                string.Empty, string.Empty);
                            bool metricDExists = File.Exists(metricDPath);
                            if (metricDExists)
                            {
                                uiDoc = _commandData.Application.OpenAndActivateDocument(metricDPath);
                                doc = uiDoc.Document;
                                ProcessImperialToMetric(uiDoc, doc, saveAsOptions, imperialDPath, UnitSystem.Imperial, true, "_Metric-D", "_Imperial-D");
                            }
                        }
                        else
                        {
                            ProcessImperialToMetric(uiDoc, doc, saveAsOptions, imperialDPath, UnitSystem.Imperial, false,
                                string.Empty, string.Empty);
                            bool imperialDExists = File.Exists(imperialDPath);
                            if (imperialDExists)
                            {
                                uiDoc = _commandData.Application.OpenAndActivateDocument(imperialDPath);
                                doc = uiDoc.Document;
                                ProcessImperialToMetric(uiDoc, doc, saveAsOptions, metricDPath, UnitSystem.Metric, true,
                                    "_Imperial-D", "_Metric-D");
                            }
                        }
                    }

                    // With neither box checked, the file is saved under its own name with units
                    // reset to the defaults of its current system; with only chkProcessRecursive
                    // checked, none of the three branches runs, so nothing is saved and the file
                    // counts as neither success nor skip.
                    bool isSaveOnly = !chkGenerateImperialMetric.Checked && !chkProcessRecursive.Checked;
                    bool isMetric;
                    if (isSaveOnly)
                    {
                        // The Metric start value is always replaced by the branch below, which
                        // picks the system matching DisplayUnitSystem.
                        var unitSystem = UnitSystem.Metric;
                        isMetric = doc.DisplayUnitSystem == DisplayUnit.METRIC;
                        if (isMetric)
                        {
                            unitSystem = UnitSystem.Metric;
                        }
                        else
                        {
                            unitSystem = UnitSystem.Imperial;
                        }

                        ProcessImperialToMetric(uiDoc, doc, saveAsOptions, dest, unitSystem, false, string.Empty,
                            string.Empty);
                    }
                }

                // One success line and one progress step per source file, however many suffixed
                // copies were written.
                if (_isFileSaved)
                {
                    string text = " converted successfully to 2014";
                    listBoxEventLogs.Items.Add(
                        "-----------------------------------------------------------" + sourceFilePath.Name + text);
                    listBoxEventLogs.TopIndex = listBoxEventLogs.Items.Count - 1;
                    _errorLogFile.WriteLine(sourceFilePath.FullName + text);
                    _errorLogFile.Flush();
                    _upgraderMainProgressBar.PerformStep();
                    _successDocumentCount++;
                }
            }
            catch (Exception ex)
            {
                _sourceFilePaths.Add(sourceFilePath.FullName + ", Exception - " + ex.Message);
                _upgraderMainProgressBar.PerformStep();
                _skipDocumentCount++;
            }
        }
    }

    /// <summary>
    /// Opens the converted target and runs ReplaceParameters on it. It then builds a new parameter
    /// order from the source family's list and applies it with ReorderParameters, saving in place.
    /// Any failure, including the checks below, ends in one dialog and one log line and is never
    /// rethrown.
    /// </summary>
    private void GenerateImperialMetricFile(FileInfo sourceFile, string destinationPath, List<FamilyParameter> familyParameters)
    {
        var uiDocument     = _commandData.Application.OpenAndActivateDocument(sourceFile.FullName);
        var document       = uiDocument.Document;
        var familyManager  = document.FamilyManager;
        ReplaceParameters.AccesAndReplaceParameters(document, familyManager);
        var familyParametersPresent = familyManager.GetParameters().ToList();
        var oldParameterNames      = ReplaceParameters.GetOldParameterNames();
        var newParameterNames      = ReplaceParameters.GetNewParameterNames();
        var replacementMap         = new Dictionary<string, string>();

        // Pairs old and new names by index up to the shorter list; a repeated old name keeps the
        // pairing that comes last.
        for (int i = 0; i < Math.Min(oldParameterNames.Count, newParameterNames.Count); i++)
        {
            replacementMap[oldParameterNames[i]] = newParameterNames[i];
        }

        var reorderedParameters = new List<FamilyParameter>();
        try
        {
            if (familyParameters?.Count > 0)
            {
                foreach (var param in familyParameters)
                {
                    // A direct match needs the same parameter group TypeId and the same name.
                    var matchingParam = familyParametersPresent.Where(x => x.Definition.GetGroupTypeId().TypeId ==
                            param.Definition.GetGroupTypeId().TypeId && x.Definition.Name == param.Definition.Name)
                        .FirstOrDefault();

                    if (matchingParam != null)
                    {
                        reorderedParameters.Add(matchingParam);
                    }
                    else
                    {
                        // With no key match, FirstOrDefault returns a default pair whose Value is
                        // null, so the IsNullOrEmpty test below treats it as no replacement.
                        var replacementKey =
                            replacementMap.FirstOrDefault(kvp => kvp.Key == param.Definition.Name).Value;

                        if (!string.IsNullOrEmpty(replacementKey))
                        {
                            var replacementParam =
                                familyParametersPresent.FirstOrDefault(x => x.Definition.Name == replacementKey);

                            if (replacementParam != null)
                            {
                                reorderedParameters.Add(replacementParam);
                            }
                            else
                            {
                                // With no match by either rule, the source family's own parameter
                                // is kept in its slot, so the list length still equals the source
                                // count.
                                reorderedParameters.Add(param);
                            }
                        }
                        else
                        {
                            reorderedParameters.Add(param);
                        }
                    }
                }

                // Given source [A, B, C], a target [A, B2, C] and an old-to-new pair B→B2, the
                // list becomes [A, B2, C]; 3 equals 3, so the reorder runs. A target with four
                // parameters fails the count check instead.
                if (reorderedParameters.Count >= 2)
                {
                    if (reorderedParameters.Count == familyParametersPresent.Count)
                    {
                        var transaction = new Transaction(document, "Reordering parameters");
                        try
                        {
                            transaction.Start();
                            familyManager.ReorderParameters(reorderedParameters);
                            transaction.Commit();
                            // Save writes to the target file's own path; the document is left open
                            // and active.
                            document.Save();
                        }
                        finally
                        {
                            transaction.Dispose();
                        }
                    }
                    else
                    {
                        throw new InvalidOperationException("Mismatch in parameter counts. Reordering aborted");
                    }
                }
                else
                {
                    throw new InvalidOperationException(
                        "Insufficient parameters to perform reordering. Reordering aborted");
                }
            }
            else
            {
                throw new InvalidOperationException(
                    "Source file for family file " + sourceFile.Name + " not found to upgrade.");
            }
        }
        catch (Exception ex)
        {
            TaskDialog.Show("Upgrader",
                "Shared parameter data not found for " + sourceFile.Name + ". Exception - " + ex.Message);
            _errorLogFile.WriteLine(
                "Shared parameter data not found for " + sourceFile.Name + ". Exception - " + ex.Message);
            _errorLogFile.Flush();
        }
    }

    /// <summary>
    /// Inserts the suffix before the extension: Out\Wall.rvt with "_Metric-D" gives
    /// Out\Wall_Metric-D.rvt.
    /// </summary>
    private static string GetRevFilePath(string path, string suffix)
    {
        string directory = Path.GetDirectoryName(path);
        string nameWithoutExtension = Path.GetFileNameWithoutExtension(path);
        string extension = Path.GetExtension(path);
        return Path.Combine(directory, nameWithoutExtension + suffix + extension);
    }

    /// <summary>
    /// Switches doc to the given unit system and writes it to filePath, whatever the method name
    /// says about direction. It then records uiDoc in _workingDoc, marks the file saved and reopens
    /// the result for a view refresh. isSecondToggle applies a text replacement to filePath before
    /// saving.
    /// </summary>
    private void ProcessImperialToMetric(UIDocument uiDoc, Document doc,
        SaveAsOptions saveAsOptions, string filePath, UnitSystem unitSystem, bool isSecondToggle, string stringToReplace,
        string replaceWith)
    {
        using (var setUnitsTransaction = new Transaction(doc, "Set document units"))
        {
            setUnitsTransaction.Start();
            doc.GetUnits();
            // new Units(unitSystem) holds that system's default units, so any custom unit formats
            // in the document are replaced by the defaults.
            var units = new Units(unitSystem);
            doc.SetUnits(units);
            // Only family documents are checked; a project always gets null here and skips the
            // parameter step.
            FamilyParameter parameter = doc.IsFamilyDocument
                ? doc.FamilyManager.get_Parameter("StructuralMaterialGrade")
                : null;
            if (parameter != null)
            {
                // The family parameter, when present, is set to 0 for imperial and to 1 for any
                // other system, inside the same transaction as the units.
                if (unitSystem == UnitSystem.Imperial)
                {
                    doc.FamilyManager.Set(parameter, 0);
                }
                else
                {
                    doc.FamilyManager.Set(parameter, 1);
                }
            }

            setUnitsTransaction.Commit();
        }

        if (isSecondToggle)
        {
            filePath = filePath.Replace(stringToReplace, replaceWith);
        }

        // The unit change is committed before SaveAs, so the saved file carries the new units.
        doc.SaveAs(filePath, saveAsOptions);
        // Recorded before the view refresh so the next CopyNoneFamilyDocument or chain step can
        // SaveAndClose this document.
        _workingDoc = uiDoc;
        _isFileSaved = true;
        // Runs after the save because it opens the file at filePath that SaveAs has just written.
        OpenAndForceViewUpdate(filePath);
    }

    /// <summary>
    /// Proper function to apply transactions and updates the views to get a proper save
    /// </summary>
    /// <param name="destinationFilePath">destinationFilePath</param>
    private void OpenAndForceViewUpdate(string destinationFilePath)
    {
        var uiDoc          = _commandData.Application.OpenAndActivateDocument(destinationFilePath);
        var document       = uiDoc.Document;
        var documentView   = document.ActiveView;
        UIView uiView      = null;
        var openUiViews    = uiDoc.GetOpenUIViews();
        // GetOpenUIViews is searched for the UIView of the active view, because ZoomToFit needs a
        // UIView rather than a View.
        foreach (var openUiView in openUiViews)
        {
            if (openUiView.ViewId.Equals(documentView.Id))
            {
                var transaction = new Transaction(document);
                try
                {
                    transaction.Start("Set crop region");
                    uiView = openUiView;
                    uiView.ZoomToFit();
                    document.Regenerate();
                    Utils.UpdatePreviewView(document);
                    transaction.Commit();
                }
                finally
                {
                    transaction.Dispose();
                }

                // Saved after the transaction is committed and disposed, since a document cannot
                // be saved while a transaction is open.
                document.Save();
                break;
            }
        }

        switch (documentView.ViewType)
        {
            case ViewType.AreaPlan:
                var areaPlan = documentView as ViewPlan;
                _ = areaPlan.Parameters;
                break;
            case ViewType.Undefined:
            case ViewType.FloorPlan:
            case ViewType.EngineeringPlan:
            case ViewType.CeilingPlan:
            case ViewType.Elevation:
            case ViewType.Section:
            case ViewType.Detail:
            case ViewType.ThreeD:
            case ViewType.Schedule:
            case ViewType.DraftingView:
            case ViewType.DrawingSheet:
            case ViewType.Legend:
            case ViewType.Report:
            case ViewType.ProjectBrowser:
            case ViewType.SystemBrowser:
            case ViewType.CostReport:
            case ViewType.LoadsReport:
            case ViewType.PresureLossReport:
            case ViewType.PanelSchedule:
            case ViewType.ColumnSchedule:
            case ViewType.Walkthrough:
            case ViewType.Rendering:
            case ViewType.Internal:
                break;
            default:
                _ = documentView.Parameters;
                break;
        }
    }

    #region "Private methods"

    /// <summary>
    /// Standard form disposal; components is disposed only when Dispose is called with disposing
    /// true.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds and places all controls and wires the three button handlers. It sets the defaults:
    /// .rvt, .rfa, Compact and backup cleanup checked, the two unit options unchecked. CancelButton
    /// is set to the Cancel button, so pressing Esc runs the same handler, which sets _isCanceled
    /// before closing.
    /// </summary>
    private void InitializeComponent()
    {
        buttonOutput = new Button();
        _textBoxOutput = new TextBox();
        groupBox3 = new GroupBox();
        groupBox2 = new GroupBox();
        buttonInput = new Button();
        _textBoxInput = new TextBox();
        buttonBrowse = new Button();
        buttonClose = new Button();
        listBoxEventLogs = new ListBox();
        _upgraderMainProgressBar = new ProgressBar();
        groupBox1 = new GroupBox();
        checkBoxDuplicateDocuments = new CheckBox();
        chkRvt = new CheckBox();
        checkBoxRfa = new CheckBox();
        checkBoxOverwrite = new CheckBox();
        CleanupBackupFiles = new CheckBox();
        chkGenerateImperialMetric = new CheckBox();
        chkProcessRecursive = new CheckBox();
        groupBox3.SuspendLayout();
        groupBox2.SuspendLayout();
        groupBox1.SuspendLayout();
        SuspendLayout();
        // 
        // btnBrowseOutput
        // 
        buttonOutput.Location = new System.Drawing.Point(331, 17);
        buttonOutput.Name = "btnBrowseOutput";
        buttonOutput.Size = new System.Drawing.Size(75, 24);
        buttonOutput.TabIndex = 0;
        buttonOutput.Text = "Browse";
        buttonOutput.UseVisualStyleBackColor = true;
        buttonOutput.Click += btnBrowseOutput_Click;
        // 
        // txtOutput
        // 
        _textBoxOutput.Location = new System.Drawing.Point(6, 19);
        _textBoxOutput.Name = "txtOutput";
        _textBoxOutput.Size = new System.Drawing.Size(320, 23);
        _textBoxOutput.TabIndex = 1;
        // 
        // groupBox3
        // 
        groupBox3.Controls.Add(_textBoxOutput);
        groupBox3.Controls.Add(buttonOutput);
        groupBox3.Location = new System.Drawing.Point(10, 11);
        groupBox3.Name = "groupBox3";
        groupBox3.Size = new System.Drawing.Size(415, 53);
        groupBox3.TabIndex = 2;
        groupBox3.TabStop = false;
        groupBox3.Text = "Outputs";
        // 
        // groupBox2
        // 
        groupBox2.Controls.Add(buttonInput);
        groupBox2.Controls.Add(_textBoxInput);
        groupBox2.Location = new System.Drawing.Point(10, 70);
        groupBox2.Name = "groupBox2";
        groupBox2.Size = new System.Drawing.Size(415, 58);
        groupBox2.TabIndex = 3;
        groupBox2.TabStop = false;
        groupBox2.Text = "Inputs";
        // 
        // btnBrowseInput
        // 
        buttonInput.Location = new System.Drawing.Point(332, 23);
        buttonInput.Name = "btnBrowseInput";
        buttonInput.Size = new System.Drawing.Size(75, 24);
        buttonInput.TabIndex = 1;
        buttonInput.Text = "Browse";
        buttonInput.UseVisualStyleBackColor = true;
        buttonInput.Click += btnBrowseInput_Click;
        // 
        // txtInput
        // 
        _textBoxInput.Location = new System.Drawing.Point(6, 24);
        _textBoxInput.Name = "txtInput";
        _textBoxInput.Size = new System.Drawing.Size(320, 23);
        _textBoxInput.TabIndex = 0;
        // 
        // btnUpdrade
        // 
        buttonBrowse.Location = new System.Drawing.Point(261, 411);
        buttonBrowse.Name = "btnUpdrade";
        buttonBrowse.Size = new System.Drawing.Size(75, 24);
        buttonBrowse.TabIndex = 4;
        buttonBrowse.Text = "Upgrade";
        buttonBrowse.UseVisualStyleBackColor = true;
        buttonBrowse.Click += UpgradeButton_Click;
        // 
        // btnUpgradeClose
        // 
        buttonClose.DialogResult = DialogResult.Cancel;
        buttonClose.Location = new System.Drawing.Point(350, 411);
        buttonClose.Name = "btnUpgradeClose";
        buttonClose.Size = new System.Drawing.Size(75, 24);
        buttonClose.TabIndex = 5;
        buttonClose.Text = "Cancel";
        buttonClose.UseVisualStyleBackColor = true;
        buttonClose.Click += delegate
        {
            _isCanceled = true;
            Close();
        };
        // 
        // listBoxEventLogs
        // 
        listBoxEventLogs.FormattingEnabled = true;
        listBoxEventLogs.HorizontalScrollbar = true;
        listBoxEventLogs.ItemHeight = 15;
        listBoxEventLogs.Location = new System.Drawing.Point(10, 229);
        listBoxEventLogs.Name = "lbxLogger";
        listBoxEventLogs.ScrollAlwaysVisible = true;
        listBoxEventLogs.Size = new System.Drawing.Size(416, 139);
        listBoxEventLogs.TabIndex = 6;
        // 
        // progressBar1
        // 
        _upgraderMainProgressBar.Location = new System.Drawing.Point(10, 382);
        _upgraderMainProgressBar.Name = "progressBar1";
        _upgraderMainProgressBar.Size = new System.Drawing.Size(415, 23);
        _upgraderMainProgressBar.TabIndex = 7;
        // 
        // groupBox1
        // 
        groupBox1.Controls.Add(checkBoxDuplicateDocuments);
        groupBox1.Controls.Add(chkRvt);
        groupBox1.Controls.Add(checkBoxRfa);
        groupBox1.Location = new System.Drawing.Point(10, 134);
        groupBox1.Name = "groupBox1";
        groupBox1.Size = new System.Drawing.Size(235, 48);
        groupBox1.TabIndex = 8;
        groupBox1.TabStop = false;
        groupBox1.Text = "Extensions to upgrade";
        // 
        // checkBoxRfa
        // 
        checkBoxDuplicateDocuments.AutoSize = true;
        checkBoxDuplicateDocuments.Location = new System.Drawing.Point(161, 23);
        checkBoxDuplicateDocuments.Name = "checkBoxRfa";
        checkBoxDuplicateDocuments.Size = new System.Drawing.Size(44, 19);
        checkBoxDuplicateDocuments.TabIndex = 2;
        checkBoxDuplicateDocuments.Text = "* .rfa only";
        checkBoxDuplicateDocuments.UseVisualStyleBackColor = true;
        // 
        // checkBox1
        // 
        chkRvt.AutoSize = true;
        chkRvt.Checked = true;
        chkRvt.CheckState = CheckState.Checked;
        chkRvt.Location = new System.Drawing.Point(92, 23);
        chkRvt.Name = "checkBox1";
        chkRvt.Size = new System.Drawing.Size(46, 19);
        chkRvt.TabIndex = 1;
        chkRvt.Text = ".rvt";
        chkRvt.UseVisualStyleBackColor = true;
        // 
        // checkBox2
        // 
        checkBoxRfa.AutoSize = true;
        checkBoxRfa.Checked = true;
        checkBoxRfa.CheckState = CheckState.Checked;
        checkBoxRfa.Location = new System.Drawing.Point(20, 23);
        checkBoxRfa.Name = "checkBox2";
        checkBoxRfa.Size = new System.Drawing.Size(46, 19);
        checkBoxRfa.TabIndex = 0;
        checkBoxRfa.Text = ".adsklib";
        checkBoxRfa.UseVisualStyleBackColor = true;
        // 
        // chkOnlyUnitChanges
        // 
        checkBoxOverwrite.AutoSize = true;
        checkBoxOverwrite.Checked = true;
        checkBoxOverwrite.CheckState = CheckState.Checked;
        checkBoxOverwrite.Location = new System.Drawing.Point(318, 157);
        checkBoxOverwrite.Name = "chkOnlyUnitChanges";
        checkBoxOverwrite.Size = new System.Drawing.Size(107, 19);
        checkBoxOverwrite.TabIndex = 9;
        checkBoxOverwrite.Text = "Compact";
        checkBoxOverwrite.UseVisualStyleBackColor = true;
        // 
        // CleanupBackupFiles
        // 
        CleanupBackupFiles.AutoSize = true;
        CleanupBackupFiles.Checked = true;
        CleanupBackupFiles.CheckState = CheckState.Checked;
        CleanupBackupFiles.Location = new System.Drawing.Point(10, 411);
        CleanupBackupFiles.Name = "CleanupBackupFiles";
        CleanupBackupFiles.Size = new System.Drawing.Size(194, 19);
        CleanupBackupFiles.TabIndex = 10;
        CleanupBackupFiles.Text = "Cleanup backup files (*.0001.rfa)";
        CleanupBackupFiles.UseVisualStyleBackColor = true;
        // 
        // CreateMetricVersion
        // 
        chkGenerateImperialMetric.AutoSize = true;
        chkGenerateImperialMetric.Location = new System.Drawing.Point(16, 204);
        chkGenerateImperialMetric.Name = "CreateMetricVersion";
        chkGenerateImperialMetric.Size = new System.Drawing.Size(256, 19);
        chkGenerateImperialMetric.TabIndex = 11;
        chkGenerateImperialMetric.Text = "Generate Metric and Imperial versions (-M and -I)";
        chkGenerateImperialMetric.UseVisualStyleBackColor = true;
        // 
        // ValidateForMetric
        // 
        chkProcessRecursive.AutoSize = true;
        chkProcessRecursive.Location = new System.Drawing.Point(16, 185);
        chkProcessRecursive.Name = "ValidateForMetric";
        chkProcessRecursive.Size = new System.Drawing.Size(157, 19);
        chkProcessRecursive.TabIndex = 12;
        chkProcessRecursive.Text = "Process files in subfolders";
        chkProcessRecursive.UseVisualStyleBackColor = true;
        // 
        // formUpgrader
        // 
        CancelButton = buttonClose;
        ClientSize = new System.Drawing.Size(446, 446);
        Controls.Add(chkProcessRecursive);
        Controls.Add(chkGenerateImperialMetric);
        Controls.Add(CleanupBackupFiles);
        Controls.Add(checkBoxOverwrite);
        Controls.Add(groupBox1);
        Controls.Add(_upgraderMainProgressBar);
        Controls.Add(listBoxEventLogs);
        Controls.Add(buttonClose);
        Controls.Add(buttonBrowse);
        Controls.Add(groupBox2);
        Controls.Add(groupBox3);
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "formUpgrader";
        ShowIcon = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Upgrader";
        groupBox3.ResumeLayout(false);
        groupBox3.PerformLayout();
        groupBox2.ResumeLayout(false);
        groupBox2.PerformLayout();
        groupBox1.ResumeLayout(false);
        groupBox1.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }

    #endregion
}
