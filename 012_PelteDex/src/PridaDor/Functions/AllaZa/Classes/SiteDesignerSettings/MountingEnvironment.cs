/*
 * Identifies a mounting environment by id, revision, name and an optional piaId.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class MountingEnvironment
    {
        private string _id;
        public string id
        {
            get { return this._id; }
            set { this._id = value; }
        }
        private string _revision;
        public string revision
        {
            get { return this._revision; }
            set { this._revision = value; }
        }
        /// <summary>
        /// new long?() is null, so piaId stays absent until set, unlike the zero defaults of the
        /// non-nullable numbers in sibling classes.
        /// </summary>
        private long? _piaId = new long?();
        public long? piaId
        {
            get { return this._piaId; }
            set { this._piaId = value; }
        }
        private string _name;
        public string name
        {
            get { return this._name; }
            set { this._name = value; }
        }
    }
}
