/*
 * Declares one post-action kind, with Cleanup as its only member.
 */
namespace CalviRix.Forms
{
    public enum PostActionType
    {
        Cleanup,
    }
}
