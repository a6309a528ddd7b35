/*
 * Switches WinForms and DevExpress UI trees to another font family, rebuilding each font with its
 * previous size and style. ApplyFontToControl walks a control's children and recurses into nested
 * controls. It hands layout groups to ApplyFontToGroup, which handles group headers, item
 * captions, hosted controls, accordion elements and ribbon items, and recurses into subgroups.
 * CreateAvailableFont is separate: it builds a single font and falls back first to another style
 * of the family, then to the system default font.
 */
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using log4net;
using System;
using System.Reflection;
using Control = System.Windows.Forms.Control;
using Font = System.Drawing.Font;
using FontFamily = System.Drawing.FontFamily;
using FontStyle = System.Drawing.FontStyle;

/// <summary>
/// Helper class to handle custom fonts in each form.
/// </summary>
internal static class FontHelper
{
    // setting the fonts for pretty much any +DX WinForms component that's in a container-based control(s)
    internal static void ApplyFontToControl(Control control, string fontFamily)
    {
        try // holistic try/catch coverage
        {
            // Only the family is swapped; for example, a 9pt Bold font becomes 9pt Bold in the new
            // family.
            control.Font = new Font(fontFamily, control.Font.Size, control.Font.Style);
            var controlCollection = control.Controls;

            if (control is XtraForm form)
            {
                form.Appearance.Font = new Font(fontFamily, form.Appearance.Font.Size, form.Appearance.Font.Style);
            }

            // Type checks look only at children, so a root that is itself a LayoutControl or
            // RibbonControl gets only its own Font changed before its children are visited.
            foreach (Control innerControl in controlCollection)
            {
                innerControl.Font = new Font(fontFamily, innerControl.Font.Size, innerControl.Font.Style);
                if (innerControl is LayoutControl layoutControl) {
                    // Each item's caption is updated; groups are passed to ApplyFontToGroup, which
                    // also reaches the controls hosted in their items.
                    foreach (BaseLayoutItem item in layoutControl.Items) // iterate over each layout control group item
                    {
                        item.AppearanceItemCaption.Font = new Font(fontFamily, item.AppearanceItemCaption.Font.Size, item.AppearanceItemCaption.Font.Style);
                        if (item is LayoutControlGroup layoutControlGroup)
                        {
                            ApplyFontToGroup(layoutControlGroup, fontFamily); // recursion
                        }
                    }
                }
                if (innerControl is RibbonControl ribbonControl) // setting fonts for the ribbon items
                {
                    // Each ribbon bar item has four appearance states, and each one keeps its own
                    // size and style.
                    foreach (BarItem item in ribbonControl.Items)
                    {
                        item.ItemAppearance.Normal.Font = new Font(fontFamily, item.ItemAppearance.Normal.Font.Size, item.ItemAppearance.Normal.Font.Style);
                        item.ItemAppearance.Pressed.Font = new Font(fontFamily, item.ItemAppearance.Pressed.Font.Size, item.ItemAppearance.Pressed.Font.Style);
                        item.ItemAppearance.Hovered.Font = new Font(fontFamily, item.ItemAppearance.Hovered.Font.Size, item.ItemAppearance.Hovered.Font.Style);
                        item.ItemAppearance.Disabled.Font = new Font(fontFamily, item.ItemAppearance.Disabled.Font.Size, item.ItemAppearance.Disabled.Font.Style);
                    }

                    foreach (RibbonPage page in ribbonControl.Pages) // setting fonts for ribbon page appearance modes
                    {
                        page.Appearance.Font = new Font(fontFamily, page.Appearance.Font.Size, page.Appearance.Font.Style);
                        page.AppearanceHovered.Font = new Font(fontFamily, page.AppearanceHovered.Font.Size, page.AppearanceHovered.Font.Style);
                        page.AppearanceSelected.Font = new Font(fontFamily, page.AppearanceSelected.Font.Size, page.AppearanceSelected.Font.Style);
                    }
                }

                if (innerControl is BackstageViewControl backstageViewControl) // setting fonts for the backstage view control
                {
                    backstageViewControl.Appearance.Font = new Font(fontFamily, backstageViewControl.Appearance.Font.Size, backstageViewControl.Appearance.Font.Style);
                    // Backstage children are walked here, and if the backstage control is enabled,
                    // the general recursion below visits them a second time.
                    foreach (Control childControl in backstageViewControl.Controls)
                    {
                        ApplyFontToControl(childControl, fontFamily);
                    }
                }
                // Only enabled children that have children of their own are recursed into, so the
                // contents of a disabled panel keep their old fonts even though the panel's own
                // Font was set above.
                if (innerControl.Controls.Count > 0 && innerControl.Enabled) ApplyFontToControl(innerControl, fontFamily); // do this last
            }
        }
        catch (Exception e)
        {
            // An exception ends the rest of this call's loop, including siblings not yet visited;
            // a nested call logs and returns normally, so its caller carries on.
            var logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            logger.Error("Exception in UIHandling.SetFonts: " + e.Message);
        }
    }

