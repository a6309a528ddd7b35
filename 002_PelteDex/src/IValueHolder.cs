/// <summary>
/// Holds a current value of type T, combined with change tracking and disposal contracts.
/// </summary>
internal interface IValueHolder<T> : IChangeTracker, IDisposableResource
{
    T CurrentValue { get; }
}
