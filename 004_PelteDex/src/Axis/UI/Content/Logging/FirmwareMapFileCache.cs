/*
 * Plain data holder with three settable values: a timestamp, a size in bytes and an integer
 * version.
 */
using System;

namespace Axis.UI.Content.Logging
{
    internal sealed class FirmwareMapFileCache
    {
        /// <summary>
        /// No initializer, so a new instance holds DateTime.MinValue here.
        /// </summary>
        public DateTime LastUpdated
        {
            get;
            set;
        }

        public long FileSizeBytes
        {
            get;
            set;
        }

        public int Version
        {
            get;
            set;
        }
    }
}
