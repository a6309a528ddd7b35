/*
 * Loads a family file into the document, places one instance of a named type at a configured
 * point, and applies view-specific and detail-level visibility flags to it. Configure fills these
 * settings from a dialog. Execute then does the loading and placement inside one transaction and
 * commits it. It saves the document and returns true only when an instance was placed.
 */
using PelteDex.CalviRix.Class;
using PelteDex.CalviRix.Class.Extensions;
using PelteDex.CalviRix.Forms.FamilyManager;
using PelteDex.Classes.RevitExtensions;
using CalviRix.Class.Commands;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using XtraMessageBox = DevExpress.XtraEditors.XtraMessageBox;

namespace CalviRix.Forms
{
    public class LoadFamilyAction : FamilyManagerActionBase
    {
        public LoadFamilyAction(long id)
        {
            ID = id;
            Name = "Chargement d'une famille";
        }

        /// <summary>
        /// Full path of the family file. Its file name without extension is also the name used to
        /// find a family already in the document.
        /// </summary>
        public string FamilyPath { get; set; } = string.Empty;
        public string SymbolName { get; set; } = string.Empty;
        public string TargetFamily { get; set; } = string.Empty;

        /// <summary>
        /// Execute converts each coordinate to double and passes it to XYZ without unit conversion,
        /// so the values are taken in Revit's internal units.
        /// </summary>
        public decimal InsertX { get; set; }
        public decimal InsertY { get; set; }
        public decimal InsertZ { get; set; }

        /// <summary>
        /// All view flags default to on except the cut-only flag. The plan/RCP flag drives both the
        /// cut visibility and the top/bottom visibility of the placed instance.
        /// </summary>
        public bool PlanRCPViewSpecificDisplay { get; set; } = true;
        public bool FrontBackViewSpecificDisplay { get; set; } = true;
        public bool LeftRightViewSpecificDisplay { get; set; } = true;
        public bool WhenCutInPlanRCPViewSpecificDisplay { get; set; } = false;

        public bool CoarseDetailLevel { get; set; } = true;
        public bool MediumDetailLevel { get; set; } = true;
        public bool FineDetailLevel { get; set; } = true;

