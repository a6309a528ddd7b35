/*
 * Static factory methods that each build one Revit PushButtonData pointing at the assembly at
 * assemblyPath. The internal name, visible text, command class name and tooltips come from the
 * buttonName argument or from StringTable.zs lookups. Only the two CreateButton overloads attach
 * the Links_32x32 resource as images, after converting it through GetHbitmap and Images.Get. Every
 * method except the first CreateButton overload sets AvailabilityClassName to the same StringTable
 * entry. The methods only build and return the data; none of them adds it to a ribbon.
 */
using System;
using Autodesk.Revit.UI;

/// <summary>
/// Ribbon按钮数据创建工具
/// </summary>
internal sealed class RibbonButtonFactory2
{
    /// <summary>
    /// 创建带图标的按钮
    /// </summary>
    public static PushButtonData CreateButton(string assemblyPath)
    {
        // PushButtonData takes the internal name, the visible text, the assembly path and the
        // class name of the command to run. The text here is two StringTable entries joined by
        // Environment.NewLine, which breaks it across two lines.
        var buttonData = new PushButtonData(StringTable.zs(-510989711), StringTable.zs(-510989732) + Environment.NewLine + StringTable.zs(-510989744), assemblyPath, StringTable.zs(-510989755));
        // The same 32x32 resource is used for both the large and the small image.
        buttonData.LargeImage = PelteDex.CommonFunctions.Images.Get(PelteDex.Properties.Resources.Links_32x32.GetHbitmap());
        buttonData.Image = PelteDex.CommonFunctions.Images.Get(PelteDex.Properties.Resources.Links_32x32.GetHbitmap());
        return buttonData;
    }

    /// <summary>
    /// 创建带图标并指定名称的按钮
    /// </summary>
    public static PushButtonData CreateButton(string assemblyPath, string buttonName)
    {
        // Text and command match the first overload, but the internal name comes from buttonName,
        // so callers can create several buttons with different internal names.
        var buttonData = new PushButtonData(buttonName, StringTable.zs(-510989732) + Environment.NewLine + StringTable.zs(-510989744), assemblyPath, StringTable.zs(-510989755));
        buttonData.LargeImage = PelteDex.CommonFunctions.Images.Get(PelteDex.Properties.Resources.Links_32x32.GetHbitmap());
        buttonData.Image = PelteDex.CommonFunctions.Images.Get(PelteDex.Properties.Resources.Links_32x32.GetHbitmap());
        // AvailabilityClassName names the type Revit asks whether the button is enabled; every
        // method from here on uses the same entry.
        buttonData.AvailabilityClassName = StringTable.zs(-510989680);
        return buttonData;
    }

    /// <summary>
    /// 创建以名称为文字的按钮
    /// </summary>
    public static PushButtonData CreateSimpleButton(string assemblyPath, string buttonName)
    {
        // buttonName serves as both the internal name and the visible text, and the command class
        // comes from a different StringTable entry than in CreateButton.
        var buttonData = new PushButtonData(buttonName, buttonName, assemblyPath, StringTable.zs(-510989595));
        buttonData.AvailabilityClassName = StringTable.zs(-510989680);
        return buttonData;
    }

    /// <summary>
    /// 创建带提示的按钮
    /// </summary>
    public static PushButtonData CreateToolTipButton(string assemblyPath, string buttonName)
    {
        // A single StringTable entry supplies the visible text, the ToolTip and the
        // LongDescription.
        var buttonData = new PushButtonData(buttonName, StringTable.zs(-510995643), assemblyPath, StringTable.zs(-510989520));
        buttonData.ToolTip = StringTable.zs(-510995643);
        buttonData.LongDescription = StringTable.zs(-510995643);
        buttonData.AvailabilityClassName = StringTable.zs(-510989680);
        return buttonData;
    }

    /// <summary>
    /// 创建帮助按钮
    /// </summary>
    public static PushButtonData CreateHelpButton(string assemblyPath, string buttonName)
    {
        // The ToolTip uses its own entry, while LongDescription repeats the visible text.
        var buttonData = new PushButtonData(buttonName, StringTable.zs(-510989568), assemblyPath, StringTable.zs(-510989449));
        buttonData.ToolTip = StringTable.zs(-510989498);
        buttonData.LongDescription = StringTable.zs(-510989568);
        buttonData.AvailabilityClassName = StringTable.zs(-510989680);
        return buttonData;
    }

    /// <summary>
    /// 创建命名按钮
    /// </summary>
    public static PushButtonData CreateNamedButton(string assemblyPath, string buttonName)
    {
        // This method differs from CreateLinkButton and CreateCommandButton only in the
        // StringTable entries used for the text and the command class.
        var buttonData = new PushButtonData(buttonName, StringTable.zs(-510989384), assemblyPath, StringTable.zs(-510989390));
        buttonData.AvailabilityClassName = StringTable.zs(-510989680);
        return buttonData;
    }

    /// <summary>
    /// 创建链接按钮
    /// </summary>
    public static PushButtonData CreateLinkButton(string assemblyPath, string buttonName)
    {
        var buttonData = new PushButtonData(buttonName, StringTable.zs(-510989320), assemblyPath, StringTable.zs(-510989334));
        buttonData.AvailabilityClassName = StringTable.zs(-510989680);
        return buttonData;
    }

    /// <summary>
    /// 创建命令按钮
    /// </summary>
    public static PushButtonData CreateCommandButton(string assemblyPath, string buttonName)
    {
        var buttonData = new PushButtonData(buttonName, StringTable.zs(-510990290), assemblyPath, StringTable.zs(-510990306));
        buttonData.AvailabilityClassName = StringTable.zs(-510989680);
        return buttonData;
    }
}
