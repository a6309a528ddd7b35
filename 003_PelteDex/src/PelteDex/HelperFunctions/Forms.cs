/*
 * Shows two kinds of DevExpress message boxes: a prompt when a newer release is published, and a
 * notice for the current service status of a feature. Both are built from HTML templates and owned
 * by the current process's main window. Both web checks return at once when there is no internet
 * connection, wait on HttpClient calls through Task.Run(...).Result, and log any exception with
 * log4net instead of throwing. The update prompt compares versions reduced by
 * Get3PositionsVersionNumber and is suppressed for a day after the user cancels, using
 * LastUpdateCheck in the user settings. GetInstalledProductVersionByUpgradeCode reads the
 * installed version from Windows Installer through msi.dll.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using TelnoBex;
using TelnoBex.Classes;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using System.Reflection;
using System.Diagnostics;
using PelteDex.RenraBex;
using PelteDex.Classes.ServiceStatus;
using PelteDex.CommonFunctions;
using System.IO;
using DevExpress.Utils;
using DevExpress.Utils.Html;
using PelteDex.Classes.WebVersion;
using System.Net.Http;
using AzureBlobRestAPI.DataTypes.Classes;

namespace PelteDex.HelperFunctions
{
    class Forms
    {
        /// <summary>
        /// The Windows Installer property name that MsiGetProductInfo is asked for.
        /// </summary>
        const string INSTALLPROPERTY_VERSIONSTRING = "VersionString";

        /// <summary>
        /// The upgrade code whose related installed products are enumerated in
        /// GetInstalledProductVersionByUpgradeCode.
        /// </summary>
        public const string UpgradeCode = "{BA1159CC-8053-4A3B-97CF-28AA4DE8FFD1}";

        #region External List content

        /// <summary>
        /// Both Windows Installer functions return 0 (ERROR_SUCCESS) on success.
        /// MsiEnumRelatedProducts returns a non-zero code once index passes the last related
        /// product.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("msi.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        static extern int MsiEnumRelatedProducts(string upgradeCode, int reserved, int index, StringBuilder productCode);
        [System.Runtime.InteropServices.DllImport("msi.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern int MsiGetProductInfo(string productCode, string property, StringBuilder value, ref int valueSize);
        #endregion
        /// <summary>
        /// Compares exact runtime types, so a control of a type derived from T gives false. The
        /// new() constraint means T must have a parameterless constructor.
        /// </summary>
        public static bool isControl<T>(Control c) where T : new()
        {
            if (c.GetType() == typeof(T))
                return true;
            else
                return false;
        }
        public static void ShowUpdateAvailableMessage()
        {
            try
            {
                if (!API.IsInternetConnected()) return;//aborts when there is no internet
                //measures the time that takes to return a response
                var sw = Stopwatch.StartNew();
                sw.Start();

                // Settings must be loaded before UseJalteDex is read, otherwise the Azure
                // environment is chosen from stale values.
                Settings.Load();
                if (Settings.UseJalteDex)
                {
                    AzureBlobRestAPI.DataTypes.Classes.Global.SetEnvironment(AzureEnvironment.File);
                }
                else
                {
                    AzureBlobRestAPI.DataTypes.Classes.Global.SetEnvironment(AzureEnvironment.Blob);
                }
                var lastUpdateCheck = Properties.Settings.Default.LastUpdateCheck;
                // The running assembly's version is sent as a query parameter and also used for
                // the comparison below.
                var Version = Assembly.GetExecutingAssembly().GetName().Version;
                string webVersionUri = $"https://cad-tools.example/api/GetLatestVersion?version={Version}&code=YOUR_FUNCTION_KEY"; ;
                HttpClient client = new HttpClient();

                // Task approach --> More efficient and only waits long enough for each request to complete
                Task<HttpResponseMessage> task = Task.Run(async () => await client.GetAsync(webVersionUri));
             
                // Reading .Result blocks the calling thread until the response arrives. Running
                // the request through Task.Run keeps the await off the caller's synchronization
                // context. A failed request surfaces as an AggregateException, which the outer
                // catch logs.
                HttpResponseMessage response = task.Result;
                try
                {

                    if (task.IsCompleted && response.IsSuccessStatusCode)
                    {
                        Task<string> contentTask = Task.Run(async () => await response.Content.ReadAsStringAsync());
                        string content = contentTask.Result;


                        if (contentTask.IsCompleted)
                        {
                            string jsonResponse = contentTask.Result;
                            // new Version throws on a malformed version string. That exception is
                            // logged by the outer catch, and no prompt is shown.
                            var webVersion = WebVersion.Deserialize(jsonResponse);
                            if (webVersion != null)
                            {
                                var APIVersion = Get3PositionsVersionNumber(Version);
                                var WebAPIVersion = new Version(webVersion.Version);
                                var Web3PositionVersion = Get3PositionsVersionNumber(WebAPIVersion);

                                //only report that there is an update if the version is greater than the one in the api & doesnt exceed 24hs from last notice
                                if (Properties.Settings.Default.LastUpdateCheck.AddDays(1) < DateTime.Now && Web3PositionVersion > APIVersion)
                                {
                                    XtraMessageBoxArgs args = new XtraMessageBoxArgs();
                                    args.HtmlTemplate.Assign(GetMessageBoxTemplate("UpdateAvailableTemplate"));
                                    args.Caption = "Update Available";
                                    args.Text = "There is a newer version of the Contoso Plugin for Autodesk Revit available." + Environment.NewLine + Environment.NewLine + "Do you want to download it now?";
                                    Process currentProcess = Process.GetCurrentProcess();
                                    nint pHandle = currentProcess.MainWindowHandle;
                                    RenraBex.Functions.JtWindowHandle wnd = new RenraBex.Functions.JtWindowHandle(pHandle);
                                    args.Owner = wnd;
                                    // Show a message box with the buttons and icon specified.
                                    DialogResult result = XtraMessageBox.Show(args);
                                    // OK opens the download page in the default browser through
                                    // the shell and leaves LastUpdateCheck as it is, so the prompt
                                    // can appear again on the next check. Cancel stamps the
                                    // current time, which hides the prompt for the next 24 hours.
                                    if (result == DialogResult.OK)
                                    {
                                        //open dialog to download
                                        Process.Start(new ProcessStartInfo("https://www.contoso.example/support/tools/plugin-for-autodesk-revit#download-block") { UseShellExecute = true });
                                    }
                                    else if (result == DialogResult.Cancel)
                                    {
                                        Properties.Settings.Default.LastUpdateCheck = DateTime.Now;
                                        Properties.Settings.Default.Save();
                                    }
                                }
                            }

                        }

                    }
                    sw.Stop();
                    var elapsedMs = sw.ElapsedMilliseconds;

                }
                finally
                {
                    // Disposes the response on every path through the inner block, including when
                    // content reading throws.
                    if (response != null)
                        response.Dispose();
                }
            }
            catch (Exception ex)
            {
                
                log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                log.Error("Unable to Check If Update is available, " + ex.Message);
            }
        }
        /// <summary>
        /// Shows at most one status notice for the feature named by methodName. No box appears if
        /// the service is unreachable, returns nothing usable, or has no entry that matches.
        /// </summary>
        public static void ShowStatusMessageIfAny(string methodName)
        {
            try
            {
                if (!API.IsInternetConnected()) return;//aborts when there is no internet

                //measures the time that takes to return a response
                var sw = Stopwatch.StartNew();
                sw.Start();

                //sometimes the name is in uppercase
                methodName = methodName?.ToLower();

                string serviceStatusUri = $"https://cad-tools.example/api/GetCurrentServiceStatus?code=YOUR_FUNCTION_KEY";
                HttpClient client = new HttpClient();

                // Task approach --> More efficient and only waits long enough for each request to complete
                Task<HttpResponseMessage> task = Task.Run(async () => await client.GetAsync(serviceStatusUri));

                HttpResponseMessage response = task.Result;
                try
                {
                   
                    if (task.IsCompleted && response.IsSuccessStatusCode)
                    {
                        Task<string> contentTask = Task.Run(async () => await response.Content.ReadAsStringAsync());
                        string content = contentTask.Result;


                        if (contentTask.IsCompleted)
                        {
                            string jsonResponse = contentTask.Result;

                            var serviceStatusList = ServiceStatus.DeserializeServiceStatuses(jsonResponse);

                            //check if the webservice returned a meaningful respose
                            if (serviceStatusList == null || serviceStatusList.Count == 0) return;


                            //remove those that are marked as debug
                            serviceStatusList = serviceStatusList.Where(x => x.Debug == false).ToList();


                            ServiceStatus currentStatus = null;
                            //get the service status for the current method/function
                            currentStatus = serviceStatusList.Where(x => x.Feature?.ToLower() == methodName).FirstOrDefault();

                            //if there is no service for that specific feature, search for "all" in the feature
                            if (currentStatus == null)
                                currentStatus = serviceStatusList.Where(x => x.Feature == "all" || string.IsNullOrEmpty(x.Feature)).FirstOrDefault();

                            if (currentStatus == null) return;


                            XtraMessageBoxArgs args = new XtraMessageBoxArgs();
                            args.HtmlTemplate.Assign(GetMessageBoxTemplate("StatusMessageTemplate"));
                            args.Caption = currentStatus.Title;
                            args.Text = currentStatus.Message;

                            //define the owner of the message box (always appear on top of the app)
                            Process currentProcess = Process.GetCurrentProcess();
                            nint pHandle = currentProcess.MainWindowHandle;
                            RenraBex.Functions.JtWindowHandle wnd = new RenraBex.Functions.JtWindowHandle(pHandle);
                            // The window handle of the current process's main window is wrapped
                            // and set as owner, so the box is parented to that window.
                            args.Owner = wnd;

                            //only add the ok button
                            args.Buttons = new DialogResult[] { DialogResult.OK };

                            // Show a message box with the buttons and icon specified.
                            DialogResult result = XtraMessageBox.Show(args);
                        }

                    }

                    sw.Stop();
                    var elapsedMs = sw.ElapsedMilliseconds;
                }
                finally
                {
                    if (response != null)
                        response.Dispose();
                }
            }
            catch (Exception ex)
            {
                log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                log.Error("Unable to Check ServiceStatus, " + ex.Message);
            }
        }
        /// <summary>
        /// return major.minor.build or make build have a leading 0 if revision is single digit
        /// </summary>
        /// <param name="version"></param>
        public static Version Get3PositionsVersionNumber(Version version)
        {
            string buildRevision = version.Minor.ToString();

            if (version.Revision != -1)
            {
                if (version.Revision < 10)
                    buildRevision = $"{version.Build}0{version.Revision}";
                else
                    buildRevision = $"{version.Build}{version.Revision}";

                // If the joined digits don't fit in an int, TryParse fails and the plain
                // Major.Minor.Build version is returned.
                if (int.TryParse(buildRevision, out int extendedBuild))
                    return new Version(version.Major, version.Minor, extendedBuild);
            }
            return new Version(version.Major, version.Minor, version.Build);

        }
        /// <summary>
        /// Reads the "&lt;templateName&gt;.Styles" and "&lt;templateName&gt;.Template" strings from
        /// the resources of frmProductSelector. ResourceManager.GetString returns null for a
        /// missing key, so a wrong name gives a template with null parts rather than an exception.
        /// </summary>
        public static HtmlTemplate GetMessageBoxTemplate(string templateName)
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmProductSelector));
            HtmlTemplate htmlTemplate = new HtmlTemplate();

            htmlTemplate.Styles = resources.GetString(templateName + ".Styles");
            htmlTemplate.Template = resources.GetString(templateName + ".Template");

            return htmlTemplate;
        }
        /// <summary>
        /// returns null if nothing is installed
        /// </summary>
        /// <returns></returns>
        public static string GetInstalledProductVersionByUpgradeCode()
        {
            // Walks the related products by index until the enumeration returns non-zero. For each
            // one it asks for VersionString and returns the first product whose query succeeds, or
            // null if none does. valueSize is passed by ref and updated by MsiGetProductInfo, and
            // the same variable sets the size of each new buffer.
            int index = 0;
            int valueSize = 256;
            StringBuilder productCode = new StringBuilder(valueSize);

            while (MsiEnumRelatedProducts(UpgradeCode, 0, index, productCode) == 0)
            {
                StringBuilder b = new StringBuilder(valueSize);

                // capture the output of MsiGetProductInfo
                int err = MsiGetProductInfo(productCode.ToString(), INSTALLPROPERTY_VERSIONSTRING, b, ref valueSize);

                if (err == 0)
                {
                    return b.ToString();
                }
                index += 1;
            }
            return null;
        }
    }
}
