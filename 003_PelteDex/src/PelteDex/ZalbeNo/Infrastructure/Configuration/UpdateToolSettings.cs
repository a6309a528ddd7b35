/*
 * Exposes the shared plugin Settings values the update tool needs as static read-only properties.
 * Call Load first so they reflect current settings.
 */
using PelteDex.PluginSettings;

namespace PelteDex.ZalbeNo.Infrastructure.Configuration;
public class UpdateToolSettings
{

    public static bool UseRedisCache
    {
        get
        {

            return Settings.UseRedisCache;
        }
    }

    public static string LocalFolder
    {
        get { return Settings.LocalFolder; }
    }

    public static void Load()
    {
        Settings.Load();
    }
}
