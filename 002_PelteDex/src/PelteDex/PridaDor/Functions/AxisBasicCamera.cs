using System.Collections.Generic;

namespace PelteDex.PridaDor.Functions
{
    /// <summary>
    /// A camera as it is written to and read from an exported parameters file: its element id,
    /// its name and the parameters taken from it. (Missing project class, written from its callers:
    /// JaldeRo and AxisBasicCameraExtended.)
    /// </summary>
    public class AxisBasicCamera
    {
        public long ElementId { get; set; }

        public string Name { get; set; }

        public List<AxisParameter> Parameters { get; set; } = new List<AxisParameter>();
    }
}
