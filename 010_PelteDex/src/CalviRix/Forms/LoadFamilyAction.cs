/*
 * Places a family type from a file on disk into the open document as a new instance, using a path,
 * type name, position and visibility flags set beforehand in a dialog. Configure copies the
 * dialog's values into the properties, and Execute later reads them. Execute loads the family from
 * FamilyPath, or falls back to a family of the same name already in the document, then picks the
 * type named SymbolName, places it at X, Y, Z and applies the visibility flags. All edits happen
 * in one transaction, and the document is saved only when an instance was created.
 */
using System;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using PelteDex.Classes.RevitExtensions;
using PelteDex.CalviRix.Class.Extensions;
using PelteDex.CalviRix.Forms.FamilyManager;
using CalviRix.Class.Commands;
using System.IO;

namespace CalviRix.Forms
{
    /// <summary>
    /// Action that handles Loading a Family
    /// </summary>
    public class LoadFamilyAction : FamilyManagerActionBase
    {
        /// <summary>
        /// ID comes from the caller; Name is the fixed label for this kind of action.
        /// </summary>
        public LoadFamilyAction(Int64 id)
        {
            ID = id;
            Name = "Load Family";
        }

        /// <summary>
        /// Full path of the family file; Execute returns false without changing anything when no
        /// file exists at this path.
        /// </summary>
        private string ffp = string.Empty; public string FamilyPath
        {
            get { return ffp; }
            set
            {
                ffp = value;
            }
        }
        /// <summary>
        /// Compared with == against the loaded family's type names, so the match is exact and
        /// case-sensitive; with no match no instance is placed.
        /// </summary>
        private string ffq = string.Empty; public string SymbolName
        {
            get { return ffq; }
            set
            {
                ffq = value;
            }
        }
        private string ffr = string.Empty; public string TargetFamily
        {
            get { return ffr; }
            set
            {
                ffr = value;
            }
        }
        /// <summary>
        /// X, Y and Z are converted to double and passed straight to XYZ, so they are read in Revit
        /// internal length units (feet), e.g. X = 1.5 places the instance 1.5 ft along the x-axis.
        /// </summary>
        private decimal ffs = 0; public decimal X
        {
            get { return ffs; }
            set
            {
                ffs = value;
            }
        }
        private decimal fft = 0; public decimal Y
        {
            get { return fft; }
            set
            {
                fft = value;
            }
        }
        private decimal ffu = 0; public decimal Z
        {
            get { return ffu; }
            set
            {
                ffu = value;
            }
        }
        /// <summary>
        /// The visibility flags default to true in every view direction and detail level except
        /// WhenCutInPlanRCPViewSpecificDisplay, which defaults to false; this flag also drives both
        /// the plan/RCP cut and the top/bottom settings in Execute.
        /// </summary>
        private bool ffv = true; public bool PlanRCPViewSpecificDisplay
        {
            get { return ffv; }
            set
            {
                ffv = value;
            }
        }
        private bool ffw = true; public bool FrontBackViewSpecificDisplay
        {
            get { return ffw; }
            set
            {
                ffw = value;
            }
        }
        private bool ffx = true; public bool LeftRightViewSpecificDisplay
        {
            get { return ffx; }
            set
            {
                ffx = value;
            }
        }
        private bool ffy = false; public bool WhenCutInPlanRCPViewSpecificDisplay
        {
            get { return ffy; }
            set
            {
                ffy = value;
            }
        }
        private bool ffz = true; public bool CoarseDetailLevel
        {
            get { return ffz; }
            set
            {
                ffz = value;
            }
        }
        private bool fga = true; public bool MediumDetailLevel
        {
            get { return fga; }
            set
            {
                fga = value;
            }
        }
        private bool fgb = true; public bool FineDetailLevel
        {
            get { return fgb; }
            set
            {
                fgb = value;
            }
        }

