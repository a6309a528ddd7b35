/*
 * Wraps a Revit element in an AxisCamera and exposes read-only views of it for display. Every
 * property reads through AxisCamera and its FamilyInstance on each access, so values reflect the
 * current parameters and nothing is cached. Replacing AxisCamera through its setter changes what
 * all of them return.
 */
using System.ComponentModel;
using System.Diagnostics;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.PridaDor.Functions.AllaZa.FileManagement;
using PelteDex.Classes.RevitExtensions;
using Autodesk.Revit.DB;
using Element = Autodesk.Revit.DB.Element;
using Parameter = Autodesk.Revit.DB.Parameter;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
	public class SiteDesignerElement
	{
		// Fields
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private AxisCamera _axisCamera;
		
		public SiteDesignerElement(Element element)
		{
			// The AxisCamera is built here, so every other property depends on the element given
			// to the constructor.
			AxisCamera = new AxisCamera(element);
		}
		
		// Properties
		[Browsable(false)]
		public AxisCamera AxisCamera
		{
			get { return _axisCamera; }
			set { _axisCamera = value; }
		}

		public long? ElementId => AxisCamera.FamilyInstance.Id.GetValue();

		public string Name
		{
			get
			{
				Parameter cameraNameParameter = AxisCamera.FamilyInstance.GetCameraNameParameter();
				// An absent camera name parameter yields an empty string rather than null.
				string text = (cameraNameParameter != null) ? cameraNameParameter.AsString() : string.Empty;
				return text;
			}
		}

		public string Number
		{
			get
			{
				Parameter cameraNumberParameter = AxisCamera.FamilyInstance.GetCameraNumberParameter();
				string text = (cameraNumberParameter != null) ? cameraNumberParameter.AsString() : string.Empty;
				return text;
			}
		}

		public string Notes
		{
			get
			{
				Parameter parameter = AxisCamera.FamilyInstance.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);
				// Notes never returns null. A missing comments parameter, a null value, or empty
				// text all fall through to string.Empty.
				string text = ((parameter != null) ? parameter.AsString() : null);
				if (!string.IsNullOrEmpty(text))
				{
					string text2 = ((parameter != null) ? parameter.AsString() : null);
					if (text2 != null)
					{
						return text2;
					}
				}
				return string.Empty;
			}
		}

		public string ModelName => AxisCamera.ModelName;

		/// <summary>
		/// The explicit cast means PiaId always holds a value, even though its type is nullable.
		/// </summary>
		public long? PiaId => (long)AxisCamera.PIAID;

		public override string ToString()
		{
			// The display text comes from SiteDesignerSettings.GetCameraName, not from the Name
			// property, so lists showing this object follow that method's rules.
			var cameraName = SiteDesignerSettings.GetCameraName(AxisCamera);
			return cameraName;
		}
	}
}
