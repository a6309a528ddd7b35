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
        public bool CanHaveBinding { get { return CanPostCommand; } }
        internal bool CanPostCommand { get; }

        public static RevitCommandId LookupPostableCommandId(PostableCommand postableCommand)
        {
            if (!Enum.IsDefined(typeof(PostableCommand), postableCommand)) return null;
            return new RevitCommandId(postableCommand.ToString(), (int)postableCommand, true);
        }

        public static RevitCommandId LookupCommandId(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            foreach (PostableCommand c in Enum.GetValues(typeof(PostableCommand)))
                if (string.Equals(c.ToString(), name, StringComparison.OrdinalIgnoreCase)) return LookupPostableCommandId(c);
            return null;
        }
    }
}
