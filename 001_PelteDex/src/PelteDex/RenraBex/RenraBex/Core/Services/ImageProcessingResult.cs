/*
 * Gathers the outcome of an image-processing run as three string lists, each starting empty rather
 * than null.
 */
using System.Collections.Generic;

namespace PelteDex.RenraBex.RenraBex.Core.Services
{
    public class ImageProcessingResult
    {
        public List<string> SuccessfulImages { get; set; } = new List<string>();
        public List<string> FailedImages { get; set; } = new List<string>();
        public List<string> Errors { get; set; } = new List<string>();
    }
}
