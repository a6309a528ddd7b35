/*
 * Adds Revit element and descriptive string properties to the base camera. Property grids hide
 * Element and Name, and label Id "Camera Number".
 */
using Autodesk.Revit.DB;
using System.ComponentModel;
using System;

namespace PelteDex.PridaDor.Functions
{
	public class AxisBasicCameraExtended : AxisBasicCamera
	{

		//info
		[Browsable(false)]
		public Element Element { get; set; }
		public bool Selected { get; set; }
		public string Family { get; set; }
		public string Type { get; set; }
		public string CameraName { get; set; }
		[DisplayName("Camera Number")]
		public string Id { get; set; }
		public string Level { get; set; }
		[Browsable(false)]
		public string Name { get; set; }
	}
}
