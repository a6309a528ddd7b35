/*
 * Wraps a Revit element in an AxisCamera and exposes read-only display values taken from its
 * family instance. These values are the id, name, number, comments, model name and PIA id. Every
 * getter dereferences AxisCamera, which the constructor sets.
 */
using Autodesk.Revit.DB;
using PelteDex.Classes.RevitExtensions;
using System.ComponentModel;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
	public class SiteDesignerElement
	{
		private AxisCamera _axisCamera;

		/// <summary>
		/// Keeps the wrapped camera object out of property grids, which then list only the derived
		/// values below.
		/// </summary>
		[Browsable(false)]
		public AxisCamera AxisCamera
		{
			get
			{
				return _axisCamera;
			}
			set
			{
				_axisCamera = value;
			}
		}

		public long? ElementId => AxisCamera.FamilyInstance.Id.GetValue();

		public string Name
		{
			get
			{
				// A missing parameter gives an empty string; a present one is returned as AsString
				// gives it.
				Parameter cameraNameParameter = AxisCamera.FamilyInstance.GetCameraNameParameter();
				string result;
				if (cameraNameParameter != null)
				{
					result = cameraNameParameter.AsString();
				}
				else
				{
					result = string.Empty;
				}
				return result;
			}
		}

		public string Number
		{
			get
			{
				Parameter cameraNumberParameter = AxisCamera.FamilyInstance.GetCameraNumberParameter();
				string result;
				if (cameraNumberParameter != null)
				{
					result = cameraNumberParameter.AsString();
				}
				else
				{
					result = string.Empty;
				}
				return result;
			}
		}

		public string Notes
		{
			get
			{
				Parameter parameter = AxisCamera.FamilyInstance.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);
				string result;
				// Unlike Name and Number, a null or empty AsString result here also becomes
				// string.Empty, so Notes never returns null.
				if (parameter != null && !string.IsNullOrEmpty(parameter.AsString()))
				{
					result = parameter.AsString();
				}
				else
				{
					result = string.Empty;
				}
				return result;
			}
		}

		public string ModelName => AxisCamera.ModelName;

		public long? PiaId => AxisCamera.PIAID;

		public SiteDesignerElement(Element element)
		{
			// Each element gets its own AxisCamera, and all properties read through it.
			AxisCamera = new AxisCamera(element);
		}

		public override string ToString()
		{
			// Display text comes from SiteDesignerSettings.GetCameraName rather than the type
			// name.
			return SiteDesignerSettings.GetCameraName(AxisCamera);
		}
	}
}
