/*
 * Gives static, read-only access to the shared plugin settings for the Redis cache flag and the
 * local folder. Each getter reads Settings on every access, so values change after Load reloads
 * them.
 */
using PelteDex.PluginSettings;

namespace PelteDex.ZalbeNo.Infrastructure.Configuration
{
    public class UpdateToolSettings
    {
        public static bool UseRedisCache
        {
            get
            {
                return PelteDex.PluginSettings.Settings.UseRedisCache;
            }
        }
        public static string LocalFolder
        {
            get
            {
                return PelteDex.PluginSettings.Settings.LocalFolder;
            }
        }

        public static void Load()
        {
            Settings.Load();
        }
    }
}
