/// <summary>
/// Walks a WinForms control tree and changes only the font family on controls and on DevExpress
/// appearance objects, keeping each font's current size and style. ApplyFont handles one control,
/// an XtraForm's appearance and each direct child, with extra steps for layout controls, ribbons
/// and backstage views, then recurses into any child that has children. ApplyFontToGroup descends
/// layout groups, setting group titles, item captions, hosted controls, and accordion and ribbon
/// appearances. For example, a 9pt bold caption becomes fontName at 9pt bold.
/// </summary>
internal static class FontApplier {
    internal static void ApplyFont(System.Windows.Forms.Control control, string fontName) {
        try {
            // Size and style come from the current font. Because the loop below already sets each
            // child's font before recursing, a child reached by recursion gets the same family
            // assigned twice.
            control.Font = new System.Drawing.Font(fontName, control.Font.Size, control.Font.Style);
            // An XtraForm also has an Appearance font, which is changed too; other controls skip
            // this step.
            DevExpress.XtraEditors.XtraForm form = control as DevExpress.XtraEditors.XtraForm;
            if (form != null) {
                form.Appearance.Font = new System.Drawing.Font(fontName, form.Appearance.Font.Size, form.Appearance.Font.Style);
            }
            foreach (System.Windows.Forms.Control child in control.Controls) {
                child.Font = new System.Drawing.Font(fontName, child.Font.Size, child.Font.Style);
                DevExpress.XtraLayout.LayoutControl layout = child as DevExpress.XtraLayout.LayoutControl;
                if (layout != null) {
                    // Layout items are not controls, so their captions are reached only through
                    // Items; a group found here goes to ApplyFontToGroup for its title and nested
                    // items.
                    foreach (DevExpress.XtraLayout.BaseLayoutItem item in layout.Items) {
                        item.AppearanceItemCaption.Font = new System.Drawing.Font(fontName, item.AppearanceItemCaption.Font.Size, item.AppearanceItemCaption.Font.Style);
                        DevExpress.XtraLayout.LayoutControlGroup group = item as DevExpress.XtraLayout.LayoutControlGroup;
                        if (group != null) {
                            ApplyFontToGroup(group, fontName);
                        }
                    }
                }
                DevExpress.XtraBars.Ribbon.RibbonControl ribbon = child as DevExpress.XtraBars.Ribbon.RibbonControl;
                if (ribbon != null) {
                    // Bar items keep a separate font for each of the four appearance states, so
                    // each state is rebuilt on its own.
                    foreach (DevExpress.XtraBars.BarItem barItem in ribbon.Items) {
                        barItem.ItemAppearance.Normal.Font = new System.Drawing.Font(fontName, barItem.ItemAppearance.Normal.Font.Size, barItem.ItemAppearance.Normal.Font.Style);
                        barItem.ItemAppearance.Pressed.Font = new System.Drawing.Font(fontName, barItem.ItemAppearance.Pressed.Font.Size, barItem.ItemAppearance.Pressed.Font.Style);
                        barItem.ItemAppearance.Hovered.Font = new System.Drawing.Font(fontName, barItem.ItemAppearance.Hovered.Font.Size, barItem.ItemAppearance.Hovered.Font.Style);
                        barItem.ItemAppearance.Disabled.Font = new System.Drawing.Font(fontName, barItem.ItemAppearance.Disabled.Font.Size, barItem.ItemAppearance.Disabled.Font.Style);
                    }
                    // Pages get their normal, hovered and selected appearances; the ribbon's child
                    // controls are still reached by the recursion below.
                    foreach (DevExpress.XtraBars.Ribbon.RibbonPage page in ribbon.Pages) {
                        page.Appearance.Font = new System.Drawing.Font(fontName, page.Appearance.Font.Size, page.Appearance.Font.Style);
                        page.AppearanceHovered.Font = new System.Drawing.Font(fontName, page.AppearanceHovered.Font.Size, page.AppearanceHovered.Font.Style);
                        page.AppearanceSelected.Font = new System.Drawing.Font(fontName, page.AppearanceSelected.Font.Size, page.AppearanceSelected.Font.Style);
                    }
                }
                DevExpress.XtraBars.Ribbon.BackstageViewControl backstage = child as DevExpress.XtraBars.Ribbon.BackstageViewControl;
                if (backstage != null) {
                    backstage.Appearance.Font = new System.Drawing.Font(fontName, backstage.Appearance.Font.Size, backstage.Appearance.Font.Style);
                    // The backstage also has children, so the check below recurses into it as well
                    // and these children are processed a second time with the same family.
                    foreach (System.Windows.Forms.Control backstageChild in backstage.Controls) {
                        ApplyFont(backstageChild, fontName);
                    }
                }
                // Recursion happens into every container that has children, enabled or not, so
                // descendants get the same family as the container changed above.
                if (child.Controls.Count > 0) {
                    // Each recursive call has its own try, so a failure inside one subtree is
                    // logged there and this loop goes on with the next sibling.
                    ApplyFont(child, fontName);
                }
            }
        } catch (System.Exception ex) {
            // An exception, including one from ApplyFontToGroup, which has no handler of its own,
            // ends this level's loop, so the remaining siblings keep their old font; it is logged
            // and not rethrown.
            log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Error(ResourceStrings.GetString(271248778) + ex.Message);
        }
    }
    /// <summary>
    /// Recurses through nested groups so a whole group tree gets the same family; exceptions are
    /// not caught here and reach the calling ApplyFont.
    /// </summary>
    internal static void ApplyFontToGroup(DevExpress.XtraLayout.LayoutControlGroup group, string fontName) {
        group.AppearanceGroup.Font = new System.Drawing.Font(fontName, group.AppearanceGroup.Font.Size, group.AppearanceGroup.Font.Style);
        foreach (DevExpress.XtraLayout.BaseLayoutItem item in group.Items) {
            item.AppearanceItemCaption.Font = new System.Drawing.Font(fontName, item.AppearanceItemCaption.Font.Size, item.AppearanceItemCaption.Font.Style);
            DevExpress.XtraLayout.LayoutControlItem controlItem = item as DevExpress.XtraLayout.LayoutControlItem;
            if (controlItem != null) {
                // A layout item may host no control; the null check guards the font change, and
                // the casts below then yield null.
                System.Windows.Forms.Control control = controlItem.Control;
                if (control != null) {
                    control.Font = new System.Drawing.Font(fontName, control.Font.Size, control.Font.Style);
                }
                DevExpress.XtraBars.Navigation.AccordionControl accordion = control as DevExpress.XtraBars.Navigation.AccordionControl;
                if (accordion != null) {
                    // Five appearance states of each element the accordion visits get the new
                    // family.
                    accordion.ForEachElement(element => {
                        element.Appearance.Normal.Font = new System.Drawing.Font(fontName, element.Appearance.Normal.Font.Size, element.Appearance.Normal.Font.Style);
                        element.Appearance.Pressed.Font = new System.Drawing.Font(fontName, element.Appearance.Pressed.Font.Size, element.Appearance.Pressed.Font.Style);
                        element.Appearance.Hovered.Font = new System.Drawing.Font(fontName, element.Appearance.Hovered.Font.Size, element.Appearance.Hovered.Font.Style);
                        element.Appearance.Default.Font = new System.Drawing.Font(fontName, element.Appearance.Default.Font.Size, element.Appearance.Default.Font.Style);
                        element.Appearance.Disabled.Font = new System.Drawing.Font(fontName, element.Appearance.Disabled.Font.Size, element.Appearance.Disabled.Font.Style);
                    });
                }
                DevExpress.XtraBars.Ribbon.RibbonControl ribbon = control as DevExpress.XtraBars.Ribbon.RibbonControl;
                if (ribbon != null) {
                    foreach (DevExpress.XtraBars.BarItem barItem in ribbon.Items) {
                        barItem.ItemAppearance.Normal.Font = new System.Drawing.Font(fontName, barItem.ItemAppearance.Normal.Font.Size, barItem.ItemAppearance.Normal.Font.Style);
                        barItem.ItemAppearance.Pressed.Font = new System.Drawing.Font(fontName, barItem.ItemAppearance.Pressed.Font.Size, barItem.ItemAppearance.Pressed.Font.Style);
                        barItem.ItemAppearance.Hovered.Font = new System.Drawing.Font(fontName, barItem.ItemAppearance.Hovered.Font.Size, barItem.ItemAppearance.Hovered.Font.Style);
                        barItem.ItemAppearance.Disabled.Font = new System.Drawing.Font(fontName, barItem.ItemAppearance.Disabled.Font.Size, barItem.ItemAppearance.Disabled.Font.Style);
                    }
                }
            }
            // A group is also a layout item, so its caption was set above and the recursive call
            // handles its title and contents.
            DevExpress.XtraLayout.LayoutControlGroup subGroup = item as DevExpress.XtraLayout.LayoutControlGroup;
            if (subGroup != null) {
                ApplyFontToGroup(subGroup, fontName);
            }
        }
    }
}
