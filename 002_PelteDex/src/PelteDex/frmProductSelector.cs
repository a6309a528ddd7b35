/*
 * Starts the desktop application with a configured DevExpress skin and holds static helpers that
 * work against the network and Windows Installer. The update check and the feature notice follow
 * the same path: return early when offline, fetch JSON over HTTP while blocking on each task,
 * parse it, then show an XtraMessageBox. That box is built from an HTML template that
 * LoadHtmlTemplate reads from form resources and is owned by the process's main window. The update
 * check also sets a global blob environment and compares versions only after passing both through
 * NormalizeVersion. Exceptions raised inside either helper are logged, not thrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using PelteDex.RenraBex.Functions;
using TelnoBex;
using DevExpress.XtraEditors;
using AzureBlobRestAPI.DataTypes.Classes;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.UserSkins;
using DevExpress.Utils.Html;
using log4net;
using Newtonsoft.Json;
using PelteDex.PluginSettings;
using PelteDex.Properties;
using Forms = System.Windows.Forms;
using DevExpress.XtraRichEdit;
using Control = System.Windows.Forms.Control;
using System.Reflection;

namespace PelteDex
{
    internal sealed class Launcher
    {
        #region Application entry point

        /// <summary>
        /// Windows Forms and the COM components it relies on need a single-threaded apartment on
        /// the UI thread.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            // Must run before any window is created, because Windows Forms throws once a window
            // exists, so these two calls stay at the top of Main.
            Application.SetCompatibleTextRenderingDefault(false);

            // Initialize skin engine (registers Watercolor Twilight Blue skin and sets Axis colorizer).
            SkinManager.EnableFormSkins();
            // Registers the bonus skin library so the named skin in the next call can be found;
            // all skin setup runs before the form is built so its controls paint with this skin,
            // mask color and colorizer.
            BonusSkins.Register();
            UserLookAndFeel.Default.SetSkinStyle("Watercolor Twilight Blue");
            UserLookAndFeel.Default.SkinMaskColor = System.Drawing.Color.FromArgb(255, 204, 51);
            SkinImageColorizer.Default = new PelteDex.RenraBex.MainThemeColorizer();

            // Run blocks until this form closes, and the process ends with it.
            Application.Run(new frmProductSelector(null, null));
        }

        #endregion Application entry point
    }

    internal sealed class UpdateChecker
    {
        [DllImport("msi.dll", CharSet = CharSet.Auto)]
        static extern int MsiEnumRelatedProducts(string upgradeCode, int reserved,
            int productIndex, StringBuilder productCode);

        [DllImport("msi.dll", CharSet = CharSet.Auto)]
        static extern int MsiGetProductInfo(string productCode, string attribute,
            StringBuilder valueBuf, ref int len);
        /// <summary>
        /// Compares runtime types exactly, so a control whose type derives from T yields false.
        /// </summary>
        public static bool IsExactType<T>(Control ctl) where T : new() => ctl.GetType() == typeof(T);

        /// <summary>
        /// Checks for a newer Axis plugin version and offers the download page.
        /// </summary>
        public static void CheckForUpdates()
        {
            try
            {
                if (!API.IsInternetConnected())
                    return;

                PluginSettings.Settings.Load();

                // The environment is stored in a global of the blob library, so the choice affects
                // every later blob call in the process, not only this check.
                if (PluginSettings.Settings.UseAxisFileBlob)
                {
                    //Axis plugin url
                    AzureBlobRestAPI.DataTypes.Classes.Global.SetEnvironment(AzureEnvironment.Axis);
                }
                else
                {
                    AzureBlobRestAPI.DataTypes.Classes.Global.SetEnvironment(AzureEnvironment.Jt);
                }

                Version version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;

                // The running assembly version is sent as the v query parameter, for example
                // ?v=1.2.3.4.
                string url = $"{Properties.Settings.Default.VersionUpdateURL}?v={version}";
                var client = new HttpClient();

                // Make HTTP request asynchronously
                Task<HttpResponseMessage> responseTask = Task.Run(async () => await client.GetAsync(url));

                // Blocking on Result makes the method synchronous; a failed request surfaces as an
                // AggregateException, which the outer catch logs.
                HttpResponseMessage response = responseTask.Result;

                try
                {
                    if (responseTask.IsCompleted && response.IsSuccessStatusCode)
                    {
                        Task<string> readContentTask = Task.Run(async () => await response.Content.ReadAsStringAsync());
                        _ = readContentTask.Result;

                        // Process result if task has completed
                        if (readContentTask.IsCompleted)
                        {
                            string result = readContentTask.Result;

                            // Parse JSON response
                            ReleaseInfo azureResponse = ReleaseInfo.FromJson(result);

                            if (azureResponse != null)
                            {
                                // Both sides are normalized so the revision is folded into the
                                // build number before comparing; a remote string that Version
                                // cannot parse throws here and is logged.
                                Version currentVersion = NormalizeVersion(version);
                                Version remoteVersion = NormalizeVersion(new Version(azureResponse.Version));

                                // The prompt appears only when more than a day has passed since
                                // the stored LastUpdateCheck and the remote version is higher;
                                // with a check stored at 09:00 yesterday, a run at 09:01 today
                                // qualifies.
                                if (Properties.Settings.Default.LastUpdateCheck.AddDays(1) < DateTime.Now
                                    && remoteVersion > currentVersion)
                                {
                                    XtraMessageBoxArgs mb = new XtraMessageBoxArgs();
                                    mb.HtmlTemplate.Assign(LoadHtmlTemplate("UpdateNotifier"));
                                    mb.Caption = "Axis Plugin Update Available!";
                                    mb.Text = "A new version of the Axis Plugin is available." + Environment.NewLine + Environment.NewLine + "Would you like to download it now?";
                                    var currentProcess = Process.GetCurrentProcess();
                                    IntPtr mainWindowHandle = currentProcess.MainWindowHandle;
                                    JtWindowHandle ownerWindow = new JtWindowHandle(mainWindowHandle);
                                    mb.Owner = ownerWindow;

                                    DialogResult answer = XtraMessageBox.Show(mb);

                                    // OK opens the download page in the default browser through
                                    // the shell and leaves the timestamp alone, so the prompt can
                                    // return on the next run; Cancel stores the current time,
                                    // muting the prompt for a day.
                                    if (answer == DialogResult.OK)
                                    {
                                        ProcessStartInfo downloadPage = new($@"https://apps.syvivel.com/")
                                        {
                                            UseShellExecute = true,
                                        };

                                        Process.Start(downloadPage);
                                    }
                                    else if (answer == DialogResult.Cancel)
                                    {
                                        // Update last update check time
                                        Properties.Settings.Default.LastUpdateCheck = DateTime.Now;
                                        Properties.Settings.Default.Save();
                                    }
                                }
                            }
                        }
                    }
                }
                finally
                {
                    // Disposes the response whether or not its content was read or a later step
                    // threw.
                    response?.Dispose();
                }
            }
            catch (Exception e)
            {
                // Only the exception message is logged, so the stack trace is not kept.
                ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                log.Error($"Exception Check Update: {e.Message}");
            }
        }

        /// <summary>
        /// Shows the announcement that matches the feature, or the general one.
        /// </summary>
        /// <param name="featureName">The feature name.</param>
        public static void ShowFeatureNotice(string featureName)
        {
            try
            {
                if (!API.IsInternetConnected())
                    return;

                // Lowercasing makes the feature match case-insensitive; a null name stays null,
                // and the first match below then picks items whose Feature is null.
                featureName = featureName?.ToLower();

                string url = $@"https://axisfile.azure-api.net/announcements/blob/announcements.json";
                var client = new HttpClient();

                // Make HTTP request asynchronously
                Task<HttpResponseMessage> responseTask = Task.Run(async () => await client.GetAsync(url));

                HttpResponseMessage response = responseTask.Result;

                try
                {
                    if (responseTask.IsCompleted && response.IsSuccessStatusCode)
                    {
                        Task<string> readContentTask = Task.Run(async () => await response.Content.ReadAsStringAsync());
                        _ = readContentTask.Result;

                        // Process result if task has completed
                        if (readContentTask.IsCompleted)
                        {
                            var featureSensitiveJson = readContentTask.Result;

                            // Parse JSON response
                            List<NotificationItem> messages = NotificationItem.ListFromJson(featureSensitiveJson);

                            if (messages == null || messages.Count == 0)
                            {
                                return;
                            }

                            // filter any debugs...
                            messages = messages.Where(ln => !ln.Debug).ToList();

                            // match the feature name
                            NotificationItem showMsg = null;
                            // For featureName "Billing" and non-debug items with Feature "general"
                            // and "billing", the lowercased name "billing" matches the second
                            // item, which wins even though "general" comes first.
                            showMsg = messages.Where(ln => ln.Feature?.ToLower() == featureName).FirstOrDefault();

                            // not found then check general
                            if (showMsg == null)
                            {
                                // The fallback compares "general" with exact case, so an item
                                // marked "General" is only found by the first match, when it is
                                // requested as a feature.
                                showMsg = messages.Where(ln => ln.Feature == "general" || string.IsNullOrEmpty(ln.Feature)).FirstOrDefault();
                            }

                            if (showMsg == null)
                            {
                                return;
                            }

                            XtraMessageBoxArgs mb = new XtraMessageBoxArgs();
                            mb.HtmlTemplate.Assign(LoadHtmlTemplate("UpdateNotifierTwoButton"));
                            mb.Caption = showMsg.Title;
                            mb.Text = showMsg.Message;
                            var currentProcess = Process.GetCurrentProcess();
                            IntPtr mainWindowHandle = currentProcess.MainWindowHandle;
                            JtWindowHandle ownerWindow = new JtWindowHandle(mainWindowHandle);
                            mb.Owner = ownerWindow;
                            // A single OK button is offered and the result is not read, so the box
                            // only informs.
                            mb.Buttons = new DialogResult[] { DialogResult.OK };

                            XtraMessageBox.Show(mb);
                        }
                    }
                }
                finally
                {
                    response?.Dispose();
                }
            }
            catch (Exception e)
            {
                ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                log.Error($"Exception Check Update by product: {e.Message}");
            }
        }


        /// <summary>
        /// Normalizes the version.
        /// </summary>
        /// <param name="version">The version.</param>
        /// <returns>Version.</returns>
        public static Version NormalizeVersion(Version version)
        {
            string lesserVersion = version.Minor.ToString();
            Version returnVersion;

            // See if we have a revision as well...
            if (version.Revision != -1)
            {
                if (version.Revision < 10)
                {
                    // Revisions below 10 get a leading zero so the folded number keeps two
                    // revision digits, making 3.4 become 304 rather than 34.
                    lesserVersion = $"{version.Build}0{version.Revision}";
                }
                else
                {
                    lesserVersion = $"{version.Build}{version.Revision}";
                }

                // TryParse fails when the joined digits exceed int.MaxValue, for example build
                // 30000 with revision 99999 giving 3000099999; the revision is then dropped.
                if (int.TryParse(lesserVersion, out var subRevision))
                {
                    returnVersion = new Version(version.Major, version.Minor, subRevision);
                }
                else
                {
                    returnVersion = new Version(version.Major, version.Minor, version.Build);
                }
            }
            else
            {
                returnVersion = new Version(version.Major, version.Minor, version.Build);
            }

            return returnVersion;
        }

        /// <summary>
        /// Creates the template.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>HtmlTemplate.</returns>
        public static HtmlTemplate LoadHtmlTemplate(string name)
        {
            // Templates are read from the resource set of frmProductSelector, regardless of which
            // form shows the box.
            ComponentResourceManager res =
                new ComponentResourceManager(typeof(frmProductSelector));

            var template = new HtmlTemplate();
            // Keys are the name plus a suffix, so "UpdateNotifier" reads "UpdateNotifierStyles"
            // and "UpdateNotifierTemplate"; ResourceManager.GetString returns null for a missing
            // key.
            template.Styles = res.GetString(name + "Styles");
            template.Template = res.GetString(name + "Template");

            return template;
        }

        /// <summary>
        /// Gets the version string of the installed product.
        /// </summary>
        /// <returns>String.</returns>
        public static string FindInstalledProductCode()
        {
            int installationIndex = 0;
            int bufferSize = 256;
            StringBuilder productCode = new StringBuilder(bufferSize);
            // Walks the products related to this upgrade code by index; a zero return means a
            // product code was written to productCode, and any other code, such as running out of
            // items, ends the loop.
            while (MsiEnumRelatedProducts(
                "{99735CEE-933F-4916-8F84-71FC7596B68B}", 0, installationIndex, productCode) == 0)
            {
                StringBuilder valueBuf = new StringBuilder(bufferSize);
                // bufferSize is passed by ref, so Windows Installer writes back the length of the
                // value it copied.
                int res = MsiGetProductInfo(productCode.ToString(), "VersionString", valueBuf, ref bufferSize);
                if (res == 0)
                {
                    // Returns the version string of the first related product that reports one,
                    // despite the method's name.
                    return valueBuf.ToString();
                }
                installationIndex++;
            }

            // Null means no related product was found or none returned a version string.
            return null;
        }
    }
}
