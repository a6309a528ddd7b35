using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ALVOTIX.RevitFileUpgrader.Properties;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CalviRix;

namespace ALVOTIX.RevitFileUpgrader.Forms
{
    /// <summary>
    /// Holds both the controls and the whole upgrade pipeline; all work runs synchronously on the
    /// UI thread, kept responsive only through the Application.DoEvents calls in TraverseAll.
    /// </summary>
    public class UpgraderForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// the revit command data from the ribbon button to connect to the UIApplication class
        /// </summary>
        private ExternalCommandData RevitCommandData;

        /// <summary>
        /// a flag to cancel the actual process
        /// </summary>
        private bool CancelAction;

        /// <summary>
        /// a flag set when the current file has been processed
        /// </summary>
        private bool stopProcess;

        /// <summary>
        /// the error count throughout the process
        /// </summary>
        private int errorCount;

        /// <summary>
        /// the last revit document open
        /// </summary>
        private UIDocument lastRvtDoc;

        /// <summary>
        /// the success count throughout the process
        /// </summary>
        private int sucessCount;

        /// <summary>
        /// the log file stream writer
        /// </summary>
        private StreamWriter SWLogFile;

        /// <summary>
        /// collection of errors for processing
        /// </summary>
        private IList<string> listOfError = new List<string>();

        /// <summary>
        /// The list of files.
        /// </summary>
        IList<FileInfo> list = new List<FileInfo>();

        /// <summary>
        /// The extensions
        /// </summary>
        ArrayList extensions = new ArrayList();

        /// <summary>
        /// Initializes a new instance of the <see cref="UpgraderForm"/> class.
        /// </summary>
        /// <param name="commandData">The command data.</param>
        public UpgraderForm(ExternalCommandData commandData)
        {
            InitializeComponent();
            // Runs after InitializeComponent, so the controls already exist when the font named by
            // the resource lookup is applied to the form.
            FontApplier.ApplyFont(this, ResourceStrings.GetString(271246743));
            // The command data is the route to the Revit UIApplication that ProcessFile and
            // UpdatePreviewViews use to open documents.
            RevitCommandData = commandData;

            // keep track of the UI Active Document for resaving it at the end if it was a part of processing
            lastRvtDoc = null;
        }

