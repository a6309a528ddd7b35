using System;

/// <summary>
/// The argument checks RequestSigner calls (y.fd, y.fc; written from that caller, no copy was in the
/// repo): fd rejects a null or empty string, fc a null reference, naming the argument.
/// </summary>
internal static class y
{
    internal static void fd(string value, string name)
    {
        if (value == null)
            throw new ArgumentNullException(name);
        if (value.Length == 0)
            throw new ArgumentException("Value cannot be empty.", name);
    }

    internal static void fc(object value, string name)
    {
        if (value == null)
            throw new ArgumentNullException(name);
    }
}
