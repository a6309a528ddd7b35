/*
 * Unhides elements in the active view, using the same pair of id collectors as the hide command.
 * The merged ids are narrowed by GetHiddenElementIds to those currently hidden in the view, and
 * only those are unhidden, in one manual transaction. If none are hidden, no transaction is
 * opened. Any exception is logged with its stack and returned through message with Result.Failed.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Media.Media3D;
using System.Reflection;
using PelteDex.Functions;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using log4net;

namespace PelteDex.PridaDor.Functions;

[Transaction(TransactionMode.Manual)]
[Regeneration(RegenerationOption.Manual)]
public class AxisShowFieldOfViewCommand : IExternalCommand
{
    public Autodesk.Revit.UI.UIDocument _doc = null;

    public Autodesk.Revit.UI.Result Execute
        (Autodesk.Revit.UI.ExternalCommandData commandData,
		 ref string message, Autodesk.Revit.DB.ElementSet elements)
    {
        HelperFunctions.SetDefaultAxisSkin();
        _doc = commandData.Application.ActiveUIDocument;
        var document = commandData.Application.ActiveUIDocument.Document;
        var view = commandData.Application.ActiveUIDocument.ActiveView;
        var log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        log.Info("Entering Show Field Of View Command");
        ActivityLogger.log(
            "Entering Show Field Of View Command",
            MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name
        );
        try
        {
            var fovIds = HelperFunctions.CollectFOVids(_doc, view);
            var foVIds = HelperFunctions.CollectFOXids(_doc, view, null, StringLookup.GetString(-242975292));
            // AddRange appends the second collector's ids to the first list, which
            // GetHiddenElementIds then filters against the view.
            fovIds.AddRange(foVIds);
            var hiddenFoVIds = HelperFunctions.GetHiddenElementIds(view, fovIds);
            // Opening a transaction only when ids exist avoids an empty commit when every
            // collected element is already visible.
            if (hiddenFoVIds.Count > 0)
            {
                // If UnhideElements throws, the transaction is disposed without Commit and Revit
                // rolls it back before the catch runs.
                using var t = new Transaction(_doc.Document, "UnHide");
                t.Start();
                view.UnhideElements(hiddenFoVIds);
                t.Commit();
            }
        }
        catch (Exception e)
        {
            message = e.Message;
            log.Error(e.Message, e);
            return Result.Failed;
        }
        return Result.Succeeded;
    }
}
