// Stand-in for Autodesk.Revit.DB.ProjectInfo: the project information element (its values are parameters).
namespace Autodesk.Revit.DB
{
    public class ProjectInfo : Element
    {
        protected internal ProjectInfo() { Category = new Category(BuiltInCategory.OST_ProjectInformation); }

        // The project name is the "Project Name" parameter.
        public override string Name { get { return Text("Project Name"); } set { Set("Project Name", value); } }

        public string Number { get { return Text("Project Number"); } set { Set("Project Number", value); } }
        public string ClientName { get { return Text("Client Name"); } set { Set("Client Name", value); } }
        public string Address { get { return Text("Project Address"); } set { Set("Project Address", value); } }
        public string Author { get { return Text("Author"); } set { Set("Author", value); } }
        public string BuildingName { get { return Text("Building Name"); } set { Set("Building Name", value); } }
        public string OrganizationName { get { return Text("Organization Name"); } set { Set("Organization Name", value); } }
        public string Status { get { return Text("Project Status"); } set { Set("Project Status", value); } }

        private string Text(string name) { return LookupParameter(name)?.AsString() ?? string.Empty; }
        private void Set(string name, string value) { AddParameter(name, StorageType.String).Set(value); }
    }
}
