/*
 * Describes one accessory choice for a family type: an id, a name, an image file name and three
 * more long ids, each behind a plain get/set pair.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache;

sealed class FamilyTypeAccessoryInfo
{
    private long id;
    private string name = string.Empty;
    private string imageFileName = string.Empty;
    /// <summary>
    /// These three ids start at -1 and id starts at 0. The two strings start empty rather than
    /// null, and no setter checks its value.
    /// </summary>
    private long azureBlobId = -1L;
    private long azureApiId = -1L;
    private long id3DFileHeight = -1L;

    public long GetId() => id;

    public void SetId(long value)
    {
        id = value;
    }

    public string GetName() => name;

    public void SetName(string value)
    {
        name = value;
    }

    public string GetImageFileName() => imageFileName;

    public void SetImageFileName(string value)
    {
        imageFileName = value;
    }

    public long GetAzureBlobId() => azureBlobId;

    public void SetAzureBlobId(long value)
    {
        azureBlobId = value;
    }

    public long GetAzureApiId() => azureApiId;

    public void SetAzureApiId(long value)
    {
        azureApiId = value;
    }

    public long GetId3DFileHeight() => id3DFileHeight;

    public void SetId3DFileHeight(long value)
    {
        id3DFileHeight = value;
    }
}
