/*
 * Deletes every Revit family whose name starts with one of a set of user-entered prefixes, as one
 * action of a family manager. Configure shows a dialog and, on OK, stores its text in FamilyNames.
 * Execute later reads that text, deletes the matching families inside one transaction, commits
 * with a failures preprocessor and then saves the document.
 */
using System.Diagnostics;
using System.Linq;
using Autodesk.Revit.DB;
using PelteDex.CalviRix.Forms.FamilyManager;

namespace CalviRix.Forms;

public class RemoveFamilyAction : FamilyManagerActionBase
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string familyNames = string.Empty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string symbolName = string.Empty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string targetFamily = string.Empty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private decimal offsetX = 0m;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private decimal offsetY = 0m;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private decimal offsetZ = 0m;

	public string FamilyNames
	{
		get
		{
			return familyNames;
		}
		set
		{
			familyNames = value;
		}
	}

	public string SymbolName
	{
		get
		{
			return symbolName;
		}
		set
		{
			symbolName = value;
		}
	}

	public string TargetFamily
	{
		get
		{
			return targetFamily;
		}
		set
		{
			targetFamily = value;
		}
	}

	public decimal OffsetX
	{
		get
		{
			return offsetX;
		}
		set
		{
			offsetX = value;
		}
	}

	public decimal OffsetY
	{
		get
		{
			return offsetY;
		}
		set
		{
			offsetY = value;
		}
	}

	public decimal OffsetZ
	{
		get
		{
			return offsetZ;
		}
		set
		{
			offsetZ = value;
		}
	}

	public RemoveFamilyAction(long id)
	{
		ID = id;
		Name = "Remove Family";
	}

	public override bool Execute(Autodesk.Revit.UI.UIDocument uiDoc, Autodesk.Revit.DB.Document document, Autodesk.Revit.UI.ExternalCommandData commandData, global::System.IO.FileInfo file)
	{
		try
		{
			using Transaction transaction = new Transaction(document, "Removing Family");
			transaction.Start();
			// Only CR-LF and a lone CR end a prefix, so text split by a bare LF stays one prefix.
			// Empty lines are dropped, so empty text deletes nothing but still commits and saves.
			string[] prefixes = FamilyNames.Split(new string[2] { "\r\n", "\r" }, global::System.StringSplitOptions.RemoveEmptyEntries);
			foreach (string familyName in prefixes)
			{
				// ToList collects the matches before any Delete runs, so the collector is not
				// walked while elements are removed. StartsWith is case-sensitive: prefix "Door"
				// matches "Door_Single" but not "door".
				foreach (Family item in (from family in new FilteredElementCollector(document).OfClass(typeof(Family)).Cast<Family>()
					where family.Name.StartsWith(familyName)
					select family).ToList())
				{
					document.Delete(item.Id);
				}
			}
			FailureHandlingOptions failureHandlingOptions = transaction.GetFailureHandlingOptions();
			failureHandlingOptions.SetFailuresPreprocessor(new FailureSwallower());
			transaction.Commit(failureHandlingOptions);
		}
		catch (global::System.Exception)
		{
			// Any exception returns false before Save is reached, so nothing is saved.
			return false;
		}
		document.Save();
		return true;
	}

	public override bool Configure()
	{
		ConfigRemoveFamilyActionForm configRemoveFamilyActionForm = new ConfigRemoveFamilyActionForm(this);
		// Cancel leaves FamilyNames unchanged and reports false.
		if (configRemoveFamilyActionForm.ShowDialog() == global::System.Windows.Forms.DialogResult.OK)
		{
			FamilyNames = configRemoveFamilyActionForm.FamilyNames.Text;
			return true;
		}
		return false;
	}
}
