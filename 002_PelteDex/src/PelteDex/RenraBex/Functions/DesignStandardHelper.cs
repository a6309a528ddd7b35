/*
 * Checks a Revit document's design-standard configuration before a command runs.
 * EnsureDesignStandardIsSet checks whether project settings exist. If they do not, it can open the
 * plugin settings form on its design-standards view and then checks again.
 * CheckAndPromptForMixedDesignStandards acts only when settings already exist: it asks
 * DesignStandardAdoptionChecker whether products mismatch the document standard and offers the
 * same form. The class holds no state, reading everything through DocumentContextService and the
 * active UI document. Exceptions are swallowed, so the settings check fails closed (false) while
 * the mixed-standard check lets work proceed (true).
 */
using System;
using PelteDex.PluginSettings.Core.Services;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using PelteDex.PluginSettings.Core.Enums;
using PelteDex.PluginSettings.Core.Helpers;
using PelteDex.ZalbeNo.Core.Services;

namespace PelteDex.RenraBex.Functions
{
    /// <summary>
    /// 设计标准检查和自动处理辅助类
    /// </summary>
    public static class DesignStandardHelper
    {
        /// <summary>
        /// 检查并确保文档已设置设计标准，如果没有则提示用户进行设置
        /// </summary>
        /// <param name="commandData">Revit命令数据</param>
        /// <param name="commandName">命令名称（用于提示信息）</param>
        /// <param name="showPrompt">是否弹出提示对话框（默认true）</param>
        /// <returns>true表示已有设计标准或已设置成功，false表示用户取消或设置失败</returns>
        public static bool EnsureDesignStandardIsSet(ExternalCommandData commandData, string commandName = "Command", bool showPrompt = true)
        {
            // Any exception from the service, the dialog or the form returns false, so the calling
            // command does not run.
            try
            {
                // When settings are already present, the method returns before any UI is shown.
                if (DocumentContextService.HasProjectSettings(commandData))
                {
                    return true;
                }

                // ActiveUIDocument is null when no project is open; the null-conditional avoids a
                // throw and the command is refused.
                Document doc = commandData.Application.ActiveUIDocument?.Document;
                if (doc == null)
                {
                    return false;
                }

                GetDefaultDesignStandardByUnit(doc);

                GetDefaultDesignStandardName(doc);

                // With showPrompt false, a document without settings is simply reported as not
                // ready.
                if (showPrompt)
                {
                    DialogResult result = XtraMessageBox.Show(
                        $"The current document has not yet set a design standard module, please set it first before using {commandName}.\n\nSelect \"Yes\" to configure design standards, \"No\" to continue with the current standard.",
                        "Configuration Option",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button1
                    );

                    // Yes is the default button, so pressing Enter opens the settings form.
                    if (result == DialogResult.Yes)
                    {
                        PelteDex.PluginSettings.PluginSettingsForm form = new PelteDex.PluginSettings.PluginSettingsForm(commandData);
                        form.SelectView("Design Standards and Units");
                        // ShowDialog blocks until the form closes, so the check below sees
                        // whatever the user saved there.
                        form.ShowDialog();

                        // Closing the form without saving leaves settings absent, which yields
                        // false.
                        if (DocumentContextService.HasProjectSettings(commandData))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // Choosing No returns false, the same result as a failed setup.
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 获取文档的设计标准类型
        /// </summary>
        /// <param name="doc">Revit文档</param>
        /// <returns>设计标准类型</returns>
        public static DesignStandard GetDesignStandard(Document doc)
        {
            try
            {
                return DocumentContextService.GetDesignStandard(doc);
            }
            catch (Exception)
            {
                // default(DesignStandard) is the enum value zero, which callers receive whenever
                // the service throws.
                return default(DesignStandard);
            }
        }

        /// <summary>
        /// 检查文档是否已有设计标准（不弹出对话框）
        /// </summary>
        /// <param name="commandData">Revit命令数据</param>
        /// <returns>true表示已有设计标准，false表示没有</returns>
        public static bool HasDesignStandard(ExternalCommandData commandData)
        {
            try
            {
                // This is the same test as the first step of EnsureDesignStandardIsSet, but it
                // never prompts, and errors read as "no standard".
                return DocumentContextService.HasProjectSettings(commandData);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 根据文档单位确定应该使用的设计标准类型
        /// </summary>
        /// <param name="doc">Revit文档</param>
        /// <returns>设计标准类型</returns>
        private static DesignStandard GetDefaultDesignStandardByUnit(Document doc)
        {
            try
            {
                DisplayUnit unitSystem = doc.DisplayUnitSystem;

                // For example, IMPERIAL maps to DoriAsme and METRIC to DoriIso. Any other unit
                // system, or an exception while reading it, gives DoriLegacy.
                return unitSystem == DisplayUnit.IMPERIAL ? DesignStandard.DoriAsme
                    : unitSystem == DisplayUnit.METRIC ? DesignStandard.DoriIso
                    : DesignStandard.DoriLegacy;
            }
            catch (Exception)
            {
                return DesignStandard.DoriLegacy;
            }
        }

        /// <summary>
        /// 根据文档单位获取默认设计标准名称（用于显示）
        /// </summary>
        /// <param name="doc">Revit文档</param>
        /// <returns>设计标准名称</returns>
        private static string GetDefaultDesignStandardName(Document doc)
        {
            try
            {
                DisplayUnit unitSystem = doc.DisplayUnitSystem;

                // This repeats the three-way mapping of GetDefaultDesignStandardByUnit as display
                // strings, so the two methods must change together to stay consistent.
                return unitSystem == DisplayUnit.IMPERIAL ? "Dori-ASME"
                    : unitSystem == DisplayUnit.METRIC ? "Dori-ISO"
                    : "Dori-Legacy";
            }
            catch (Exception)
            {
                return "Dori-Legacy";
            }
        }

        /// <summary>
        /// 获取设计标准的名称（用于显示）
        /// </summary>
        /// <param name="standard">设计标准类型</param>
        /// <returns>设计标准名称</returns>
        public static string GetDesignStandardDisplayName(DesignStandard standard)
        {
            // The text comes from EnumDisplayHelper, so it follows whatever display metadata that
            // helper reads from the enum.
            return EnumDisplayHelper.GetDisplayName(standard);
        }

        /// <summary>
        /// 检查并提示混合设计标准问题（适用于批量操作）
        /// </summary>
        /// <param name="commandData">Revit命令数据</param>
        /// <param name="commandName">命令名称（用于提示信息）</param>
        /// <param name="showPrompt">是否弹出提示对话框（默认true）</param>
        /// <returns>true表示可以继续操作，false表示用户取消</returns>
        public static bool CheckAndPromptForMixedDesignStandards(ExternalCommandData commandData, string commandName = "Command", bool showPrompt = true)
        {
            // Unlike EnsureDesignStandardIsSet, an error here returns true, so a failure in this
            // check never blocks the batch operation.
            try
            {
                Document doc = commandData.Application.ActiveUIDocument?.Document;
                if (doc == null)
                {
                    // With no open document there is nothing to compare, so the operation
                    // proceeds.
                    return true;
                }

                // Without project settings there is no document standard to compare against, so
                // this check is skipped.
                if (!DocumentContextService.HasProjectSettings(commandData))
                {
                    return true;
                }

                // The summary compares products against the document's current standard and
                // supplies both the counts and that standard.
                DesignStandardAdoptionSummary adoptionSummary = DesignStandardAdoptionChecker.GetAdoptionSummary(doc);

                if (!adoptionSummary.HasAdoptionRequired)
                {
                    return true;
                }

                int placedCount = adoptionSummary.PlacedProductsNeedingAdoption;
                int unplacedCount = adoptionSummary.UnplacedProductsNeedingAdoption;
                // The total is read from the summary rather than summed here, so it is shown as
                // the checker reports it.
                int productCount = adoptionSummary.ProductsNeedingAdoption;
                string currentStandard = GetDesignStandardDisplayName(adoptionSummary.DocumentDesignStandard);

                if (showPrompt)
                {
                    string message = $"The document '{commandName}' currently contains components that do not match the document design standards.\n\n{productCount} products require system family or Dori command adoption.\n\nDocument Design Standard: {currentStandard}\n\n";
                    // With placed=3 and unplaced=2, both lines are added. With 3 and 0, only "(3
                    // placed)" is added. With 0 and 0, there is no breakdown.
                    if (placedCount > 0 && unplacedCount > 0)
                    {
                        message += $"({placedCount} placed)\n";
                        message += $"({unplacedCount} unplaced)\n\n";
                    }
                    else if (placedCount > 0)
                    {
                        message += $"({placedCount} placed)\n\n";
                    }
                    else if (unplacedCount > 0)
                    {
                        message += $"({unplacedCount} unplaced)\n\n";
                    }

                    message += "\n";
                    message += "Select \"Yes\" to run Dori Commands to resolve component adoption, ";
                    message += "\"No\" to continue with the current standard, ";
                    message += "\"Cancel\" to abort the operation.";

                    DialogResult result = XtraMessageBox.Show(
                        message,
                        "Design Standard Adoption Options",
                        MessageBoxButtons.YesNoCancel,
                        MessageBoxIcon.Warning,
                        MessageBoxDefaultButton.Button1
                    );

                    // Yes opens the same settings view and then re-reads the summary. The command
                    // continues whether or not products still need adoption.
                    if (result == DialogResult.Yes)
                    {
                        PelteDex.PluginSettings.PluginSettingsForm form = new PelteDex.PluginSettings.PluginSettingsForm(commandData);
                        form.SelectView("Design Standards and Units");
                        form.ShowDialog();

                        DesignStandardAdoptionSummary newSummary = DesignStandardAdoptionChecker.GetAdoptionSummary(doc);
                        if (!newSummary.HasAdoptionRequired)
                        {
                            return true;
                        }

                        return true;
                    }
                    else if (result == DialogResult.No)
                    {
                        return true;
                    }
                    else
                    {
                        // Only Cancel stops the operation. Closing a YesNoCancel box with its
                        // close button also returns Cancel.
                        return false;
                    }
                }

                // When showPrompt is false, mismatched products are tolerated silently.
                return true;
            }
            catch (Exception)
            {
                return true;
            }
        }
    }
}
