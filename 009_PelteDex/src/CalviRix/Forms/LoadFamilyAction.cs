/*
 * Loads a family file into a Revit document, places one instance of a named type at a fixed point,
 * and sets that instance's view-specific and detail-level visibility. Configure fills the public
 * properties from a dialog and Execute later reads them, so the properties must be set before
 * Execute runs. Execute makes all model changes in one transaction and saves the document only
 * when an instance was created. Failure comes back as a false result rather than an exception: a
 * missing file, a thrown exception or no placed instance all return false.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PelteDex.CalviRix.Forms.FamilyManager;
using PelteDex.Classes.RevitExtensions;
using CalviRix.Class.Commands;
using PelteDex.CalviRix.Class.Extensions;
using PelteDex.Library.Core.Classes;
using DevExpress.XtraEditors;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace CalviRix.Forms
{
    public class LoadFamilyAction : FamilyManagerActionBase
    {
        public LoadFamilyAction(long id)
        {
            ID = id;
            Name = "Load Family";
        }

        /// <summary>
        /// Full path of the family file; Execute returns false without opening a transaction unless
        /// this file exists.
        /// </summary>
        public string FamilyPath { get; set; } = string.Empty;
        public string SymbolName { get; set; } = string.Empty;
        public string TargetFamily { get; set; } = string.Empty;
        /// <summary>
        /// Placement coordinates, kept as decimal like the dialog's numeric editors and converted
        /// to double when the XYZ point is built.
        /// </summary>
        public decimal X { get; set; } = 0;
        public decimal Y { get; set; } = 0;
        public decimal Z { get; set; } = 0;

        /// <summary>
        /// Visibility settings copied onto the placed instance; all three view directions and all
        /// three detail levels default to visible, and the cut-only option defaults to off.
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
            if (File.Exists(FamilyPath))
            {
                bool success = false;
                try
                {
                    using (Transaction transaction = new Transaction(document, "Load Family"))
                    {
                        transaction.Start();

                        var parameterGroups = document.GetAllParameterGroups();
                        _ = document.FamilyManager;

                        Family family = null;
                        // When LoadFamily reports false, the family is looked up among those
                        // already in the document by the file name without extension, so for
                        // Lib\Door.rfa the lookup name is Door.
                        bool hasFamily = document.LoadFamily(FamilyPath, new AlwaysReloadFamilyOptions(), out family);
                        if (!hasFamily)
                        {
                            var familySymbols = new FilteredElementCollector(document)
                            .OfClass(typeof(Family))
                            .Cast<Family>();

                            // Находим нужное семейство
                            var targetFamily = familySymbols.FirstOrDefault(s => s.Name == Path.GetFileNameWithoutExtension(FamilyPath));

                            if (targetFamily != null)
                            {
                                family = targetFamily;
                                hasFamily = true;
                            }
                        }

                        if (hasFamily)
                        {
                            FamilySymbol symbol = null;
                            // Takes the first type whose name equals SymbolName exactly (ordinal,
                            // case-sensitive); if none matches, nothing is placed but the
                            // transaction is still committed and Execute returns false.
                            foreach (ElementId symId in family.GetFamilySymbolIds())
                            {
                                if (document.GetElement(symId) is FamilySymbol fs)
                                {
                                    if (fs.Name == SymbolName)
                                    {
                                        symbol = fs;
                                        break;
                                    }
                                }
                            }

                            if (symbol != null)
                            {
                                // Revit requires an inactive type to be activated before an
                                // instance of it can be created.
                                if (!symbol.IsActive)
                                {
                                    symbol.Activate();
                                }
                                // Placement
                                XYZ location = new XYZ(Convert.ToDouble(X), Convert.ToDouble(Y), Convert.ToDouble(Z));
                                FamilyInstance newInstance = null;

                                // Create an instance of the family
                                if (symbol.Family.FamilyPlacementType == FamilyPlacementType.OneLevelBased)
                                {
                                    // Views without a level yield no Level here, so the level-less
                                    // overload is used instead.
                                    var level = document.GetElement(document.ActiveView.LevelId) as Level;
                                    if (level != null)
                                    {
                                        newInstance = document.FamilyCreate.NewFamilyInstance(location, symbol, level, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
                                    }
                                    else
                                    {
                                        newInstance = document.FamilyCreate.NewFamilyInstance(location, symbol, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
                                    }
                                }
                                else if (symbol.Family.FamilyPlacementType == FamilyPlacementType.ViewBased)
                                {
                                    // View-based families go into the active view itself; every
                                    // other placement type uses the level-less overload.
                                    newInstance = document.FamilyCreate.NewFamilyInstance(location, symbol, document.ActiveView);
                                }
                                else
                                {
                                    newInstance = document.FamilyCreate.NewFamilyInstance(location, symbol, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
                                }

                                if (newInstance != null)
                                {
                                    // PlanRCPViewSpecificDisplay feeds both the plan/RCP cut and
                                    // the top/bottom settings; each other flag feeds one setting.
                                    newInstance.VisibilityPlanRCPCut(PlanRCPViewSpecificDisplay);
                                    newInstance.VisibilityTopBottom(PlanRCPViewSpecificDisplay);
                                    newInstance.VisibilityFrontBack(FrontBackViewSpecificDisplay);
                                    newInstance.VisibilityLeftRight(LeftRightViewSpecificDisplay);

                                    newInstance.VisibilityOnlyWhenCut(WhenCutInPlanRCPViewSpecificDisplay);

                                    newInstance.VisibilityCoarse(CoarseDetailLevel);
                                    newInstance.VisibilityMedium(MediumDetailLevel);
                                    newInstance.VisibilityFine(FineDetailLevel);

                                    success = true;
                                }
                            }
                        }

                        // The FailureSwallower preprocessor is attached to this commit, so
                        // failures raised by the load or placement are routed to it instead of
                        // default handling.
                        var options = transaction.GetFailureHandlingOptions();
                        options.SetFailuresPreprocessor(new FailureSwallower());
                        transaction.Commit(options);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception, including one thrown inside the transaction, ends with false
                    // and no save.
                    return false;
                }

                if (success)
                {
                    // Saving comes after the using block has closed the transaction, since Revit
                    // refuses to save while a transaction is open.
                    document.Save();
                }
                return success;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Only on OK are the path, type name, coordinates and visibility flags copied back and
        /// true returned; Cancel leaves every property unchanged.
        /// </summary>
        public override bool Configure()
        {
            // Display config form if needed
            var actionFrm = new ConfigLoadFamilyActionForm(this);
            if (actionFrm.ShowDialog() == DialogResult.OK)
            {
                FamilyPath = actionFrm.FamilyPath.Text;
                SymbolName = actionFrm.SymbolName.Text;

                X = actionFrm.X.Value;
                Y = actionFrm.Y.Value;
                Z = actionFrm.Z.Value;

                PlanRCPViewSpecificDisplay = actionFrm.PlanRCPViewSpecificDisplay.Checked;
                FrontBackViewSpecificDisplay = actionFrm.FrontBackViewSpecificDisplay.Checked;
                LeftRightViewSpecificDisplay = actionFrm.LeftRightViewSpecificDisplay.Checked;
                WhenCutInPlanRCPViewSpecificDisplay = actionFrm.WhenCutInPlanRCPViewSpecificDisplay.Checked;

                CoarseDetailLevel = actionFrm.CoarseDetailLevel.Checked;
                MediumDetailLevel = actionFrm.MediumDetailLevel.Checked;
                FineDetailLevel = actionFrm.FineDetailLevel.Checked;
                return true;
            }
            return false;
        }
    }
}
