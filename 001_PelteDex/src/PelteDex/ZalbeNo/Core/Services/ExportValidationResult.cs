/*
 * IsValid defaults to false and is never derived from the error list, which starts empty.
 */
using System.Collections.Generic;

namespace PelteDex.ZalbeNo.Core.Services
{
    public class ExportValidationResult
    {
        public bool IsValid { get; set; }
        public List<string> ValidationErrors { get; set; } = new List<string>();
        public List<string> Warnings { get; set; } = new List<string>();
    }
}
