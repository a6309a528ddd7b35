using Autodesk.Revit.DB;
using System.ComponentModel.DataAnnotations;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes
{
    public class ViewListItem
    {
        public ViewListItem( int id,
                             int parentID,
                             string displayText,
                             View viewObject = null,
                             Element element = null )
        {
            ID = id;
            ParentID = parentID;
            Name = displayText;
            ViewObject = viewObject;
            ElementObject = element;
        }

        public int ID { get; set; } = -1;
        public int ParentID { get; set; } = -1;
        
        public string Name
        {
            get
            {
                if ( ViewObject == null )
                    return _name;
                else
                {
                    // A sheet's label is rebuilt from the live sheet on every read, so a Name set
                    // on a sheet row is stored but not shown; sheet number A101 with name Plan
                    // reads "A101 Plan".
                    var viewSheet = ViewObject as ViewSheet;
                    if ( viewSheet != null )
                        return viewSheet.SheetNumber + " " + viewSheet.Name;
                    else
                        return _name;
                }
            }
            set
            {
                _name = value;
            }
        }

        [Display( AutoGenerateField = false )]
        public bool isChecked { get; set; } = false;
                     
        [Display( AutoGenerateField = false )]
        public View ViewObject { get; set; } = null;

        [Display( AutoGenerateField = false )]
        public Element ElementObject { get; set; } = null;

        private string _name = string.Empty;
    }
}
