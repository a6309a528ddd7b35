/*
 * Deletes numbered family backup files under a configured folder and all its subfolders. Configure
 * sets the folder through a dialog, and Execute ignores its Revit arguments.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using PelteDex.CalviRix.Forms.FamilyManager.Class;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DevExpress.XtraEditors;

namespace CalviRix.Forms
{
	public class CleanupFilesAction : FamilyManagerActionBase
	{
		private string _path = string.Empty;

		public string Path
		{
			get
			{
				return _path;
			}
			set
			{
				_path = value;
			}
		}

		public CleanupFilesAction(long id)
		{
			ID = id;
			Name = "Delete Family Backup Files";
		}

		public override bool Execute(UIDocument uiDoc, Document document, ExternalCommandData commandData, FileInfo file)
		{
			CleanUpBackupFiles(Path);
			return true;
		}

		public override bool Configure()
		{
			ConfigureCleanupActionForm configureCleanupActionForm = new ConfigureCleanupActionForm(this);
			if (configureCleanupActionForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				Path = configureCleanupActionForm.Path.EditValue?.ToString() ?? string.Empty;
			}
			// Returns false whether or not the dialog was accepted.
			return false;
		}

		public void CleanUpBackupFiles(string path)
		{
			try
			{
				FileInfo[] files = new DirectoryInfo(path).GetFiles("*", SearchOption.AllDirectories);
				// Matches word characters, then .rfa, any one character and then digits, as in
				// Door.rfa.0001. Names containing spaces or hyphens never match.
				Regex regex = new Regex("^([\\w]+)\\.(rfa).([\\d]+)$", RegexOptions.IgnoreCase);
				foreach (FileInfo fileInfo in files)
				{
					if (regex.IsMatch(fileInfo.Name))
					{
						fileInfo.Delete();
						Console.WriteLine("File Deleted : " + fileInfo.FullName);
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure, including an empty or missing Path, ends the pass. Files deleted
				// before the failure stay deleted.
				Console.WriteLine("===> Error: " + ex.Message);
			}
		}
	}
}
