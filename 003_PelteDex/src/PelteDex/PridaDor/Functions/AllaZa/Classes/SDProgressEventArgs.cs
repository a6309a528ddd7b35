/*
 * Carries one progress snapshot to ProgressChanged subscribers: the stage, step counts within it,
 * an overall percentage, two messages and an untyped tag.
 */
using System;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes
{
    public class SDProgressEventArgs : EventArgs
    {
        public SDProgressStage Stage { get; set; }
        public int CurrentStep { get; set; }
        public int TotalSteps { get; set; }
        public int OverallPercentage { get; set; }
        public string Message { get; set; }
        public string DetailMessage { get; set; }
        public object Tag { get; set; }
    }
}
