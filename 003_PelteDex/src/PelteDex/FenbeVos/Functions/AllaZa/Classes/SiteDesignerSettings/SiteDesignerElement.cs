/*
 * Wraps a Revit element in a FenbeVo and exposes its id, camera name and number, instance
 * comments, model name and PiaId as read-only properties recomputed on each read. ToString defers
 * to SiteDesignerSettings.GetCameraName.
 */
using PelteDex.Classes.RevitExtensions;

using Parameter = Autodesk.Revit.DB.Parameter;

namespace PelteDex.FenbeVos.Functions.AllaZa.Classes.SiteDesignerSettings;

public class SiteDesignerElement
{
	public SiteDesignerElement(Element element)
	{
		FenbeVo = new(element);
	}

	/// <summary>
	/// Browsable(false) keeps the wrapper itself out of property grids.
	/// </summary>
	[Browsable(false)]
	public FenbeVo FenbeVo { get; set; }

	public long? ElementId
	{
		get => FenbeVo.FamilyInstance.Id.GetValue();
	}

	public string Name
	{
		get
		{
			Parameter parameter = FenbeVo.FamilyInstance.GetCameraNameParameter();

			// Returns AsString's result as is, so unlike Notes a null from it passes through.
			return parameter is not null
				? parameter.AsString()
				: string.Empty;
		}
	}

	public string Number
	{
		get
		{
			Parameter parameter = FenbeVo.FamilyInstance.GetCameraNumberParameter();

			return parameter is not null
				? parameter.AsString()
				: string.Empty;
		}
	}

	public string Notes
	{
		get
		{
			Parameter parameter = FenbeVo.FamilyInstance.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);

			return parameter is not null && !string.IsNullOrEmpty(parameter.AsString())
				? parameter.AsString()
				: string.Empty;
		}
	}

	public string ModelName
	{
		get => FenbeVo.ModelName;
	}

	public long? PiaId
	{
		get => FenbeVo.PIAID;
	}

	public override string ToString() => SiteDesignerSettings.GetCameraName(FenbeVo);
}
