/*
 * Holds the outcome of an image processing run as three string lists, each starting empty so
 * callers can add to them at once.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace PelteDex.CommonFunctions
{
    public class ImageProcessingResult
    {
        /// <summary>
        /// The setter replaces the whole list, so the empty default only holds until a caller
        /// assigns another list or null.
        /// </summary>
        public List<string> SuccessfulImages { get => successfulImages; set => successfulImages = value; }
        public List<string> FailedImages { get => failedImages; set => failedImages = value; }
        public List<string> Errors { get => errors; set => errors = value; }
        /// <summary>
        /// Hidden so debugger views show each list once, through its property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<string> successfulImages = new List<string>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<string> failedImages = new List<string>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<string> errors = new List<string>();
    }
}
