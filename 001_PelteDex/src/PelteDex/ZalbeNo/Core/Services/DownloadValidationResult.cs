/*
 * IsValid defaults to false and is set apart from the lists; nothing derives it from the errors.
 */
using System.Collections.Generic;

namespace PelteDex.ZalbeNo.Core.Services
{
    public class DownloadValidationResult
    {
        public bool IsValid { get; set; }
        public List<string> ValidationErrors { get; set; } = new List<string>();
        public List<string> Warnings { get; set; } = new List<string>();
    }
}
