/*
 * Wraps a Revit element in a FenbeVo and exposes read-only values for display, with the wrapper
 * itself hidden from property grids. Name, Number and Notes read parameters of the wrapped family
 * instance and return an empty string when a parameter is missing. ToString hands naming to
 * GetCameraName.
 */
using PelteDex.Classes.RevitExtensions;
using Autodesk.Revit.DB;
using System.ComponentModel;


namespace PelteDex.FenbeVos.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class SiteDesignerElement
	{
		public SiteDesignerElement(Element element)
		{
			// Every property below reads through this wrapper, so it is built once here from the
			// element.
			FenbeVo = new FenbeVo(element);
		}

        [Browsable(false)]
		public FenbeVo FenbeVo { get; set; }


        #region element properties

        public long? ElementId
		{
			get
			{
				// Reads the id through the wrapped family instance, so that instance must be set
				// when FenbeVo is built from the element.
				return FenbeVo.FamilyInstance.Id.GetValue();
			}
		}

        public string Name
        {
            get
            {
                Parameter pCameraName = FenbeVo.FamilyInstance.GetCameraNameParameter();
                return pCameraName != null ? pCameraName.AsString() : string.Empty;
            }
        }

        public string Number
        {
            get
            {
                Parameter pCameraNumber = FenbeVo.FamilyInstance.GetCameraNumberParameter();
                return pCameraNumber != null ? pCameraNumber.AsString() : string.Empty;
            }
        }

        public string Notes
        {
            get
            {
                Parameter pNotes = FenbeVo.FamilyInstance.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);
                // Returns an empty string, never null, when the comments parameter is absent or
                // its text is null or empty.
                return pNotes != null && !string.IsNullOrEmpty(pNotes.AsString()) ? pNotes.AsString() : string.Empty;
            }
        }

        public string ModelName
		{
			get
			{
				return FenbeVo.ModelName;
			}
		}

		public long? PiaId
		{
			get
			{
                return FenbeVo.PIAID;
			}
		}

		#endregion element properties


		public override string ToString()
		{
			// Uses the same camera-name logic as the settings code, so list displays match it.
			return SiteDesignerSettings.GetCameraName(FenbeVo);
		}
	}
}