        public override bool Execute(UIDocument uiDoc, Document document, ExternalCommandData commandData, FileInfo file)
        {
            Family loadedFamily;
            // Stays false unless an instance is actually created; it decides both the save and the
            // return value.
            var instancePlaced = false;

            // A missing file is rejected before any transaction is opened.
            if (!File.Exists(FamilyPath))
                return false;

            try
            {
                // The using declaration disposes the transaction when the try block exits; if an
                // exception leaves it started, disposal rolls its changes back.
                using var transaction = new Transaction(document, "Ajout de famille");
                transaction.Start();

                document.GetAllParameterGroups();
                var familyManager = document.FamilyManager;

                // Load or reload the family (always reloads if it exists)
                var loaded = document.LoadFamily(FamilyPath, new AlwaysReloadFamilyOptions(), out loadedFamily);

                if (!loaded)
                {
                    // When LoadFamily reports no load, this falls back to a family whose name
                    // equals the file name without extension, compared case-sensitively; for
                    // example, a path ending in Door.rfa matches a family named Door. With no
                    // match, loaded stays false and nothing is placed.
                    loadedFamily = (from f in new FilteredElementCollector(document).OfClass(typeof(Family)).Cast<Family>()
                                    where f.Name == Path.GetFileNameWithoutExtension(FamilyPath)
                                    select f).FirstOrDefault();
                    if (loadedFamily != null)
                        loaded = true;
                }

                if (loaded)
                {
                    FamilySymbol symbol = null;
                    // Types are matched by exact, case-sensitive name; with no match nothing is
                    // placed, the transaction still commits and the step reports failure.
                    foreach (var symbolId in loadedFamily.GetFamilySymbolIds())
                    {
                        if (document.GetElement(symbolId) is FamilySymbol s && s.Name == SymbolName)
                        {
                            symbol = s;
                            break;
                        }
                    }

                    if (symbol is not null)
                    {
                        if (!symbol.IsActive)
                            symbol.Activate();

                        var loc = new XYZ(Convert.ToDouble(InsertX), Convert.ToDouble(InsertY), Convert.ToDouble(InsertZ));
                        FamilyInstance instance = null;

                        // The creation overload follows the placement type. Level-based families
                        // go on the active view's level when that view has one, and otherwise are
                        // placed without a level. View-based families go into the active view, and
                        // any other type uses the plain point overload.
                        if (symbol.Family.FamilyPlacementType == FamilyPlacementType.OneLevelBased)
                        {
                            if (document.GetElement(document.ActiveView.LevelId) is Level level)
                                instance = document.FamilyCreate.NewFamilyInstance(loc, symbol, level, StructuralType.NonStructural);
                            else
                                instance = document.FamilyCreate.NewFamilyInstance(loc, symbol, StructuralType.NonStructural);
                        }
                        else if (symbol.Family.FamilyPlacementType == FamilyPlacementType.ViewBased)
                            instance = document.FamilyCreate.NewFamilyInstance(loc, symbol, document.ActiveView);
                        else
                            instance = document.FamilyCreate.NewFamilyInstance(loc, symbol, StructuralType.NonStructural);

                        if (instance is not null)
                        {
                            instance.VisibilityPlanRCPCut(PlanRCPViewSpecificDisplay);
                            instance.VisibilityTopBottom(PlanRCPViewSpecificDisplay);
                            instance.VisibilityFrontBack(FrontBackViewSpecificDisplay);
                            instance.VisibilityLeftRight(LeftRightViewSpecificDisplay);
                            instance.VisibilityOnlyWhenCut(WhenCutInPlanRCPViewSpecificDisplay);

                            instance.VisibilityCoarse(CoarseDetailLevel);
                            instance.VisibilityMedium(MediumDetailLevel);
                            instance.VisibilityFine(FineDetailLevel);

                            instancePlaced = true;
                        }
                    }
                }

                // The transaction is committed with a FailureSwallower preprocessor attached,
                // whether or not anything was placed.
                var failureHandlingOptions = transaction.GetFailureHandlingOptions();
                failureHandlingOptions.SetFailuresPreprocessor(new FailureSwallower());
                transaction.Commit(failureHandlingOptions);
            }
            catch (Exception)
            {
                // Any exception, including one from Start or Commit, becomes a false result.
                return false;
            }

            // Saving happens after the commit and outside the try, so an exception from Save
            // reaches the caller instead of becoming false.
            if (instancePlaced)
                document.Save();

            // Returns false when no instance was placed, as for a missing file or an exception.
            return instancePlaced;
        }

        public override bool Configure()
        {
            var form = new ConfigLoadFamilyActionForm(this);

            // Properties are copied back only when the dialog closes with OK; any other result
            // leaves them unchanged and returns false.
            if (form.ShowDialog() == DialogResult.OK)
            {
                FamilyPath = form.FamilyPath.Text;
                SymbolName = form.SymbolName.Text;
                InsertX = form.X.Value;
                InsertY = form.Y.Value;
                InsertZ = form.Z.Value;
                PlanRCPViewSpecificDisplay = form.PlanRCPViewSpecificDisplay.Checked;
                FrontBackViewSpecificDisplay = form.FrontBackViewSpecificDisplay.Checked;
                LeftRightViewSpecificDisplay = form.LeftRightViewSpecificDisplay.Checked;
                WhenCutInPlanRCPViewSpecificDisplay = form.WhenCutInPlanRCPViewSpecificDisplay.Checked;
                CoarseDetailLevel = form.CoarseDetailLevel.Checked;
                MediumDetailLevel = form.MediumDetailLevel.Checked;
                FineDetailLevel = form.FineDetailLevel.Checked;
                return true;
            }

            return false;
        }
    }
}
