/*
 * Checks a web endpoint for a newer add-in release and, at most once a day after a dismissal,
 * offers to open the download page. CheckForUpdates loads settings to pick the Azure environment,
 * queries the endpoint with the running assembly version, parses the JSON reply into ReleaseInfo,
 * and compares versions after NormalizeVersion folds build and revision into one number. The
 * prompt uses an HTML template loaded by LoadHtmlTemplate and is owned by the host process's main
 * window. The persisted LastUpdateCheck setting is the only state shared across calls.
 */
using System;
using System.Diagnostics;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using AzureBlobRestAPI.DataTypes.Classes;
using PelteDex.RenraBex.Functions;
using DevExpress.Utils;
using DevExpress.Utils.Html;
using DevExpress.XtraEditors;
using log4net;

internal sealed class UpdateChecker
{
    /// <summary>
    /// True only for an exact runtime type match, so a control whose class derives from T returns
    /// false.
    /// </summary>
    public static bool IsExactType<T>(Control control) where T : new()
    {
        bool isExactType = control.GetType() == typeof(T);
        bool result;
        if (isExactType)
        {
            result = true;
        }
        else
        {
            result = false;
        }

        return result;
    }

    /// <summary>
    /// Blocks the caller until the request and body read finish. Every failure is logged and
    /// swallowed, so startup code can call it without a try block.
    /// </summary>
    public static void CheckForUpdates()
    {
        try
        {
            // Settings must be loaded before UseAxisFileBlob is read, because the flag decides
            // which Azure environment is set globally.
            PelteDex.RenraBex.Settings.Load();
            bool useAxisFileBlob = PelteDex.RenraBex.Settings.UseAxisFileBlob;
            if (useAxisFileBlob)
            {
                Global.SetEnvironment(AzureEnvironment.Axis);
            }
            else
            {
                Global.SetEnvironment(AzureEnvironment.Production);
            }

            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            string requestUri = string.Format("https://updates.example/api/latest?version={0}", version);
            HttpClient client = new HttpClient();
            HttpResponseMessage response = null;
            // Running the request on a thread-pool thread means blocking on Result does not wait
            // on a continuation queued to the calling thread's context.
            Task<HttpResponseMessage> task = Task.Run(async () => await client.GetAsync(requestUri));
            response = task.Result;
            try
            {
                bool succeeded = task.IsCompleted && response.IsSuccessStatusCode;
                if (succeeded)
                {
                    Task<string> task2 = Task.Run(async () => await response.Content.ReadAsStringAsync());
                    if (task2.IsCompleted || task2.Wait(Timeout.Infinite))
                    {
                        string result = task2.Result;
                        // A null result skips the prompt silently.
                        ReleaseInfo releaseInfo = ReleaseInfo.FromJson(result);
                        if (releaseInfo != null)
                        {
                            Version installedVersion = NormalizeVersion(version);
                            Version latestVersion = NormalizeVersion(new Version(releaseInfo.Version));
                            bool updateAvailable = PelteDex.Properties.Settings.GetDefaultInstance().LastUpdateCheck.AddDays(1.0) < DateTime.Now
                                                   && latestVersion > installedVersion;
                            if (updateAvailable)
                            {
                                XtraMessageBoxArgs xtraMessageBoxArgs = new XtraMessageBoxArgs(null, null, null, null, null, null, 0,
                                    DefaultBoolean.Default, default(MessageBeepSound));
                                xtraMessageBoxArgs.HtmlTemplate.Assign(LoadHtmlTemplate());
                                xtraMessageBoxArgs.Caption = "New version available";
                                xtraMessageBoxArgs.Text = "A newer version of the add-in is available." + Environment.NewLine + Environment.NewLine +
                                                          "Press OK to open the download page.";
                                Process current = Process.GetCurrentProcess();
                                IntPtr mainWindowHandle = current.MainWindowHandle;
                                xtraMessageBoxArgs.Owner = new JtWindowHandle(mainWindowHandle);
                                DialogResult dialogResult = XtraMessageBox.Show(xtraMessageBoxArgs);
                                // OK opens the page without recording the check, so the prompt can
                                // reappear on the next call. Cancel stores the current time,
                                // suppressing it for a day. Any other result changes nothing.
                                if (dialogResult == DialogResult.OK)
                                {
                                    Process.Start(new ProcessStartInfo("https://downloads.example/")
                                    {
                                        UseShellExecute = true
                                    });
                                }
                                else if (dialogResult == DialogResult.Cancel)
                                {
                                    PelteDex.Properties.Settings.GetDefaultInstance().LastUpdateCheck = DateTime.Now;
                                    PelteDex.Properties.Settings.GetDefaultInstance().Save();
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                // Runs whether or not the body was read, so the response is released on every
                // path.
                if (response != null)
                {
                    response.Dispose();
                }
            }
        }
        catch (Exception ex)
        {
            ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            log.Error("PelteDex: Kunne ikke starte versionscheck: " + ex.Message);
        }
    }

    public static Version NormalizeVersion(Version version)
    {
        string text = version.Minor.ToString();
        Version result;
        bool hasRevision = version.Revision != -1;
        if (hasRevision)
        {
            if (version.Revision < 10)
            {
                text = string.Format("{0}0{1}", version.Build, version.Revision);
            }
            else
            {
                text = string.Format("{0}{1}", version.Build, version.Revision);
            }

            int value;
            if (int.TryParse(text, out value))
            {
                result = new Version(version.Major, version.Minor, value);
                return result;
            }
        }

        result = new Version(version.Major, version.Minor, version.Build);
        return result;
    }

    /// <summary>
    /// Reuses the template stored in the product selector form's resources, so editing that form's
    /// template also changes the update prompt.
    /// </summary>
    public static HtmlTemplate LoadHtmlTemplate()
    {
        System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(PelteDex.frmProductSelector));
        HtmlTemplate htmlTemplate = new HtmlTemplate
        {
            Styles = componentResourceManager.GetString("htmlTemplate1.Styles"),
            Template = componentResourceManager.GetString("htmlTemplate1.Template")
        };
        return htmlTemplate;
    }
}
