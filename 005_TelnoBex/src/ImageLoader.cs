using System;
using System.Drawing;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

internal sealed class ImageLoader
{
    private static readonly HttpClient Client = new HttpClient();

    internal static Image LoadImage(string filepath)
    {
        Image result;

        try
        {
            // A relative path or a malformed URI throws here and ends up returning null.
            Uri uri = new Uri(filepath);

            if (uri.IsFile)
            {
                if (!File.Exists(filepath))
                    result = null;
                else
                    result = BytesToImage(File.ReadAllBytes(filepath));
            }
            else
            {
                // Blocks on the async download; any HTTP failure or non-success status also yields
                // null.
                byte[] data = DownloadBytesAsync(filepath).GetAwaiter().GetResult();
                result = BytesToImage(data);
            }
        }
        catch (Exception)
        {
            result = null;
        }
        return result;
    }

    internal static async Task<byte[]> DownloadBytesAsync(string uri)
    {
        using (HttpResponseMessage response = await Client.GetAsync(uri))
        {
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsByteArrayAsync();
        }
    }

    internal static Image BytesToImage(byte[] data)
    {
        // The Bitmap copy stays usable after the source image is disposed, so the returned image
        // has no tie to the stream.
        using (Image image = Image.FromStream(new MemoryStream(data), useEmbeddedColorManagement: false, validateImageData: true))
        {
            return new Bitmap(image);
        }
    }

    public static byte[] ReadStreamToBytes(Stream stream)
    {
        stream.Position = 0L;
        var bytes = new byte[stream.Length];
        // Read may return fewer bytes than asked, so the loop keeps going until the whole length
        // is filled.
        for (int offset = 0; offset < stream.Length; offset += stream.Read(bytes, offset, Convert.ToInt32(stream.Length) - offset))
            continue;
        return bytes;
    }
}
