/*
 * Builds the description of a Revit ribbon push button that, when pressed, loads the named command
 * class from the given assembly path, with its caption, tooltip and icons.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;

/// <summary>
/// Класс для регистрации команд
/// </summary>
internal sealed class RibbonButtonFactory2
{
    public static PushButtonData CreatePushButtonData(string assembly_path)
    {

        #region Button

        // The caption breaks into three lines, and the last argument is the command class name
        // Revit looks for in assembly_path.
        var pushData = new PushButtonData("ZalbeNo", "Инструмент\nобновления" + Environment.NewLine + "моделей", assembly_path, "AxisUpdateMainTool");
        pushData.ToolTip = "Инструмент автоматического обновления Revit моделей с контролем качества и автоматизацией рутинных задач.";
        // Both the large and small icons come from the same 32x32 resource.
        pushData.LargeImage = PelteDex.CommonFunctions.Images.Get(PelteDex.Properties.Resources.Product_update_tool_32x32_yellow.GetHbitmap());
        pushData.Image = PelteDex.CommonFunctions.Images.Get(PelteDex.Properties.Resources.Product_update_tool_32x32_yellow.GetHbitmap());
        return pushData;

        #endregion
    }
}
