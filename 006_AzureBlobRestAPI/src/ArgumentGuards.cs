using System;

/// <summary>
/// The argument checks RequestSigner calls:
/// NotNullOrEmpty rejects a null or empty string, NotNull a null reference, naming the argument.
/// </summary>
internal static class ArgumentGuards
{
    internal static void NotNullOrEmpty(string value, string name)
    {
        if (value == null)
            throw new ArgumentNullException(name);
        if (value.Length == 0)
            throw new ArgumentException("Value cannot be empty.", name);
    }

    internal static void NotNull(object value, string name)
    {
        if (value == null)
            throw new ArgumentNullException(name);
    }
}
