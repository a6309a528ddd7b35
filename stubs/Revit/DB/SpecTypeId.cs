// Stand-in for Autodesk.Revit.DB.SpecTypeId: identifiers of parameter data types.
namespace Autodesk.Revit.DB
{
    public static class SpecTypeId
    {
        public static ForgeTypeId Length { get { return new ForgeTypeId("autodesk.spec.aec:length-2.0.0"); } }
        public static ForgeTypeId Angle { get { return new ForgeTypeId("autodesk.spec.aec:angle-2.0.0"); } }
        public static ForgeTypeId Number { get { return new ForgeTypeId("autodesk.spec:number-2.0.0"); } }
        public static ForgeTypeId Area { get { return new ForgeTypeId("autodesk.spec.aec:area-2.0.0"); } }
        public static ForgeTypeId Volume { get { return new ForgeTypeId("autodesk.spec.aec:volume-2.0.0"); } }
        public static ForgeTypeId MassDensity { get { return new ForgeTypeId("autodesk.spec.aec:massDensity-2.0.0"); } }

        public static class Boolean
        {
            public static ForgeTypeId YesNo { get { return new ForgeTypeId("autodesk.spec:spec.bool-1.0.0"); } }
        }

        public static class String
        {
            public static ForgeTypeId Text { get { return new ForgeTypeId("autodesk.spec:spec.string-2.0.0"); } }
            public static ForgeTypeId Url { get { return new ForgeTypeId("autodesk.spec.string:url-2.0.0"); } }
        }

        public static class Reference
        {
            public static ForgeTypeId Image { get { return new ForgeTypeId("autodesk.spec.reference:image-1.0.0"); } }
            public static ForgeTypeId Material { get { return new ForgeTypeId("autodesk.spec.reference:material-1.0.0"); } }
        }

        public static class Int
        {
            public static ForgeTypeId Integer { get { return new ForgeTypeId("autodesk.spec:spec.int64-2.0.0"); } }
        }
    }
}
