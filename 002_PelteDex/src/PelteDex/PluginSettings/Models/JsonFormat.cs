namespace PelteDex.PluginSettings.Models
{
    /// <summary>
    /// Represents the possible JSON serialization formats.
    /// </summary>
    public enum JsonFormat
    {
        /// <summary>
        /// Compact JSON formatting. Produces minified output without extra indentation or whitespace.
        /// Suitable for production environments where output size and performance are critical.
        /// </summary>
        Compact,

        /// <summary>
        /// Pretty-printed JSON formatting with tab indentation. 
        /// Suitable for debugging, logging, or readability-focused scenarios.
        /// </summary>
        PrettyTabbed
    }
}
