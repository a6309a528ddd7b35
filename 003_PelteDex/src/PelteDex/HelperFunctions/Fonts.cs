/*
 * Changes the font family across a WinForms and DevExpress UI while keeping each element's
 * existing size and style. The Control overload sets the root control's font, then walks its child
 * controls, with extra handling for layout controls, ribbons and backstage views, and recurses
 * into children. The LayoutControlGroup overload walks layout items, restyling group captions,
 * item captions, hosted controls and the elements of hosted accordions and ribbons. The two
 * overloads call each other through layout groups, so one call on a form reaches nested groups at
 * any depth.
 */
using System;

using DevExpress.XtraLayout;

namespace PelteDex.PridaDor.Functions
{
    // Nested in HelperFunctions, so callers name it HelperFunctions.Fonts.
    public static partial class HelperFunctions
    {
    internal static class Fonts
    {
        /// <summary>
        /// Each new Font takes its size and style from the element's current font. For example, a
        /// 9pt Bold caption set to "Arial" becomes 9pt Bold Arial.
        /// </summary>
        internal static void SetFont(System.Windows.Forms.Control control, string font)
        {
            try
            {
                control.Font = new System.Drawing.Font(font, control.Font.Size, control.Font.Style);
                var controls = control.Controls;

                if (control is DevExpress.XtraEditors.XtraForm form)
                {
                    // DevExpress forms also carry a font in their Appearance, which is set
                    // separately from Control.Font.
                    form.Appearance.Font = new System.Drawing.Font(font, form.Appearance.Font.Size, form.Appearance.Font.Style);
                }

                foreach (System.Windows.Forms.Control ctrl in controls)
                {
                    ctrl.Font = new System.Drawing.Font(font, ctrl.Font.Size, ctrl.Font.Style);

                    // Every layout item caption is restyled here, and each group is handed to the
                    // group overload, which restyles the group's items again along with its nested
                    // content.
                    if (ctrl is LayoutControl lc)
                    {
                        foreach (var layoutItem in lc.Items)
                        {
                            layoutItem.AppearanceItemCaption.Font = new System.Drawing.Font(font, layoutItem.AppearanceItemCaption.Font.Size, layoutItem.AppearanceItemCaption.Font.Style);

                            if (layoutItem is LayoutControlGroup lg)
                            {
                                SetFont(lg, font);
                            }
                        }
                    }

                    // Ribbon items get four appearance states and pages get three. Pages take
                    // Appearance, AppearanceHovered and AppearanceSelected.
                    if (ctrl is DevExpress.XtraBars.Ribbon.RibbonControl ribbon)
                    {
                        foreach (var item in ribbon.Items)
                        {
                            item.ItemAppearance.Normal.Font = new System.Drawing.Font(font, item.ItemAppearance.Normal.Font.Size, item.ItemAppearance.Normal.Font.Style);
                            item.ItemAppearance.Pressed.Font = new System.Drawing.Font(font, item.ItemAppearance.Pressed.Font.Size, item.ItemAppearance.Pressed.Font.Style);
                            item.ItemAppearance.Hovered.Font = new System.Drawing.Font(font, item.ItemAppearance.Hovered.Font.Size, item.ItemAppearance.Hovered.Font.Style);
                            item.ItemAppearance.Disabled.Font = new System.Drawing.Font(font, item.ItemAppearance.Disabled.Font.Size, item.ItemAppearance.Disabled.Font.Style);
                        }

                        foreach(var page in ribbon.Pages)
                        {
                            page.Appearance.Font = new System.Drawing.Font(font, page.Appearance.Font.Size, page.Appearance.Font.Style);

                            page.AppearanceHovered.Font = new System.Drawing.Font(font, page.AppearanceHovered.Font.Size, page.AppearanceHovered.Font.Style);
                            page.AppearanceSelected.Font = new System.Drawing.Font(font, page.AppearanceSelected.Font.Size, page.AppearanceSelected.Font.Style);
                        }
                    }
                    if (ctrl is DevExpress.XtraBars.Ribbon.BackstageViewControl backstage)
                    {
                        backstage.Appearance.Font = new System.Drawing.Font(font, backstage.Appearance.Font.Size, backstage.Appearance.Font.Style);

                        // Backstage children are recursed into unconditionally, so they may be
                        // visited again by the general recursion below. The result is the same
                        // because each assignment depends only on the current size and style.
                        foreach (System.Windows.Forms.Control c in backstage.Controls)
                        {
                            SetFont(c, font);
                        }
                    }
                    
                    // Recursion happens only into enabled containers. A disabled container gets
                    // its own font set in this loop, but its descendants keep their old fonts.
                    if (ctrl.Controls.Count > 0 && ctrl.Enabled)
                    { 
                        SetFont(ctrl, font); 
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as a null appearance font, stops the walk at that point.
                // Fonts already assigned stay, and the error is logged rather than rethrown.
                log4net.ILog logger;
                logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                logger.Error("Unable to use AppInsightsLogger, " + ex.Message);
            }
        }

        /// <summary>
        /// This overload has no catch of its own. When it is reached through the Control overload,
        /// an exception here ends that overload's whole walk.
        /// </summary>
        internal static void SetFont(LayoutControlGroup control, string font)
        {
            control.AppearanceGroup.Font = new System.Drawing.Font(font, control.AppearanceGroup.Font.Size, control.AppearanceGroup.Font.Style);

            foreach (var layoutItem in control.Items)
            {
                layoutItem.AppearanceItemCaption.Font = new System.Drawing.Font(font, layoutItem.AppearanceItemCaption.Font.Size, layoutItem.AppearanceItemCaption.Font.Style);

                if (layoutItem is LayoutControlItem controlItem)
                {
                    // Only the hosted control's own font is set; its child controls are not walked
                    // from here.
                    if (controlItem.Control != null)
                    {
                        controlItem.Control.Font = new System.Drawing.Font(font, controlItem.Control.Font.Size, controlItem.Control.Font.Style);
                    }

                    if (controlItem.Control is DevExpress.XtraBars.Navigation.AccordionControl accordion)
                    {
                        // Every accordion element gets five appearance states, Default included,
                        // unlike ribbon items, which get four.
                        accordion.ForEachElement(x =>
                        {
                            x.Appearance.Normal.Font = new System.Drawing.Font(font, x.Appearance.Normal.Font.Size, x.Appearance.Normal.Font.Style);
                            x.Appearance.Pressed.Font = new System.Drawing.Font(font, x.Appearance.Pressed.Font.Size, x.Appearance.Pressed.Font.Style);
                            x.Appearance.Hovered.Font = new System.Drawing.Font(font, x.Appearance.Hovered.Font.Size, x.Appearance.Hovered.Font.Style);
                            x.Appearance.Default.Font = new System.Drawing.Font(font, x.Appearance.Default.Font.Size, x.Appearance.Default.Font.Style);
                            x.Appearance.Disabled.Font = new System.Drawing.Font(font, x.Appearance.Disabled.Font.Size, x.Appearance.Disabled.Font.Style);
                        });
                    }

                    // For a ribbon hosted in a layout item, only the ribbon's items are restyled
                    // here.
                    if (controlItem.Control is DevExpress.XtraBars.Ribbon.RibbonControl rc)
                    {
                        foreach (var item in rc.Items)
                        {
                            item.ItemAppearance.Normal.Font = new System.Drawing.Font(font, item.ItemAppearance.Normal.Font.Size, item.ItemAppearance.Normal.Font.Style);
                            item.ItemAppearance.Pressed.Font = new System.Drawing.Font(font, item.ItemAppearance.Pressed.Font.Size, item.ItemAppearance.Pressed.Font.Style);
                            item.ItemAppearance.Hovered.Font = new System.Drawing.Font(font, item.ItemAppearance.Hovered.Font.Size, item.ItemAppearance.Hovered.Font.Style);
                            item.ItemAppearance.Disabled.Font = new System.Drawing.Font(font, item.ItemAppearance.Disabled.Font.Size, item.ItemAppearance.Disabled.Font.Style);
                        }
                    }
                }

                // Nested groups recurse, so the group captions and items of every depth are
                // reached.
                if (layoutItem is LayoutControlGroup lg)
                {
                    SetFont(lg, font);
                }
            }
        }

    }
}
}
