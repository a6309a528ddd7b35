/*
 * Holds one email attachment as a name plus its content encoded as a Base64 string, exposed
 * through lower-case properties.
 */
using System.Diagnostics;

namespace PelteDex.Classes.Email
{
    public class Attachment
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _base64;

        public string name { get { return _name; } set { _name = value; } }
        public string base64 { get { return _base64; } set { _base64 = value; } }
    }
}
