// Stand-in for RevitUtility.Globals (the RevitUtility library is not in the repo; only
// AxisCollisionDomain uses it): the names of the log/telemetry events, the selection prompt and
// the transaction names it passes on. Each constant's text is its own name, like the hidden-string
// stand-ins give their key.
namespace RevitUtility
{
    public static class Globals
    {
        public const string RUN_COLLISIONDOMAIN = "RUN_COLLISIONDOMAIN";
        public const string RUN_COLLISIONDOMAIN3D = "RUN_COLLISIONDOMAIN3D";
        public const string COLLISION_PROMPT = "COLLISION_PROMPT";
        public const string CAMERA_COLLISION_TRANSACTION = "CAMERA_COLLISION_TRANSACTION";
        public const string HIDECAMERASFOV_TRANSACTION = "HIDECAMERASFOV_TRANSACTION";
    }
}
