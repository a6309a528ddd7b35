/*
 * Replaces the font family of a control and everything inside it while keeping each font's size
 * and style, so a 9 pt bold caption stays 9 pt bold but in family b. The Control overload walks
 * child controls recursively. It also handles DevExpress parts whose text is styled through
 * appearance objects rather than Control.Font: layout items, ribbon items and pages, and backstage
 * views. Layout groups are handed to the LayoutControlGroup overload, which styles hosted
 * controls, accordion elements and ribbon items and recurses into nested groups.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using log4net;


internal static class ap
{
	/// <summary>
	/// a is the root control and b is the family name. Each font is rebuilt as new Font(b, size,
	/// style) because a Font object cannot be modified in place.
	/// </summary>
	internal static void pg(Control a, string b)
	{
		Control control = default(Control);
		LayoutControl layoutControl = default(LayoutControl);
		BaseLayoutItem baseLayoutItem = default(BaseLayoutItem);
		try
		{
			a.Font = new Font(b, a.Font.Size, a.Font.Style);
			Control.ControlCollection controls = a.Controls;
			_ = a.GetType().Name;
			XtraForm xtraForm2 = a as XtraForm;
			bool flag = xtraForm2 != null;
			// An XtraForm draws with its own Appearance font, which is set separately from
			// Control.Font.
			if (flag)
			{
				xtraForm2.Appearance.Font = new Font(b, xtraForm2.Appearance.Font.Size, xtraForm2.Appearance.Font.Style);
			}
			foreach (Control item in controls)
			{
				control = item;
				control.Font = new Font(b, control.Font.Size, control.Font.Style);
				LayoutControl layoutControl2 = control as LayoutControl;
				bool flag2 = layoutControl2 != null;
				if (flag2)
				{
					layoutControl = layoutControl2;
					layoutControl.Items.Count();
					layoutControl.Items.Where((BaseLayoutItem layoutItem) => layoutItem != null).ToList().Count();
					// Replaces every layout item's caption font, and passes groups to the other
					// overload so their contents are handled too.
					foreach (BaseLayoutItem item2 in (CollectionBase)layoutControl.Items)
					{
						baseLayoutItem = item2;
						baseLayoutItem.AppearanceItemCaption.Font = new Font(b, baseLayoutItem.AppearanceItemCaption.Font.Size, baseLayoutItem.AppearanceItemCaption.Font.Style);
						LayoutControlGroup layoutControlGroup = baseLayoutItem as LayoutControlGroup;
						if (layoutControlGroup != null)
						{
							pg(layoutControlGroup, b);
						}
					}
				}
				RibbonControl ribbonControl = control as RibbonControl;
				if (ribbonControl != null)
				{
					// Each bar item has four appearance states, and each is replaced separately so
					// the family does not change back on hover, press or disable.
					foreach (BarItem item3 in (CollectionBase)ribbonControl.Items)
					{
						BarItem barItem = item3;
						barItem.ItemAppearance.Normal.Font = new Font(b, barItem.ItemAppearance.Normal.Font.Size, barItem.ItemAppearance.Normal.Font.Style);
						barItem.ItemAppearance.Pressed.Font = new Font(b, barItem.ItemAppearance.Pressed.Font.Size, barItem.ItemAppearance.Pressed.Font.Style);
						barItem.ItemAppearance.Hovered.Font = new Font(b, barItem.ItemAppearance.Hovered.Font.Size, barItem.ItemAppearance.Hovered.Font.Style);
						barItem.ItemAppearance.Disabled.Font = new Font(b, barItem.ItemAppearance.Disabled.Font.Size, barItem.ItemAppearance.Disabled.Font.Style);
					}
					foreach (RibbonPage item4 in (CollectionBase)ribbonControl.Pages)
					{
						RibbonPage ribbonPage = item4;
						ribbonPage.Appearance.Font = new Font(b, ribbonPage.Appearance.Font.Size, ribbonPage.Appearance.Font.Style);
						ribbonPage.AppearanceHovered.Font = new Font(b, ribbonPage.AppearanceHovered.Font.Size, ribbonPage.AppearanceHovered.Font.Style);
						ribbonPage.AppearanceSelected.Font = new Font(b, ribbonPage.AppearanceSelected.Font.Size, ribbonPage.AppearanceSelected.Font.Style);
					}
				}
				BackstageViewControl backstageViewControl = control as BackstageViewControl;
				if (backstageViewControl != null)
				{
					backstageViewControl.Appearance.Font = new Font(b, backstageViewControl.Appearance.Font.Size, backstageViewControl.Appearance.Font.Style);
					// Backstage view children are walked here even when the view is disabled, a
					// case the general recursion below skips.
					foreach (Control control2 in backstageViewControl.Controls)
					{
						pg(control2, b);
					}
				}
				// Recursion descends only into enabled controls that have children, so a disabled
				// container's descendants keep their old family unless a case above reaches them.
				if (control.Controls.Count > 0 && control.Enabled)
				{
					pg(control, b);
				}
			}
		}
		catch (Exception ex)
		{
			// Because each recursive call has its own catch, an exception stops only the current
			// level: later siblings at that level are not updated. The message is logged with a
			// fixed prefix.
			ILog logger = LogManager.GetLogger(global::System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
			logger.Error(bu.sp(-242979607) + ex.Message);
		}
	}

	/// <summary>
	/// Handles one layout group: its header font, each item caption and, for a LayoutControlItem,
	/// the hosted control. It has no try/catch, so exceptions propagate to the caller and are
	/// logged when that caller is the Control overload.
	/// </summary>
	internal static void pg(LayoutControlGroup a, string b)
	{
		BaseLayoutItem baseLayoutItem = default(BaseLayoutItem);
		LayoutControlItem layoutControlItem = default(LayoutControlItem);
		a.AppearanceGroup.Font = new Font(b, a.AppearanceGroup.Font.Size, a.AppearanceGroup.Font.Style);
		foreach (BaseLayoutItem item in (CollectionBase)a.Items)
		{
			baseLayoutItem = item;
			baseLayoutItem.AppearanceItemCaption.Font = new Font(b, baseLayoutItem.AppearanceItemCaption.Font.Size, baseLayoutItem.AppearanceItemCaption.Font.Style);
			layoutControlItem = baseLayoutItem as LayoutControlItem;
			if (layoutControlItem != null)
			{
				Control control = layoutControlItem.Control;
				// Items without a hosted control leave control null, so the casts below are also
				// null and both branches are skipped.
				if (control != null)
				{
					control.Font = new Font(b, control.Font.Size, control.Font.Style);
				}
				AccordionControl accordionControl = control as AccordionControl;
				if (accordionControl != null)
				{
					// Each accordion element visited has all five appearance states replaced.
					accordionControl.ForEachElement(delegate (AccordionControlElement element)
					{
						element.Appearance.Normal.Font = new Font(b, element.Appearance.Normal.Font.Size, element.Appearance.Normal.Font.Style);
						element.Appearance.Pressed.Font = new Font(b, element.Appearance.Pressed.Font.Size, element.Appearance.Pressed.Font.Style);
						element.Appearance.Hovered.Font = new Font(b, element.Appearance.Hovered.Font.Size, element.Appearance.Hovered.Font.Style);
						element.Appearance.Default.Font = new Font(b, element.Appearance.Default.Font.Size, element.Appearance.Default.Font.Style);
						element.Appearance.Disabled.Font = new Font(b, element.Appearance.Disabled.Font.Size, element.Appearance.Disabled.Font.Style);
					});
				}
				RibbonControl ribbonControl = control as RibbonControl;
				if (ribbonControl != null)
				{
					foreach (BarItem item2 in (CollectionBase)ribbonControl.Items)
					{
						item2.ItemAppearance.Normal.Font = new Font(b, item2.ItemAppearance.Normal.Font.Size, item2.ItemAppearance.Normal.Font.Style);
						item2.ItemAppearance.Pressed.Font = new Font(b, item2.ItemAppearance.Pressed.Font.Size, item2.ItemAppearance.Pressed.Font.Style);
						item2.ItemAppearance.Hovered.Font = new Font(b, item2.ItemAppearance.Hovered.Font.Size, item2.ItemAppearance.Hovered.Font.Style);
						item2.ItemAppearance.Disabled.Font = new Font(b, item2.ItemAppearance.Disabled.Font.Size, item2.ItemAppearance.Disabled.Font.Style);
					}
				}
			}
			// Recursing into nested groups lets items at any depth of the group tree get the new
			// family.
			if (baseLayoutItem is LayoutControlGroup layoutControlGroup)
			{
				pg(layoutControlGroup, b);
			}
		}
	}
}