    /// <summary>
    /// The style is given up before the family: the requested style first, then the first available
    /// of Regular, Bold, Italic and Bold|Italic. Italic asked of a family with only Regular and
    /// Bold yields Regular.
    /// </summary>
    internal static Font CreateAvailableFont(string fontFamily, float emSize, FontStyle fontStyle)
    {
        Font font;
        try
        {
            // A family name that is not installed throws ArgumentException here, which the empty
            // catch turns into the default-font fallback.
            var ffamily = new FontFamily(fontFamily);
            if (ffamily.IsStyleAvailable(fontStyle))
            {
                font = new Font(ffamily, emSize, fontStyle);
                return font;
            }

            foreach (var style in new[] { FontStyle.Regular, FontStyle.Bold, FontStyle.Italic, FontStyle.Bold | FontStyle.Italic })
            {
                if (ffamily.IsStyleAvailable(style))
                {
                    font = new Font(ffamily, emSize, style);
                    return font;
                }
            }
        }
        catch (ArgumentException)
        {
        }

        // Reached for an unknown family or when none of the four styles exists; the default font's
        // family and style are used, but the requested emSize is kept.
        font = new Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, emSize, System.Drawing.SystemFonts.DefaultFont.Style);
        return font;
    }

    internal static void ApplyFontToGroup(LayoutControlGroup layoutControlGroup, string fontFamily)
    {
        layoutControlGroup.AppearanceGroup.Font = new Font(fontFamily, layoutControlGroup.AppearanceGroup.Font.Size, layoutControlGroup.AppearanceGroup.Font.Style);
        foreach (BaseLayoutItem item in layoutControlGroup.Items)
        {
            item.AppearanceItemCaption.Font = new Font(fontFamily, item.AppearanceItemCaption.Font.Size, item.AppearanceItemCaption.Font.Style);
            if (item is LayoutControlItem layoutControlItem)
            {
                // Only the hosted control's own Font changes; its child controls are not walked.
                Control control = layoutControlItem.Control;
                if (control != null)
                {
                    control.Font = new Font(fontFamily, control.Font.Size, control.Font.Style);
                }

                // A null control fails both type checks, so an empty item only has its caption
                // updated.
                if (control is AccordionControl accordion)
                {
                    // retain the neccesary font size
                    accordion.ForEachElement(element =>
                    {
                        element.Appearance.Normal.Font = new Font(fontFamily, element.Appearance.Normal.Font.Size, element.Appearance.Normal.Font.Style);
                        element.Appearance.Pressed.Font = new Font(fontFamily, element.Appearance.Pressed.Font.Size, element.Appearance.Pressed.Font.Style);
                        element.Appearance.Hovered.Font = new Font(fontFamily, element.Appearance.Hovered.Font.Size, element.Appearance.Hovered.Font.Style);
                        element.Appearance.Default.Font = new Font(fontFamily, element.Appearance.Default.Font.Size, element.Appearance.Default.Font.Style);
                        element.Appearance.Disabled.Font = new Font(fontFamily, element.Appearance.Disabled.Font.Size, element.Appearance.Disabled.Font.Style);
                    });
                }

                if (control is RibbonControl ribbon)
                {
                    // Hosted ribbons get the same four item states as in ApplyFontToControl, but
                    // their pages are not updated here.
                    foreach (BarItem item1 in ribbon.Items)
                    {
                        item1.ItemAppearance.Normal.Font = new Font(fontFamily, item1.ItemAppearance.Normal.Font.Size, item1.ItemAppearance.Normal.Font.Style);
                        item1.ItemAppearance.Pressed.Font = new Font(fontFamily, item1.ItemAppearance.Pressed.Font.Size, item1.ItemAppearance.Pressed.Font.Style);
                        item1.ItemAppearance.Hovered.Font = new Font(fontFamily, item1.ItemAppearance.Hovered.Font.Size, item1.ItemAppearance.Hovered.Font.Style);
                        item1.ItemAppearance.Disabled.Font = new Font(fontFamily, item1.ItemAppearance.Disabled.Font.Size, item1.ItemAppearance.Disabled.Font.Style);
                    }
                }
            }

            // A nested group already had its caption set above; the recursion then sets its header
            // and contents.
            if (item is LayoutControlGroup group)
            {
                ApplyFontToGroup(group, fontFamily);
            }
        }
    }
}
