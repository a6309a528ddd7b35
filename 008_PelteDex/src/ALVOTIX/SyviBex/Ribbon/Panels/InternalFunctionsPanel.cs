/*
 * Builds one Revit ribbon panel with seven push buttons that all launch command classes from the
 * same add-in assembly. CreatePanel is a static entry point. It receives the host application, the
 * target tab and panel names, and a path whose directory is where the assembly file is looked for.
 * Each button takes its name, label, tooltip and description from one resource string and its
 * command class from another. The buttons are then placed as two stacked columns of three,
 * followed by one standalone button. Any failure is caught and written to the console rather than
 * thrown to the caller.
 */
using Autodesk.Revit.UI;
using System;
using System.IO;
using System.Reflection;
using CalviRix;

namespace ALVOTIX.SyviBex.Ribbon.Panels
{
    public class InternalFunctionsPanel
    {
        /// <summary>
        /// The tab named by tabName must already exist in the application, because this method only
        /// adds a panel to it. _PathRibbon is used only for its directory part, so any file path
        /// inside the add-in folder gives the same result.
        /// </summary>
        public static void CreatePanel(UIControlledApplication application, string tabName, string panelName, string _PathRibbon)
        {
            try
            {
                #region Ribbon

                // Ns is the simple name of the running assembly, with no version or culture. It is
                // passed as the second argument to the shared path format string for every button.
                var Ns = Assembly.GetExecutingAssembly().GetName().Name;

                RibbonPanel ribbonPanel = application.CreateRibbonPanel(tabName, panelName);

                // PushButtonData takes an internal name, visible text, assembly path and full
                // command class name. The same resource string serves as both name and text here,
                // so each button's label must be unique within the panel for Revit to accept it.
                PushButtonData buttonData1 = new PushButtonData(ResourceStrings.GetString(271247087),
                                                                ResourceStrings.GetString(271247087),
                                                                string.Format(ResourceStrings.GetString(271247048), Path.GetDirectoryName(_PathRibbon), Ns),
                                                                ResourceStrings.GetString(271246906));
                // Tooltip and long description repeat the label, so hovering shows no text beyond
                // what the button already displays.
                buttonData1.ToolTip = ResourceStrings.GetString(271247087);
                buttonData1.LongDescription = ResourceStrings.GetString(271247087);
                // Each icon is read from embedded resources as a GDI bitmap handle and passed to
                // Utils.GetImage. Buttons one to six share the same small, large and tooltip
                // images.
                buttonData1.Image = Utils.GetImage(PelteDex.Properties.Resources.SyviBex_x16.GetHbitmap());
                buttonData1.LargeImage = Utils.GetImage(PelteDex.Properties.Resources.SyviBex_x32.GetHbitmap());
                buttonData1.ToolTipImage = Utils.GetImage(PelteDex.Properties.Resources.SyviBex_Tooltip.GetHbitmap());

                PushButtonData buttonData2 = new PushButtonData(ResourceStrings.GetString(271246957),
                                                                ResourceStrings.GetString(271246957),
                                                                string.Format(ResourceStrings.GetString(271247048), Path.GetDirectoryName(_PathRibbon), Ns),
                                                                ResourceStrings.GetString(271246938))
                {
                    // Only this button sets an availability class, which Revit instantiates to
                    // decide when the button is enabled. The other buttons keep Revit's default
                    // availability.
                    AvailabilityClassName = ResourceStrings.GetString(271247258)
                };
                buttonData2.ToolTip = ResourceStrings.GetString(271246957);
                buttonData2.LongDescription = ResourceStrings.GetString(271246957);
                buttonData2.Image = Utils.GetImage(PelteDex.Properties.Resources.SyviBex_x16.GetHbitmap());
                buttonData2.LargeImage = Utils.GetImage(PelteDex.Properties.Resources.SyviBex_x32.GetHbitmap());
                buttonData2.ToolTipImage = Utils.GetImage(PelteDex.Properties.Resources.SyviBex_Tooltip.GetHbitmap());

                // Every button builds its assembly path with the same format string and arguments,
                // so all seven commands must live in the one assembly located next to _PathRibbon.
                PushButtonData buttonData3 = new PushButtonData(ResourceStrings.GetString(271247331),
                                                                ResourceStrings.GetString(271247331),
                                                                string.Format(ResourceStrings.GetString(271247048), Path.GetDirectoryName(_PathRibbon), Ns),
                                                                ResourceStrings.GetString(271247298));
                buttonData3.ToolTip = ResourceStrings.GetString(271247331);
                buttonData3.LongDescription = ResourceStrings.GetString(271247331);
                buttonData3.Image = Utils.GetImage(PelteDex.Properties.Resources.SyviBex_x16.GetHbitmap());
                buttonData3.LargeImage = Utils.GetImage(PelteDex.Properties.Resources.SyviBex_x32.GetHbitmap());
                buttonData3.ToolTipImage = Utils.GetImage(PelteDex.Properties.Resources.SyviBex_Tooltip.GetHbitmap());

                PushButtonData buttonData4 = new PushButtonData(ResourceStrings.GetString(271247228),
                                                                ResourceStrings.GetString(271247228),
                                                                string.Format(ResourceStrings.GetString(271247048), Path.GetDirectoryName(_PathRibbon), Ns),
                                                                ResourceStrings.GetString(271247196));
                buttonData4.ToolTip = ResourceStrings.GetString(271247228);
                buttonData4.LongDescription = ResourceStrings.GetString(271247228);
                buttonData4.Image = Utils.GetImage(PelteDex.Properties.Resources.SyviBex_x16.GetHbitmap());
                buttonData4.LargeImage = Utils.GetImage(PelteDex.Properties.Resources.SyviBex_x32.GetHbitmap());
                buttonData4.ToolTipImage = Utils.GetImage(PelteDex.Properties.Resources.SyviBex_Tooltip.GetHbitmap());

                PushButtonData buttonData5 = new PushButtonData(ResourceStrings.GetString(271246494),
                                                                ResourceStrings.GetString(271246494),
                                                                string.Format(ResourceStrings.GetString(271247048), Path.GetDirectoryName(_PathRibbon), Ns),
                                                                ResourceStrings.GetString(271246471));
                buttonData5.ToolTip = ResourceStrings.GetString(271246494);
                buttonData5.LongDescription = ResourceStrings.GetString(271246494);
                buttonData5.Image = Utils.GetImage(PelteDex.Properties.Resources.SyviBex_x16.GetHbitmap());
                buttonData5.LargeImage = Utils.GetImage(PelteDex.Properties.Resources.SyviBex_x32.GetHbitmap());
                buttonData5.ToolTipImage = Utils.GetImage(PelteDex.Properties.Resources.SyviBex_Tooltip.GetHbitmap());

                PushButtonData buttonData6 = new PushButtonData(ResourceStrings.GetString(271246393),
                                                                ResourceStrings.GetString(271246393),
                                                                string.Format(ResourceStrings.GetString(271247048), Path.GetDirectoryName(_PathRibbon), Ns),
                                                                ResourceStrings.GetString(271246373));
                buttonData6.ToolTip = ResourceStrings.GetString(271246393);
                buttonData6.LongDescription = ResourceStrings.GetString(271246393);
                buttonData6.Image = Utils.GetImage(PelteDex.Properties.Resources.SyviBex_x16.GetHbitmap());
                buttonData6.LargeImage = Utils.GetImage(PelteDex.Properties.Resources.SyviBex_x32.GetHbitmap());
                buttonData6.ToolTipImage = Utils.GetImage(PelteDex.Properties.Resources.SyviBex_Tooltip.GetHbitmap());

                PushButtonData buttonData7 = new PushButtonData(ResourceStrings.GetString(271246436),
                                                                ResourceStrings.GetString(271246436),
                                                                string.Format(ResourceStrings.GetString(271247048), Path.GetDirectoryName(_PathRibbon), Ns),
                                                                ResourceStrings.GetString(271246416));
                buttonData7.ToolTip = ResourceStrings.GetString(271246436);
                buttonData7.LongDescription = ResourceStrings.GetString(271246436);
                // The seventh button uses one resource image for both sizes and sets no tooltip
                // image, unlike the first six.
                buttonData7.Image = Utils.GetImage(PelteDex.Properties.Resources.azure32.GetHbitmap());
                buttonData7.LargeImage = Utils.GetImage(PelteDex.Properties.Resources.azure32.GetHbitmap());

                // AddStackedItems lays these three buttons vertically in one column using their
                // small images, and the argument order is the top-to-bottom order.
                ribbonPanel.AddStackedItems(buttonData1, buttonData2, buttonData3);
                ribbonPanel.AddStackedItems(buttonData4, buttonData5, buttonData6);

                // Added on its own, this button is shown at full size with its large image, after
                // the two stacked columns.
                ribbonPanel.AddItem(buttonData7);

                #endregion Ribbon
            }
            catch (Exception e)
            {
                // Any exception, from panel creation through the final AddItem, is only written to
                // standard output. Items added before the failure stay on the ribbon, and the
                // caller receives no signal that the panel is incomplete.
                Console.WriteLine(e.Message);
            }
        }
    }
}
