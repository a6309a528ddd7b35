namespace PelteDex.PridaDor.Functions.AllaZa.Classes
{
    // Simple data structure representing a generic project scenario; used to populate the CameraList
    public class ScenarioData
    {
        public ScenarioData(string name)
        {
            this.Name = name;
        }

        public string Name { get; set; }

        /// <summary>
        /// Returns Name so a list control bound to these objects shows the scenario name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
