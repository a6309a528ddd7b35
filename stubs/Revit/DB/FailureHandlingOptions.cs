// Stand-in for Autodesk.Revit.DB.FailureHandlingOptions: settings for failures at commit (no failures occur in the stand-in).
namespace Autodesk.Revit.DB
{
    public class FailureHandlingOptions
    {
        internal FailureHandlingOptions() { }

        internal IFailuresPreprocessor Preprocessor { get; private set; }
        internal bool ClearAfterRollback { get; private set; }
        internal bool DelayedMiniWarnings { get; private set; }
        internal bool ForcedModalHandling { get; private set; } = true;

        public FailureHandlingOptions SetFailuresPreprocessor(IFailuresPreprocessor preprocessor) { Preprocessor = preprocessor; return this; }
        public IFailuresPreprocessor GetFailuresPreprocessor() { return Preprocessor; }
        public FailureHandlingOptions SetClearAfterRollback(bool value) { ClearAfterRollback = value; return this; }
        public FailureHandlingOptions SetDelayedMiniWarnings(bool value) { DelayedMiniWarnings = value; return this; }
        public FailureHandlingOptions SetForcedModalHandling(bool value) { ForcedModalHandling = value; return this; }
    }
}
