// Stand-in for Autodesk.Revit.UI.RevitCommandId: the id of a host command that can be posted.
using System;

namespace Autodesk.Revit.UI
{
    public class RevitCommandId
    {
        private RevitCommandId(string name, int id, bool canPost)
        {
            Name = name;
            Id = id;
            CanPostCommand = canPost;
        }

        public string Name { get; }
        public int Id { get; }
        internal bool CanPostCommand { get; }

        public static RevitCommandId LookupPostableCommandId(PostableCommand postableCommand)
        {
            if (!Enum.IsDefined(typeof(PostableCommand), postableCommand)) return null;
            return new RevitCommandId(postableCommand.ToString(), (int)postableCommand, true);
        }
    }
}
