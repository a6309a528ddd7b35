using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CalviRix;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

namespace ALVOTIX.RevitFileUpgrader.Forms
{
	/// <summary>
	/// Summary description for Upgrader Form.
	/// </summary>
	public class UpgraderForm : System.Windows.Forms.Form
	{
		private ExternalCommandData m_CommandData;
		private int m_ErrorFileCount = 0;
    private int m_SuccessFileCount = 0;

    private System.Windows.Forms.TextBox txtBackupPath;
		private System.Windows.Forms.TextBox txtUpgradePath;
		private ProgressBar m_Progress;
		private Button btnUpgrade;
		private Button btnCancel;
		private Button btnBackupPath;
		private Button btnUpgradePath;
		private CheckBox chkLocalFiles;

    private CheckBox chkRequireTimestampDifference;
    private CheckBox chkDuoVia; 


    private GroupBox grpDataSource;
		private GroupBox grpBackupPath;
		private GroupBox grpOutputFiles;
    private ListBox lbxResults;
    private CheckBox chkCloudModels;
    private IList<string> errorMessages = new List<string>();
    private IList<FileInfo> lstBakFiles = new List<FileInfo>();
    private ArrayList optionalCheckSelected = new ArrayList();
    private UIDocument _uidoc = null;
    private System.IO.StreamWriter logWriter = null;
    public System.Windows.Forms.CheckBox CleanupBackupFiles;
    public System.Windows.Forms.CheckBox chkGenerateImperialMetric;
    bool upgradeDoc = false;
    bool m_UserCanceled = false;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

		public UpgraderForm(ExternalCommandData commandData)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			ControlFontUpdater.ApplyFont(this, StringTable.Get(1896785838));
			m_CommandData = commandData;
			_uidoc = null;
		}

		/// <summary>
		/// Used to determine if a file of a given name resides within a given directoy
		/// </summary>
		private bool FileExists( DirectoryInfo directoryToSearch, FileInfo fileToSearchFor )
		{
			// There seems to be no easy way to check for existence of a file, with extension, in a directory, so just
			// loop throug all of the files in the directory looking for a match, if found return true, else false
			FileInfo[] fileList = directoryToSearch.GetFiles();
			foreach ( FileInfo file in fileList )
      {
        if (file.Name.Equals(fileToSearchFor.Name))
          return true;
      }
			return false;
		}

		private void OnbtnBackupPath_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog saveDlg = new FolderBrowserDialog();
			
			saveDlg.ShowNewFolderButton = true;
			saveDlg.Description = "Select backup directory";
			saveDlg.ShowDialog(this);

