using System;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using DevExpress.XtraEditors;
using PelteDex.PluginSettings.Core.Services;
using PelteDex.PluginSettings.Core.Enums;
using PelteDex.PluginSettings.Core.Helpers;
using PelteDex.PluginSettings;
using PelteDex.ZalbeNo.Core.Services;

namespace PelteDex.RenraBex.Functions
{
    /// <summary>
    /// Helper class for ensuring design standard is set before plugin commands execute.
    /// </summary>
    public static class DesignStandardHelper
    {
        /// <summary>
        /// Checks if design standard is set in Project Units.
        /// If not, prompts user to open Plugin Settings, then re-checks.
        /// </summary>
        /// <param name="commandData">The ExternalCommandData from the command.</param>
        /// <param name="commandName">The name of the command requesting the design standard.</param>
        /// <param name="showPrompt">Whether to show the prompt dialog if design standard is not set.</param>
        /// <returns>True if design standard is set (or was just set), false if user cancelled.</returns>
        public static bool EnsureDesignStandardIsSet(ExternalCommandData commandData, string commandName = "Command", bool showPrompt = true)
        {
            // Any exception thrown while checking or while showing dialogs counts as "not set", so
            // the calling command stops instead of running without a standard.
            try
            {
                // Check if design standard is already set
                if (DocumentContextService.HasProjectSettings(commandData))
                {
                    return true;
                }

                // With no active document there is nothing to check or prompt for, so the command
                // is blocked rather than run against a missing model.
                var doc = commandData.Application.ActiveUIDocument?.Document;
                if (doc == null)
                {
                    return false;
                }

                // Both results are discarded here; the prompt below does not depend on the unit
                // system, so removing these calls changes no return value.
                GetDesignStandardFromProjectUnits(doc);
                GetUnitSystemName(doc);

                // Design standard not set - prompt user if requested
                if (showPrompt)
                {
                    var result = XtraMessageBox.Show(
                        $"The design standard is not set in Project Units.\n\n" +
                        $"The " + commandName + " requires a design standard to be set.\n\n" +
                        $"Please use Field Productivity > Plugin Settings to set the design standard before sending to WorkBench.",
                        "Design Standard Not Set",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button1);

                    // Closing the dialog or choosing No blocks the command; only Yes leads to a
                    // second chance.
                    if (result == DialogResult.Yes)
                    {
                        // User chose to open Plugin Settings
                        var settingsForm = new PluginSettingsForm(commandData);
                        settingsForm.SelectView("Document / System Info");
                        // ShowDialog blocks until the settings form closes, so the re-check below
                        // sees whatever the user saved in it.
                        settingsForm.ShowDialog();

                        // Re-check design standard
                        if (DocumentContextService.HasProjectSettings(commandData))
                        {
                            return true;
                        }
                        else
                        {
                            // User opened settings but didn't set design standard, or cancelled
                            return false;
                        }
                    }
                    else
                    {
                        // User chose not to open Plugin Settings
                        return false;
                    }
                }
                else
                {
                    // Don't show prompt, just return false
                    return false;
                }
            }
            catch (Exception)
            {
                // If the check itself fails, don't continue
                return false;
            }
        }

        /// <summary>
        /// Gets the current design standard from project units.
        /// Returns the default design standard if it cannot be determined.
        /// </summary>
        /// <param name="doc">Revit document.</param>
        /// <returns>Current design standard.</returns>
        public static DesignStandard GetDesignStandard(Autodesk.Revit.DB.Document doc)
        {
            try
            {
                return DocumentContextService.GetDesignStandard(doc);
            }
            catch (Exception)
            {
                // Any failure in the lookup falls back to the enum's zero value, so callers always
                // get a DesignStandard and never an exception.
                return default(DesignStandard);
            }
        }

        /// <summary>
        /// Checks if design standard is set.
        /// </summary>
        /// <param name="commandData">The ExternalCommandData from the command.</param>
        /// <returns>True if design standard is set, false otherwise.</returns>
        public static bool HasDesignStandard(ExternalCommandData commandData)
        {
            try
            {
                return DocumentContextService.HasProjectSettings(commandData);
            }
            catch (Exception)
            {
                // A failed check counts as "not set", which blocks commands in the same way a
                // missing standard does.
                return false;
            }
        }

        /// <summary>
        /// Gets the design standard from the document's display unit system.
        /// </summary>
        /// <param name="doc">Revit document.</param>
        /// <returns>Design standard from project units, or BelvarenLegacy if not set.</returns>
        private static DesignStandard GetDesignStandardFromProjectUnits(Autodesk.Revit.DB.Document doc)
        {
            try
            {
                var displayUnits = doc.DisplayUnitSystem;
                switch (displayUnits)
                {
                    // Imperial and any unrecognised display unit system both map to
                    // BelvarenLegacy; only METRIC yields ARUPPUGS.
                    case Autodesk.Revit.DB.DisplayUnit.IMPERIAL:
                        return DesignStandard.BelvarenLegacy;
                    case Autodesk.Revit.DB.DisplayUnit.METRIC:
                        return DesignStandard.ARUPPUGS;
                    default:
                        return DesignStandard.BelvarenLegacy;
                }
            }
            catch (Exception)
            {
                // A failure while reading DisplayUnitSystem gives the same fallback as an unknown
                // unit system.
                return DesignStandard.BelvarenLegacy;
            }
        }

