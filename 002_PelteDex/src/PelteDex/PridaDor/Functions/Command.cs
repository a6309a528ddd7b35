/*
 * Builds or refreshes one perspective 3D view for each field of view of each selected camera in
 * the Revit model, all inside one manual transaction. Execute walks the selected cameras with a
 * cancellable progress form and calls FunctionView for each field of view, collecting the views it
 * returns. It then hides field-of-view elements in those views and pins matching camera-category
 * elements before committing. FunctionView finds the view tagged through the extensible-storage
 * schema or creates a new one, tags it with the camera and FOV ids, names it through MakeAname and
 * the name checks, and sets its orientation, crop box, far clip and hidden elements before locking
 * it. A failed FunctionView ends the command without a commit, and the view from the last
 * processed field of view is made active afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;

using DevExpress.XtraEditors;
using DevExpress.XtraBars.Helpers;
using DevExpress.XtraBars;
using DevExpress.XtraSplashScreen;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

using RevitToolkit.External;

using log4net;
using log4net.Config;

using Newtonsoft.Json;

using PelteDex.Dialogs;
using PelteDex.Functions;
using PelteDex.Classes.RevitExtensions;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI.Events;
using System.Text.RegularExpressions;

namespace PelteDex.PridaDor.Functions
{
    /// <summary>
    /// Manual transaction mode is why Execute opens, names and commits its own Transaction.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class Command : ExternalCommand
    {
        /// <summary>
        /// Set at the start of Execute from the active UI document, then passed to the helpers for
        /// selection, FOV id collection and activation of the final view.
        /// </summary>
        public UIDocument _doc = null; // Associated UIDocument

        public Command() { }

        public override void Execute()
        {
            #region data and constats

            var commandData = ExternalCommandData;

            HelperFunctions.SetDefaultAxisSkin();

            _doc = commandData.Application.ActiveUIDocument;

            // Counts every camera reached, including ones skipped later as invalid, so the bar
            // still moves toward objects.Count when a camera makes no view.
            int progressIndex = 0;

            var document = commandData.Application.ActiveUIDocument.Document;

            var av = document.ActiveView;

            var level = document.ActiveView.GenLevel;

            var log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

            log.Info(MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name);

            Telemetry.TrackEvent(MethodBase.GetCurrentMethod()?.DeclaringType?.FullName, MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name, null, null);

            List<View3D> view3Ds = new List<View3D>();

            // Overwritten by the out parameter of each FunctionView call, so after the loops it
            // holds the view from the last processed field of view.
            View3D? viewToActive = null;

            #endregion

            #region Get a selected cameras

            var objects = new List<Element>();

            objects = HelperFunctions
                            .GetSelectedAxisCameras(_doc);

            #endregion

            // A null selection does nothing; an empty list still opens the transaction and commits
            // without making any views.
            if (objects != null)
            {
                using (Transaction t = new Transaction(document))
                {
                    try
                    {
                        t.SetName("FOV");

                        t.Start();

                        #region tech

                        // The same schema is passed to GetAssociated3dView and FunctionView, so
                        // views are tagged and looked up under this one id.
                        Guid axisCameraSchemaId = new Guid(GlobalConstants.MethodStr);

                        var schema = HelperFunctions.GetOrCreateSchema(axisCameraSchemaId, document);

                        // Leaves before the wait form is shown, and the transaction is disposed
                        // without a commit.
                        if(schema == null)
                        {
                            return;
                        }

                        #endregion

                        #region Process cameras

                        SplashScreenManager.ShowForm(null, typeof(PelteDex.RenraBex.WaitForm1), true, true, false);

                        // The wait form receives this locker and can flag it; the flag is checked
                        // before each camera, and a cancel still lets the views made so far go
                        // through the hiding step and the commit.
                        PelteDex.RenraBex.Locker l = new PelteDex.RenraBex.Locker();

                        SplashScreenManager.Default.SendCommand(PelteDex.RenraBex.WaitForm1.WaitFormCommand.SendObject, l);

                        SplashScreenManager.Default.SendCommand(PelteDex.RenraBex.WaitForm1.WaitFormCommand.SetMaxValue, objects.Count);
                        
                        foreach (Element element in objects)
                        {
                            if(((PelteDex.RenraBex.ILocked)l).IsCanceled)
                            {
                                break;
                            }

                            // Computed for every camera, but its values are written back at the
                            // end of this loop body only for cameras that pass the validity and
                            // FOV checks.
                            var lstDic = HelperFunctions.ShowFieldOfView(document, element);

                            AxisCamera camera = new AxisCamera(element);

                            string cameraName = string.Empty;

                            if (camera.FamilyInstance.GetCameraNameParameter() is Parameter cameraNamePar)
                            {
                                cameraName = cameraNamePar.AsString();
                            }

                            progressIndex++;

                            SplashScreenManager.Default.SendCommand(PelteDex.RenraBex.WaitForm1.WaitFormCommand.SetProgress, progressIndex);

                            SplashScreenManager.Default.SendCommand(PelteDex.RenraBex.WaitForm1.WaitFormCommand.SetProgressText, cameraName);

                            // Invalid cameras get no views; a message listing missing parameters
                            // appears only when parameter validation failed, otherwise the camera
                            // is skipped silently.
                            if(camera.Valid == false)
                            {
                                if(camera.ParametersValidated == false)
                                {
                                    XtraMessageBox.Show(string.Join(Environment.NewLine, camera.MissingParameters), $"Ошибки в параметрах камеры в Модели: {camera.ModelName} Код: {camera.PartName}");
                                }

                                continue;
                            }
                            
                            if (camera.FOV.Count == 0)
                            {
                                continue;
                            }

                            // One-based position of the field of view within this camera, passed
                            // into the view name: the first FOV gets 1, the second 2.
                            int countFOV = 1;

                            foreach (var fov in camera.FOV)
                            {
                                #region make name view

                                string fovid = string.Empty;

                                if (fov.FamilyInstance.GetIDFOVParameter() is Parameter idFovPar)
                                {
                                    fovid = idFovPar.AsString();
                                }

                                string name = HelperFunctions.GetViewName(camera, countFOV, cameraName, fovid);

                                #endregion

                                // Looks up a view already tagged with this schema and FOV id;
                                // FunctionView reuses it if it is a 3D view.
                                var id = camera.GetAssociated3dView(document, schema, fovid); // Существующий вид

                                // The message is copied into a local for the ref parameter and
                                // written back, so the text set by FunctionView reaches
                                // ErrorMessage.
                                string errorMessage = ErrorMessage;

                                Autodesk.Revit.UI.Result result = FunctionView(camera, name, id, document, fov, t, av, schema, fovid, out viewToActive, ref errorMessage);

                                ErrorMessage = errorMessage;

                                // Any failure stops the whole command; the finally block disposes
                                // the uncommitted transaction, so the views created earlier in
                                // this run are rolled back.
                                if (result == Autodesk.Revit.UI.Result.Failed)
                                {
                                    XtraMessageBox.Show("Ошибка в команде " + MethodBase.GetCurrentMethod()?.DeclaringType?.Name + " : " + errorMessage, caption:"Ошибка команды", buttons:MessageBoxButtons.OK, icon:MessageBoxIcon.Error);

                                    log.Error(errorMessage);

                                    return;
                                }

                                if (viewToActive != null)
                                {
                                    view3Ds.Add(viewToActive);
                                }

                                countFOV++;
                            }

                            if (lstDic.Count() > 0)
                            {
                                // Nested in the open transaction, so these parameter writes commit
                                // or roll back together with the views; read-only parameters are
                                // left as they are.
                                using (SubTransaction p = new SubTransaction(document))
                                {
                                    p.Start();

                                    foreach (var pd in lstDic)
                                    {
                                        if (pd.Parameter.IsReadOnly == false)
                                        {
                                            pd.Parameter.Set(pd.ShowFieldOfView);
                                        }
                                    }

                                    p.Commit();
                                }
                            }
                        }

                        #endregion

                        #region Hide direct shapes

                        // Regenerates so the new views and parameter values are current before the
                        // collector and the FOV id lookup run.
                        document.Regenerate();

                        var c = new List<BuiltInCategory>();

                        c.Add(BuiltInCategory.OST_Cameras);

                        var categoryFilter = new ElementCategoryFilter(BuiltInCategory.OST_Cameras);

                        var collector = new FilteredElementCollector(document);

                        // All camera-category instances in the document; they are matched to views
                        // by name below.
                        var lGenericElements = collector.WhereElementIsNotElementType().WherePasses(categoryFilter).ToElements().ToList();

                        var acview = commandData.Application.ActiveUIDocument.ActiveView;

                        foreach (var v in view3Ds)
                        {
                            // Only ids the view reports as hideable are hidden, and HideElements
                            // runs only when there is at least one.
                            var collectionOfShapeIds = HelperFunctions.CollectFOVids(_doc, v);

                            var idsCanHideElements = HelperFunctions.GetCanHideElementIds(v, collectionOfShapeIds);

                            if (idsCanHideElements.Count > 0)
                            {
                                v.HideElements(idsCanHideElements);
                            }

                            try
                            {
                                // Pins the first camera-category element whose name equals the
                                // view name; any exception is ignored so one view cannot stop the
                                // others.
                                var shape = lGenericElements.Where(a => a?.Name == v?.Name).FirstOrDefault();

                                if (shape != null)
                                {
                                    shape.Pinned = true;
                                }
                            }
                            catch { }
                        }
                        #endregion

                        t.Commit();
                    }
                    finally
                    {
                        // Runs on commit, early return or exception, so the wait form is always
                        // closed.
                        t.Dispose();
                        SplashScreenManager.CloseForm(false);
                    }

                    // Activation happens only after the transaction has been committed and
                    // disposed.
                    if (viewToActive != null)
                    {
                        HelperFunctions.SetActiveView(_doc, viewToActive);
                    }
                }
            }
        }

        #region methods

        /// <summary>
        /// Функция обработки поля видимости камеры.
        /// </summary>
        /// <param name="camera">2-х мерные объекты камеры без поля видимости</param>
        /// <param name="givenNameView">Заданное имя вида</param>
        /// <param name="id">Id вида отображающего поле видимости</param>
        /// <param name="doc">Документ в котором будет создан вид</param>
        /// <param name="fov">Поле видимости по которому будет создаваться вид</param>
        /// <param name="transaction">Транзакцию создания вида</param>
        /// <returns>Function result</returns>
        Autodesk.Revit.UI.Result FunctionView(AxisCamera camera, string givenNameView, ElementId id, Autodesk.Revit.DB.Document doc, 
                                              FieldOfView fov, Autodesk.Revit.DB.Transaction transaction, Autodesk.Revit.DB.View activeView, Schema schema, 
                                              string fovid, out View3D thisView, ref string errorMessage)
        {
            // Names the view, finds or creates it, tags it in extensible storage and sets its
            // geometry and visibility; returns Failed with errorMessage set when naming or the
            // crop box fails, and thisView stays null in that case.
            string nameView;

            thisView = null;

            try
            {
                // Any exception thrown while checking the name is logged, shown with its type and
                // stack trace, and turned into a Failed result.
                nameView = HelperFunctions.ValidateViewName(doc, transaction, 
                                                            givenNameView, camera, schema, 
                                                            fovid); // Создаём имя вида
            }
            catch (Exception ex)
            {
                var log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

                log.Error(ex.Message ?? string.Empty);

                XtraMessageBox.Show($"Ошибка при создании вида:{ex.Message}{Environment.NewLine}{ex.GetType()}{Environment.NewLine}{ex.StackTrace}", "Ошибка команды");

                errorMessage = ex.Message;

                return Autodesk.Revit.UI.Result.Failed;
            }

            View3D thisview = null;

            bool isNew = true;

            #region Search 3d view

            // Collected once and used twice: to find the view by id and to check name clashes in
            // MakeAname.
            var views = new FilteredElementCollector(doc)
                                .WhereElementIsNotElementType()
                                .WherePasses(new ElementCategoryFilter(BuiltInCategory.OST_Views))
                                .ToElements()
                                .ToList();

            // Views are matched by the numeric value of their ids.
            Element element = views
                                .Where(a => a?.Id?.Value == id?.Value)
                                .FirstOrDefault();

            thisview = element as View3D;
            
            // Runs when no 3D view has that id, including when the id belongs to a view of another
            // kind. First throws if the document has no three-dimensional ViewFamilyType. isNew
            // becomes false here, so a freshly created view always goes through the renaming step.
            if (thisview == null)
            {
                isNew = false;

                thisview = View3D.CreatePerspective(doc, (from v3D in new FilteredElementCollector(doc)
                                                                                       .OfClass(typeof(ViewFamilyType)).ToElements()
                                                                                   let ViewFamilyType = v3D as ViewFamilyType
                                                                                   where ViewFamilyType.ViewFamily == ViewFamily.ThreeDimensional
                                                                                   select v3D.Id).First());
            }

            #endregion

            #region Set parameters for a camera

            var entity = new Entity(schema);

            var fieldCameraId = schema.GetField(HelperFunctions.cameraSchemaElementId); // Id of family camera.
            var fieldFOVid = schema.GetField(HelperFunctions.cameraSchemaFOVID); // id of FOV

            // The entity is stored only when both fields exist in the schema; otherwise the view
            // carries no camera or FOV tag.
            if (fieldCameraId != null && fieldFOVid != null)
            {
                entity.Set(fieldFOVid, fovid);
                entity.Set(fieldCameraId, camera.FamilyInstance.Id); // Set id of family camera in schema.

                thisview.SetEntity(entity);
            }

            #endregion

            if (thisview != null)
            {
                #region Set visible workset for cameras

                // Checks the current workset setting first and changes it only when the camera's
                // workset is not already Visible in this view.
                var worksetVisibility = thisview.GetWorksetVisibility(camera.FamilyInstance.WorksetId);

                if (worksetVisibility != WorksetVisibility.Visible)
                {
                    thisview.SetWorksetVisibility(camera.FamilyInstance.WorksetId, WorksetVisibility.Visible);
                }

                #endregion

                #region Name for 3D view

                HelperFunctions.TryAddParameterAutoUpdateViewName(doc);

                var b = HelperFunctions.GetIfAutoUpdateViewName(camera);

                // A newly created view is always named; an existing view is renamed only when the
                // camera's auto-update flag is true.
                if (isNew == false || b == true)
                {
                    nameView = MakeAname(camera, nameView, thisview, views);

                    // A name with forbidden characters is stripped of them; if nothing is left,
                    // the view keeps its current name.
                    if (IsValidViewName(nameView) == false)
                    {
                        string sanName = SanitizeViewName(nameView);

                        if (string.IsNullOrEmpty(sanName) == false)
                        {
                            thisview.Name = sanName;
                        }
                    }
                    else
                    {
                        thisview.Name = nameView;
                    }
                }
                #endregion

                // The view is unlocked so its orientation can change, and it is locked again by
                // SaveOrientationAndLock at the end.
                if (thisview.IsLocked == true)
                {
                    thisview.Unlock();
                }

                thisview.SetOrientation(fov.ViewOrientation3D);

                if (fov.FOVHorisontalAngle != 0)
                {
                    double angle = fov.FOVHorisontalAngle; // Угол обзора по горизонтали, градусы
                }
                else
                {
                    double angle = fov.Owner.MaxAngle;
                }

                try
                {
                    // The crop box is built from the FOV width, height, distance, guide distance
                    // and corridor format; any exception returns Failed, and Execute then shows
                    // the message and stops.
                    thisview.CropBox = HelperFunctions.CreateCropBox(thisview, fov.Width, fov.Height, fov.Distance, fov.ResolutionGuideDistanceMax, fov.CorridorFormat);
                }
                catch (Exception ex)
                {
                    errorMessage = ex.Message;

                    return Autodesk.Revit.UI.Result.Failed;
                }

                HelperFunctions.SetFarClip(thisview, fov.DistanceToObject);

                thisview.Pinned = true;

                List<ElementId> ids = new List<ElementId>();

                // The camera's own family instance is hidden only when it can be hidden and is not
                // hidden already.
                if (camera.FamilyInstance.CanBeHidden(thisview) && camera.FamilyInstance.IsHidden(thisview) == false) // Скрываем на виде камеру
                {
                    ids.Add(camera.FamilyInstance.Id);
                }

                if (ids.Count > 0)
                {
                    thisview.HideElements(ids);
                }

                #region Скрываем ненужные категории на видах

                // Subcategory visibility is changed only for views without a template.
                if(thisview.HasViewTemplate() == false)
                {
                    HelperFunctions.HideViewVisibilitySubCategories(thisview);
                }
                
                #endregion

                #region Скрываем прямые формы коллизий

                var shapes = doc.GetCollisionDetectionDirectShapesIds(thisview);

                if(shapes.Count > 0)
                {
                    thisview.HideElements(shapes);
                }
                #endregion

                thisview.SaveOrientationAndLock();

                // The out view is set only on success.
                thisView = thisview;
            }

            return Autodesk.Revit.UI.Result.Succeeded;
        }

        /// <summary>
        /// Создаёт имя для вида из Id камеры и Id поля видимости, при совпадении с другими уникальное имя.
        /// </summary>
        /// <param name="camera">Камера</param>
        /// <param name="incomingName">Входящее имя</param>
        /// <param name="view">3D вид</param>
        /// <param name="views">Виды документа</param>
        /// <returns>сгенерированное уникальное имя</returns>
        static string MakeAname(AxisCamera camera, string incomingName, View3D view, List<Element> views)
        {
            string nameView = incomingName;

            long reindex = 0;

            #region If теги видов

            // A clash with a different view appends the camera instance id: with incomingName
            // "Cam-1" and instance id 12345, the result is "Cam-1-12345". The view's own current
            // name never counts as a clash.
            if (views.Where(a => a.Name == nameView && a.Id.Value != view.Id.Value).FirstOrDefault() != null)
            {
                nameView = $"{incomingName}-{camera.FamilyInstance.Id.Value.ToString()}";
            }

            #endregion

            // If a clash remains, the loop rebuilds from incomingName, not from the id form,
            // giving "Cam-1-1-", then "Cam-1-2-" and so on until no other view has that name.
            while (views.Where(a => a?.Name == nameView && a.Id.Value != view.Id.Value).FirstOrDefault() != null)
            {
                reindex++;

                nameView = $"{incomingName}-{reindex}-"; // Если имя есть - создаём уникальное
            }

            return nameView;
        }

        public bool IsValidViewName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return false;

            // False for null, empty, or any name containing one of { } [ ] : ; < > ? , / \ | ~ `;
            // "A:B" is invalid.
            return !Regex.IsMatch(name, @"[{}\[\]:;<>?,/\\|~`]");
        }

        public string SanitizeViewName(string name)
        {
            // Removes every character from the same set IsValidViewName rejects: "A:B" becomes
            // "AB", and "::" becomes an empty string.
            string sanitized = Regex.Replace(name, @"[{}\[\]:;<>?,/\\|~`]", string.Empty);

            return sanitized;
        }
        #endregion
    }
}
