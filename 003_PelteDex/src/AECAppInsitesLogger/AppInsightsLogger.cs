using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace AECAppInsitesLogger
{
    using Microsoft.ApplicationInsights;
    using Microsoft.ApplicationInsights.Channel;
    using Microsoft.ApplicationInsights.DataContracts;
    using Microsoft.ApplicationInsights.Extensibility;

    using log4net;

    internal static class AppInsightsLogger
    {
        #region Public properties

        public static bool Enabled { get; set; } = true;

        public static bool Encrypted { get; set; } = true;
        #endregion

        #region Private fields
        private const string _appInsightsInstrumentationKey = "<instrumentation-key>";

        private static TelemetryClient _telemetryClient;
        #endregion

        #region Constructor for a static class is always called before any static member is accessed
        /// <summary>
        /// If anything here throws, the error is only logged and _telemetryClient may stay null, so
        /// later Track calls without a null check will throw.
        /// </summary>
        static AppInsightsLogger()
        {
            try
            {
                TelemetryConfiguration config = new TelemetryConfiguration();
                config.ConnectionString = "InstrumentationKey=<instrumentation-key>;";
                config.TelemetryChannel = new Microsoft.ApplicationInsights.WindowsServer.TelemetryChannel.ServerTelemetryChannel();
                config.TelemetryChannel.DeveloperMode = false;
                _telemetryClient = new TelemetryClient(config);

                if (_telemetryClient == null)
                {
                    throw new Exception("tc = new TelemetryClient(config); failed!");
                }

                _telemetryClient.Context.Session.Id = Guid.NewGuid().ToString();

                _telemetryClient.Context.Device.OperatingSystem = Environment.OSVersion.ToString();

                // Encrypted is read while the type is being initialised, so setting it afterwards
                // does not change the identifiers already set.
                if (Encrypted)
                {
                    // The user name and domain are sent only as a GUID derived from a salted hash,
                    // never as plain text.
                    _telemetryClient.Context.User.AuthenticatedUserId = UserNameEncryptedGuid();
                    _telemetryClient.Context.User.Id = UserNameEncryptedGuid();
                    _telemetryClient.Context.Cloud.RoleInstance = EncryptedGuid(Environment.UserDomainName);
                }
                else
                {
                    _telemetryClient.Context.User.AuthenticatedUserId = Environment.UserName;
                    _telemetryClient.Context.User.Id = Environment.UserName;
                    _telemetryClient.Context.Cloud.RoleInstance = Environment.UserDomainName;
                }

                _telemetryClient.Context.Component.Version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                _telemetryClient.Context.Device.Type = "PC";
                
            }
            catch (Exception ex)
            {
                ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                if (_telemetryClient == null)
                {
                    log.Error("Unable to initiate AppInsightsLogger, unable to Configure tc, " + ex.Message);
                }
                else
                {
                    log.Error("Unable to initiate AppInsightsLogger, " + ex.Message);
                }
            }
        }

        private static string UserNameEncryptedGuid()
        {
            // The machine name is the salt, so the same user on two machines gives two different
            // ids.
            return GenerateGuidFromString(HashString(Environment.UserName, Environment.MachineName)).ToString();
        }

        private static string EncryptedGuid(string data)
        {
            return GenerateGuidFromString(HashString(data, Environment.MachineName)).ToString();
        }

        /// <summary>
        /// MD5 gives 16 bytes, exactly what the Guid constructor needs, so the same input always
        /// maps to the same GUID.
        /// </summary>
        private static Guid GenerateGuidFromString(string input)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.Default.GetBytes(input));
                string temp = BitConverter.ToString(hash);
                return new Guid(hash);
            }
        }
        
        private static string HashString(string password, string saltstring)
        {
            // Short machine names are padded with '0' to at least 8 characters, e.g. "PC1" becomes
            // "PC100000".
            if (saltstring.Length < 8)
            {
                saltstring = saltstring.PadRight(8, '0');
            }

            byte[] salt = Encoding.ASCII.GetBytes(saltstring);

            // PBKDF2 with 1000 iterations; 20 bytes give a 28-character Base64 string, which is
            // then hashed again into the GUID.
            Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(password, salt, 1000);
            return Convert.ToBase64String(pbkdf2.GetBytes(20));
        }

        #endregion

        #region Public fields
        public static string ApplicationName = string.Empty;
        public static string Version = string.Empty;
        public static string VersionName = string.Empty;
        public static string AddinVersion = string.Empty;
        #endregion

        /// <summary>
        /// Logs a page view.
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="Operation"></param>
        public static void LogPageView(string Name, string Operation)
        {
            if (Enabled)
            {
                PageViewTelemetry page = new PageViewTelemetry();
                page.Name = Name;
                page.Context.Operation.Name = Operation;
                _telemetryClient.TrackPageView(page);
            }
        }

        public static void SetUser(string user)
        {
            // This overwrites the hashed id with the given value as it is.
            _telemetryClient.Context.User.AuthenticatedUserId = user;
        }

        /// <summary>
        /// Logs an event when a button is pressed, a user asks for information that is provided up
        /// or simple when an action is done that one would want to collect insite about
        /// </summary>
        /// <param name="Name"> The name of the event</param>
        /// <param name="Operation">A unique Id to identify a log session</param>
        public static void LogEvent(string Name, string Operation, IDictionary<string, string> properties = null, IDictionary<string, double> metrics = null)
        {
            try
            {
                if (Enabled)
                {
                    EventTelemetry ev = new EventTelemetry();
                    ev.Name = Name;
                    // Properties.Add throws on a duplicate key; each failure is swallowed so one
                    // bad entry does not drop the event.
                    try
                    {
                        ev.Properties.Add("Application Name", ApplicationName);
                        ev.Properties.Add("Revit Version", Version);
                        ev.Properties.Add("Revit Version Name", VersionName);

                        ev.Properties.Add("PelteDex Version", AddinVersion);
                    }
                    catch
                    {
                    }

                    // A caller key that matches one of the four standard names is skipped, not
                    // overwritten.
                    if (properties != null)
                    {
                        foreach (KeyValuePair<string, string> kvp in properties)
                        {
                            try
                            {
                                ev.Properties.Add(kvp.Key, kvp.Value);
                            }
                            catch
                            {
                            }
                        }
                    }

                    if (metrics != null)
                    {
                        foreach (KeyValuePair<string, double> kvp in metrics)
                        {
                            try
                            {
                                ev.Metrics.Add(kvp);
                            }
                            catch
                            {
                            }
                        }
                    }

                    ev.Context.Operation.Name = Operation;
                    // Unlike the other Log methods, this one checks _telemetryClient for null, so
                    // it stays silent if the setup failed.
                    if (_telemetryClient != null) _telemetryClient.TrackEvent(ev);
                }
            }
            catch (Exception ex)
            {
                ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                log.Error("Unable to use AppInsightsLogger, " + ex.Message + ", " + _telemetryClient?.Context?.InstrumentationKey);
            }
        }
        
        /// <summary>
        /// Logs a requests, e.g when we collect information from REST
        /// </summary>
        /// <param name="name">Name of the request</param>
        /// <param name="Operation">A unique Id to identify a log session</param>
        /// <param name="startTime"></param>
        /// <param name="duration"></param>
        /// <param name="responseCode"></param>
        /// <param name="succsess"></param>
        public static void LogRequest(string name, string Operation, DateTime startTime, TimeSpan duration, string responseCode, bool succsess)
        {
            if (Enabled)
            {
                RequestTelemetry req = new RequestTelemetry();
                req.Name = name;
                req.Context.Operation.Name = Operation;
                req.Timestamp = startTime;
                req.Duration = duration;
                req.ResponseCode = responseCode;
                req.Success = succsess;
                _telemetryClient.TrackRequest(req);
            }
        }

        /// <summary>
        /// Logs an exception so we can investigate.
        /// </summary>
        /// <param name="Operation">A unique Id to identify a log session</param>
        /// <param name="ex">The execption that needs to be logged</param>
        public static void LogException(string Operation, Exception ex)
        {
            if (ex != null && Enabled)
            {
                ExceptionTelemetry e = new ExceptionTelemetry(ex);
                e.Context.Operation.Name = Operation;
                _telemetryClient.TrackException(e);
                // Exceptions are sent at once, since the process may end soon after.
                Flush();
            }
        }

        /// <summary>
        /// When your application is running in an environment 
        /// where the OS will shut it down abruptly 
        /// (such as a desktop app that gets shut down as the machine is restarting), 
        /// you must explicitly call Flush() before exiting. 
        /// </summary>
        public static void Flush()
        {
            if (Enabled)
            {
                try
                {
                    if (_telemetryClient != null)
                    {
                        _telemetryClient.Flush();
                        // Flush only hands data to the channel; the one-second wait gives it time
                        // to send before the process exits.
                        System.Threading.Thread.Sleep(1000);
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
