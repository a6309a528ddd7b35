// Stand-in for Autodesk.Revit.DB.ParameterFilterRuleFactory: builds rules on a built-in parameter's value.
namespace Autodesk.Revit.DB
{
    public static class ParameterFilterRuleFactory
    {
        // Passes elements whose parameter (a BuiltInParameter id) holds the given element id.
        // The category and id parameters are read from the element's category and id when no parameter is stored.
        public static FilterRule CreateEqualsRule(ElementId parameter, ElementId value)
        {
            var bip = (BuiltInParameter)parameter.Value;
            return new FilterRule(e =>
            {
                var p = e.get_Parameter(bip);
                ElementId v = p != null ? p.AsElementId() : (bip == BuiltInParameter.ELEM_CATEGORY_PARAM ? e.Category?.Id : bip == BuiltInParameter.ID_PARAM ? e.Id : null);
                return v != null && value != null && v.Value == value.Value;
            });
        }
    }
}
