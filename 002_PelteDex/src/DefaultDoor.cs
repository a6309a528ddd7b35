/// <summary>
/// The default door CameraInfoLookup gives a door controller that has none (CameraInfoReader
/// writes the same values in place): its linkedId is Prefix followed by the controller id, for
/// example "d-42".
/// </summary>
internal static class DefaultDoor
{
    public const string Prefix = "d-";
    public const string DefaultName = "Door A";
}
