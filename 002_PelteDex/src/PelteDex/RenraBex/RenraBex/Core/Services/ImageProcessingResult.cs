namespace PelteDex.RenraBex.RenraBex.Core.Services
{
    using System.Collections.Generic;
    using System.Diagnostics;
    
    
    /// <summary>
    /// Holds the outcome of processing a set of images.
    /// </summary>
    public class ImageProcessingResult
    {
        
        /// <summary>
        /// Hidden from the debugger so only the public property appears in watch windows. Starts as
        /// an empty list, so a fresh result never returns null here.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Collections.Generic.List<string> successfulImages = new System.Collections.Generic.List<string>();
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Collections.Generic.List<string> failedImages = new System.Collections.Generic.List<string>();
        
        /// <summary>
        /// Like the other two lists, this starts empty rather than null, so callers can add without
        /// a null check.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Collections.Generic.List<string> errors = new System.Collections.Generic.List<string>();
        
        /// <summary>
        /// Gets or sets the images that were processed successfully.
        /// </summary>
        public List<string> SuccessfulImages
        {
            get
            {
                return this.successfulImages;
            }
            set
            {
                // The setter stores whatever it is given, including null, which undoes the
                // empty-list default. It keeps the caller's list instance rather than copying it.
                this.successfulImages = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the images that failed to process.
        /// </summary>
        public List<string> FailedImages
        {
            get
            {
                return this.failedImages;
            }
            set
            {
                this.failedImages = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the errors encountered during processing.
        /// </summary>
        public List<string> Errors
        {
            get
            {
                return this.errors;
            }
            set
            {
                this.errors = value;
            }
        }
    }
}
