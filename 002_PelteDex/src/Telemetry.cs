/*
 * Sends add-in usage telemetry (page views, events, requests and exceptions) to Application
 * Insights through one shared TelemetryClient built in the static constructor. The constructor
 * stamps session, operating system, user, role instance and version context on that client once;
 * SetDomainIdentity can later switch the user and role identity between hashed GUIDs and raw
 * names. Each Track method returns early when SetEnabled(false) has been called, builds a
 * telemetry item, sets its operation name and sends it only if the client exists. Hashed
 * identities come from PBKDF2 keyed by machine name, then MD5 folded into a GUID.
 */
using log4net;
using Microsoft.ApplicationInsights;
using Microsoft.ApplicationInsights.Channel;
using Microsoft.ApplicationInsights.DataContracts;
using Microsoft.ApplicationInsights.Extensibility;
using Microsoft.ApplicationInsights.WindowsServer.TelemetryChannel;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

static class Telemetry
{
    /// <summary>
    /// Attached to every event under the fixed keys MachineName, UserName, DomainName and MacId;
    /// they stay empty unless callers assign them.
    /// </summary>
    public static string CustomPropertyOne = string.Empty, CustomPropertyTwo = string.Empty, CustomPropertyThree = string.Empty, CustomPropertyFour = string.Empty;
    /// <summary>
    /// Gates every Track method and FlushTelemetry; SetDomainIdentity and SetAuthenticatedUser
    /// still change the client context while disabled.
    /// </summary>
    static bool enabled = true;
    static bool domainIdentity = true;
    /// <summary>
    /// Stays null if the constructor throws before assignment, so every method checks it before
    /// use.
    /// </summary>
    private static TelemetryClient client;

    static Telemetry()
    {
        try
        {
            TelemetryConfiguration configuration = new TelemetryConfiguration();
            configuration.ConnectionString = "InstrumentationKey=00000000-0000-0000-0000-000000000000;IngestionEndpoint=https://centralus-2.in.applicationinsights.azure.com/;LiveEndpoint=https://centralus.livediagnostics.monitor.azure.com/";
            // The server channel buffers items and sends them in the background, which is why
            // FlushTelemetry waits after flushing.
            configuration.TelemetryChannel = new ServerTelemetryChannel();
            configuration.TelemetryChannel.DeveloperMode = false;
            client = new TelemetryClient(configuration);

            if (client == null)
                throw new Exception("Tracker is null");

            // The static constructor runs once per AppDomain, so every item from one run shares
            // this session id.
            client.Context.Session.Id = Guid.NewGuid().ToString();
            client.Context.Device.OperatingSystem = Environment.OSVersion.ToString();

            // Calling SetDomainIdentity runs this constructor first, so this branch always sees
            // the field's initial true; SetDomainIdentity then sets the context again itself.
            if (IsDomainIdentity())
            {
                client.Context.User.AuthenticatedUserId = GetHashedUserId();
                client.Context.User.Id = GetHashedUserId();
                client.Context.Cloud.RoleInstance = GetHashedDomain(Environment.UserDomainName);
            }
            else
            {
                client.Context.User.AuthenticatedUserId = Environment.UserName;
                client.Context.User.Id = Environment.UserName;
                client.Context.Cloud.RoleInstance = Environment.UserDomainName;
            }

            client.Context.Component.Version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            client.Context.Device.Type = "Addin";
        }
        catch (Exception ex)
        {
            // Whether client is null tells apart a failure while building the client from one
            // while filling in its context.
            var logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            if (client == null)
                logger.Error("Failed to initialize as: " + ex.Message);
            else
                logger.Error("Failed somewhere in the code as: " + ex.Message);
        }
    }

    public static bool IsEnabled() { return enabled; }
    public static void SetEnabled(bool isEnabled) { enabled = isEnabled; }
    public static bool IsDomainIdentity() { return domainIdentity; }
    public static void SetDomainIdentity(bool useDomainIdentity)
    {
        domainIdentity = useDomainIdentity;
        if (client == null) return;
        // Both user id fields always receive the same value.
        client.Context.User.AuthenticatedUserId = client.Context.User.Id = useDomainIdentity ? GetHashedUserId() : Environment.UserName;
        client.Context.Cloud.RoleInstance = useDomainIdentity ? GetHashedDomain(Environment.UserDomainName) : Environment.UserDomainName;
    }

    private static string GetHashedUserId()
    {
        // Deterministic for a given user and machine name, so the same user on the same machine
        // gets the same id across runs, and a different one on another machine.
        return ToGuid(DeriveKey(Environment.UserName, Environment.MachineName)).ToString();
    }

