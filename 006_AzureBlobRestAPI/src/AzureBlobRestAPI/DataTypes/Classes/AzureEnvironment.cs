namespace AzureBlobRestAPI.DataTypes.Classes
{
    /// <summary>
    /// The blob storage the library talks to: Axis is the Axis file blob (chosen when the add-in's
    /// UseAxisFileBlob setting is on), Jt the default storage.
    /// </summary>
    public enum AzureEnvironment
    {
        Jt,
        Axis
    }
}
