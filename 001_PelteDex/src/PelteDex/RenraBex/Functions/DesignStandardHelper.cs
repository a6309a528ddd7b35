using PelteDex.PluginSettings;
using PelteDex.PluginSettings.Core.Enums;
using PelteDex.PluginSettings.Core.Helpers;
using PelteDex.PluginSettings.Core.Services;
using PelteDex.ZalbeNo.Core.Services;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DevExpress.XtraEditors;
using log4net;
using System;
using System.Windows.Forms;

namespace PelteDex.RenraBex.Functions
{
    /// <summary>
    /// Helper class für Design Standard Prüfungen in Axis Plugin Commands
    /// </summary>
    public static class DesignStandardHelper
    {

        /// <summary>
        /// Prüft ob Design Standard gesetzt ist und fragt User falls nicht
        /// </summary>
        /// <param name="commandData">Revit Command Data</param>
        /// <param name="commandName">Name des Commands für Benutzer-Meldung</param>
        /// <param name="showPrompt">Benutzer-Prompt anzeigen (Standard: true)</param>
        /// <returns>True = Design Standard ist gesetzt, False = Command abbrechen</returns>
        public static bool EnsureDesignStandardIsSet(ExternalCommandData commandData, string commandName = "Command", bool showPrompt = true)
        {

            // Any exception while checking or showing the dialog is treated as a missing standard,
            // so the command is cancelled.
            try
            {
                // Returns true at once when settings already exist, so the user is only ever
                // prompted when the project has no design standard.
                bool hasSettings = DocumentContextService.HasProjectSettings(commandData);

                if (hasSettings)
                {
                    return true; // Design Standard ist gesetzt, Command kann fortfahren
                }

                // Design Standard fehlt - Document-Objekt holen
                Document doc = commandData.Application.ActiveUIDocument?.Document;
                // Without an active document nothing can be checked or set, so the command is
                // cancelled rather than allowed to run.
                if (doc == null)
                {
                    return false;
                }

                // DisplayUnitSystem ist immer ausschlaggebend für Design Standard Bestimmung
                DesignStandard unitsDesignStandard = DetermineDesignStandardFromDisplayUnits(doc);
                // Both values are computed from the display unit system but neither is used below;
                // the prompt does not depend on them.
                string unitsDesignStandardName = DetermineDesignStandardNameFromDisplayUnits(doc);
            


                // With showPrompt false this method never opens UI and simply cancels when the
                // standard is missing.
                if (showPrompt)
                {
                    // Benutzer direkt öffnenden Dialog anzeigen
                    var result = XtraMessageBox.Show(
                        $"Für '{commandName}' muss ein Design Standard in den Project Settings gesetzt werden.\n\n" +
                        "Möchten Sie jetzt den Plugin Settings Dialog öffnen?",
                        "Design Standard erforderlich",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button1);
                    
                    // Only Yes opens the settings dialog; No or closing the message box cancels
                    // the command.
                    if (result == DialogResult.Yes)
                    {
                        // Plugin Settings Dialog öffnen
                        var settingsForm = new PluginSettingsForm(commandData);
                        
                        // Zur Design Standard View navigieren
                        settingsForm.SelectView("ProjectSettings");
                        
                        // Dialog modal anzeigen
                        settingsForm.ShowDialog();
                        
                        // Prüfen ob Design Standard nach Dialog-Schließung gesetzt wurde
                        bool hasSettingsAfterDialog = DocumentContextService.HasProjectSettings(commandData);
                        
                        // The settings are read again after the dialog closes; closing it without
                        // saving a standard still cancels the command.
                        if (hasSettingsAfterDialog)
                        {
                            return true; // Command kann fortfahren
                        }
                        else
                        {
                            return false; // Command soll abgebrochen werden
                        }

                    }
                    else
                    {
                        // User nicht ausgewählt
                        return false;
                    }
                }
                else
                {
                    // Kein Prompt, Command einfach abbrechen (silent mode)
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Bei Fehler Command abbrechen
                return false;
            }
        }

        /// <summary>
        /// Gibt den aktuellen Design Standard zurück (falls gesetzt)
        /// </summary>
        /// <param name="doc">Revit Document</param>
        /// <returns>Aktueller Design Standard oder Standard-Default</returns>
        public static DesignStandard GetDesignStandard(Document doc)
        {
            // A failing lookup is swallowed and yields the enum's default value, so callers cannot
            // tell an error from a real default standard.
            try
            {
                return DocumentContextService.GetDesignStandard(doc);
            }
            catch (Exception ex)
            {
                return default(DesignStandard);
            }
        }

        /// <summary>
        /// Prüft ob Design Standard gesetzt ist (ohne User-Prompt)
        /// </summary>
        /// <param name="commandData">Revit Command Data</param>
        /// <returns>True wenn Design Standard korrekt gesetzt ist</returns>
        public static bool HasDesignStandard(ExternalCommandData commandData)
        {
            // A failing check reports false, which callers treat the same as an unset standard.
            try
            {
                return DocumentContextService.HasProjectSettings(commandData);
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Bestimmt Design Standard basierend auf Project Units und zeichnet Einheiten auf
        /// </summary>
        private static DesignStandard DetermineDesignStandardFromDisplayUnits(Document doc)
        {
            try
            {
                // METRIC maps to DIN and IMPERIAL to ANSI; any other value, or an exception, falls
                // back to DoriLegacy.
                var displayUnits = doc.DisplayUnitSystem;

                // Metrisch → DIN
                if (displayUnits == DisplayUnit.METRIC)
                    return DesignStandard.DIN;

                // Imperial → ANSI
                if (displayUnits == DisplayUnit.IMPERIAL)
                    return DesignStandard.ANSI;

                // Fallback → DoriLegacy
                return DesignStandard.DoriLegacy;
            }
            catch (Exception ex)
            {
                return DesignStandard.DoriLegacy;
            }
        }

        /// <summary>
        /// Bestimmt Design Standard Display Name basierend auf Display Units (für Logging)
        /// </summary>
        private static string DetermineDesignStandardNameFromDisplayUnits(Document doc)
        {
            try
            {
                // The same unit mapping as above, but as a name, so "METRIC" here corresponds to
                // DIN there.
                DisplayUnit displayUnits = doc.DisplayUnitSystem;
                
                if (displayUnits == DisplayUnit.METRIC)
                    return "METRIC";
                else if (displayUnits == DisplayUnit.IMPERIAL)
                    return "IMPERIAL";

                // Any unit system other than METRIC or IMPERIAL, and any exception, yields this
                // fallback name.
                return "DoriLegacy (NOT SET)";
            }
            catch (Exception ex)
            {
                return "DoriLegacy (NOT SET)";
            }
        }

        /// <summary>
        /// Gibt die lesbare Anzeigebezeichnung für einen Design Standard zurück
        /// (z.B. "DIN (Metric)", "ANSI (Imperial)" für Localization-freies Caption Lookup im AUT)
        /// </summary>
        /// <param name="standard">Design Standard Enum-Wert</param>
        /// <returns>Lesbare Anzeigebezeichnung aus [Display]-Attribut</returns>
        public static string GetDesignStandardDisplayName(DesignStandard standard)
        {
            // The text comes from the enum's display attribute, not from localized resources.
            return EnumDisplayHelper.GetDisplayName<DesignStandard>(standard);
        }

        /// <summary>
        /// Prüft ob verschiedene Design Standards verwendet werden und fragt User ggf. nach
        /// </summary>
        /// <param name="commandData">Revit Command Data</param>
        /// <param name="commandName">Name des Commands für Benutzer-Meldung</param>
        /// <param name="showPrompt">Benutzer-Prompt anzeigen (Standard: true)</param>
        /// <returns>True = Command kann fortfahren, False = Command abbrechen</returns>
        public static bool CheckAndPromptForMixedDesignStandards(ExternalCommandData commandData, string commandName = "Command", bool showPrompt = true)
        {

            // This check fails open: a missing document, missing settings, no mismatch, silent
            // mode and exceptions all return true, so only Cancel stops the command.
            try
            {
                Document doc = commandData.Application.ActiveUIDocument?.Document;
                if (doc == null)
                {
                    // Without a document no products can be compared, so the command continues
                    // instead of being blocked.
                    return true; // Kann nicht prüfen, weiter mit Command
                }

                // Design Standard muss gesetzt sein
                if (!DocumentContextService.HasProjectSettings(commandData))
                {
                    // Returning true here keeps this check from cancelling twice when it runs
                    // alongside EnsureDesignStandardIsSet.
                    return true; // Fehlender Design Standard wird von EnsureDesignStandardIsSet behandelt
                }

                // Adoption Summary abrufen
                DesignStandardAdoptionSummary adoptionSummary = DesignStandardAdoptionChecker.GetAdoptionSummary(doc);
                
                // Wenn keine Adoption Required erkannt wird, Command normal ausführen
                if (!adoptionSummary.HasAdoptionRequired)
                {
                    return true; // Keine verschiedenen Standards, Command fortfahren
                }

                // Mixed Standards erkannt - Dialog anzeigen
                int placedCount = adoptionSummary.PlacedProductsNeedingAdoption;
                // Placed and unplaced counts are shown separately; the total is taken from the
                // summary rather than added up here.
                int unplacedCount = adoptionSummary.UnplacedProductsNeedingAdoption;
                int totalCount = adoptionSummary.ProductsNeedingAdoption;
                
                // Design Standard des Dokuments für Meldung
                string documentStandardName = GetDesignStandardDisplayName(adoptionSummary.DocumentDesignStandard);

                if (showPrompt)
                {
                    // Detailierte Meldung für User bauen
                    string message = $"Für '{commandName}' wurden {totalCount} Produkt(e) gefunden, die nicht '{documentStandardName}' entsprechen.\n\n";
                    
                    // Exactly one branch adds a breakdown; when both counts are zero only the
                    // total line appears, e.g. 3 placed and 0 unplaced gives only the "placed"
                    // line.
                    if (placedCount > 0 && unplacedCount > 0)
                    {
                        message += $"• {placedCount} platziert im Dokument\n";
                        message += $"• {unplacedCount} nicht platziert (Fremde Designs Loader/Family Browser)\n\n";
                    }
                    else if (placedCount > 0)
                    {
                        message += $"• {placedCount} alle Produkt(e) sind im Dokument platziert\n\n";
                    }
                    else if (unplacedCount > 0)
                    {
                        message += $"• {unplacedCount} nicht platziert (Fremde Designs Loader/Family Browser)\n\n";
                    }

                    // This warning is appended in every case, whatever breakdown was chosen above.
                    message += "WICHTIG:\n";
                    message += "• Diese Elemente haben unterschiedliche Standards (Metric/Imperial)\n";
                    message += "• Das kann zu inkonsistenten Arbeitswerten führen\n\n";

                    message += "Möchten Sie jetzt den Design Standard im Settings Dialog ändern?";

                    // Benutzer-Prompt anzeigen
                    var result = XtraMessageBox.Show(message, "Design Standard Inkonsistenz",
                        MessageBoxButtons.YesNoCancel,
                        MessageBoxIcon.Exclamation,
                        MessageBoxDefaultButton.Button1);
                    
                    // YesNoCancel gives three outcomes: Yes opens the settings, No continues as
                    // is, and Cancel, or closing the box, stops the command.
                    if (result == DialogResult.Yes)
                    {
                        // Plugin Settings Dialog öffnen
                        var settingsForm = new PluginSettingsForm(commandData);
                        
                        // Zur Design Standard View navigieren
                        settingsForm.SelectView("ProjectSettings");
                        
                        // Dialog modal anzeigen
                        settingsForm.ShowDialog();
                        
                        // Prüfen ob immer noch Inkonsistenzen bestehen
                        DesignStandardAdoptionSummary newAdoptionSummary = DesignStandardAdoptionChecker.GetAdoptionSummary(doc);
                        
                        // The summary is rebuilt after the dialog, but both branches continue, so
                        // a remaining mismatch does not block the command.
                        if (newAdoptionSummary.HasAdoptionRequired)
                        {
                            return true; // Command trotzdem fortfahren
                        }
                        else
                        {
                            return true; // Command kann fortfahren
                        }
                    }
                    else if (result == DialogResult.No)
                    {
                        // No lets the command run with the mismatch left in place.
                        return true; // Mit möglicher Inkonsistenz fortfahren
                    }
                    else
                    {
                        // Cancel is the only path in this method that stops the command.
                        return false; // Command soll abgebrochen werden
                    }
                }
                else
                {
                    // In silent mode mismatches are never reported and the command always
                    // continues.
                    return true; // Silent mode - mit möglicher Inkonsistenz fortfahren
                }
            }
            catch (Exception ex)
            {
                // Unlike EnsureDesignStandardIsSet, an exception here lets the command continue.
                return true; // Bei Fehler trotzdem fortfahren (defensiv)
            }
        }

    }



}
