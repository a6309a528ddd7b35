/*
 * Defines a configurable action that loads a family file into a document and places one instance
 * of a named type there. Configure shows a settings dialog and, on OK, copies the path, type name,
 * coordinates and display flags into the properties. Execute later reads those properties inside
 * one transaction. It loads the family or finds one already loaded, activates the type, places it
 * according to the family's placement type and applies the display flags. The document is saved,
 * and true returned, only when an instance was placed, so the properties must be set before
 * Execute runs.
 */
using PelteDex.CalviRix.Class.Extensions;
using PelteDex.CalviRix.Forms.FamilyManager;
using PelteDex.Classes.RevitExtensions;
using CalviRix.Class;
using CalviRix.Class.Commands;
using CalviRix.Forms.Properties;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DevExpress.XtraLayout;
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace CalviRix.Forms
{
    /// <summary>
    /// The constructor sets the inherited ID from the caller and gives the action a fixed display
    /// name.
    /// </summary>
    public class LoadFamilyAction : FamilyManagerActionBase
    {
        public LoadFamilyAction(long id)
        {
            ID = id;
            Name = "패밀리 불러오기";
        }

        /// <summary>
        /// Hiding the backing field from debugger variable windows leaves only the property visible
        /// while stepping; every field in this class carries the same attribute.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string familyPath = string.Empty;
        /// <summary>
        /// Full path of the family file; Execute does nothing and returns false unless File.Exists
        /// finds this path.
        /// </summary>
        public string FamilyPath
        {
            get
            {
                return familyPath;
            }
            set
            {
                familyPath = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string symbolName = string.Empty;
        /// <summary>
        /// Compared by exact, case-sensitive equality with the names of the loaded family's types;
        /// if no type matches, nothing is placed.
        /// </summary>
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

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string targetFamily = string.Empty;
        public string TargetFamily
        {
            get 
            {
                return targetFamily;
            }
            set
            {
                targetFamily= value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal x = default;
        /// <summary>
        /// X, Y and Z are decimal to match the Value of the dialog's numeric editors and are
        /// converted to double only when the placement point is built, with no unit scaling.
        /// </summary>
        public decimal X
        {
            get
            {
                return x;
            }
            set
            {
                x = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal y = default;
        public decimal Y
        {
            get
            {
                return y;
            }
            set
            {
                y = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal z = default;
        public decimal Z
        {
            get
            {
                return z;
            }
            set
            {
                z = value;
            }
        }

        /// <summary>
        /// The view flags default to true and the cut-only flag to false, so an action that was
        /// never configured still passes definite values to the visibility calls in Execute.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool planRCPViewSpecificDisplay = true;
        public bool PlanRCPViewSpecificDisplay
        {
            get
            {
                return planRCPViewSpecificDisplay;
            }
            set
            {
                planRCPViewSpecificDisplay = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool frontBackViewSpecificDisplay = true;
        public bool FrontBackViewSpecificDisplay
        {
            get
            {
                return frontBackViewSpecificDisplay;
            }
            set
            {
                frontBackViewSpecificDisplay = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool leftRightViewSpecificDisplay = true;
        public bool LeftRightViewSpecificDisplay
        {
            get
            {
                return leftRightViewSpecificDisplay;
            }
            set
            {
                leftRightViewSpecificDisplay = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool whenCutInPlanRCPViewSpecificDisplay = false;
        public bool WhenCutInPlanRCPViewSpecificDisplay
        {
            get
            {
                return whenCutInPlanRCPViewSpecificDisplay;
            }
            set
            {
                whenCutInPlanRCPViewSpecificDisplay = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool coarseDetailLevel = true;
        public bool CoarseDetailLevel
        {
            get
            {
                return coarseDetailLevel;
            }
            set
            {
                coarseDetailLevel = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool mediumDetailLevel = true;
        public bool MediumDetailLevel
        {
            get
            {
                return mediumDetailLevel;
            }
            set
            {
                mediumDetailLevel = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool fineDetailLevel = true;
        public bool FineDetailLevel
        {
            get
            {
                return fineDetailLevel;
            }
            set
            {
                fineDetailLevel = value;
            }
        }

        /// <summary>
        /// Returns true only when an instance was placed and the document then saved. A missing
        /// file, a failed load, an unknown type or an exception inside the transaction gives false.
        /// On an exception the started transaction is never committed, so disposing it rolls the
        /// partial work back.
        /// </summary>
        public override bool Execute(UIDocument uiDoc, Document document, ExternalCommandData commandData, FileInfo file)
        {
            bool check = false;

            if (File.Exists(FamilyPath))
            {
                try
                {
                    using (var trans = new Transaction(document, "load family"))
                    {
                        //Start Transaction
                        trans.Start();

                        //Parameter Group Preperation Set
                        document.GetAllParameterGroups();

                        Autodesk.Revit.DB.FamilyManager familyManager = document.FamilyManager;

                        Family family = null;

                        // LoadFamily reports failure through its return value and leaves family
                        // null in that case. The options object passed here decides how a family
                        // that is already loaded is handled.
                        bool loadResult = document.LoadFamily(FamilyPath, new AlwaysReloadFamilyOptions(), out family);

                        if (!loadResult)
                        {
                            //Revit 2017에서 패밀리 로드가 되지 않는 경우는, 아마도 같은 이름의 패밀리가 이미 프로젝트 미설정에 있을 때 이다.
                            FilteredElementCollector c = new FilteredElementCollector(document);
                            c = c.OfClass(typeof(Autodesk.Revit.DB.Family));
                            var fams = c.Cast<Autodesk.Revit.DB.Family>();

                            // Fallback lookup: the first existing family whose name equals the
                            // file name without folder or extension. For example, a FamilyPath
                            // ending in Door.rfa matches a family named Door.
                            Autodesk.Revit.DB.Family fi = fams.FirstOrDefault(x => x.Name == Path.GetFileNameWithoutExtension(FamilyPath));

                            if (fi != null)
                            {
                                family = fi;
                                loadResult = true;
                            }
                        }

                        // Whether loadResult came from the load or from the fallback, family has
                        // been assigned by this point.
                        if (loadResult)
                        {
                            FamilySymbol sym = null;

                            // Walks the family's type ids and stops at the first FamilySymbol
                            // whose name equals SymbolName; ids that resolve to other element
                            // kinds are skipped.
                            var ids = family.GetFamilySymbolIds();
                            foreach (ElementId id in ids)
                            {
                                var symbol = document.GetElement(id) as FamilySymbol;
                                if (symbol != null)
                                {
                                    if (symbol.Name == SymbolName)
                                    {
                                        sym = symbol;
                                        break;
                                    }
                                }
                            }

                            if (sym != null)
                            {
                                // A type must be active before instances of it can be created; the
                                // check avoids activating one that is already active.
                                if (!sym.IsActive)
                                {
                                    sym.Activate();
                                }

                                var location = new XYZ(System.Convert.ToDouble(X), System.Convert.ToDouble(Y), System.Convert.ToDouble(Z));
                                FamilyInstance instance = null;
                                // Level-based families are placed on the active view's level,
                                // view-based families into the active view, and every other
                                // placement type uses the overload without level or view.
                                if (sym.Family.FamilyPlacementType == FamilyPlacementType.OneLevelBased)
                                {
                                    // An active view without a level, such as a 3D view, has an
                                    // invalid LevelId. GetElement then returns null, and the
                                    // instance is placed without a level.
                                    var level = document.GetElement(document.ActiveView.LevelId) as Autodesk.Revit.DB.Level;

                                    if (level != null)
                                    {
                                        instance = document.FamilyCreate.NewFamilyInstance(location, sym, level, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
                                    }
                                    else
                                    {
                                        instance = document.FamilyCreate.NewFamilyInstance(location, sym, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
                                    }
                                }
                                else if (sym.Family.FamilyPlacementType == FamilyPlacementType.ViewBased)
                                {
                                    instance = document.FamilyCreate.NewFamilyInstance(location, sym, document.ActiveView);
                                }
                                else { instance = document.FamilyCreate.NewFamilyInstance(location, sym, Autodesk.Revit.DB.Structure.StructuralType.NonStructural); }

                                if (instance != null)
                                {
                                    // Applies the stored display flags through extension methods.
                                    // PlanRCPViewSpecificDisplay drives both the plan/RCP setting
                                    // and the top/bottom setting.
                                    instance.VisibilityPlanRCPCut(PlanRCPViewSpecificDisplay);
                                    instance.VisibilityTopBottom(PlanRCPViewSpecificDisplay);
                                    instance.VisibilityFrontBack(FrontBackViewSpecificDisplay);
                                    instance.VisibilityLeftRight(LeftRightViewSpecificDisplay);
                                    instance.VisibilityOnlyWhenCut(WhenCutInPlanRCPViewSpecificDisplay);
                                    instance.VisibilityCoarse(CoarseDetailLevel);
                                    instance.VisibilityMedium(MediumDetailLevel);
                                    instance.VisibilityFine(FineDetailLevel);

                                    // check becomes true only here, after a non-null instance
                                    // exists.
                                    check = true;
                                }
                            }
                        }

                        // The transaction commits with the failures preprocessor even when nothing
                        // was placed. A family loaded above therefore stays in the document while
                        // Execute still returns false.
                        FailureHandlingOptions options = trans.GetFailureHandlingOptions();
                        options.SetFailuresPreprocessor(new FailureSwallower());
                        trans.Commit(options);
                    }
                }
                catch (Exception)
                {
                    return false;
                }

                // Saves only when an instance was created; false is returned when the type
                // was not found, so callers can tell a skip from a placement.
                if (check)
                {
                    document.Save();
                }

                return check;
            }

            return false;
        }

        /// <summary>
        /// Shows the modal dialog built around this action and copies its values back only on OK.
        /// On cancel every property keeps its previous value and false is returned.
        /// </summary>
        public override bool Configure()
        {
            ConfigLoadFamilyActionForm actionForm = new ConfigLoadFamilyActionForm(this);

            bool result = actionForm.ShowDialog() == DialogResult.OK;

            if (result)
            {
                FamilyPath = actionForm.FamilyPath.Text;
                SymbolName = actionForm.SymbolName.Text;
                X = actionForm.X.Value;
                Y = actionForm.Y.Value;
                Z = actionForm.Z.Value;
                PlanRCPViewSpecificDisplay = actionForm.PlanRCPViewSpecificDisplay.Checked;
                FrontBackViewSpecificDisplay = actionForm.FrontBackViewSpecificDisplay.Checked;
                LeftRightViewSpecificDisplay = actionForm.LeftRightViewSpecificDisplay.Checked;
                WhenCutInPlanRCPViewSpecificDisplay= actionForm.WhenCutInPlanRCPViewSpecificDisplay.Checked;
                CoarseDetailLevel = actionForm.CoarseDetailLevel.Checked;
                MediumDetailLevel = actionForm.MediumDetailLevel.Checked;
                FineDetailLevel = actionForm.FineDetailLevel.Checked;

                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
