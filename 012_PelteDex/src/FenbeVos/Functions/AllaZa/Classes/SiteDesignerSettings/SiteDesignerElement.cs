/*
 * Presents one Revit element as read-only display properties: the constructor wraps it in a new
 * FenbeVo, and each getter reads the family instance's parameters or the FenbeVo's values anew on
 * every access, with no caching.
 */
using PelteDex.Classes;
using PelteDex.Classes.RevitExtensions;
using Autodesk.Revit.DB;
using System.ComponentModel;

namespace PelteDex.FenbeVos.Functions.AllaZa.Classes.SiteDesignerSettings;

/// <summary>
/// Wraps one placed camera for display and export; every member reads through FenbeVo, so it must
/// stay non-null.
/// </summary>
public class SiteDesignerElement
{
	private FenbeVo _fenbeVo;

	/// <summary>
	/// Browsable(false) hides the wrapper object from property grids, which then list only the
	/// display properties below.
	/// </summary>
	[Browsable(false)]
	public FenbeVo FenbeVo
	{
		get
		{
			return _fenbeVo;
		}
		set
		{
			_fenbeVo = value;
		}
	}

	public long? ElementId => FenbeVo.FamilyInstance.Id.GetValue();

	public string Name
	{
		get
		{
			Parameter cameraNameParameter = FenbeVo.FamilyInstance.GetCameraNameParameter();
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
			Parameter cameraNumberParameter = FenbeVo.FamilyInstance.GetCameraNumberParameter();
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
			Parameter parameter = FenbeVo.FamilyInstance.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);
			string result;
			// Unlike Name and Number, this also turns a null or empty comment into string.Empty,
			// so Notes never returns null.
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

	public string ModelName
	{
		get
		{
			return FenbeVo.ModelName;
		}
	}

	public long? PiaId => FenbeVo.PIAID;

	public SiteDesignerElement(Element element)
	{
		FenbeVo = new FenbeVo(element);
	}

	public override string ToString()
	{
		// List controls call ToString for display text, so they show the camera name that
		// SiteDesignerSettings derives from this FenbeVo.
		return SiteDesignerSettings.GetCameraName(FenbeVo);
	}
}
