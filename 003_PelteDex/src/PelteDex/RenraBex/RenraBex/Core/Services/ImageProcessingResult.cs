/*
 * Collects the outcome of an image-processing run as three string lists: images that succeeded,
 * images that failed, and error messages.
 */
namespace PelteDex.RenraBex.RenraBex.Core.Services
{
    using System.Collections.Generic;

    public class ImageProcessingResult
    {
        /// <summary>
        /// The lists start empty, so callers can add at once; the public setters may still replace
        /// any list, null included.
        /// </summary>
        private List<string> successfulImages = new List<string>();
        private List<string> failedImages = new List<string>();
        private List<string> errors = new List<string>();

        public List<string> SuccessfulImages
        {
            get { return this.successfulImages; }
            set { this.successfulImages = value; }
        }

        public List<string> FailedImages
        {
            get { return this.failedImages; }
            set { this.failedImages = value; }
        }

        public List<string> Errors
        {
            get { return this.errors; }
            set { this.errors = value; }
        }
    }
}
