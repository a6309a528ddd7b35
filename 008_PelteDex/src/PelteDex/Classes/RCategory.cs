/*
 * Wraps a Revit Category to expose its name and integer id, with ToString giving the name. Name
 * and Id throw while Category is unset.
 */
using Autodesk.Revit.DB;

namespace PelteDex.Classes
{
    public class RCategory
    {
        private Category _category;


        public string Name
        {
            get { return Category.Name; }
        }

        public Category Category
        {
            get { return _category; }
            set { _category = value; }
        }

        public int Id
        {
            get { return Category.Id.IntegerValue; }
        }


        public override string ToString()
        {
            return Name;
        }
    }
}
