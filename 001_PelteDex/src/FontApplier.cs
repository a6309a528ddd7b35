/*
 * Re-creates the fonts of a WinForms and DevExpress control tree with one family name, keeping
 * each font's own size and style. ApplyFontToControls walks a control and its children
 * recursively. It sends layout groups to ApplyFontToLayoutGroup, and ribbon and bar items to
 * ApplyFontToBarItem, while ApplyFontToLayoutGroup sends accordion elements to ApplyFontToElement.
 * CreateFallbackFont stands apart: it builds one font, stepping down to another available style or
 * the system default when the requested one cannot be made. No state is shared between the
 * methods.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using log4net;

internal static class FontApplier
{
    internal static void ApplyFontToControls(Control control, string fontName)
    {
        // One try covers the whole walk, so the first exception stops all remaining siblings and
        // descendants from being updated. It is only logged, with its message, and nothing is
        // rethrown to the caller.
        try
        {
            control.Font = new Font(fontName, control.Font.Size, control.Font.Style);
            Control.ControlCollection controls = control.Controls;

            // An XtraForm keeps a separate appearance font besides Control.Font, so both are
            // replaced.
            if (control is XtraForm form)
            {
                form.Appearance.Font = new Font(fontName, form.Appearance.Font.Size, form.Appearance.Font.Style);
            }

            foreach (Control child in controls)
            {
                child.Font = new Font(fontName, child.Font.Size, child.Font.Style);

                if (child is LayoutControl layout)
                {
                    // Each item's caption is updated, and a group item is then handed on so its
                    // own group font and nested items are covered too.
                    foreach (BaseLayoutItem item in layout.Items)
                    {
                        item.AppearanceItemCaption.Font = new Font(fontName, item.AppearanceItemCaption.Font.Size, item.AppearanceItemCaption.Font.Style);
                        if (item is LayoutControlGroup group)
                        {
                            ApplyFontToLayoutGroup(group, fontName);
                        }
                    }
                }

                if (child is RibbonControl ribbon)
                {
                    foreach (BarItem barItem in ribbon.Items)
                    {
                        ApplyFontToBarItem(barItem, fontName);
                    }

                    // Ribbon pages have three appearance states, and each keeps its own size and
                    // style.
                    foreach (RibbonPage page in ribbon.Pages)
                    {
                        page.Appearance.Font = new Font(fontName, page.Appearance.Font.Size, page.Appearance.Font.Style);
                        page.AppearanceHovered.Font = new Font(fontName, page.AppearanceHovered.Font.Size, page.AppearanceHovered.Font.Style);
                        page.AppearanceSelected.Font = new Font(fontName, page.AppearanceSelected.Font.Size, page.AppearanceSelected.Font.Style);
                    }
                }

                // The backstage view is recursed into here, and again below if it has controls.
                if (child is BackstageViewControl backstage)
                {
                    backstage.Appearance.Font = new Font(fontName, backstage.Appearance.Font.Size, backstage.Appearance.Font.Style);
                    foreach (Control inner in backstage.Controls)
                    {
                        ApplyFontToControls(inner, fontName);
                    }
                }

                // Recursion covers grandchildren of ordinary containers, whose child font is
                // reassigned again when the call starts.
                if (child.Controls.Count > 0)
                {
                    ApplyFontToControls(child, fontName);
                }
            }
        }
        catch (Exception ex)
        {
            ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            logger.Error(StringTable.zs(-510984047) + ex.Message);
        }
    }

    /// <summary>
    /// Always returns a font and never throws ArgumentException. A family name that is not
    /// installed makes the FontFamily constructor throw, which falls through to the system default.
    /// </summary>
    internal static Font CreateFallbackFont(string familyName, float size, FontStyle style)
    {
        try
        {
            FontFamily family = new FontFamily(familyName);
            if (family.IsStyleAvailable(style))
            {
                return new Font(family, size, style);
            }

            // Candidates are tried in this order. For example, Italic requested from a family with
            // only Bold fails the first check, Regular fails, and Bold is returned at the
            // requested size.
            foreach (FontStyle candidate in new[] { FontStyle.Regular, FontStyle.Bold, FontStyle.Italic, FontStyle.Bold | FontStyle.Italic })
            {
                if (family.IsStyleAvailable(candidate))
                {
                    return new Font(family, size, candidate);
                }
            }
        }
        catch (ArgumentException)
        {
        }

        // Reached when the family is missing or has none of the four styles; it keeps the
        // requested size but uses the default font's style, not the requested one.
        return new Font(SystemFonts.DefaultFont.FontFamily, size, SystemFonts.DefaultFont.Style);
    }

    internal static void ApplyFontToLayoutGroup(LayoutControlGroup group, string fontName)
    {
        group.AppearanceGroup.Font = new Font(fontName, group.AppearanceGroup.Font.Size, group.AppearanceGroup.Font.Style);

        foreach (BaseLayoutItem item in group.Items)
        {
            item.AppearanceItemCaption.Font = new Font(fontName, item.AppearanceItemCaption.Font.Size, item.AppearanceItemCaption.Font.Style);

            if (item is LayoutControlItem controlItem)
            {
                // Only a LayoutControlItem hosts a control, which may be null when the item is
                // empty, so the font change is guarded.
                Control control = controlItem.Control;
                if (control != null)
                {
                    control.Font = new Font(fontName, control.Font.Size, control.Font.Style);
                }

                if (control is AccordionControl accordion)
                {
                    // Accordion elements carry their own appearance fonts, separate from the
                    // control's font, so each one is visited.
                    accordion.ForEachElement(element => ApplyFontToElement(element, fontName));
                }

                // Unlike ApplyFontToControls, only the ribbon's bar items are updated here, not
                // its pages.
                if (control is RibbonControl ribbon)
                {
                    foreach (BarItem barItem in ribbon.Items)
                    {
                        ApplyFontToBarItem(barItem, fontName);
                    }
                }
            }

            // Nested groups recurse, so depth follows the layout's nesting.
            if (item is LayoutControlGroup childGroup)
            {
                ApplyFontToLayoutGroup(childGroup, fontName);
            }
        }
    }

    /// <summary>
    /// All five appearance states are replaced, each keeping its own size and style, for example a
    /// bold pressed state stays bold.
    /// </summary>
    private static void ApplyFontToElement(AccordionControlElement element, string fontName)
    {
        element.Appearance.Normal.Font = new Font(fontName, element.Appearance.Normal.Font.Size, element.Appearance.Normal.Font.Style);
        element.Appearance.Pressed.Font = new Font(fontName, element.Appearance.Pressed.Font.Size, element.Appearance.Pressed.Font.Style);
        element.Appearance.Hovered.Font = new Font(fontName, element.Appearance.Hovered.Font.Size, element.Appearance.Hovered.Font.Style);
        element.Appearance.Default.Font = new Font(fontName, element.Appearance.Default.Font.Size, element.Appearance.Default.Font.Style);
        element.Appearance.Disabled.Font = new Font(fontName, element.Appearance.Disabled.Font.Size, element.Appearance.Disabled.Font.Style);
    }

    /// <summary>
    /// Four item appearance states are replaced, and sizes and styles carry over unchanged.
    /// </summary>
    private static void ApplyFontToBarItem(BarItem barItem, string fontName)
    {
        barItem.ItemAppearance.Normal.Font = new Font(fontName, barItem.ItemAppearance.Normal.Font.Size, barItem.ItemAppearance.Normal.Font.Style);
        barItem.ItemAppearance.Pressed.Font = new Font(fontName, barItem.ItemAppearance.Pressed.Font.Size, barItem.ItemAppearance.Pressed.Font.Style);
        barItem.ItemAppearance.Hovered.Font = new Font(fontName, barItem.ItemAppearance.Hovered.Font.Size, barItem.ItemAppearance.Hovered.Font.Style);
        barItem.ItemAppearance.Disabled.Font = new Font(fontName, barItem.ItemAppearance.Disabled.Font.Size, barItem.ItemAppearance.Disabled.Font.Style);
    }
}
