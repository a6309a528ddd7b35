// Stand-in for DevExpress.Utils.Commands.CommandSourceType (callers import the namespace only).
namespace DevExpress.Utils.Commands
{
    public enum CommandSourceType { Unknown, Menu, Keyboard, Mouse }
}
