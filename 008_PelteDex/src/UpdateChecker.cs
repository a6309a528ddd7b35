/*
 * Offers a newer install in an HTML-styled message box, asking at most once per day unless the
 * user accepts. CheckForUpdates loads settings, picks the Azure storage environment, compares the
 * running assembly version and shows the prompt; CreateUpdateTemplate supplies its styles and
 * markup.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using AzureBlobRestAPI;
using AzureBlobRestAPI.DataTypes.Classes;
using PelteDex.RenraBex.Functions;
using DevExpress.Utils;
using DevExpress.Utils.Html;
using DevExpress.XtraEditors;

internal sealed class UpdateChecker
{
    /// <summary>
    /// Compares exact runtime types, so an instance of a subclass of T returns false.
    /// </summary>
    public static bool IsControlOfType<T>(Control control) where T : new()
    {
        return control.GetType() == typeof(T);
    }

    public static void CheckForUpdates()
    {
        // Settings must be loaded before UseAxisFileBlob is read, and the environment is chosen
        // before the availability check below.
        PelteDex.RenraBex.Settings.Load();
        if (PelteDex.RenraBex.Settings.UseAxisFileBlob)
            Global.SetEnvironment(AzureEnvironment.Axis);
        else
            Global.SetEnvironment(AzureEnvironment.Jt);

        Version currentVersion = Assembly.GetExecutingAssembly().GetName().Version;
        // Short-circuiting means availability is only queried once a day has passed: a check
        // stamped Monday 09:00 blocks the prompt until after Tuesday 09:00.
        if (PelteDex.Properties.Settings.Default.LastUpdateCheck.AddDays(1d) < DateTime.Now && HelperFunctions.NewerInstallAvailable(currentVersion))
        {
            XtraMessageBoxArgs args = new XtraMessageBoxArgs(null, null, null, null, null, null, 0, DefaultBoolean.Default, MessageBeepSound.None);
            args.HtmlTemplate.Assign(CreateUpdateTemplate());
            args.Caption = ResourceStrings.GetString(271223837);
            args.Text = ResourceStrings.GetString(271223812) + Environment.NewLine + Environment.NewLine + ResourceStrings.GetString(271224244);
            args.Owner = new JtWindowHandle(Process.GetCurrentProcess().MainWindowHandle);

            DialogResult result = XtraMessageBox.Show(args);
            // Accepting returns without stamping the time, so the prompt can reappear on the next
            // call.
            if (result == DialogResult.OK)
            {
                Process.Start(ResourceStrings.GetString(271224210));
                return;
            }
            // Only Cancel records and saves the check time.
            if (result == DialogResult.Cancel)
            {
                PelteDex.Properties.Settings.Default.LastUpdateCheck = DateTime.Now;
                PelteDex.Properties.Settings.Default.Save();
            }
        }
    }

    public static HtmlTemplate CreateUpdateTemplate()
    {
        // The resource keys themselves are read from ResourceStrings.
        ComponentResourceManager resources = new ComponentResourceManager(typeof(PelteDex.frmProductSelector));
        return new HtmlTemplate
        {
            Styles = resources.GetString(ResourceStrings.GetString(271224121)),
            Template = resources.GetString(ResourceStrings.GetString(271224086))
        };
    }
}
