using Autodesk.Revit.DB;
using System.Diagnostics;

namespace PelteDex.Classes
{
    public class RCategory
    {
        /// <summary>
        /// Name, Id and ToString all throw NullReferenceException until Category is set.
        /// </summary>
        public string Name
        {
            get
            {
                return Category.Name;
            }
        }
        /// <summary>
        /// Hidden in the debugger so that only the Category property is listed.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Category _cat;
        public Category Category
        {
            get
            {
                return _cat;
            }
            set
            {
                _cat = value;
            }
        }
        public long Id
        {
            get
            {
                return Category.Id.Value;
            }
        }
        public override string ToString()
        {
            return Name;
        }
    }
}