			txtBackupPath.Text = saveDlg.SelectedPath;
		}

    private void OnbtnUpgradePath_Click(object sender, EventArgs e)
    {
      FolderBrowserDialog saveDlg = new FolderBrowserDialog();

			saveDlg.ShowNewFolderButton = false;
			saveDlg.Description = "Select folder to upgrade rfa files";
			saveDlg.ShowDialog(this);

			txtUpgradePath.Text = saveDlg.SelectedPath;
		}

		private void OnbtnUpgrade_Click(object sender, EventArgs e)
		{
      string dir;

      if (txtUpgradePath.Text == string.Empty)
      {
        TaskDialog.Show(PluginStringResources.DirectorySelection, PluginStringResources.NoUpgradeDirectorySelected);
      }
      else if (txtBackupPath.Text == string.Empty)
      {
        TaskDialog.Show(PluginStringResources.DirectorySelection, PluginStringResources.NoBackupDirectorySelected);
      }
      else if (txtUpgradePath.Text == txtBackupPath.Text)
      {
        TaskDialog.Show(PluginStringResources.DirectorySelection, PluginStringResources.BackupDirCannotMatch);
      }
      else if (txtBackupPath.Text.Contains(txtUpgradePath.Text))
      {
        TaskDialog.Show(PluginStringResources.DirectorySelection, PluginStringResources.BackupDirCannotBeSub);
      }
      else
      {
        m_SuccessFileCount = 0;
        m_ErrorFileCount = 0;
        optionalCheckSelected.Clear();

        if (this.chkLocalFiles.Checked)
        {
          optionalCheckSelected.Add(PluginStringResources.FileExtensionRvt);
        }

        if (chkCloudModels.Checked)
        {
          optionalCheckSelected.Add(PluginStringResources.FileExtensionRfa);
        }

        if (chkDuoVia.Checked)
        {
          optionalCheckSelected.Add(PluginStringResources.FileExtensionObj);
        }

        if (optionalCheckSelected.Count == 0)
        {
          TaskDialog.Show(PluginStringResources.MessageBoxTitleCloudCentralSource, PluginStringResources.AtLeastOne);
        }
        else if (txtUpgradePath.Text.Length > 0 && txtBackupPath.Text.Length > 0)
        {
          DirectoryInfo checkUpgradeDir = new DirectoryInfo(txtUpgradePath.Text);
          DirectoryInfo checkBackupDir = new DirectoryInfo(txtBackupPath.Text);

          if (!checkUpgradeDir.Exists)
          {
            txtUpgradePath.Text = String.Empty;
          }
          else if (!checkBackupDir.Exists)
          {
            txtBackupPath.Text = String.Empty;
          }
          else if (checkUpgradeDir.GetFiles(PluginStringResources.FileExtension, SearchOption.AllDirectories).Count() == 0)
          {
            TaskDialog.Show(PluginStringResources.DirectorySelection, PluginStringResources.NoRFANoFilesFound);
          }
          else
          {
            dir = DateTime.Now.ToString();
            foreach (char c in System.IO.Path.GetInvalidFileNameChars())
              dir = dir.Replace(c, '_');
            //INSTANTIATE OUR STREAM WRITER
            logWriter = System.IO.File.CreateText(txtBackupPath.Text + "\\Upgrade Log - " + dir + ".txt");

            lbxResults.Items.Clear();
            lstBakFiles.Clear();
            m_Progress.Minimum = 1;
            SearchOption o = SearchOption.AllDirectories;
            List<FileInfo> files = Utils.GetFamilyFiles(checkUpgradeDir, o);
            CheckForCategoryAndTemplateFiles(checkUpgradeDir, true);

            List<FileInfo> lstFileInfo = new List<FileInfo>(files);
            foreach (FileInfo fi in lstFileInfo)
            {
              lstBakFiles.Add(fi);
            }

            if (lstBakFiles.Count == 0)
            {
              TaskDialog.Show(PluginStringResources.DirectorySelection, PluginStringResources.NoProjectFilesFound);
            }
            else
            {
              m_Progress.Maximum = lstBakFiles.Count;
              m_Progress.Value = 1;
              m_Progress.Step = 1;

              TraverseAll(new DirectoryInfo(txtUpgradePath.Text), new DirectoryInfo(txtBackupPath.Text));

              //ADD ALL ERRORS TO LOG
              if (m_ErrorFileCount.Equals(0) && m_SuccessFileCount.Equals(0))
              {
                dir = "The operation has completed without any files to upgrade.";
                TaskDialog.Show(PluginStringResources.MessageBoxTitleCloudCentralSourceComplete, dir);
                logWriter.WriteLine(dir);
                logWriter.Flush();
              }
              else
              {
                if (errorMessages.Count > 0)
                {
                  dir = "The operation has found some errors. Please see the results below:";
                  logWriter.WriteLine("-------------------------------------------------------------------");
                  logWriter.WriteLine(dir);
                  logWriter.WriteLine("-------------------------------------------------------------------");
                  logWriter.Flush();

                  lbxResults.Items.Add("-------------------------------------------------------------------");
                  lbxResults.Items.Add(dir);
                  lbxResults.Items.Add("-------------------------------------------------------------------");
                  lbxResults.TopIndex = lbxResults.Items.Count - 1;

                  foreach (string errorMsg in errorMessages)
                  {
                    logWriter.WriteLine(errorMsg);
                    lbxResults.Items.Add("-------------------------------------------------------------------" + errorMsg);
                    lbxResults.TopIndex = lbxResults.Items.Count - 1;
                  }

                  errorMessages.Clear();
                  logWriter.Flush();
                }

                TaskDialog errorDialog = new TaskDialog(PluginStringResources.MessageBoxTitleCloudCentralSourceComplete);
                errorDialog.MainInstruction = m_SuccessFileCount + PluginStringResources.FileSuccessfulUpgrade + (m_SuccessFileCount + m_ErrorFileCount) + PluginStringResources.FileProcessedSuccessfully;
                errorDialog.MainContent = PluginStringResources.LogFileIsIn + txtBackupPath.Text;
                errorDialog.Show();
              }

              m_Progress.Value = 1;

              logWriter.Close();
              logWriter.Dispose();
            }
          }
        }
      }

      if (CleanupBackupFiles.Checked && Directory.Exists(txtBackupPath.Text))
      {
        var d = new DirectoryInfo(txtBackupPath.Text);
        var o = SearchOption.AllDirectories;
        Utils.CleanupBackupFiles(d,o);
      }
    }

    /// <summary>
    /// Collects the files selected for upgrade from the passed in directory
    /// (on the first run only) and from its accessible subdirectories,
    /// then continues recursively. Protected directories are logged.
    /// </summary>
    /// <param name="passedDirectory"></param>
    private void CheckForCategoryAndTemplateFiles(DirectoryInfo passedDirectory, bool firstRun)
    {
      try
      {
        if (firstRun)
        {
          foreach (var file in passedDirectory.GetFiles())
          {
            if (IsNotBackupFile(file) && (optionalCheckSelected.Contains(file.Extension) || file.Extension.Equals(PluginStringResources.FileExtensionTxt)))
            {
              if (file.Extension.Equals(PluginStringResources.FileExtensionTxt))
              {
                if (optionalCheckSelected.Contains(PluginStringResources.FileExtensionRvt))
                  foreach (FileInfo f in passedDirectory.GetFiles())
                    if (f.Name.Remove(f.Name.Length - 4, 4).Equals(file.Name.Remove(file.Name.Length - 4, 4)) && !f.Extension.Equals(file.Extension))
                    {
                      lstBakFiles.Add(file);
                      break;
                    }
              }
              else
                lstBakFiles.Add(file);
            }
          }
        }

        foreach (DirectoryInfo d in passedDirectory.GetDirectories())
        {
          if (d.GetAccessControl().AreAccessRulesProtected == false)
          {
            foreach (var file in d.GetFiles())
            {
              if (IsNotBackupFile(file) && (optionalCheckSelected.Contains(file.Extension) || file.Extension.Equals(PluginStringResources.FileExtensionTxt)))
              {
                if (file.Extension.Equals(PluginStringResources.FileExtensionTxt))
                {
                  if (optionalCheckSelected.Contains(PluginStringResources.FileExtensionRvt))
                    foreach (FileInfo f in d.GetFiles())
                      if (f.Name.Remove(f.Name.Length - 4, 4).Equals(file.Name.Remove(file.Name.Length - 4, 4)) && !f.Extension.Equals(file.Extension))
                      {
                        lstBakFiles.Add(file);
                        break;
                      }
                }
                else
                  lstBakFiles.Add(file);
              }
            }

            CheckForCategoryAndTemplateFiles(d, false);
          }
          else
          {
            string protectedItem = PluginStringResources.AccessRulesProtected;
            logWriter.WriteLine(PluginStringResources.DashedLine);
            logWriter.WriteLine(PluginStringResources.Directory + d.FullName + protectedItem);
            logWriter.WriteLine(PluginStringResources.DashedLine);
            logWriter.Flush();
            lbxResults.Items.Add(PluginStringResources.DashedLine);
            lbxResults.Items.Add(PluginStringResources.Directory + d.FullName + protectedItem);
            lbxResults.Items.Add(PluginStringResources.DashedLine);
            lbxResults.TopIndex = lbxResults.Items.Count - 1;
          }
        }
      }
      catch (Exception e)
      {
        logWriter.WriteLine(PluginStringResources.DashedLine);
        logWriter.WriteLine(PluginStringResources.MessageUnExpected + e.Message);
        logWriter.WriteLine(PluginStringResources.DashedLine);
        logWriter.Flush();
      }
    }

    private bool IsNotBackupFile(FileInfo file)
    {
      bool isFileNotBackup = Utils.IsNotBackupFile(file);
      return isFileNotBackup;
    }

    public void TraverseAll(DirectoryInfo source, DirectoryInfo target)
    {
      //make sure that target path exists
      Application.DoEvents();

      string errorReason;

      if (!Directory.Exists(target.FullName))
      {
        Directory.CreateDirectory(target.FullName);
      }

      //traverse all files
      foreach (FileInfo file in source.GetFiles())
      {
        Application.DoEvents();
        if (m_UserCanceled == false)
        {
          if (file.GetAccessControl().AreAccessRulesProtected == false)
          {
            if (IsNotBackupFile(file))
            {
              if (FileExists(target, file))
              {
                errorReason = "File already exists in backup directory";
                logWriter.WriteLine(PluginStringResources.DashedLine);
                logWriter.WriteLine(PluginStringResources.Directory + target.FullName + @"\" + file.Name + PluginStringResources.FileLogEntry + errorReason);
                logWriter.WriteLine(PluginStringResources.DashedLine);
                logWriter.Flush();
                lbxResults.Items.Add(PluginStringResources.Divider);
                lbxResults.Items.Add(PluginStringResources.Directory + target.FullName + @"\" + file.Name + PluginStringResources.FileLogEntry + errorReason);
                lbxResults.Items.Add(PluginStringResources.Divider);
                lbxResults.TopIndex = lbxResults.Items.Count - 1;
              }
              else
              {
                UpgradeTheDocument(file, target.FullName);
              }
            }
          }
          else
          {
            errorReason = PluginStringResources.AccessRulesProtected;
						logWriter.WriteLine(PluginStringResources.Divider);
            logWriter.WriteLine(PluginStringResources.Directory + file.FullName + errorReason);
            logWriter.WriteLine(PluginStringResources.Divider);
            logWriter.Flush();
            lbxResults.Items.Add(PluginStringResources.DashedLine);
            lbxResults.Items.Add(PluginStringResources.Directory + file.FullName + errorReason);
            lbxResults.Items.Add(PluginStringResources.DashedLine);
            lbxResults.TopIndex = lbxResults.Items.Count - 1;
          }
        }
      }

      Application.DoEvents();
      //traverse all folders
      foreach (DirectoryInfo diSourceSubDir in source.GetDirectories())
      {
        DirectoryInfo nextTargetSubDir = target.CreateSubdirectory(diSourceSubDir.Name);
        TraverseAll(diSourceSubDir, nextTargetSubDir);


        //if subfolder found no files or folders -> remove it, otherwise
        //if in that folder was only folders thatn contain none if the 
        //files that were upgraded -> also delete the folder
        if ((nextTargetSubDir.GetFiles()).Count() == 0 &&
            (nextTargetSubDir.GetDirectories()).Count() == 0)
        {
          Directory.Delete(nextTargetSubDir.FullName);
        }
      }
		}

    private void UpgradeTheDocument(FileInfo fileInfo, string target)
    {
      upgradeDoc = false;
      if (optionalCheckSelected.Contains(fileInfo.Extension) || fileInfo.Extension.Equals(PluginStringResources.FileExtensionTxt))
      {
        try
        {
          if (fileInfo.Extension.Equals(PluginStringResources.FileExtensionTxt))
          {
            if (optionalCheckSelected.Contains(PluginStringResources.FileExtensionRvt))
            {
              bool hasMatchingFile = false;
              foreach (FileInfo txtFile in lstBakFiles)
              {
                if (txtFile.Name.Remove(txtFile.Name.Length - 4, 4).Equals(fileInfo.Name.Remove(fileInfo.Name.Length - 4, 4)) && !txtFile.Extension.Equals(fileInfo.Extension))
                {
                  hasMatchingFile = true;
                  break;
                }
              }

              if (hasMatchingFile)
              {
                File.Copy((fileInfo.DirectoryName + @"\" + fileInfo.Name), target + @"\" + fileInfo.Name, true);
                upgradeDoc = true;
              }
            }
          }

          else //IF IT'S THE REQUIRED FILE
          {
            UIDocument uiDoc = m_CommandData.Application.OpenAndActivateDocument(fileInfo.FullName);
            Document document = uiDoc.Document;

            SaveAsOptions recordOptions = new SaveAsOptions();
            if (chkRequireTimestampDifference.Checked)
            {
              recordOptions.Compact = true;
            }

            recordOptions.OverwriteExistingFile = true;
            DocumentPreviewSettings previewSettings = document.GetDocumentPreviewSettings();
            previewSettings.ForceViewUpdate(true);
            recordOptions.MaximumBackups = 1;
            using (Transaction t = new Transaction(document, "CloudCentralSourceRevitFileUpgrader"))
            {
              t.Start();
              //Updating the 3D view 
              Utils.UpdatePreviewView(document);
              t.Commit();
            }

            if (_uidoc != null)
              _uidoc.SaveAndClose();

            String saveFileName = target + @"\" + fileInfo.Name;
            if (chkGenerateImperialMetric.Checked)
            {
              string fileName = GetChangeableFile(saveFileName, PluginStringResources.MetricExtension);
              string filenName = GetChangeableFile(saveFileName, PluginStringResources.ImperialExtension);

              if (document.DisplayUnitSystem == DisplayUnit.METRIC)
              {
                SaveAsFileOrFamily(uiDoc, document, recordOptions, fileName, UnitSystem.Metric, false, string.Empty, string.Empty);

                if (File.Exists(fileName))
                {
                  uiDoc = m_CommandData.Application.OpenAndActivateDocument(fileName);
                  document = uiDoc.Document;

                  SaveAsFileOrFamily(uiDoc, document, recordOptions, filenName, UnitSystem.Imperial, true, PluginStringResources.MetricExtension, PluginStringResources.ImperialExtension);
                }
              }
              else
              {
                SaveAsFileOrFamily(uiDoc, document, recordOptions, filenName, UnitSystem.Imperial, false, string.Empty, string.Empty);

                if (File.Exists(filenName))
                {
                  uiDoc = m_CommandData.Application.OpenAndActivateDocument(filenName);
                  document = uiDoc.Document;

                  SaveAsFileOrFamily(uiDoc, document, recordOptions, fileName, UnitSystem.Metric, true, PluginStringResources.ImperialExtension, PluginStringResources.MetricExtension);
                }
              }
		        }
		        else
		        {
				      UnitSystem useUnits = UnitSystem.Metric;
				      if (document.DisplayUnitSystem == DisplayUnit.METRIC)
				      {
					      useUnits = UnitSystem.Metric;
				      }
				      else
				      {
					      useUnits = UnitSystem.Imperial;
				      }

				      SaveAsFileOrFamily(uiDoc, document, recordOptions, saveFileName, useUnits, false, string.Empty, string.Empty);
              }
          }

          if (upgradeDoc)
          {
            string message = PluginStringResources.UpgradedToRevit2023;
            lbxResults.Items.Add("-------------------------------------------------------------------" + fileInfo.Name + message);
            lbxResults.TopIndex = lbxResults.Items.Count - 1;

            logWriter.WriteLine(fileInfo.FullName + message);
						logWriter.Flush();

            m_Progress.PerformStep();
						m_SuccessFileCount++;
          }
        }
        catch (Exception e)
        {
          errorMessages.Add(fileInfo.FullName + PluginStringResources.ProcessingFileException + e.Message);
          m_Progress.PerformStep();
          m_ErrorFileCount++;
        }
      }
    }

		private static string GetChangeableFile(string source, String addOn)
    {
      string strdirectoryName = Path.GetDirectoryName(source);
      string filename = Path.GetFileNameWithoutExtension(source);
      string fileExtension = Path.GetExtension(source);
      string returnValue = Path.Combine(strdirectoryName, filename + addOn + fileExtension);
      return returnValue;
    }

    private void SaveAsFileOrFamily(UIDocument uiDocument, Document doc,
        SaveAsOptions recordOptions, string source, UnitSystem useUnits, Boolean doAdditionalReplace,
        String strToReplace, String strReplacement)
    {
	    using (Transaction descOverride = new Transaction(doc, PluginStringResources.TransactionCloudCentralSource))
      {
        descOverride.Start();

        doc.GetUnits();
        Units revitUnits = new Units(useUnits);

        doc.SetUnits(revitUnits);

        FamilyParameter parameter = doc.IsFamilyDocument ? doc.FamilyManager.get_Parameter(PluginStringResources.DescriptionMetricImperial) : null;
        
        if (parameter != null)
        {
            if (useUnits == UnitSystem.Imperial)
              doc.FamilyManager.Set(parameter, 0);
            else
              doc.FamilyManager.Set(parameter, 1);
        }

        descOverride.Commit();
      }

      if (doAdditionalReplace)
        source = source.Replace(strToReplace, strReplacement);
        
      doc.SaveAs(source, recordOptions);

      _uidoc = uiDocument;
      upgradeDoc = true;
      ChangeViewType(source);
    }

    private void ChangeViewType(String filePath)
    {
      UIDocument uidoc = m_CommandData.Application.OpenAndActivateDocument(filePath);
      Document doc = uidoc.Document;

      Autodesk.Revit.DB.View curView = doc.ActiveView;
      UIView cV = null;

      var collViews = uidoc.GetOpenUIViews();
      foreach (var uiView in collViews)
      {
        if (uiView.ViewId.Equals(curView.Id))
        {
	        using (var trans = new Transaction(doc))
	        {
		        trans.Start("Zoom to Fit View");
		        cV = uiView;
		        cV.ZoomToFit();
		        doc.Regenerate();
		        //Updating the 3D view 
		        Utils.UpdatePreviewView(doc);
		        trans.Commit();
	        }

          doc.Save();
          break;
        }
      }
    }

    protected override void Dispose(bool disposing)
    {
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
			this.btnBackupPath = new System.Windows.Forms.Button();
      this.txtUpgradePath = new System.Windows.Forms.TextBox();
			this.grpBackupPath = new System.Windows.Forms.GroupBox();
			this.grpDataSource = new System.Windows.Forms.GroupBox();
			this.btnUpgradePath = new System.Windows.Forms.Button();
			this.txtBackupPath = new System.Windows.Forms.TextBox();
      this.btnUpgrade = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
			this.lbxResults = new System.Windows.Forms.ListBox();
      this.m_Progress = new System.Windows.Forms.ProgressBar();
			this.grpOutputFiles = new System.Windows.Forms.GroupBox();
      this.chkDuoVia = new System.Windows.Forms.CheckBox();
			this.chkLocalFiles = new System.Windows.Forms.CheckBox();
			this.chkCloudModels = new System.Windows.Forms.CheckBox();
      this.chkRequireTimestampDifference = new System.Windows.Forms.CheckBox();
			this.CleanupBackupFiles = new System.Windows.Forms.CheckBox();
			this.chkGenerateImperialMetric = new System.Windows.Forms.CheckBox();
			this.grpBackupPath.SuspendLayout();
			this.grpDataSource.SuspendLayout();
			this.grpOutputFiles.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnBackupPath
			// 
			this.btnBackupPath.Location = new System.Drawing.Point(331, 17);
			this.btnBackupPath.Name = "btnBackupPath";
			this.btnBackupPath.Size = new System.Drawing.Size(75, 24);
			this.btnBackupPath.TabIndex = 0;
			this.btnBackupPath.Text = "Browse";
			this.btnBackupPath.UseVisualStyleBackColor = true;
			this.btnBackupPath.Click += new System.EventHandler(this.OnbtnUpgradePath_Click);
			// 
			// txtUpgradePath
			// 
			this.txtUpgradePath.Location = new System.Drawing.Point(6, 19);
			this.txtUpgradePath.Name = "txtUpgradePath";
			this.txtUpgradePath.Size = new System.Drawing.Size(320, 20);
			this.txtUpgradePath.TabIndex = 1;
			// 
			// grpBackupPath
			// 
			this.grpBackupPath.Controls.Add(this.txtUpgradePath);
			this.grpBackupPath.Controls.Add(this.btnBackupPath);
			this.grpBackupPath.Location = new System.Drawing.Point(10, 11);
			this.grpBackupPath.Name = "grpBackupPath";
			this.grpBackupPath.Size = new System.Drawing.Size(415, 53);
			this.grpBackupPath.TabIndex = 2;
			this.grpBackupPath.TabStop = false;
			this.grpBackupPath.Text = "Path of lowest level file(s) to upgrade (.rfa):";
			// 
			// grpDataSource
			// 
			this.grpDataSource.Controls.Add(this.btnUpgradePath);
			this.grpDataSource.Controls.Add(this.txtBackupPath);
			this.grpDataSource.Location = new System.Drawing.Point(10, 70);
			this.grpDataSource.Name = "grpDataSource";
			this.grpDataSource.Size = new System.Drawing.Size(415, 58);
			this.grpDataSource.TabIndex = 3;
			this.grpDataSource.TabStop = false;
			this.grpDataSource.Text = "Select path to backup the original .rfa file(s) to:";
			// 
			// btnUpgradePath
			// 
			this.btnUpgradePath.Location = new System.Drawing.Point(332, 23);
			this.btnUpgradePath.Name = "btnUpgradePath";
			this.btnUpgradePath.Size = new System.Drawing.Size(75, 24);
			this.btnUpgradePath.TabIndex = 1;
			this.btnUpgradePath.Text = "Browse";
			this.btnUpgradePath.UseVisualStyleBackColor = true;
			this.btnUpgradePath.Click += new System.EventHandler(this.OnbtnBackupPath_Click);
			// 
			// txtBackupPath
			// 
			this.txtBackupPath.Location = new System.Drawing.Point(6, 24);
			this.txtBackupPath.Name = "txtBackupPath";
			this.txtBackupPath.Size = new System.Drawing.Size(320, 20);
			this.txtBackupPath.TabIndex = 0;
			// 
			// btnUpgrade
			// 
			this.btnUpgrade.Location = new System.Drawing.Point(261, 411);
			this.btnUpgrade.Name = "btnUpgrade";
			this.btnUpgrade.Size = new System.Drawing.Size(75, 24);
			this.btnUpgrade.TabIndex = 4;
			this.btnUpgrade.Text = "Upgrade";
			this.btnUpgrade.UseVisualStyleBackColor = true;
			this.btnUpgrade.Click += new System.EventHandler(this.OnbtnUpgrade_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(350, 411);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 24);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += (sender, args) =>
			{
				m_UserCanceled = true;
				Close();
			};
			// 
			// lbxResults
			// 
			this.lbxResults.FormattingEnabled = true;
			this.lbxResults.HorizontalScrollbar = true;
			this.lbxResults.Location = new System.Drawing.Point(10, 229);
			this.lbxResults.Name = "lbxResults";
			this.lbxResults.ScrollAlwaysVisible = true;
			this.lbxResults.Size = new System.Drawing.Size(416, 147);
			this.lbxResults.TabIndex = 6;
			// 
			// m_Progress
			// 
			this.m_Progress.Location = new System.Drawing.Point(10, 382);
			this.m_Progress.Name = "m_Progress";
			this.m_Progress.Size = new System.Drawing.Size(415, 23);
			this.m_Progress.TabIndex = 7;
			// 
			// grpOutputFiles
			// 
			this.grpOutputFiles.Controls.Add(this.chkDuoVia);
			this.grpOutputFiles.Controls.Add(this.chkLocalFiles);
			this.grpOutputFiles.Controls.Add(this.chkCloudModels);
			this.grpOutputFiles.Location = new System.Drawing.Point(10, 134);
			this.grpOutputFiles.Name = "grpOutputFiles";
			this.grpOutputFiles.Size = new System.Drawing.Size(235, 48);
			this.grpOutputFiles.TabIndex = 8;
			this.grpOutputFiles.TabStop = false;
			this.grpOutputFiles.Text = "Data extension to upgrade";
			// 
			// chkDuoVia
			// 
			this.chkDuoVia.AutoSize = true;
			this.chkDuoVia.Location = new System.Drawing.Point(161, 23);
			this.chkDuoVia.Name = "chkDuoVia";
			this.chkDuoVia.Size = new System.Drawing.Size(48, 17);
			this.chkDuoVia.TabIndex = 2;
			this.chkDuoVia.Text = "Obj";
			this.chkDuoVia.UseVisualStyleBackColor = true;
			// 
			// chkLocalFiles
			// 
			this.chkLocalFiles.AutoSize = true;
			this.chkLocalFiles.Checked = true;
			this.chkLocalFiles.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkLocalFiles.Location = new System.Drawing.Point(92, 23);
			this.chkLocalFiles.Name = "chkLocalFiles";
			this.chkLocalFiles.Size = new System.Drawing.Size(47, 17);
			this.chkLocalFiles.TabIndex = 1;
			this.chkLocalFiles.Text = "Rvt";
			this.chkLocalFiles.UseVisualStyleBackColor = true;
			// 
			// chkCloudModels
			// 
			this.chkCloudModels.AutoSize = true;
			this.chkCloudModels.Checked = true;
			this.chkCloudModels.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkCloudModels.Location = new System.Drawing.Point(20, 23);
			this.chkCloudModels.Name = "chkCloudModels";
			this.chkCloudModels.Size = new System.Drawing.Size(48, 17);
			this.chkCloudModels.TabIndex = 0;
			this.chkCloudModels.Text = "Rfa";
			this.chkCloudModels.UseVisualStyleBackColor = true;
			// 
			// chkRequireTimestampDifference
			// 
			this.chkRequireTimestampDifference.AutoSize = true;
			this.chkRequireTimestampDifference.Checked = true;
			this.chkRequireTimestampDifference.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkRequireTimestampDifference.Location = new System.Drawing.Point(318, 157);
			this.chkRequireTimestampDifference.Name = "chkRequireTimestampDifference";
			this.chkRequireTimestampDifference.Size = new System.Drawing.Size(95, 17);
			this.chkRequireTimestampDifference.TabIndex = 9;
			this.chkRequireTimestampDifference.Text = "Timestamp differences";
			this.chkRequireTimestampDifference.UseVisualStyleBackColor = true;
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
			this.CleanupBackupFiles.Text = "Cleanup Backup Files After Upgrade Process";
			this.CleanupBackupFiles.UseVisualStyleBackColor = true;
			// 
			// chkGenerateImperialMetric
			// 
			this.chkGenerateImperialMetric.AutoSize = true;
			this.chkGenerateImperialMetric.Location = new System.Drawing.Point(16, 198);
			this.chkGenerateImperialMetric.Name = "chkGenerateImperialMetric";
			this.chkGenerateImperialMetric.Size = new System.Drawing.Size(225, 17);
			this.chkGenerateImperialMetric.TabIndex = 11;
			this.chkGenerateImperialMetric.Text = "Generate Imperial & Metric Unit Versions";
			this.chkGenerateImperialMetric.UseVisualStyleBackColor = true;
			// 
			// CMSUpgraderForm
			// 
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(446, 446);
			this.Controls.Add(this.chkGenerateImperialMetric);
			this.Controls.Add(this.CleanupBackupFiles);
      this.Controls.Add(this.chkRequireTimestampDifference);
			this.Controls.Add(this.grpOutputFiles);
			this.Controls.Add(this.m_Progress);
			this.Controls.Add(this.lbxResults);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnUpgrade);
			this.Controls.Add(this.grpDataSource);
			this.Controls.Add(this.grpBackupPath);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CMSUpgraderForm";
			this.ShowIcon = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = PluginStringResources.MessageBoxTitleCloudCentralSource;
			this.grpBackupPath.ResumeLayout(false);
			this.grpBackupPath.PerformLayout();
			this.grpDataSource.ResumeLayout(false);
			this.grpDataSource.PerformLayout();
			this.grpOutputFiles.ResumeLayout(false);
			this.grpOutputFiles.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

    }
		#endregion
	}
}
