/*
 * Builds Revit ribbon push-button definitions, each tying a label and an optional icon, tooltip
 * and availability class to a command class named by its full type name inside the assembly at
 * assemblyPath. The methods are stateless and independent. They only return PushButtonData and add
 * nothing to a panel. Every method except CreateButton takes the button's internal name from the
 * caller and sets the same availability class, which Revit consults to enable or disable the
 * button.
 */
using Autodesk.Revit.UI;
using System;
using PelteDex.CommonFunctions;
using PelteDex.Properties;

internal sealed class RibbonButtonFactory2
{
    /// <summary>
    /// Uses a fixed internal name instead of one from the caller, and sets no availability class,
    /// so Revit's default availability applies.
    /// </summary>
    public static PushButtonData CreateButton(string assemblyPath)
    {
        PushButtonData pushButtonData = new PushButtonData("5", "Help" + Environment.NewLine + "Links", assemblyPath,
            "PelteDex.AxisProductBrowser.9_CmdHelpLinks")
        {
            LargeImage = Images.Get(Resources.Links_32x32.GetHbitmap()),
            Image = Images.Get(Resources.Links_32x32.GetHbitmap())
        };
        return pushButtonData;
    }

    public static PushButtonData CreateButtonWithAvailability(string assemblyPath, string name)
    {
        // The NewLine splits the label over two lines under the large icon. The command and icons
        // are the same as in CreateButton.
        PushButtonData pushButtonData = new PushButtonData(name, "Help" + Environment.NewLine + "Links", assemblyPath,
            "PelteDex.AxisProductBrowser.9_CmdHelpLinks")
        {
            LargeImage = Images.Get(Resources.Links_32x32.GetHbitmap()),
            Image = Images.Get(Resources.Links_32x32.GetHbitmap()),
            AvailabilityClassName = "PelteDex.AxisProductBrowser.1_CmdAvailabilityClass"
        };
        return pushButtonData;
    }

    public static PushButtonData CreateSimpleButton(string assemblyPath, string name)
    {
        // The caller's name is both the internal id and the visible label, and with no image set
        // the button shows text only.
        PushButtonData pushButtonData = new PushButtonData(name, name, assemblyPath,
            "PelteDex.AxisProductBrowser.9_CmdSupport")
        {
            AvailabilityClassName = "PelteDex.AxisProductBrowser.1_CmdAvailabilityClass"
        };
        return pushButtonData;
    }

    public static PushButtonData CreateButtonWithTooltip(string assemblyPath, string name)
    {
        // Label, tooltip and long description all show assemblyPath itself, while name stays only
        // the internal id.
        PushButtonData pushButtonData = new PushButtonData(name, assemblyPath, assemblyPath,
            "PelteDex.AxisProductBrowser.9_CmdRefresh")
        {
            ToolTip = assemblyPath,
            LongDescription = assemblyPath,
            AvailabilityClassName = "PelteDex.AxisProductBrowser.1_CmdAvailabilityClass"
        };
        return pushButtonData;
    }

    public static PushButtonData CreateDescribedButton(string assemblyPath, string name)
    {
        // For a name of "Models", the label reads "Open Models Folder" and the tooltip
        // reads "Opens Models Folder".
        PushButtonData pushButtonData = new PushButtonData(name, "Open " + name + " Folder", assemblyPath,
            "PelteDex.AxisProductBrowser.9_CmdOpenRelativePath")
        {
            ToolTip = "Opens " + name + " Folder",
            LongDescription = "Open " + name + " Folder",
            AvailabilityClassName = "PelteDex.AxisProductBrowser.1_CmdAvailabilityClass"
        };
        return pushButtonData;
    }

    /// <summary>
    /// Shows assemblyPath as its label like CreateButtonWithTooltip, but with no tooltip and a
    /// different command class.
    /// </summary>
    public static PushButtonData CreateBasicButton(string assemblyPath, string name)
    {
        PushButtonData pushButtonData = new PushButtonData(name, assemblyPath, assemblyPath,
            "PelteDex.AxisProductBrowser.9_CmdBrowseActiveProject")
        {
            AvailabilityClassName = "PelteDex.AxisProductBrowser.1_CmdAvailabilityClass"
        };
        return pushButtonData;
    }

    public static PushButtonData CreateAvailableButton(string assemblyPath, string name)
    {
        // Text-only button with a two-line label; the name parameter is the only caller-dependent
        // value.
        PushButtonData pushButtonData = new PushButtonData(name, "Ticket" + Environment.NewLine + "a", assemblyPath,
            "PelteDex.AxisProductBrowser.9_CmdHelpTicket")
        {
            AvailabilityClassName = "PelteDex.AxisProductBrowser.1_CmdAvailabilityClass"
        };
        return pushButtonData;
    }

    public static PushButtonData CreateLinkButton(string assemblyPath, string name)
    {
        // Same pattern as CreateAvailableButton, differing only in label and command class.
        PushButtonData pushButtonData = new PushButtonData(name, "Repository" + Environment.NewLine + "Wiki", assemblyPath,
            "PelteDex.AxisProductBrowser.9_CmdHelpRepoWiki")
        {
            AvailabilityClassName = "PelteDex.AxisProductBrowser.1_CmdAvailabilityClass"
        };
        return pushButtonData;
    }
}
