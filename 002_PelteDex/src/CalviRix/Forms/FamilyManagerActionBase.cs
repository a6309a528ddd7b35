using System.IO;
using System.Text.Json.Serialization;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace CalviRix.Forms
{
    /// <summary>
    /// Base of the family manager's actions. An action has an id (its place in the document's list), a display name, runs on one
    /// family file (Execute) and edits its settings in a dialog (Configure). The document is saved
    /// with System.Text.Json; FamilyManagerActionConverter writes and reads the concrete class.
    /// </summary>
    [JsonConverter(typeof(FamilyManagerActionConverter))]
    public abstract class FamilyManagerActionBase
    {
        /// <summary>
        /// Position of the action in its list (1-based); the lists are ordered by it.
        /// </summary>
        public long ID { get; set; }

        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// The trees' key column ("ActionId"): the same value as ID, so renumbering the column
        /// renumbers the actions.
        /// </summary>
        [JsonIgnore]
        public long ActionId
        {
            get => ID;
            set => ID = value;
        }

        /// <summary>
        /// The trees' parent column ("ParentId"): the actions form a flat list, every one at the root.
        /// </summary>
        [JsonIgnore]
        public long ParentId => 0;

        /// <summary>
        /// Runs the action on the open family document (uiDoc, document and file are null for
        /// post-actions); true when it succeeded.
        /// </summary>
        public abstract bool Execute(UIDocument uiDoc, Document document, ExternalCommandData commandData, FileInfo file);

        /// <summary>
        /// Shows the action's settings dialog; true when the user confirmed it.
        /// </summary>
        public abstract bool Configure();
    }
}
