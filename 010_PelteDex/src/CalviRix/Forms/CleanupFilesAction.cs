/*
 * A family manager action that deletes numbered family backup files under a configured folder and
 * its subfolders.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.CalviRix.Forms.FamilyManager.Class;
using System;
using System.Windows.Forms;

namespace CalviRix.Forms
{
    public class CleanupFilesAction : FamilyManagerActionBase
    {
        public CleanupFilesAction(long id)
        {
            this.ID = id;
            this.Name = "Delete Auto Notify Backup Files";
        }
        string _path = string.Empty;
        public string Path
        {
            get { return this._path; }
            set { this._path = value; }
        }

        public override bool Execute(UIDocument uiDoc, Document document, ExternalCommandData commandData, System.IO.FileInfo file)
        {
            this.CleanUpBackupFiles(this.Path);
            return true;
        }

        public override bool Configure()
        {
            var form = new ConfigureCleanupActionForm(this);
            if (((Form)form).ShowDialog() == DialogResult.OK)
            {
                // Configure returns false whether or not the dialog is confirmed.
                this.Path = form.Path.EditValue.ToString() ?? string.Empty;
            }
            return false;
        }

        public void CleanUpBackupFiles(string path)
        {
            try
            {
                var root = new System.IO.DirectoryInfo(path);
                var filenames = root.GetFiles("*.rfa.*", System.IO.SearchOption.AllDirectories);
                // Matches names ending in .rfa followed by exactly four digits, ignoring case.
                // Door.rfa.0003 is deleted, while Door.rfa.bak, which the glob also returns, is
                // kept.
                var regex = new System.Text.RegularExpressions.Regex(@"\.rfa\.[0-9]{4}$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                foreach (var file in filenames)
                {
                    if (regex.IsMatch(file.Name))
                    {
                        file.Delete();
                        System.Console.WriteLine("Removed: " + file.FullName);
                    }
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine("FAILED: " + e.Message);
            }
        }
    }
}
