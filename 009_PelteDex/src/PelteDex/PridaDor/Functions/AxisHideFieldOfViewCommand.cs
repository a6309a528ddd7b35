/*
 * Hides a set of elements in the active view. It gathers element ids from two HelperFunctions
 * collectors, keeps only those that GetCanHideElementIds returns for the view, and hides them in a
 * single manual transaction. Any exception is logged and its text is returned through message with
 * Result.Failed.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.Functions;
using log4net;

namespace PelteDex.PridaDor.Functions;

[Transaction(TransactionMode.Manual)]
[Regeneration(RegenerationOption.Manual)]
public class AxisHideFieldOfViewCommand : IExternalCommand
{
    /// <summary>
    /// This is reassigned to the active UIDocument on every Execute call, before the collectors
    /// read it.
    /// </summary>
    public UIDocument _doc = null;

    public Autodesk.Revit.UI.Result Execute
        (Autodesk.Revit.UI.ExternalCommandData commandData,
		 ref string message, Autodesk.Revit.DB.ElementSet elements)
    {
        HelperFunctions.SetDefaultAxisSkin();
        _doc = commandData.Application.ActiveUIDocument;
        var document = commandData.Application.ActiveUIDocument.Document;
        var view = commandData.Application.ActiveUIDocument.ActiveView;
        var log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        log.Info("Entering Hide Field Of View Command");
        ActivityLogger.log(
            "Entering Hide Field Of View Command",
            MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name
        );
        try
        {
            var fovIds = HelperFunctions.CollectFOVids(_doc, view);
            var foVIds = HelperFunctions.CollectFOXids(_doc, view, null, StringLookup.GetString(-242975292));
            // AddRange appends the second list to the first without removing duplicates.
            fovIds.AddRange(foVIds);
            var canHideIds = HelperFunctions.GetCanHideElementIds(view, fovIds);
            // When nothing can be hidden, no transaction is opened and the command still succeeds.
            if (canHideIds.Count > 0)
            {
                // The using declaration disposes the transaction when the if-block ends. If
                // HideElements throws before Commit, Revit rolls back the uncommitted transaction
                // on dispose, and the catch below reports the failure.
                using var t = new Transaction(_doc.Document, "xedit");
                t.Start();
                view.HideElements(canHideIds);
                t.Commit();
            }
        }
        catch (Exception e)
        {
            // Revit shows the message text to the user when Execute returns Result.Failed.
            message = e.Message;
            log.Error(e.Message, e);
            return Result.Failed;
        }
        return Result.Succeeded;
    }
}
