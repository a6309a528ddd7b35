/*
 * Holds a name and a base64 text as two plain settable strings, with no validation.
 */
namespace PelteDex.Classes.Email {
    public class Attachment {

        private string nameVar;
        public string name { get { return nameVar; } set { nameVar = value; } }

        private string base64Var;
        public string base64 { get { return base64Var; } set { base64Var = value; } }
    }
}
