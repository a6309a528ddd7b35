/*
 * Rebuilds the fonts of a WinForms control tree and of the DevExpress appearance objects inside
 * it, so that each one takes the given family name but keeps its current size and style. The
 * Control overload works through child controls, layout items, ribbon items and pages, and
 * backstage view children. It hands layout groups to the LayoutControlGroup overload, which covers
 * group captions, hosted controls, accordion elements and ribbon items, and recurses into nested
 * groups. CreateFont picks a style the family supports, or else falls back to the system default
 * font. ImportExportLog2 collects timestamped log entries next to a status value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

internal static class FontHelper
{
    /// <summary>
    /// Each recursive call has its own try/catch. An exception in a nested call is logged there,
    /// and the caller then goes on with its next sibling. An exception at this level skips the rest
    /// of this control's children.
    /// </summary>
    internal static void ApplyFont(Control control, string fontName)
    {
        try
        {
            // Size and Style come from the control's current font, so only the family changes. For
            // example, a 9pt Bold font becomes 9pt Bold in fontName.
            control.Font = new Font(fontName, control.Font.Size, control.Font.Style);

            var controls = control.Controls;

            // An XtraForm also keeps a separate Appearance font, which is rebuilt here in addition
            // to Control.Font.
            if (control is DevExpress.XtraEditors.XtraForm form)
                form.Appearance.Font = new Font(fontName, form.Appearance.Font.Size, form.Appearance.Font.Style);

            // Every direct child gets its own font set first. After that, the code goes into the
            // child's children only if it has any and is Enabled. Controls below a disabled child
            // keep their fonts.
            foreach (Control subControl in controls)
            {
                subControl.Font = new Font(fontName, subControl.Font.Size, subControl.Font.Style);
                var layoutControl = subControl as DevExpress.XtraLayout.LayoutControl;
                if (layoutControl != null)
                {
                    // Item captions are set here. Only items that are LayoutControlGroups go on to
                    // the group overload, which also reaches the controls hosted by those groups'
                    // items.
                    foreach (DevExpress.XtraLayout.BaseLayoutItem item in layoutControl.Items)
                    {
                        item.AppearanceItemCaption.Font = new Font(fontName, item.AppearanceItemCaption.Font.Size, item.AppearanceItemCaption.Font.Style);
                        var layoutGroup = item as DevExpress.XtraLayout.LayoutControlGroup;

                        if (layoutGroup != null)
                        {
                            ApplyFont(layoutGroup, fontName);
                        }
                    }
                }

                // Apply font to RibbonControl items and pages
                var ribbonControl = subControl as DevExpress.XtraBars.Ribbon.RibbonControl;
                if (ribbonControl != null)
                {
                    foreach (DevExpress.XtraBars.BarItem item in ribbonControl.Items)
                    {
                        // Each of the four visual states is rebuilt from its own size and style,
                        // so states that differ, such as a bold Pressed state, stay different.
                        item.ItemAppearance.Normal.Font = new Font(fontName, item.ItemAppearance.Normal.Font.Size, item.ItemAppearance.Normal.Font.Style);
                        item.ItemAppearance.Pressed.Font = new Font(fontName, item.ItemAppearance.Pressed.Font.Size, item.ItemAppearance.Pressed.Font.Style);
                        item.ItemAppearance.Hovered.Font = new Font(fontName, item.ItemAppearance.Hovered.Font.Size, item.ItemAppearance.Hovered.Font.Style);
                        item.ItemAppearance.Disabled.Font = new Font(fontName, item.ItemAppearance.Disabled.Font.Size, item.ItemAppearance.Disabled.Font.Style);
                    }
                    // Ribbon pages have separate normal, hovered and selected appearances, and
                    // each one is rebuilt on its own.
                    foreach (DevExpress.XtraBars.Ribbon.RibbonPage page in ribbonControl.Pages)
                    {
                        page.Appearance.Font = new Font(fontName, page.Appearance.Font.Size, page.Appearance.Font.Style);
                        page.AppearanceHovered.Font = new Font(fontName, page.AppearanceHovered.Font.Size, page.AppearanceHovered.Font.Style);
                        page.AppearanceSelected.Font = new Font(fontName, page.AppearanceSelected.Font.Size, page.AppearanceSelected.Font.Style);
                    }
                }

                // Apply font to BackstageViewControl and its components
                var backstageViewControl = subControl as DevExpress.XtraBars.Ribbon.BackstageViewControl;
                if (backstageViewControl != null)
                {
                    backstageViewControl.Appearance.Font = new Font(fontName, backstageViewControl.Appearance.Font.Size, backstageViewControl.Appearance.Font.Style);
                    // Each backstage child goes through the full Control overload, which includes
                    // its own nested children.
                    foreach (Control bcontrol in backstageViewControl.Controls)
                    {
                        ApplyFont(bcontrol, fontName);
                    }
                }

                // Recursively apply font to child controls
                if (subControl.Controls.Count > 0 && subControl.Enabled)
                    ApplyFont(subControl, fontName);
            }
        }
        catch (Exception ex)
        {
            // The logger is keyed on the declaring type, FontHelper, through reflection on the
            // current method.
            var log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            log.Error("FaceControl.ApplyFontRecursively error: " + ex.Message);
        }
    }

    // Helper method to check if a font style is available
    internal static Font CreateFont(string fontName, float size, FontStyle style)
    {
        // The FontFamily constructor throws ArgumentException for a family name that is not
        // installed. The catch below turns that into the default-font result.
        try
        {
            FontFamily fontFamily = new FontFamily(fontName);
            // If the family supports the requested style, that style is used unchanged.
            if (fontFamily.IsStyleAvailable(style))
            {
                return new Font(fontFamily, size, style);
            }
            else
            {
                // Try fallback styles
                foreach (FontStyle fallbackStyle in new[] { FontStyle.Regular, FontStyle.Bold, FontStyle.Italic, FontStyle.Bold | FontStyle.Italic })
                {
                    // Fallbacks are tried in the order Regular, Bold, Italic, Bold|Italic. For
                    // example, an Italic request on a family that has only Bold returns Bold.
                    if (fontFamily.IsStyleAvailable(fallbackStyle))
                    {
                        return new Font(fontFamily, size, fallbackStyle);
                    }
                }
            }
        }
        catch (ArgumentException)
        {
            // Fallback to default font if any issue occurs
        }

        // This line is reached when the family is missing or none of the four styles is available.
        // The requested size is kept, but the family and style come from SystemFonts.DefaultFont.
        return new Font(SystemFonts.DefaultFont.FontFamily, size, SystemFonts.DefaultFont.Style);
    }

    /// <summary>
    /// This overload is picked for LayoutControlGroup arguments, both from the Control overload and
    /// from its own recursion below.
    /// </summary>
    internal static void ApplyFont(DevExpress.XtraLayout.LayoutControlGroup layoutGroup, string fontName)
    {
        layoutGroup.AppearanceGroup.Font = new Font(fontName, layoutGroup.AppearanceGroup.Font.Size, layoutGroup.AppearanceGroup.Font.Style);

        foreach (DevExpress.XtraLayout.BaseLayoutItem item in layoutGroup.Items)
        {
            // Every item's caption is rebuilt, whether it is a plain item or a nested group.
            item.AppearanceItemCaption.Font = new Font(fontName, item.AppearanceItemCaption.Font.Size, item.AppearanceItemCaption.Font.Style);
            var layoutItem = item as DevExpress.XtraLayout.LayoutControlItem;

            if (layoutItem != null)
            {
                // Control can be null for an item that hosts nothing. The null check guards the
                // font change, and the two casts below then also give null, so both branches are
                // skipped.
                var layoutControl = layoutItem.Control;

                if (layoutControl != null)
                {
                    layoutControl.Font = new Font(fontName, layoutControl.Font.Size, layoutControl.Font.Style);
                }

                var accordionControl = layoutControl as DevExpress.XtraBars.Navigation.AccordionControl;
                if (accordionControl != null)
                {
                    // Five appearance states are rebuilt for each element that ForEachElement
                    // visits, each state from its own current size and style.
                    accordionControl.ForEachElement(e =>
                    {
                        e.Appearance.Normal.Font = new Font(fontName, e.Appearance.Normal.Font.Size, e.Appearance.Normal.Font.Style);
                        e.Appearance.Pressed.Font = new Font(fontName, e.Appearance.Pressed.Font.Size, e.Appearance.Pressed.Font.Style);
                        e.Appearance.Hovered.Font = new Font(fontName, e.Appearance.Hovered.Font.Size, e.Appearance.Hovered.Font.Style);
                        e.Appearance.Default.Font = new Font(fontName, e.Appearance.Default.Font.Size, e.Appearance.Default.Font.Style);
                        e.Appearance.Disabled.Font = new Font(fontName, e.Appearance.Disabled.Font.Size, e.Appearance.Disabled.Font.Style);
                    });
                }

                var ribbonControl = layoutControl as DevExpress.XtraBars.Ribbon.RibbonControl;
                if (ribbonControl != null)
                {
                    // This handles ribbons that are hosted inside a layout group, matching the
                    // ribbon handling in the Control overload.
                    foreach (DevExpress.XtraBars.BarItem barItem in ribbonControl.Items)
                    {
                        barItem.ItemAppearance.Normal.Font = new Font(fontName, barItem.ItemAppearance.Normal.Font.Size, barItem.ItemAppearance.Normal.Font.Style);
                        barItem.ItemAppearance.Pressed.Font = new Font(fontName, barItem.ItemAppearance.Pressed.Font.Size, barItem.ItemAppearance.Pressed.Font.Style);
                        barItem.ItemAppearance.Hovered.Font = new Font(fontName, barItem.ItemAppearance.Hovered.Font.Size, barItem.ItemAppearance.Hovered.Font.Style);
                        barItem.ItemAppearance.Disabled.Font = new Font(fontName, barItem.ItemAppearance.Disabled.Font.Size, barItem.ItemAppearance.Disabled.Font.Style);
                    }
                }
            }

            // Nested groups recurse here, so captions and hosted controls at any depth of the
            // layout tree are reached.
            var nestedLayoutGroup = item as DevExpress.XtraLayout.LayoutControlGroup;
            if (nestedLayoutGroup != null)
            {
                ApplyFont(nestedLayoutGroup, fontName);
            }
        }
    }
}

/// <summary>
/// Holds a status value and an ordered list of log items.
/// </summary>
internal sealed class ImportExportLog2
{
    /// <summary>
    /// AddEntry does not touch Status; callers set it.
    /// </summary>
    public ImportStatus Status;

    /// <summary>
    /// The list starts empty and is created with the object, so AddEntry can append without a null
    /// check. Entries stay in insertion order.
    /// </summary>
    public List<PelteDex.PridaDor.Functions.AllaZa.Classes.SDImportExportLogItem> Entries = new List<PelteDex.PridaDor.Functions.AllaZa.Classes.SDImportExportLogItem>();

    /// <summary>
    /// Each entry is stamped with the local DateTime.Now at the moment it is added. The id is
    /// stored as the item's ObjectId.
    /// </summary>
    public void AddEntry(PelteDex.PridaDor.Functions.AllaZa.Classes.SDImportExportLogItemType itemType, string message, long id)
    {
        // Create a new log item with the provided information
        PelteDex.PridaDor.Functions.AllaZa.Classes.SDImportExportLogItem logItem = new PelteDex.PridaDor.Functions.AllaZa.Classes.SDImportExportLogItem()
        {
            itemType = itemType,
            message = message,
            timeStamp = DateTime.Now,
            ObjectId = id
        };

        // Add the new log item to the collection
        Entries.Add(logItem);
    }
}
