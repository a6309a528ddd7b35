/*
 * Wraps a Revit element in an AxisCamera and exposes read-only camera facts for display: id, name,
 * number, notes, model name and PIA id, all read through that AxisCamera or its family instance;
 * Browsable(false) keeps the wrapper itself out of property-grid browsing.
 */
using System.ComponentModel;
using Autodesk.Revit.DB;
using PelteDex.Classes.RevitExtensions;
using PelteDex.Utility.UI.AzureBlobRestClient;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class SiteDesignerElement
    {
        public SiteDesignerElement(Element element)
        {
            AxisCamera = new AxisCamera(element);
        }

        [Browsable(false)] public AxisCamera AxisCamera { get; set; }

        public long? ElementId => AxisCamera.FamilyInstance.Id.GetValue();

        public string Name
        {
            get
            {
                var p = AxisCamera.FamilyInstance.GetCameraNameParameter();
                // A missing parameter yields an empty string, not null.
                return p != null ? p.AsString() : string.Empty;
            }
        }

        public string Number
        {
            get
            {
                var p = AxisCamera.FamilyInstance.GetCameraNumberParameter();
                return p != null ? p.AsString() : string.Empty;
            }
        }

        public string Notes
        {
            get
            {
                var p = AxisCamera.FamilyInstance.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);
                // Both a missing parameter and a null or empty comment give string.Empty.
                return p != null && !string.IsNullOrEmpty(p.AsString()) ? p.AsString() : string.Empty;
            }
        }

        public string ModelName => AxisCamera.ModelName;
        public long? PiaId => AxisCamera.PIAID;

        public override string ToString()
        {
            // Display text comes from SiteDesignerSettings.GetCameraName, not the Name property.
            return SiteDesignerSettings.GetCameraName(AxisCamera);
        }
    }
}
