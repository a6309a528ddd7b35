/// <summary>
/// A header name with its values, as RequestSigner groups them (written from that caller, no copy
/// was in the repo): ed() gives the name, ee() the values.
/// </summary>
internal sealed class HeaderGroup<TKey, TValue>
{
    private readonly TKey _key;
    private readonly TValue _value;

    internal HeaderGroup(TKey key, TValue value)
    {
        _key = key;
        _value = value;
    }

    internal TKey ed() => _key;

    internal TValue ee() => _value;
}
