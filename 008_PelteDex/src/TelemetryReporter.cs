/// <summary>
/// Sends Application Insights page views, events, requests and exceptions through one shared client
/// built in the static constructor, which also fills in session, OS, version and user fields. If
/// setup throws, the error is logged and the client may stay null; TrackPageView, TrackRequest,
/// TrackException and Flush check for that, and TrackEvent catches and logs any failure. Two static
/// flags gate sending and choose between hashed ids and plain account names, where hashes come from
/// PBKDF2 salted with the machine name, then MD5 into a Guid.
/// </summary>
internal static class TelemetryReporter {
    /// <summary>
    /// Read by each Track method and by Flush; SetAuthenticatedUser and SetUserTrackingEnabled
    /// ignore it.
    /// </summary>
    private static bool enabled;
    /// <summary>
    /// True selects hashed ids, false the raw user and domain names; the client's ids change only
    /// when the constructor or the setter runs.
    /// </summary>
    private static bool userTrackingEnabled;
    private static Microsoft.ApplicationInsights.TelemetryClient client;
    static TelemetryReporter() {
        // Both flags are set before the try, so they hold true even when client setup fails.
        enabled = true;
        userTrackingEnabled = true;
        try {
            Microsoft.ApplicationInsights.Extensibility.TelemetryConfiguration configuration = new Microsoft.ApplicationInsights.Extensibility.TelemetryConfiguration();
            configuration.ConnectionString = ResourceStrings.GetString(271248624);
            configuration.TelemetryChannel = new Microsoft.ApplicationInsights.WindowsServer.TelemetryChannel.ServerTelemetryChannel();
            configuration.TelemetryChannel.DeveloperMode = false;
            client = new Microsoft.ApplicationInsights.TelemetryClient(configuration);
            if (client == null) {
                throw new System.Exception(ResourceStrings.GetString(271248439));
            }
            // A new random session id each time this type is initialized, since the static
            // constructor runs once.
            client.Context.Session.Id = System.Guid.NewGuid().ToString();
            client.Context.Device.OperatingSystem = System.Environment.OSVersion.ToString();
            // This runs inside the static constructor, when userTrackingEnabled is always still
            // true. Calling SetUserTrackingEnabled later sets the ids again itself.
            if (IsUserTrackingEnabled()) {
                client.Context.User.AuthenticatedUserId = GetUserHash();
                client.Context.User.Id = GetUserHash();
                // The domain name is salted with the machine name, so the same domain on two
                // machines gives two different role instances.
                client.Context.Cloud.RoleInstance = GetMachineHash(System.Environment.UserDomainName);
            } else {
                client.Context.User.AuthenticatedUserId = System.Environment.UserName;
                client.Context.User.Id = System.Environment.UserName;
                client.Context.Cloud.RoleInstance = System.Environment.UserDomainName;
            }
            client.Context.Component.Version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            client.Context.Device.Type = ResourceStrings.GetString(271248391);
        } catch (System.Exception ex) {
            log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            // client is non-null only if the TelemetryClient constructor succeeded, so the message
            // tells a failure before the client existed from one while filling its context.
            if (client == null) {
                log.Error(ResourceStrings.GetString(271248504) + ex.Message);
            } else {
                log.Error(ResourceStrings.GetString(271248821) + ex.Message);
            }
        }
    }
    public static bool IsEnabled() {
        return enabled;
    }
    public static void SetEnabled(bool value) {
        enabled = value;
    }
    public static bool IsUserTrackingEnabled() {
        return userTrackingEnabled;
    }
    public static void SetUserTrackingEnabled(bool value) {
        userTrackingEnabled = value;
        if (client == null) return;
        // Both user id fields get one value, and the role instance switches the same way, matching
        // what the constructor sets for this flag.
        client.Context.User.AuthenticatedUserId = client.Context.User.Id = value ? GetUserHash() : System.Environment.UserName;
        client.Context.Cloud.RoleInstance = value ? GetMachineHash(System.Environment.UserDomainName) : System.Environment.UserDomainName;
    }
    private static string GetUserHash() {
        // The same account on another machine yields a different Guid, while on one machine the
        // result stays the same between runs.
        return ToGuid(DeriveKey(System.Environment.UserName, System.Environment.MachineName)).ToString();
    }
    private static string GetMachineHash(string value) {
        return ToGuid(DeriveKey(value, System.Environment.MachineName)).ToString();
    }
    /// <summary>
    /// MD5 returns 16 bytes, exactly what the Guid byte constructor takes, turning the Base64 key
    /// into a repeatable Guid string.
    /// </summary>
    private static System.Guid ToGuid(string value) {
        using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create()) {
            byte[] hash = md5.ComputeHash(System.Text.Encoding.Default.GetBytes(value));
            return new System.Guid(hash);
        }
    }
    private static string DeriveKey(string value, string salt) {
        // Rfc2898DeriveBytes rejects salts under 8 bytes, so short machine names are padded with
        // '0', e.g. PC1 becomes PC100000.
        if (salt.Length < 8) salt = salt.PadRight(8, '0');
        byte[] saltBytes = System.Text.Encoding.ASCII.GetBytes(salt);
        // 1000 iterations producing 20 bytes, returned as 28 characters of Base64.
        return System.Convert.ToBase64String(new System.Security.Cryptography.Rfc2898DeriveBytes(value, saltBytes, 1000).GetBytes(20));
    }
    /// <summary>
    /// No catch here; if the client was never built, nothing is sent.
    /// </summary>
    public static void TrackPageView(string name, string operationName) {
        if (IsEnabled() && client != null) {
            Microsoft.ApplicationInsights.DataContracts.PageViewTelemetry pageView = new Microsoft.ApplicationInsights.DataContracts.PageViewTelemetry();
            pageView.Name = name;
            pageView.Context.Operation.Name = operationName;
            client.TrackPageView(pageView);
        }
    }
    /// <summary>
    /// Overwrites only AuthenticatedUserId and ignores the enabled flag; a later
    /// SetUserTrackingEnabled call replaces it again.
    /// </summary>
    public static void SetAuthenticatedUser(string userId) {
        if (client != null) {
            client.Context.User.AuthenticatedUserId = userId;
        }
    }
    /// <summary>
    /// Null property or metric dictionaries are skipped; any failure, including a client that was
    /// never built, is caught and logged, and the event is dropped.
    /// </summary>
    public static void TrackEvent(string name, string operationName, System.Collections.Generic.IDictionary<string, string> properties, System.Collections.Generic.IDictionary<string, double> metrics) {
        try {
            if (IsEnabled()) {
                Microsoft.ApplicationInsights.DataContracts.EventTelemetry telemetry = new Microsoft.ApplicationInsights.DataContracts.EventTelemetry();
                telemetry.Name = name;
                if (properties != null) {
                    foreach (System.Collections.Generic.KeyValuePair<string, string> property in properties) {
                        telemetry.Properties.Add(property.Key, property.Value);
                    }
                }
                if (metrics != null) {
                    foreach (System.Collections.Generic.KeyValuePair<string, double> metric in metrics) {
                        telemetry.Metrics.Add(metric);
                    }
                }
                telemetry.Context.Operation.Name = operationName;
                client.TrackEvent(telemetry);
            }
        } catch (System.Exception ex) {
            log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Error(ResourceStrings.GetString(271248778) + ex.Message);
        }
    }
    public static void TrackRequest(string name, string operationName, System.DateTime timestamp, System.TimeSpan duration, string responseCode, bool success) {
        if (IsEnabled() && client != null) {
            Microsoft.ApplicationInsights.DataContracts.RequestTelemetry request = new Microsoft.ApplicationInsights.DataContracts.RequestTelemetry();
            request.Name = name;
            request.Context.Operation.Name = operationName;
            // Start time and duration come from the caller; nothing here measures them.
            request.Timestamp = timestamp;
            request.Duration = duration;
            request.ResponseCode = responseCode;
            request.Success = success;
            client.TrackRequest(request);
        }
    }
    public static void TrackException(string operationName, System.Exception exception) {
        if (exception != null && IsEnabled() && client != null) {
            Microsoft.ApplicationInsights.DataContracts.ExceptionTelemetry telemetry = new Microsoft.ApplicationInsights.DataContracts.ExceptionTelemetry(exception);
            telemetry.Context.Operation.Name = operationName;
            client.TrackException(telemetry);
            // Each tracked exception is flushed at once, so this call blocks for about a second.
            Flush();
        }
    }
    public static void Flush() {
        if (IsEnabled()) {
            try {
                if (client != null) {
                    client.Flush();
                    // The calling thread blocks for one second after each flush; any exception
                    // from flushing is swallowed without logging.
                    System.Threading.Thread.Sleep(1000);
                }
            } catch (System.Exception) {
            }
        }
    }
}
