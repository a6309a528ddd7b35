/// <summary>
/// A header name with its values, as RequestSigner groups them: GetKey() gives the name, GetValue() the values.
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

    internal TKey GetKey() => _key;

    internal TValue GetValue() => _value;
}
