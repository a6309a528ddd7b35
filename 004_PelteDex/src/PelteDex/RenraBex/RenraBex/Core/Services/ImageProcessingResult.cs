/*
 * Collects the outcome of an image batch as three string lists: succeeded, failed and error
 * messages, each starting empty rather than null.
 */
using System.Collections.Generic;

namespace PelteDex.RenraBex.RenraBex.Core.Services
{
    /// <summary>
    /// Результат обработки изображений
    /// </summary>
    public class ImageProcessingResult
    {
        public List<string> SuccessfulImages { get; set; } = new List<string>();
        public List<string> FailedImages { get; set; } = new List<string>();
        public List<string> Errors { get; set; } = new List<string>();
    }

}
