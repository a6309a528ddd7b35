using System;
using System.Text.RegularExpressions;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.RenraBex.Interfaces.Services;

/// <summary>
/// Service for utility operations
/// </summary>
internal sealed class UtilityService : IUtilityService
{
    private readonly ILogger _logger;

    /// <summary>
    /// Initializes a new instance of the UtilityService class
    /// </summary>
    /// <param name="logger">Logging service</param>
    internal UtilityService(ILogger logger)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    /// <summary>
    /// Gets a user-friendly display name for an enum value by splitting camel case
    /// </summary>
    /// <param name="value">Enum value</param>
    /// <returns>Display name string</returns>
    public string GetEnumDisplayName(Enum value)
    {
        return ResolveEnumDisplayName(value);
    }

    /// <summary>
    /// Splits a camel case string into separate words
    /// </summary>
    /// <param name="input">Input string in camel case</param>
    /// <returns>Split string with spaces</returns>
    public string SplitCamelCase(string input)
    {
        return InsertCamelCaseSpaces(input);
    }

    /// <summary>
    /// Handles unhandled exceptions globally
    /// </summary>
    /// <param name="sender">Event sender</param>
    /// <param name="args">Exception event arguments</param>
    public void HandleUnhandledException(object sender, UnhandledExceptionEventArgs args)
    {
        LogUnhandledException(sender, args);
    }

    internal string ResolveEnumDisplayName(Enum value)
    {
        try
        {
            // A null enum returns an empty string with a warning, not an exception.
            if (value == null)
            {
                _logger.Warning("Null enum value provided");
                return string.Empty;
            }

            _logger.Debug($"Getting display name for enum: {value}");
            
            return InsertCamelCaseSpaces(value.ToString());
        }
        catch (Exception ex)
        {
            _logger.Error($"Error getting display name for enum '{value}", ex);
            return value?.ToString() ?? string.Empty;
        }
    }

    internal string InsertCamelCaseSpaces(string input)
    {
        try
        {
            if (string.IsNullOrWhiteSpace(input))
            {
                _logger.Debug("Null or empty input for camel case splitting");
                // Null becomes an empty string, while whitespace-only input is returned as given.
                return input ?? string.Empty;
            }

            _logger.Debug("Splitting camel case string: " + input);

            // A space is inserted only where a lower-case letter or digit is followed by a
            // capital, so "ProductName" becomes "Product Name" and "Item2Box" becomes "Item2 Box",
            // while a run of capitals such as "PDFFile" is left unchanged.
            string result = Regex.Replace(input, @"([a-z0-9])([A-Z])", "$1 $2", RegexOptions.Compiled);
            
            _logger.Debug("Split result: " + result);
            return result;
        }
        catch (Exception ex)
        {
            _logger.Error("Error splitting camel case string " + input, ex);
            // On error the caller receives the input unchanged, so display code always gets a
            // string.
            return input ?? string.Empty;
        }
    }

    internal void LogUnhandledException(object sender, UnhandledExceptionEventArgs args)
    {
        try
        {
            // The direct cast assumes the exception object is an Exception; if it is not, the cast
            // throws and the fallback path below logs that failure instead.
            var exception = (Exception)args.ExceptionObject;
            _logger.Error($"Unhandled exception caught: {exception.Message}", exception);
            
            // The crash is written both to the injected logger and straight to log4net, so it is
            // recorded even if the injected logger is configured differently.
            var logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType);
            logger.Error($"[WPF App] PresentationAddIn crashed: {exception.Message}", exception);
            
            // Also write to console for immediate visibility
            Console.WriteLine($"[WPF App] PresentationAddIn crashed: {exception.Message}");
        }
        catch (Exception ex)
        {
            // Fallback logging in case of recursive exceptions
            try
            {
                _logger.Error("Error in unhandled exception handler", ex);
                Console.WriteLine($"[WPF App] Exception handler failed: {ex.Message}");
            }
            catch
            {
                // Last resort - write to console only
                Console.WriteLine("[WPF App] Critical error in exception handling");
            }
        }
    }
}