    private static string GetHashedDomain(string domain)
    {
        return ToGuid(DeriveKey(domain, Environment.MachineName)).ToString();
    }

    /// <summary>
    /// MD5 yields 16 bytes, exactly the length the Guid(byte[]) constructor requires; the input
    /// here is always Base64 text, so the chosen encoding does not change the bytes.
    /// </summary>
    private static Guid ToGuid(string text)
    {
        byte[] hash;

        using (var md5 = MD5.Create())
            hash = md5.ComputeHash(Encoding.Default.GetBytes(text));

        return new Guid(hash);
    }

    private static string DeriveKey(string value, string salt)
    {
        // Rfc2898DeriveBytes rejects salts shorter than 8 bytes; ASCII gives one byte per char, so
        // padding "PC1" to "PC100000" meets that limit.
        if (salt.Length < 8) salt = salt.PadRight(8, '0');
        byte[] saltBytes = Encoding.ASCII.GetBytes(salt);
        // This constructor uses HMAC-SHA1 with 1000 iterations; 20 bytes is one SHA-1 block and
        // encodes to 28 Base64 characters.
        var deriveBytes = new Rfc2898DeriveBytes(value, saltBytes, 1000);
        return Convert.ToBase64String(deriveBytes.GetBytes(20));
    }

    public static void TrackPageView(string name, string operationName)
    {
        if (IsEnabled() == false) return;
        var pageView = new PageViewTelemetry();
        pageView.Name = name;
        pageView.Context.Operation.Name = operationName;
        if (client != null)
            client.TrackPageView(pageView);
    }

    public static void SetAuthenticatedUser(string userId) { if (client != null) client.Context.User.AuthenticatedUserId = userId; }

    public static void TrackEvent(string name, string operationName, IDictionary<string, string> properties, IDictionary<string, double> metrics)
    {
        try
        {
            if (IsEnabled() == false) return;

            var eventTelemetry = new EventTelemetry();
            eventTelemetry.Name = name;

            // Properties.Add throws on a duplicate key, so the four fixed keys are added first and
            // a caller property named, say, "UserName" is dropped instead of replacing them.
            try
            {
                eventTelemetry.Properties.Add("MachineName", CustomPropertyOne);
                eventTelemetry.Properties.Add("UserName", CustomPropertyTwo);
                eventTelemetry.Properties.Add("DomainName", CustomPropertyThree);
                eventTelemetry.Properties.Add("MacId", CustomPropertyFour);
            }
            catch { }

            if (properties != null)
            {
                foreach (var kv in properties)
                {
                    // Each add is guarded on its own so one duplicate key skips only that entry,
                    // not the rest.
                    try { eventTelemetry.Properties.Add(kv.Key, kv.Value);} catch{}
                }
            }

            if (metrics != null)
            {
                foreach (var kv in metrics)
                {
                    try { eventTelemetry.Metrics.Add(kv); }catch{}
                }
            }

            eventTelemetry.Context.Operation.Name = operationName;
            if (client != null)
                client.TrackEvent(eventTelemetry);
        }
        catch (Exception exception)
        {
            var logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            logger.Error("Failed to send event telemetry: " + exception.Message);
        }
    }

    public static void TrackRequest(string name, string operationName, DateTime timestamp, TimeSpan duration, string responseCode, bool success)
    {
        if (IsEnabled() == false) return;
        var request = new RequestTelemetry();
        request.Name = name;
        request.Context.Operation.Name = operationName;
        request.Timestamp = timestamp;
        request.Duration = duration;
        request.ResponseCode = responseCode;
        request.Success = success;
        if (client != null)
            client.TrackRequest(request);
    }

    public static void TrackException(string operationName, Exception exception)
    {
        // A null exception or disabled telemetry sends nothing and skips the flush.
        if (exception == null || IsEnabled() == false) return;
        var exceptionTelemetry = new ExceptionTelemetry(exception);
        exceptionTelemetry.Context.Operation.Name = operationName;
        if (client != null)
            client.TrackException(exceptionTelemetry);
        // Blocks the calling thread for about a second whenever telemetry is enabled and the
        // client exists.
        FlushTelemetry();
    }

    public static void FlushTelemetry()
    {
        if (IsEnabled() == false) return;
        try
        {
            if (client != null)
            {
                client.Flush();
                // The sleep gives the background channel time to transmit what Flush handed it
                // before the caller carries on.
                System.Threading.Thread.Sleep(1000);
            }
        }
        catch (Exception) { }
    }
}