        /// <summary>
        /// Returns false when the file is missing or an exception is thrown inside the transaction,
        /// and true otherwise, even when no type matched and nothing was placed; success only
        /// decides whether the document is saved.
        /// </summary>
        public override bool Execute(UIDocument uiDoc, Document document, ExternalCommandData commandData, FileInfo file)
        {
            bool result;
            if (System.IO.File.Exists(FamilyPath))
            {
                bool success = false;
                try
                {
                    using (Transaction trans = new Transaction(document, "Family Load"))
                    {
                        trans.Start();

                        // Get the family
                        document.GetAllParameterGroups();
                        FamilyManager fm = document.FamilyManager;

                        Family _loadedFamily = null;
                        bool loaded = document.LoadFamily(FamilyPath, new AlwaysReloadFamilyOptions(), out _loadedFamily);

                        // The condition holds exactly when loaded is false. The fallback takes the
                        // first family whose name equals the file name without extension, e.g.
                        // Door.rfa gives Door; if none matches, loaded stays false and nothing is
                        // placed.
                        if (!loaded && !(loaded && _loadedFamily != null))
                        {
                            // Fallback: get family by name if already loaded
                            string familyName = System.IO.Path.GetFileNameWithoutExtension(FamilyPath);
                            var family = new FilteredElementCollector(document)
                                .OfClass(typeof(Family))
                                .Cast<Family>()
                                .FirstOrDefault(f => f.Name == familyName);

                            if (family != null)
                            {
                                _loadedFamily = family;
                                loaded = true;
                            }
                        }

                        if (loaded)
                        {
                            FamilySymbol fs = null;
                            // Scans the family's types in the order GetFamilySymbolIds returns
                            // them and stops at the first exact name match; ids that do not
                            // resolve to a FamilySymbol are skipped.
                            var ids = _loadedFamily.GetFamilySymbolIds();
                            foreach (ElementId x in ids)
                            {
                                var y = document.GetElement(x) as FamilySymbol;
                                if (y != null)
                                {
                                    if (y.Name == this.SymbolName)
                                    {
                                        fs = y;
                                        break;
                                    }
                                }
                            }

                            if (fs != null)
                            {
                                // A type must be active before NewFamilyInstance can place it, so
                                // an inactive type is activated inside the same transaction.
                                if (!fs.IsActive)
                                {
                                    fs.Activate();
                                }
                                var location = new XYZ(Convert.ToDouble(X), Convert.ToDouble(Y), Convert.ToDouble(Z));

                                FamilyInstance newFamilyInstance = null;

                                // FamilyCreate is the item factory of a family document, so the
                                // instance is placed as a nested family. Level-based types use the
                                // active view's level; a view without a level yields null here,
                                // and placement then uses the overload without a level, as it does
                                // for every type that is neither level-based nor view-based.
                                if (fs.Family.FamilyPlacementType == FamilyPlacementType.OneLevelBased)
                                {
                                    var level = document.GetElement(document.ActiveView.LevelId) as Level;
                                    if (level != null)
                                    {
                                        newFamilyInstance = document.FamilyCreate.NewFamilyInstance(location, fs, level, StructuralType.NonStructural);
                                    }
                                    else
                                    {
                                        newFamilyInstance = document.FamilyCreate.NewFamilyInstance(location, fs, StructuralType.NonStructural);
                                    }
                                }
                                else if (fs.Family.FamilyPlacementType == FamilyPlacementType.ViewBased)
                                {
                                    // View-based types are placed in the active view.
                                    newFamilyInstance = document.FamilyCreate.NewFamilyInstance(location, fs, document.ActiveView);
                                }
                                else
                                {
                                    newFamilyInstance = document.FamilyCreate.NewFamilyInstance(location, fs, StructuralType.NonStructural);
                                }

                                if (newFamilyInstance != null)
                                {
                                    // success is set only after an instance exists, so the
                                    // document is saved only when something was placed.
                                    newFamilyInstance.VisibilityPlanRCPCut(PlanRCPViewSpecificDisplay);
                                    newFamilyInstance.VisibilityTopBottom(PlanRCPViewSpecificDisplay);
                                    newFamilyInstance.VisibilityFrontBack(FrontBackViewSpecificDisplay);
                                    newFamilyInstance.VisibilityLeftRight(LeftRightViewSpecificDisplay);
                                    newFamilyInstance.VisibilityOnlyWhenCut(WhenCutInPlanRCPViewSpecificDisplay);
                                    newFamilyInstance.VisibilityCoarse(CoarseDetailLevel);
                                    newFamilyInstance.VisibilityMedium(MediumDetailLevel);
                                    newFamilyInstance.VisibilityFine(FineDetailLevel);
                                    success = true;
                                }
                            }
                        }

                        // The commit runs with a FailureSwallower set as the failures preprocessor
                        // on the transaction's failure handling options.
                        var failureHandlingOptions = trans.GetFailureHandlingOptions();
                        failureHandlingOptions.SetFailuresPreprocessor(new FailureSwallower());
                        trans.Commit(failureHandlingOptions);
                    };
                }
                catch (Exception)
                {
                    // Leaving the using block without Commit disposes an uncommitted transaction,
                    // which rolls its changes back; the save is skipped.
                    return false;
                }

                if (success)
                {
                    // Save runs outside the try block, so an exception from it reaches the caller
                    // instead of giving false.
                    document.Save();
                }
                result = true;
            }
            else
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Invokes a config form to allow configuration of the action
        /// </summary>
        /// <returns></returns>
        public override bool Configure()
        {
            ConfigLoadFamilyActionForm dialog = new ConfigLoadFamilyActionForm(this);
            // Cancelling leaves every property unchanged and returns false.
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.FamilyPath = dialog.FamilyPath.Text;
                this.SymbolName = dialog.SymbolName.Text;
                this.X = dialog.X.Value;
                this.Y = dialog.Y.Value;
                this.Z = dialog.Z.Value;
                this.PlanRCPViewSpecificDisplay = dialog.PlanRCPViewSpecificDisplay.Checked;
                this.FrontBackViewSpecificDisplay = dialog.FrontBackViewSpecificDisplay.Checked;
                this.LeftRightViewSpecificDisplay = dialog.LeftRightViewSpecificDisplay.Checked;
                this.WhenCutInPlanRCPViewSpecificDisplay = dialog.WhenCutInPlanRCPViewSpecificDisplay.Checked;
                this.CoarseDetailLevel = dialog.CoarseDetailLevel.Checked;
                this.MediumDetailLevel = dialog.MediumDetailLevel.Checked;
                this.FineDetailLevel = dialog.FineDetailLevel.Checked;
                return true;
            }
            return false;
        }
    }
}
