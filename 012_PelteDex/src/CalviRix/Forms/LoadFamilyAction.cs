/*
 * Loads a family file into the open document and places one instance of a named symbol at a
 * configured point, then saves the document. Configure fills the settings from a dialog, and
 * Execute uses them inside a single transaction. If the file cannot be loaded, Execute falls back
 * to a family of the same name that is already in the document. Placement depends on the family's
 * placement type. The new instance gets per-view and per-detail-level visibility flags. The
 * document is saved only when an instance was actually created, and that same outcome is the
 * return value.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using PelteDex.CalviRix.Forms.FamilyManager;
using PelteDex.Classes.RevitExtensions;
using CalviRix.Class.Commands;
using PelteDex.CalviRix.Class.Extensions;
using System;
using System.IO;
using System.Linq;
using XYZ = Autodesk.Revit.DB.XYZ;

namespace CalviRix.Forms
{
    public class LoadFamilyAction : FamilyManagerActionBase
    {
        private string familyPath = string.Empty;
        private string symbolName = string.Empty;
        private string targetFamily = string.Empty;
        private decimal x = 0;
        private decimal y = 0;
        private decimal z = 0;
        /// <summary>
        /// Defaults: three of the four view-specific display flags start on, with only the when-cut
        /// flag off, and all three detail levels start on, so an unconfigured action shows the
        /// instance everywhere.
        /// </summary>
        private bool planRCPViewSpecificDisplay = true;
        private bool frontBackViewSpecificDisplay = true;
        private bool leftRightViewSpecificDisplay = true;
        private bool whenCutInPlanRCPViewSpecificDisplay = false;
        private bool coarseDetailLevel = true; 
        private bool mediumDetailLevel = true; 
        private bool fineDetailLevel = true; 

        /// <summary>
        /// The ID comes from the caller, and the display name is a fixed value set here rather than
        /// one the user edits.
        /// </summary>
        public LoadFamilyAction(long id)
        {
            this.ID = id;
            this.Name = bx.vx(-1416767042);
        }

        public string FamilyPath
        {
            get { return this.familyPath; }
            set { this.familyPath = value; }
        }
        public string SymbolName
        {
            get { return this.symbolName; }
            set { this.symbolName = value; }
        }
        public string TargetFamily
        {
            get { return this.targetFamily; }
            set { this.targetFamily = value; }
        }
        /// <summary>
        /// X, Y and Z are stored as decimal because Configure copies them from the form editors'
        /// Value. They become doubles only when the placement point is built.
        /// </summary>
        public decimal X
        {
            get { return this.x; }
            set { this.x = value; }
        }
        public decimal Y
        {
            get { return this.y; }
            set { this.y = value; }
        }
        public decimal Z
        {
            get { return this.z; }
            set { this.z = value; }
        }
        public bool PlanRCPViewSpecificDisplay
        {
            get { return this.planRCPViewSpecificDisplay; }
            set { this.planRCPViewSpecificDisplay = value; }
        }
        public bool FrontBackViewSpecificDisplay
        {
            get { return this.frontBackViewSpecificDisplay; }
            set { this.frontBackViewSpecificDisplay = value; }
        }
        public bool LeftRightViewSpecificDisplay
        {
            get { return this.leftRightViewSpecificDisplay; }
            set { this.leftRightViewSpecificDisplay = value; }
        }
        public bool WhenCutInPlanRCPViewSpecificDisplay
        {
            get { return this.whenCutInPlanRCPViewSpecificDisplay; }
            set { this.whenCutInPlanRCPViewSpecificDisplay = value; }
        }
        public bool CoarseDetailLevel 
        {
            get { return this.coarseDetailLevel; }
            set { this.coarseDetailLevel = value; } 
        }
        public bool MediumDetailLevel 
        {
            get { return this.mediumDetailLevel; }
            set { this.mediumDetailLevel = value; } 
        }
        public bool FineDetailLevel 
        {
            get { return this.fineDetailLevel; }
            set { this.fineDetailLevel = value; } 
        }

        /// <summary>
        /// Returns true only when the family is available, the named symbol exists and an instance
        /// was created; every other path, including any exception, returns false.
        /// </summary>
        public override bool Execute(UIDocument uiDoc, Document document, ExternalCommandData commandData, FileInfo file)
        {
            // A missing path returns false at once, so no transaction is opened and nothing is
            // saved.
            if (File.Exists(FamilyPath))
            {
                // This flag is set only after an instance is created and its visibility applied.
                // It decides both whether the document is saved and what Execute returns.
                bool isTransactionCompleted = false;
                try
                {
                    using (Transaction transaction = new Transaction(document, bx.vx(-1416831801)))
                    {
                        transaction.Start();
                        var parameters = document.GetAllParameterGroups();
                        var familyManager = document.FamilyManager;

                        Family family = null;
                        // When LoadFamily reports false, the family is searched for among families
                        // already in the document, using the file's name.
                        bool isFamilyLoaded = document.LoadFamily(FamilyPath, new AlwaysReloadFamilyOptions(), out family);
                        if (!isFamilyLoaded)
                        {
                            isFamilyLoaded = this.FindLoadedFamily(document, ref family);
                        }

                        if (isFamilyLoaded)
                        {
                            FamilySymbol symbol = null;
                            // The symbol is matched by exact, case-sensitive name equality. The
                            // first match ends the search, and if nothing matches, no instance is
                            // placed.
                            foreach (var symbolId in family.GetFamilySymbolIds())
                            {
                                FamilySymbol symbol2 = document.GetElement(symbolId) as FamilySymbol;
                                if (symbol2 != null)
                                {
                                    if (symbol2.Name == this.SymbolName)
                                    {
                                        symbol = symbol2;
                                        break;
                                    }
                                }
                            }

                            if (symbol != null)
                            {
                                // An inactive symbol must be activated before instances of it can
                                // be created.
                                if (!symbol.IsActive)
                                    symbol.Activate();

                                // The decimal settings are used directly as internal-unit
                                // coordinates, with no unit conversion.
                                XYZ p = new XYZ(Convert.ToDouble(this.X), Convert.ToDouble(this.Y), Convert.ToDouble(this.Z));
                                FamilyInstance fi = null;

                                if(symbol.Family.FamilyPlacementType == FamilyPlacementType.OneLevelBased)
                                {
                                    // A view without an associated level, such as a 3D view,
                                    // yields no Level here. Placement then falls back to the
                                    // overload that takes no level.
                                    Level level = document.GetElement(document.ActiveView.LevelId) as Level;
                                    if (level != null)
                                        fi = document.FamilyCreate.NewFamilyInstance(p, symbol, level, StructuralType.NonStructural);
                                    else fi = document.FamilyCreate.NewFamilyInstance(p, symbol, StructuralType.NonStructural);
                                }
                                else if(symbol.Family.FamilyPlacementType == FamilyPlacementType.ViewBased)
                                     fi = document.FamilyCreate.NewFamilyInstance(p, symbol, document.ActiveView);
                                else fi = document.FamilyCreate.NewFamilyInstance(p, symbol, StructuralType.NonStructural);

                                if (fi != null)
                                {
                                    // The plan/RCP flag drives both the plan-cut and the
                                    // top/bottom calls, so top/bottom has no setting of its own.
                                    fi.VisibilityPlanRCPCut(this.PlanRCPViewSpecificDisplay);
                                    fi.VisibilityTopBottom(this.PlanRCPViewSpecificDisplay);
                                    fi.VisibilityFrontBack(this.FrontBackViewSpecificDisplay);
                                    fi.VisibilityLeftRight(this.LeftRightViewSpecificDisplay);

                                    //When Cut
                                    fi.VisibilityOnlyWhenCut(this.WhenCutInPlanRCPViewSpecificDisplay);

                                    //Detail
                                    fi.VisibilityCoarse(this.CoarseDetailLevel);
                                    fi.VisibilityMedium(this.MediumDetailLevel);
                                    fi.VisibilityFine(this.FineDetailLevel);

                                    isTransactionCompleted = true;
                                }
                            }
                        }

                        // resolve warnings
                        var options = transaction.GetFailureHandlingOptions();
                        // The transaction is committed even when no matching symbol was found, so
                        // a newly loaded family stays in the document without an instance and
                        // without a save.
                        options.SetFailuresPreprocessor(new FailureSwallower());
                        transaction.Commit(options);
                    }
                }
                catch (Exception)
                {
                    return false;
                }

                // Saving happens outside the transaction, after Commit, and is skipped whenever no
                // instance was placed.
                if (isTransactionCompleted)
                {
                    // Save document when action is successfully executed
                    document.Save();
                }

                // Returns false when no instance was placed.
                return isTransactionCompleted;
            }
            return false;
        }

        private bool FindLoadedFamily(Autodesk.Revit.DB.Document document, ref Family family)
        {
            string familyName = Path.GetFileNameWithoutExtension(this.FamilyPath);
            // This compares the family Name with the file name minus its extension, exactly and
            // case-sensitively. For example, a path ending in Door.rfa looks for a family named
            // Door. The first match is taken.
            Family existingFamily = new FilteredElementCollector(document).OfClass(typeof(Family)).Cast<Family>().FirstOrDefault(candidate =>
            {
                string name = candidate.Name;
                return name == familyName;
            });
            if (existingFamily != null)
            {
                family = existingFamily;
                return true;
            }
            // On failure the ref argument is left as the caller passed it.
            return false;
        }

        public override bool Configure()
        {
            ConfigLoadFamilyActionForm form = new ConfigLoadFamilyActionForm(this);
            // The settings are copied back only when the dialog closes with OK. Any other result
            // leaves them unchanged and returns false.
            if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.FamilyPath = form.FamilyPath.Text;
                this.SymbolName = form.SymbolName.Text;
                this.X = form.X.Value;
                this.Y = form.Y.Value;
                this.Z = form.Z.Value;
                this.PlanRCPViewSpecificDisplay = form.PlanRCPViewSpecificDisplay.Checked;
                this.FrontBackViewSpecificDisplay = form.FrontBackViewSpecificDisplay.Checked;
                this.LeftRightViewSpecificDisplay = form.LeftRightViewSpecificDisplay.Checked;
                this.WhenCutInPlanRCPViewSpecificDisplay = form.WhenCutInPlanRCPViewSpecificDisplay.Checked;
                this.CoarseDetailLevel = form.CoarseDetailLevel.Checked;
                this.MediumDetailLevel = form.MediumDetailLevel.Checked;
                this.FineDetailLevel = form.FineDetailLevel.Checked;

                return true;
            }
            return false;
        }
    }
}
