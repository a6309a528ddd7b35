/*
 * Extends the base camera type with a Revit element reference, selection flag and text fields,
 * with attributes that control how a property grid shows them.
 */
using System.ComponentModel;
using Autodesk.Revit.DB;

namespace PelteDex.PridaDor.Functions;
public class AxisBasicCameraExtended : AxisBasicCamera {
  /// <summary>
  /// Property grids leave out the Revit element, while the text fields below stay visible.
  /// </summary>
  [Browsable(false)]
  public Element? Element { set; get; }
  public bool Selected { get; set; }
  public string? Family { get; set; }
  public string? Type { get; set; }
  public string? CameraName { get; set; }
  /// <summary>
  /// Property grids label Id as Camera Number.
  /// </summary>
  [DisplayName("Camera Number")]
  public string? Id { get; set; }
  public string? Level { get; set; }
  [Browsable(false)]
  public string? Name { get; set; }
}