        /// <summary>
        /// Reports whether targetDir itself, not its subfolders, already holds a file with exactly
        /// the same name as model; the comparison is ordinal and case-sensitive, so Door.rfa and
        /// door.rfa count as different.
        /// </summary>
        private bool FilesInDestination(DirectoryInfo targetDir, FileInfo model)
        {
            foreach (var fi in targetDir.GetFiles())
            {
                if (fi.Name.Equals(model.Name))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Handles the Click event of the Cancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void Cancel_Click(object sender, EventArgs e)
        {
            // Setting the flag before Close lets a TraverseAll call that is still running, and
            // reaches this handler through Application.DoEvents, skip every remaining file,
            // although it still walks the remaining folders.
            CancelAction = true;
            Close();
        }

        /// <summary>
        /// Handles the Click event of the destinationBrowseButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void destinationBrowseButton_Click(object sender, EventArgs e)
        {
            // No new-folder button is offered for the source, while the destination picker allows
            // one; the chosen path goes into sourceTextBox.
            var fb = new FolderBrowserDialog {ShowNewFolderButton = false, Description = Resources.LblBrowseDescription};
            fb.ShowDialog();
            sourceTextBox.Text = fb.SelectedPath;
        }

        /// <summary>
        /// Handles the Click event of the destinationPathBrowseButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void destinationPathBrowseButton_Click(object sender, EventArgs e)
        {
            // The destination picker allows creating a new folder, and its selected path replaces
            // the destination box text.
            var fb = new FolderBrowserDialog {ShowNewFolderButton = true, Description = ResourceStrings.GetString(271246727)};
            fb.ShowDialog();
            destinationTextBox.Text = fb.SelectedPath;
        }

        /// <summary>
        /// Handles the Click event of the upgradeButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void upgradeButton_Click(object sender, EventArgs e)
        {
            //Checks for valid destination folders
            //If no value has been entered for destination.
            if (sourceTextBox.Text == string.Empty)
            {
                // The checks run top to bottom and only the first failing one is reported; none of
                // them touch the file system, which is checked further down.
                TaskDialog.Show(Resources.MainInstructionErrorCaption, Resources.ErrorMsgBxSupply);
            }
            //If no value has been entered for log.
            else if (destinationTextBox.Text == string.Empty)
            {
                TaskDialog.Show(Resources.MainInstructionErrorCaption, Resources.ErrorMsgLogTextEmpty);
            }
            //If source and destination are the same.
            else if (sourceTextBox.Text == destinationTextBox.Text)
            {
                TaskDialog.Show(Resources.MainInstructionErrorCaption, Resources.ErrorMsgBxSourceDestinationCannotBeSame);
            }
            //If source text is part of the destination text.
            else if (destinationTextBox.Text.Contains(sourceTextBox.Text))
            {
                // A plain substring test: with source C:\A, a destination of C:\A\Out is rejected,
                // and so is C:\AB, because the text "C:\AB" contains "C:\A".
                TaskDialog.Show(Resources.MainInstructionErrorCaption, Resources.ErrorMsgBxDestinationCannotBeChildOfSource);
            }
            else
            {
                //Initialize error count.
                errorCount = 0;

                //Initialize success count.
                sucessCount = 0;

                // extensions is rebuilt on every click from the three check boxes; its entries are
                // compared as they are with FileInfo.Extension, which includes the leading dot,
                // and ArrayList.Contains compares strings case-sensitively.
                extensions.Clear();

                if (filterFamilies.Checked)
                {
                    // filterFamilies is the box labelled RVT; the RVT entry also decides whether
                    // ModelsGroupExtension files are taken in RecursivelyGetFileList and
                    // ProcessFile.
                    extensions.Add(Resources.ExtensionRVT);
                }

                if (filterDependents.Checked)
                {
                    // filterDependents is the box labelled RFA.
                    extensions.Add(Resources.ExtensionRFA);
                }

                if (filterGroups.Checked)
                {
                    // filterGroups is the box labelled RTE.
                    extensions.Add(Resources.ExtensionRTE);
                }

                // With no box checked, nothing is scanned and no log file is created.
                if (extensions.Count == 0)
                {
                    TaskDialog.Show(Resources.MainInstructionInformationCaption, Resources.InformationMsgNoFilter);
                }
                else if (sourceTextBox.Text.Length > 0 && destinationTextBox.Text.Length > 0)
                {
                    var source = new DirectoryInfo(sourceTextBox.Text);
                    var destination = new DirectoryInfo(destinationTextBox.Text);

                    // A missing folder clears its text box without a message; the source is tested
                    // first, so a missing destination is noticed only once the source exists.
                    if (!source.Exists)
                    {
                        sourceTextBox.Text = string.Empty;
                    }
                    else if (!destination.Exists)
                    {
                        destinationTextBox.Text = string.Empty;
                    }
                    else if (source.GetFiles(Resources.FilterModelPattern, SearchOption.AllDirectories).Count() == 0)
                    {
                        // Shown when no file in the whole source tree matches
                        // Resources.FilterModelPattern; this scan runs before the log file is
                        // created, so this case leaves no log.
                        TaskDialog.Show(Resources.MainInstructionErrorCaption, Resources.ErrorMsgSourceFilesNotFound);
                    }
                    else
                    {
                        // DateTime.Now.ToString() follows the current culture and can contain
                        // characters such as ':' or '/'; each invalid file-name character becomes
                        // '_', so a time part 10:05:00 turns into 10_05_00.
                        var logSufix = DateTime.Now.ToString();
                        foreach (char InvalidChar in Path.GetInvalidFileNameChars())
                        {
                            logSufix = logSufix.Replace(InvalidChar, '_');
                        }

                        // The log path is plain concatenation of the destination text, a resource
                        // prefix, the suffix and the log extension; it is opened here because
                        // RecursivelyGetFileList, TraverseAll and ProcessFile all write to
                        // SWLogFile.
                        SWLogFile = File.CreateText(destinationTextBox.Text + Resources.LogMsgLogUpgradeText +
                                                    logSufix + Resources.ExtensionLOG);

                        listErrorMsgs.Items.Clear();
                        list.Clear();
                        // Minimum 1, with Value 1 and Step 1 set below, means that after n
                        // PerformStep calls the bar shows 1 + n, held at Maximum; for 4 listed
                        // files the bar reaches 4 and stays there.
                        progressBar.Minimum = 1;

                        var searchOption = SearchOption.AllDirectories;
                        // The files from CalviRix.Utils.GetFamilyFiles are appended after the
                        // recursive scan, with no duplicate check, so list holds both sets and its
                        // count becomes the progress maximum.
                        var models = CalviRix.Utils.GetFamilyFiles(source, searchOption);

                        //get recursively all files in subfolders
                        RecursivelyGetFileList(source, true);
                        foreach (var model in models) list.Add(model);

                        // list also feeds the pairing check in ProcessFile, so it has to be
                        // complete before TraverseAll runs.
                        if (list.Count == 0)
                        {
                            TaskDialog.Show(Resources.MainInstructionErrorCaption, Resources.ErrorMsgSourceFilesNotFoundByFilter);
                        }
                        else
                        {
                            progressBar.Maximum = list.Count;
                            progressBar.Value = 1;
                            progressBar.Step = 1;

                            // TraverseAll receives fresh DirectoryInfo objects built from the text
                            // boxes; it rebuilds the source's folder layout under the destination
                            // and handles files one at a time.
                            TraverseAll(new DirectoryInfo(sourceTextBox.Text), new DirectoryInfo(destinationTextBox.Text));

                            // Both counters at zero means no file reached a success or a caught
                            // error, for example when every file was filtered out, already existed
                            // in the target, or was a ModelsGroupExtension file with no partner.
                            if (errorCount.Equals(0) && sucessCount.Equals(0))
                            {
                                string text = Resources.ErrorMsgSourceModelsNotFound;
                                TaskDialog.Show(Resources.TitleUpdateProcess, text);
                                SWLogFile.WriteLine(text);
                                SWLogFile.Flush();
                            }
                            else
                            {
                                // Errors are held back during the run so they appear together
                                // under a header in both the log and the list box; clearing the
                                // list afterwards lets a later run start empty.
                                if (listOfError.Count > 0)
                                {
                                    string text = Resources.LogMsgErrorsFound;
                                    SWLogFile.WriteLine(Resources.LogSeparator);
                                    SWLogFile.WriteLine(text);
                                    SWLogFile.WriteLine(Resources.LogSeparator);
                                    SWLogFile.Flush();
                                    listErrorMsgs.Items.Add(Resources.LogSeparator);
                                    listErrorMsgs.Items.Add(text);
                                    listErrorMsgs.Items.Add(Resources.LogSeparator);
                                    // Setting TopIndex to the last index keeps the newest entry
                                    // scrolled into view; the same step follows every append to
                                    // the list box in this form.
                                    listErrorMsgs.TopIndex = listErrorMsgs.Items.Count - 1;
                                    foreach (string error in listOfError)
                                    {
                                        SWLogFile.WriteLine(error);
                                        listErrorMsgs.Items.Add(Resources.LogSeparator + error);
                                        listErrorMsgs.TopIndex = listErrorMsgs.Items.Count - 1;
                                    }
                                    listOfError.Clear();
                                    SWLogFile.Flush();
                                }

                                // The summary joins numbers and resource texts: 3 successes and 1
                                // error give "3" + success text + "4" + processed-files text; the
                                // dialog title comes from a resource lookup.
                                var execution = new TaskDialog(ResourceStrings.GetString(271246179))
                                {
                                    MainInstruction = sucessCount + Resources.LogMsgOperationSuccess + (sucessCount + errorCount) + Resources.LogMsgProcessedFiles,
                                    MainContent = Resources.LogMsgLogCreated + destinationTextBox.Text
                                };
                                execution.Show();
                            }
                            // The bar is reset and the log closed only on this branch, after the
                            // run has finished.
                            progressBar.Value = 1;
                            SWLogFile.Close();
                            SWLogFile.Dispose();
                        }
                    }
                }
            }

            //Removing old backup files.
            if (CleanupBackupFiles.Checked && Directory.Exists(destinationTextBox.Text))
            {
                // Runs after every click, whatever happened above and even after a validation
                // message, whenever the box is checked and the destination folder exists;
                // SearchOption.AllDirectories is passed along with it.
                var di = new DirectoryInfo(destinationTextBox.Text);
                var searchOption = SearchOption.AllDirectories;
                CalviRix.Utils.CleanupBackupFiles(di, searchOption);
            }
        }

        /// <summary>
        /// Recursively get file list
        /// </summary>
        /// <param name="sourceDir"></param>
        /// <param name="isRoot">Is this the root directory</param>
        private void RecursivelyGetFileList(DirectoryInfo sourceDir, bool isRoot)
        {
            // Any exception, such as an IO or access failure, ends this call, including its
            // remaining subfolders, and writes ex.Message to the log; a parent call catches
            // nothing from it and moves on to its next subfolder.
            try
            {
                // Only the root's own files are handled here; each subfolder's files are handled
                // by the loop below in its parent's call, which passes false, so every folder's
                // files are scanned exactly once.
                if (isRoot)
                {
                    // Only files in rootsource directory
                    foreach (var file in sourceDir.GetFiles())
                    {
                        // Files rejected by FilterAllFiles are never listed, whatever their
                        // extension.
                        if (FilterAllFiles(file))
                        {
                            // A file qualifies if its extension is one of the selected ones or
                            // equals Resources.ModelsGroupExtension; the second kind needs the
                            // pairing check below.
                            if (extensions.Contains(file.Extension) || file.Extension.Equals(Resources.ModelsGroupExtension))
                            {
                                if (file.Extension.Equals(Resources.ModelsGroupExtension))
                                {
                                    // A ModelsGroupExtension file is listed only when the RVT
                                    // extension is selected and the same folder holds a file with
                                    // the same name, less its last four characters, but with a
                                    // different extension.
                                    if (extensions.Contains(Resources.ExtensionRVT))
                                    {
                                        foreach (FileInfo rvtfile in sourceDir.GetFiles())
                                        {
                                            // Remove(Length - 4, 4) drops the last four
                                            // characters, so Door.abc and Door.rvt both reduce to
                                            // Door; a name shorter than four characters makes
                                            // Remove throw, and the catch below logs that.
                                            if (rvtfile.Name.Remove(rvtfile.Name.Length - 4, 4).Equals(file.Name.Remove(file.Name.Length - 4, 4)))
                                            {
                                                // The different-extension test keeps a file from
                                                // pairing with itself, and break lists it only once
                                                // even when several partners exist.
                                                if (!rvtfile.Extension.Equals(file.Extension))
                                                {
                                                    list.Add(file);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Files with a selected extension are listed directly.
                                    list.Add(file);
                                }
                            }
                        }
                    }
                }

                DirectoryInfo[] subDir = sourceDir.GetDirectories();
                for (int i = 0; i < subDir.Length; i++)
                {
                    var di = subDir[i];
                    // AreAccessRulesProtected is true when the folder's access rules do not
                    // inherit from its parent; such a folder is reported instead of being scanned
                    // or entered. GetAccessControl can itself throw, which ends this call through
                    // the catch.
                    if (!di.GetAccessControl().AreAccessRulesProtected)
                    {
                        FileInfo[] files = di.GetFiles();
                        for (int j = 0; j < files.Length; j++)
                        {
                            FileInfo fi = files[j];
                            if (FilterAllFiles(fi))
                            {
                                if (extensions.Contains(fi.Extension) || fi.Extension.Equals(Resources.ModelsGroupExtension))
                                {
                                    if (fi.Extension.Equals(Resources.ModelsGroupExtension))
                                    {
                                        if (extensions.Contains(Resources.ExtensionRVT))
                                        {
                                            // The same pairing test as for the root, run against
                                            // this subfolder's own files.
                                            var dirFiles = di.GetFiles();
                                            for (int k = 0; k < dirFiles.Length; k++)
                                            {
                                                var rvtfile = dirFiles[k];
                                                if (rvtfile.Name.Remove(rvtfile.Name.Length - 4, 4).Equals(fi.Name.Remove(fi.Name.Length - 4, 4)))
                                                {
                                                    if (!rvtfile.Extension.Equals(fi.Extension))
                                                    {
                                                        list.Add(fi);
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        list.Add(fi);
                                    }
                                }
                            }
                        }
                        // Passing false makes the recursive call skip this folder's files, which
                        // the loop above already listed, and handle only its subfolders.
                        RecursivelyGetFileList(di, false);
                    }
                    else
                    {
                        string text = Resources.LogMsgDirAccessDenied;
                        // The notice goes to both the log and the list box, framed by resource
                        // lines, and the loop continues with the next subfolder.
                        SWLogFile.WriteLine(ResourceStrings.GetString(271245516));
                        SWLogFile.WriteLine(Resources.LogMsgUnableAccess + di.FullName + text);
                        SWLogFile.WriteLine(ResourceStrings.GetString(271245516));
                        SWLogFile.Flush();
                        listErrorMsgs.Items.Add(ResourceStrings.GetString(271245333));
                        listErrorMsgs.Items.Add(Resources.LogMsgUnableAccess + di.FullName + text);
                        listErrorMsgs.Items.Add(ResourceStrings.GetString(271245333));
                        listErrorMsgs.TopIndex = listErrorMsgs.Items.Count - 1;
                    }
                }
            }
            catch (Exception ex)
            {
                SWLogFile.WriteLine(Resources.LogMsgLogNotCreated);
                SWLogFile.WriteLine(Resources.LogMsgErrorCreatingLog + ex.Message);
                SWLogFile.WriteLine(Resources.LogMsgLogNotCreated);
                SWLogFile.Flush();
            }
        }

        /// <summary>
        /// Filters the interested files
        /// </summary>
        /// <param name="fi"></param>
        /// <returns></returns>
        private bool FilterAllFiles(FileInfo fi)
        {
            // Prevents processing of backup files
            return CalviRix.Utils.IsNotBackupFile(fi);
        }

        /// <summary>
        /// Traverses the source directory and all its files.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="target">The target.</param>
        public void TraverseAll(DirectoryInfo source, DirectoryInfo target)
        {
            // DoEvents pumps pending window messages so the dialog repaints and a Close click can
            // set CancelAction while this long synchronous walk is running.
            Application.DoEvents();

            //Create destination directory
            if (!Directory.Exists(target.FullName))
            {
                // Needed for the root target; subfolder targets already exist because the caller
                // creates them with CreateSubdirectory.
                Directory.CreateDirectory(target.FullName);
            }

            // Only this folder's direct files are handled here; subfolders come after all of them,
            // so a folder's files are processed before any of its children.
            foreach (FileInfo file in source.GetFiles())
            {
                Application.DoEvents();
                // After cancellation, files are skipped but the folder walk goes on, still
                // creating target folders and then removing the empty ones.
                if (!CancelAction)
                {
                    // A file whose access rules do not inherit from its folder is reported instead
                    // of being processed.
                    if (!file.GetAccessControl().AreAccessRulesProtected)
                    {
                        if (FilterAllFiles(file))
                        { 
                            // A file whose name already exists in the target is not processed; it
                            // is reported but counts as neither success nor error and does not
                            // move the progress bar.
                            if (!FilesInDestination(target, file))
                            {
                                // ProcessFile gets the target folder path and decides by extension
                                // whether the file is copied, opened and saved, or ignored.
                                ProcessFile(file, target.FullName);
                            }
                            else
                            {                            
                                string fileExist = Resources.WarningMsgFilesExist;
                                SWLogFile.WriteLine(ResourceStrings.GetString(271245333));
                                SWLogFile.WriteLine(Resources.LogMsgUnableAccess + target.FullName + @"\" + file.Name + Resources.MainInstructionJournalParam + fileExist);
                                SWLogFile.WriteLine(ResourceStrings.GetString(271245333));
                                SWLogFile.Flush();
                                listErrorMsgs.Items.Add(ResourceStrings.GetString(271245715));
                                listErrorMsgs.Items.Add(Resources.LogMsgUnableAccess + target.FullName + @"\" + file.Name + Resources.MainInstructionJournalParam + fileExist);
                                listErrorMsgs.Items.Add(ResourceStrings.GetString(271245715));
                                listErrorMsgs.TopIndex = listErrorMsgs.Items.Count - 1;

                            }
                        }
                    }
                    else
                    {
                        string text = Resources.LogMsgDirAccessDenied;
                        SWLogFile.WriteLine(ResourceStrings.GetString(271245715));
                        SWLogFile.WriteLine(Resources.LogMsgUnableAccess + file.FullName + text);
                        SWLogFile.WriteLine(ResourceStrings.GetString(271245715));
                        SWLogFile.Flush();
                        listErrorMsgs.Items.Add(ResourceStrings.GetString(271245333));
                        listErrorMsgs.Items.Add(Resources.LogMsgUnableAccess + file.FullName + text);
                        listErrorMsgs.Items.Add(ResourceStrings.GetString(271245333));
                        listErrorMsgs.TopIndex = listErrorMsgs.Items.Count - 1;
                    }
                }
            }
            Application.DoEvents();

            foreach (DirectoryInfo diSourceSubDir in source.GetDirectories())
            {
                DirectoryInfo nextTargetSubDir = target.CreateSubdirectory(diSourceSubDir.Name);
                TraverseAll(diSourceSubDir, nextTargetSubDir);
                // After the subtree is finished, a target subfolder with no files and no
                // subfolders is deleted, so source folders that produced no output leave nothing
                // behind; CreateSubdirectory also returns a folder that already existed, so an
                // existing empty folder is removed too.
                if (nextTargetSubDir.GetFiles().Count() == 0 && nextTargetSubDir.GetDirectories().Count() == 0)
                {
                    Directory.Delete(nextTargetSubDir.FullName);
                }
            }
        }

        /// <summary>
        /// Processes the actual file
        /// </summary>
        /// <param name="file"></param>
        /// <param name="newDestination"></param>
        private void ProcessFile(FileInfo file, string newDestination)
        {
            //Don't upgrade if it is not a rvt file.
            stopProcess = false;
            // stopProcess is reset just above and becomes true only through the copy below or
            // SaveAsUnitSystem; only then is the file logged as upgraded and counted. Files with
            // any other extension pass through with no log line and no progress step.
            if (extensions.Contains(file.Extension) || file.Extension.Equals(Resources.ModelsGroupExtension))
            {
                try
                {
                    // ModelsGroupExtension files are copied rather than opened in Revit.
                    if (file.Extension.Equals(Resources.ModelsGroupExtension))
                    {
                        // Returning here, or when no partner is found, skips both the success path
                        // and the error path, so the progress bar does not move for this file.
                        if (!extensions.Contains(Resources.ExtensionRVT))
                        {
                            return;
                        }
                        bool isOnList = false;
                        // This searches the whole list rather than one folder, so a partner with
                        // the same reduced name in any scanned folder qualifies; the file itself
                        // is excluded by the extension test.
                        foreach (FileInfo modelfile in list)
                        {
                            if (modelfile.Name.Remove(modelfile.Name.Length - 4, 4).Equals(file.Name.Remove(file.Name.Length - 4, 4)))
                            {
                                if (!modelfile.Extension.Equals(file.Extension))
                                {
                                    isOnList = true;
                                    break;
                                }
                            }
                        }

                        if (!isOnList)
                        {
                            return;
                        }

                        string source = file.DirectoryName + @"\" + file.Name;
                        string destinationpath = newDestination + @"\" + file.Name;
                        bool overwriteexisting = true;
                        // The copy would overwrite an existing file, although TraverseAll has
                        // already skipped names present in the target.
                        File.Copy(source, destinationpath, overwriteexisting);
                        stopProcess = true;
                    }
                    else
                    {
                        // Opening and activating the model makes it the active document, which has
                        // to happen before the previously saved model is closed further down.
                        UIDocument uidoc = RevitCommandData.Application.OpenAndActivateDocument(file.FullName);
                        Document document = uidoc.Document;

                        //Initialize SaveAs Options.
                        var options = new SaveAsOptions();

                        //Set Compact chkOption.
                        if (compactProjectFile.Checked)
                        {
                            // Compact is set only when the box is checked; otherwise the
                            // SaveAsOptions default is kept.
                            options.Compact = true;
                        }

                        //Overwite the original file.
                        options.OverwriteExistingFile = true;

                        //Regenerate View Preview
                        document.GetDocumentPreviewSettings().ForceViewUpdate(true);

                        //Set Maximum Backup Copies chkOption.
                        options.MaximumBackups = 1;

                        //Regenerate View Preview
                        using (Transaction tRegenView = new Transaction(document, Resources.ActionRegenView))
                        {
                            // The preview update is wrapped in a transaction, as Revit requires
                            // for model changes made through the API, and is committed before any
                            // save.
                            tRegenView.Start();
                            CalviRix.Utils.UpdatePreviewView(document);
                            tRegenView.Commit();
                        }

                        // lastRvtDoc holds the document last saved by SaveAsUnitSystem; with the
                        // new file active it can be saved and closed, because Revit does not close
                        // the active document this way.
                        if (lastRvtDoc != null)
                        {
                            // this will close the last opened model, which was active during button click
                            lastRvtDoc.SaveAndClose();
                        }

                        // The output keeps the source file name, inside the target folder that
                        // matches the source folder.
                        string updatedPath = newDestination + @"\" + file.Name;
                        if (chkGenerateImperialMetric.Checked)
                        {
                            //create a variable for path to the metric version and path of imperial version
                            string pathMetric = AppendFilenameToPath(updatedPath, Resources.UnitSystemMetricPostfix);
                            string pathImperial = AppendFilenameToPath(updatedPath, Resources.UnitSystemImperialPostfix);

                            // In dual-unit mode, a copy is first saved in the model's current
                            // display system, then that copy is reopened, switched to the other
                            // system and saved again; if the first save left no file, the second
                            // step is skipped.
                            if (document.DisplayUnitSystem == DisplayUnit.METRIC)
                            {
                                SaveAsUnitSystem(uidoc, document, options, pathMetric, UnitSystem.Metric, false, string.Empty, string.Empty);

                                if (File.Exists(pathMetric))
                                {
                                    // Reopening the saved metric copy makes it the document for
                                    // the second SaveAsUnitSystem call, and the true flag applies
                                    // the postfix swap to its path.
                                    uidoc = RevitCommandData.Application.OpenAndActivateDocument(pathMetric);
                                    document = uidoc.Document;
                                    SaveAsUnitSystem(uidoc, document, options, pathImperial, UnitSystem.Imperial, true, Resources.UnitSystemMetricPostfix, Resources.UnitSystemImperialPostfix);
                                }
                            }
                            else
                            {
                                //path safe as inpercial first
                                SaveAsUnitSystem(uidoc, document, options, pathImperial, UnitSystem.Imperial, false, string.Empty, string.Empty);
                                //Open the file and convert it to metric
                                if (File.Exists(pathImperial))
                                {
                                    uidoc = RevitCommandData.Application.OpenAndActivateDocument(pathImperial);
                                    document = uidoc.Document;
                                    SaveAsUnitSystem(uidoc, document, options, pathMetric, UnitSystem.Metric, true, Resources.UnitSystemImperialPostfix, Resources.UnitSystemMetricPostfix);
                                }
                            }
                        }
                        else
                        {
                            // Single-file mode keeps the model's display system: METRIC maps to
                            // Metric and any other value to Imperial, and SaveAsUnitSystem still
                            // replaces the units with that system's defaults.
                            UnitSystem unitSystem = UnitSystem.Metric;
                            if (document.DisplayUnitSystem == DisplayUnit.METRIC)
                            {
                                unitSystem = UnitSystem.Metric;
                            }
                            else
                            {
                                unitSystem = UnitSystem.Imperial;
                            }
                            SaveAsUnitSystem(uidoc, document, options, updatedPath, unitSystem, false, string.Empty, string.Empty);
                        }
                    }

                    // Only a completed copy or save reaches this point with the flag set.
                    if (stopProcess)
                    {
                        string success = Resources.LogMsgUpgraded;
                        listErrorMsgs.Items.Add(Resources.LogSeparator + file.Name + success);
                        listErrorMsgs.TopIndex = listErrorMsgs.Items.Count - 1;
                        SWLogFile.WriteLine(file.FullName + success);
                        SWLogFile.Flush();
                        progressBar.PerformStep();
                        sucessCount++;
                    }
                }
                catch (Exception ex)
                {
                    // A failure while opening, saving or copying is kept for the end-of-run report
                    // and still advances the progress bar and the error count.
                    listOfError.Add(file.FullName + ResourceStrings.GetString(271245601) + ex.Message);
                    progressBar.PerformStep();
                    errorCount++;
                }
            }
        }

        /// <summary>
        /// Appends the extension to the filename before filepath.
        /// </summary>
        /// <param name="FilePath">The file path.</param>
        /// <param name="Extension">The extension.</param>
        /// <returns></returns>
        private static string AppendFilenameToPath(string FilePath, string Extension)
        {
            // Puts the text just before the extension: C:\Out\Door.rfa with "_X" gives
            // C:\Out\Door_X.rfa.
            string fileDirectory = Path.GetDirectoryName(FilePath);
            string fileName = Path.GetFileNameWithoutExtension(FilePath);
            string fileExtension = Path.GetExtension(FilePath);

            return Path.Combine(fileDirectory, fileName + Extension + fileExtension);
        }

        /// <summary>
        /// Saves the as unit system.
        /// </summary>
        /// <param name="uidoc">The uidoc.</param>
        /// <param name="doc">The doc.</param>
        /// <param name="options">The options.</param>
        /// <param name="path">The path.</param>
        /// <param name="unitSystem">The unit system.</param>
        /// <param name="deletePathFirst">if set to <c>true</c> [delete path first].</param>
        /// <param name="oldPostfix">The old postfix</param>
        /// <param name="newPostfix">The new postfix</param>
        private void SaveAsUnitSystem(UIDocument uidoc, Document doc, SaveAsOptions options, string path, UnitSystem unitSystem, bool deletePathFirst, string oldPostfix, string newPostfix)
        {
            // The new units and the family parameter value are set in one transaction that is
            // committed before SaveAs.
            using (Transaction t = new Transaction(doc, Resources.ActionSetUnits))
            {
                t.Start();

                doc.GetUnits();
                // new Units(unitSystem) starts from that system's default settings, which then
                // replace the document's units as a whole.
                Units units = new Units(unitSystem);
                doc.SetUnits(units);

                // Only family documents are checked for the parameter named by
                // Resources.ShowAnchors; get_Parameter returns null when the family has no such
                // parameter, and then no value is set.
                FamilyParameter fp = doc.IsFamilyDocument ? doc.FamilyManager.get_Parameter(Resources.ShowAnchors) : null;

                if ((fp != null))
                {
                    // Imperial sets the parameter to 0, and any other system sets it to 1.
                    if (unitSystem == UnitSystem.Imperial)
                    {
                        doc.FamilyManager.Set(fp, 0);
                    }
                    else
                    {
                        doc.FamilyManager.Set(fp, 1);
                    }
                }

                t.Commit();
            }

            if (deletePathFirst)
            {
                // Replace acts on the whole path string, so every occurrence of oldPostfix,
                // including any inside folder names, becomes newPostfix.
                path = path.Replace(oldPostfix, newPostfix);
            }

            // SaveAs uses the options built by the caller, so the overwrite, compact and backup
            // settings from ProcessFile apply to every copy.
            doc.SaveAs(path, options);
            // The saved document is remembered so that the next ProcessFile call can save and
            // close it once another file is active; stopProcess marks the current file as a
            // success.
            lastRvtDoc = uidoc;
            stopProcess = true;
            // The preview pass reopens the path that was just saved.
            UpdatePreviewViews(path);
        }

        /// <summary>
        /// Updates the preview views.
        /// </summary>
        /// <param name="path">The path.</param>
        private void UpdatePreviewViews(string path)
        {
            // Opening and activating the saved path gives the document whose active view is then
            // matched against its open UI views.
            UIDocument uidoc = RevitCommandData.Application.OpenAndActivateDocument(path);
            Document doc = uidoc.Document;
            Autodesk.Revit.DB.View activeView = doc.ActiveView;

            foreach (UIView uiView in uidoc.GetOpenUIViews())
            {
                // Only the UI view showing the active view is zoomed; if none matches, nothing is
                // regenerated or saved.
                if (uiView.ViewId.Equals(activeView.Id))
                {
                    using (Transaction t = new Transaction(doc))
                    {
                        // The transaction gets its name at Start because it was constructed
                        // without one.
                        t.Start(Resources.ActionUpdatePreviewView);
                        uiView.ZoomToFit();
                        doc.Regenerate();
                        CalviRix.Utils.UpdatePreviewView(doc);
                        t.Commit();
                    }
                    // Saving after the commit writes the refreshed view and preview to the file;
                    // break stops after the first match.
                    doc.Save();
                    break;
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose, not from a finalizer, before the
            // base form releases its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.destinationBrowseButton = new System.Windows.Forms.Button();
            this.sourceTextBox = new System.Windows.Forms.TextBox();
            this.sourcePathGroup = new System.Windows.Forms.GroupBox();
            this.destinationPathGroup = new System.Windows.Forms.GroupBox();
            this.destinationPathBrowseButton = new System.Windows.Forms.Button();
            this.destinationTextBox = new System.Windows.Forms.TextBox();
            this.upgradeButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.listErrorMsgs = new System.Windows.Forms.ListBox();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.filterGroup = new System.Windows.Forms.GroupBox();
            this.filterGroups = new System.Windows.Forms.CheckBox();
            this.filterFamilies = new System.Windows.Forms.CheckBox();
            this.filterDependents = new System.Windows.Forms.CheckBox();
            this.compactProjectFile = new System.Windows.Forms.CheckBox();
            this.CleanupBackupFiles = new System.Windows.Forms.CheckBox();
            this.chkGenerateImperialMetric = new System.Windows.Forms.CheckBox();
            this.sourcePathGroup.SuspendLayout();
            this.destinationPathGroup.SuspendLayout();
            this.filterGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // destinationBrowseButton
            // 
            this.destinationBrowseButton.Location = new System.Drawing.Point(331, 17);
            this.destinationBrowseButton.Name = "destinationBrowseButton";
            this.destinationBrowseButton.Size = new System.Drawing.Size(75, 24);
            this.destinationBrowseButton.TabIndex = 0;
            this.destinationBrowseButton.Text = "Browse";
            this.destinationBrowseButton.UseVisualStyleBackColor = true;
            this.destinationBrowseButton.Click += new System.EventHandler(this.destinationBrowseButton_Click);
            // 
            // sourceTextBox
            // 
            this.sourceTextBox.Location = new System.Drawing.Point(6, 19);
            this.sourceTextBox.Name = "sourceTextBox";
            this.sourceTextBox.Size = new System.Drawing.Size(320, 20);
            this.sourceTextBox.TabIndex = 1;
            // 
            // sourcePathGroup
            // 
            this.sourcePathGroup.Controls.Add(this.sourceTextBox);
            this.sourcePathGroup.Controls.Add(this.destinationBrowseButton);
            this.sourcePathGroup.Location = new System.Drawing.Point(10, 11);
            this.sourcePathGroup.Name = "sourcePathGroup";
            this.sourcePathGroup.Size = new System.Drawing.Size(415, 53);
            this.sourcePathGroup.TabIndex = 2;
            this.sourcePathGroup.TabStop = false;
            this.sourcePathGroup.Text = "Source File Locations";
            // 
            // destinationPathGroup
            // 
            this.destinationPathGroup.Controls.Add(this.destinationPathBrowseButton);
            this.destinationPathGroup.Controls.Add(this.destinationTextBox);
            this.destinationPathGroup.Location = new System.Drawing.Point(10, 70);
            this.destinationPathGroup.Name = "destinationPathGroup";
            this.destinationPathGroup.Size = new System.Drawing.Size(415, 58);
            this.destinationPathGroup.TabIndex = 3;
            this.destinationPathGroup.TabStop = false;
            this.destinationPathGroup.Text = "Upgraded Files Save Location";
            // 
            // destinationPathBrowseButton
            // 
            this.destinationPathBrowseButton.Location = new System.Drawing.Point(332, 23);
            this.destinationPathBrowseButton.Name = "destinationPathBrowseButton";
            this.destinationPathBrowseButton.Size = new System.Drawing.Size(75, 24);
            this.destinationPathBrowseButton.TabIndex = 1;
            this.destinationPathBrowseButton.Text = "Browse";
            this.destinationPathBrowseButton.UseVisualStyleBackColor = true;
            this.destinationPathBrowseButton.Click += new System.EventHandler(this.destinationPathBrowseButton_Click);
            // 
            // destinationTextBox
            // 
            this.destinationTextBox.Location = new System.Drawing.Point(6, 24);
            this.destinationTextBox.Name = "destinationTextBox";
            this.destinationTextBox.Size = new System.Drawing.Size(320, 20);
            this.destinationTextBox.TabIndex = 0;
            // 
            // upgradeButton
            // 
            this.upgradeButton.Location = new System.Drawing.Point(261, 411);
            this.upgradeButton.Name = "upgradeButton";
            this.upgradeButton.Size = new System.Drawing.Size(75, 24);
            this.upgradeButton.TabIndex = 4;
            this.upgradeButton.Text = "Upgrade";
            this.upgradeButton.UseVisualStyleBackColor = true;
            this.upgradeButton.Click += new System.EventHandler(this.upgradeButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(350, 411);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 24);
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Text = "Close";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // listErrorMsgs
            // 
            this.listErrorMsgs.FormattingEnabled = true;
            this.listErrorMsgs.HorizontalScrollbar = true;
            this.listErrorMsgs.Location = new System.Drawing.Point(10, 229);
            this.listErrorMsgs.Name = "listErrorMsgs";
            this.listErrorMsgs.ScrollAlwaysVisible = true;
            this.listErrorMsgs.Size = new System.Drawing.Size(416, 147);
            this.listErrorMsgs.TabIndex = 6;
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(10, 382);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(415, 23);
            this.progressBar.TabIndex = 7;
            // 
            // filterGroup
            // 
            this.filterGroup.Controls.Add(this.filterGroups);
            this.filterGroup.Controls.Add(this.filterFamilies);
            this.filterGroup.Controls.Add(this.filterDependents);
            this.filterGroup.Location = new System.Drawing.Point(10, 134);
            this.filterGroup.Name = "filterGroup";
            this.filterGroup.Size = new System.Drawing.Size(235, 48);
            this.filterGroup.TabIndex = 8;
            this.filterGroup.TabStop = false;
            this.filterGroup.Text = "Include File Types";
            // 
            // filterGroups
            // 
            this.filterGroups.AutoSize = true;
            this.filterGroups.Location = new System.Drawing.Point(161, 23);
            this.filterGroups.Name = "filterGroups";
            this.filterGroups.Size = new System.Drawing.Size(48, 17);
            this.filterGroups.TabIndex = 2;
            this.filterGroups.Text = "RTE";
            this.filterGroups.UseVisualStyleBackColor = true;
            // 
            // filterFamilies
            // 
            this.filterFamilies.AutoSize = true;
            this.filterFamilies.Checked = true;
            this.filterFamilies.CheckState = System.Windows.Forms.CheckState.Checked;
            this.filterFamilies.Location = new System.Drawing.Point(92, 23);
            this.filterFamilies.Name = "filterFamilies";
            this.filterFamilies.Size = new System.Drawing.Size(47, 17);
            this.filterFamilies.TabIndex = 1;
            this.filterFamilies.Text = "RVT";
            this.filterFamilies.UseVisualStyleBackColor = true;
            // 
            // filterDependents
            // 
            this.filterDependents.AutoSize = true;
            this.filterDependents.Checked = true;
            this.filterDependents.CheckState = System.Windows.Forms.CheckState.Checked;
            this.filterDependents.Location = new System.Drawing.Point(20, 23);
            this.filterDependents.Name = "filterDependents";
            this.filterDependents.Size = new System.Drawing.Size(48, 17);
            this.filterDependents.TabIndex = 0;
            this.filterDependents.Text = "RFA";
            this.filterDependents.UseVisualStyleBackColor = true;
            // 
            // compactProjectFile
            // 
            this.compactProjectFile.AutoSize = true;
            this.compactProjectFile.Checked = true;
            this.compactProjectFile.CheckState = System.Windows.Forms.CheckState.Checked;
            this.compactProjectFile.Location = new System.Drawing.Point(318, 157);
            this.compactProjectFile.Name = "compactProjectFile";
            this.compactProjectFile.Size = new System.Drawing.Size(95, 17);
            this.compactProjectFile.TabIndex = 9;
            this.compactProjectFile.Text = "Compact file";
            this.compactProjectFile.UseVisualStyleBackColor = true;
            // 
            // CleanupBackupFiles
            // 
            this.CleanupBackupFiles.AutoSize = true;
            this.CleanupBackupFiles.Checked = true;
            this.CleanupBackupFiles.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CleanupBackupFiles.Location = new System.Drawing.Point(10, 411);
            this.CleanupBackupFiles.Name = "CleanupBackupFiles";
            this.CleanupBackupFiles.Size = new System.Drawing.Size(184, 17);
            this.CleanupBackupFiles.TabIndex = 10;
            this.CleanupBackupFiles.Text = "Delete backup if only 1 exists";
            this.CleanupBackupFiles.UseVisualStyleBackColor = true;
            // 
            // chkGenerateImperialMetric
            // 
            this.chkGenerateImperialMetric.AutoSize = true;
            this.chkGenerateImperialMetric.Location = new System.Drawing.Point(16, 198);
            this.chkGenerateImperialMetric.Name = "chkGenerateImperialMetric";
            this.chkGenerateImperialMetric.Size = new System.Drawing.Size(225, 17);
            this.chkGenerateImperialMetric.TabIndex = 11;
            this.chkGenerateImperialMetric.Text = "Generate Imperial and Metric Files";
            this.chkGenerateImperialMetric.UseVisualStyleBackColor = true;
            // 
            // UpgraderForm
            // 
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(446, 446);
            this.Controls.Add(this.chkGenerateImperialMetric);
            this.Controls.Add(this.CleanupBackupFiles);
            this.Controls.Add(this.compactProjectFile);
            this.Controls.Add(this.filterGroup);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.listErrorMsgs);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.upgradeButton);
            this.Controls.Add(this.destinationPathGroup);
            this.Controls.Add(this.sourcePathGroup);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpgraderForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Upgrade Revit Files to 20XX";
            this.sourcePathGroup.ResumeLayout(false);
            this.sourcePathGroup.PerformLayout();
            this.destinationPathGroup.ResumeLayout(false);
            this.destinationPathGroup.PerformLayout();
            this.filterGroup.ResumeLayout(false);
            this.filterGroup.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// The control fields are created and placed in InitializeComponent;
        /// destinationBrowseButton sits in sourcePathGroup and fills sourceTextBox.
        /// </summary>
        private Button destinationBrowseButton;
        private System.Windows.Forms.TextBox sourceTextBox;
        private GroupBox sourcePathGroup;
        private GroupBox destinationPathGroup;
        private Button destinationPathBrowseButton;
        private System.Windows.Forms.TextBox destinationTextBox;
        private Button upgradeButton;
        private Button cancelButton;
        private IContainer components;
        private ListBox listErrorMsgs;
        private ProgressBar progressBar;
        private GroupBox filterGroup;
        private CheckBox filterGroups;
        private CheckBox filterFamilies;
        private CheckBox filterDependents;
        private CheckBox compactProjectFile;
        /// <summary>
        /// These two check boxes are public, unlike the other controls, so code outside the form
        /// can read or set them before or after a run.
        /// </summary>
        public CheckBox CleanupBackupFiles;
        public CheckBox chkGenerateImperialMetric;
    }
}
