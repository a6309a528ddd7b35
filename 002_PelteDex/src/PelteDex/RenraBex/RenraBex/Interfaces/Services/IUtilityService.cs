/*
 * Declares three helpers: enum display names, camel-case splitting, and an unhandled-exception
 * handler with the event-handler signature.
 */
using System;

namespace PelteDex.RenraBex.RenraBex.Interfaces.Services
{
    /// <summary>
    /// Interface for general helper functions
    /// </summary>
    public interface IUtilityService
    {
        string GetEnumDisplayName(Enum enumValue);
        string SplitCamelCase(string input);
        void HandleUnhandledException(object sender, UnhandledExceptionEventArgs args);
    }
}
