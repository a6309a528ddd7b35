/*
 * Holds the progress of an update run: position Current out of Total, the product being handled, a
 * status text, and an Errors list that starts empty.
 */
using System.Collections.Generic;

namespace PelteDex.ZalbeNo.Core.Services
{
    public class UpdateProgress
    {
        public int Current { get; set; }
        public int Total { get; set; }
        public string CurrentProduct { get; set; }
        public string Status { get; set; }
        public List<string> Errors { get; set; } = new List<string>();
    }
}