        /// <summary>
        /// Gets the name of the document's display unit system.
        /// </summary>
        /// <param name="doc">Revit document.</param>
        /// <returns>Unit system name string.</returns>
        private static string GetUnitSystemName(Autodesk.Revit.DB.Document doc)
        {
            try
            {
                var displayUnits = doc.DisplayUnitSystem;
                switch (displayUnits)
                {
                    case Autodesk.Revit.DB.DisplayUnit.IMPERIAL:
                        return StringLookup.cob(996065394);
                    case Autodesk.Revit.DB.DisplayUnit.METRIC:
                        return StringLookup.cob(996118298);
                    default:
                        // The same text is returned for an unrecognised unit system and for a
                        // failed read, so callers cannot tell the two apart.
                        return StringLookup.cob(996064218);
                }
            }
            catch (Exception)
            {
                return StringLookup.cob(996064218);
            }
        }

        /// <summary>
        /// Gets display name for a design standard (public method for external use).
        /// </summary>
        /// <param name="standard">Design standard enum value.</param>
        /// <returns>Display name string.</returns>
        public static string GetDesignStandardDisplayName(DesignStandard standard)
        {
            return EnumDisplayHelper.GetDisplayName<DesignStandard>(standard);
        }

        /// <summary>
        /// Checks if there are design standard adoption issues and prompts user if needed.
        /// </summary>
        /// <param name="commandData">The ExternalCommandData from the command.</param>
        /// <param name="commandName">The name of the command requesting the check.</param>
        /// <param name="showPrompt">Whether to show the prompt dialog.</param>
        /// <returns>True if user wants to continue or no issues found, false if user cancelled.</returns>
        public static bool CheckAndPromptForMixedDesignStandards(ExternalCommandData commandData, string commandName = "Command", bool showPrompt = true)
        {
            try
            {
                // Unlike EnsureDesignStandardIsSet, a missing document lets the command run,
                // because this check only warns and must never block on its own.
                var doc = commandData.Application.ActiveUIDocument?.Document;
                if (doc == null)
                    return true;

                // Check if design standard is already set
                // If not set, allow command to continue (command will handle design standard prompt itself)
                if (!DocumentContextService.HasProjectSettings(commandData))
                {
                    // A project without a design standard is passed through here; the command's
                    // own EnsureDesignStandardIsSet call decides whether to block.
                    return true; // No design standard set, allow command to continue
                }

                // Check document adoption status using shared methods
                var adoptionSummary = DesignStandardAdoptionChecker.GetAdoptionSummary(doc);

                if (!adoptionSummary.HasAdoptionRequired)
                {
                    return true; // No per-model adoption issues, allow operation to continue
                }

                // With the prompt turned off, adoption issues are ignored and the command
                // continues.
                if (!showPrompt)
                {
                    return true;
                }

                // Prompt user with document adoption information
                var message = $"Design Standard Adoption Required\n\n" +
                             $"The {commandName} has found {adoptionSummary.ProductsNeedingAdoption} product(s) in the document " +
                             $"that may need design standard adoption.\n\n" +
                             $"Document design standard: {GetDesignStandardDisplayName(adoptionSummary.DocumentDesignStandard)}\n";

                // The lines below list placed and library counts separately. If the summary
                // reports adoption as required while both counts are zero, only the total line
                // appears.
                if (adoptionSummary.PlacedProductsNeedingAdoption > 0 && adoptionSummary.UnplacedProductsNeedingAdoption > 0)
                {
                    message += $"- {adoptionSummary.PlacedProductsNeedingAdoption} placed product(s) need adoption\n" +
                              $"- {adoptionSummary.UnplacedProductsNeedingAdoption} library product(s) need adoption\n\n";
                }
                else if (adoptionSummary.PlacedProductsNeedingAdoption > 0)
                {
                    message += $"- {adoptionSummary.PlacedProductsNeedingAdoption} placed product(s) need adoption\n\n";
                }
                else if (adoptionSummary.UnplacedProductsNeedingAdoption > 0)
                {
                    message += $"- {adoptionSummary.UnplacedProductsNeedingAdoption} library product(s) need adoption\n\n";
                }

                message += "Would you like to open Plugin Settings to adopt the design standard before exporting to WorkBench?\n\n" +
                          "Click Yes to open Settings, or No to continue anyway.";

                // Three buttons are offered: Yes opens settings, No continues, and Cancel (or
                // closing the dialog) is the only path that returns false.
                var result = XtraMessageBox.Show(
                    message,
                    "Design Standard Adoption Required",
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);

                if (result == DialogResult.Yes)
                {
                    // User chose to open Plugin Settings
                    var settingsForm = new PluginSettingsForm(commandData);
                    settingsForm.SelectView("Document / System Info");
                    settingsForm.ShowDialog();

                    // Re-check after settings are applied
                    // If user opened settings and adoption is no longer needed, allow command to continue
                    var updatedAdoptionSummary = DesignStandardAdoptionChecker.GetAdoptionSummary(doc);
                    // Both branches return true, so the re-check only decides which comment
                    // applies. After the settings dialog the command always proceeds, whatever was
                    // adopted.
                    if (!updatedAdoptionSummary.HasAdoptionRequired)
                    {
                        // Adoption has been applied, allow command to continue
                        return true;
                    }
                    else
                    {
                        // User opened settings but adoption wasn't applied, or user cancelled
                        // Allow command to continue anyway (user can decide later)
                        return true;
                    }
                }
                else if (result == DialogResult.No)
                {
                    // User chose to continue anyway
                    return true;
                }
                else
                {
                    // User cancelled - don't proceed
                    return false;
                }
            }
            catch (Exception)
            {
                // Allow operation to continue to avoid blocking functionality
                return true;
            }
        }
    }
}
