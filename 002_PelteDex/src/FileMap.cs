using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

/// <summary>
/// Maps keys to the metadata of their files.
/// </summary>
internal sealed class FileMap {
/// <summary>
/// Starts empty rather than null, so lookups and adds work without a null check.
/// </summary>
public Dictionary<string, FileMetadata> Files { get; set; } = new Dictionary<string, FileMetadata>();
}
