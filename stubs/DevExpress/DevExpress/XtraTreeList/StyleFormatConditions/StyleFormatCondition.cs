// Stand-in for DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition (conditional formatting of tree list nodes); callers only import the namespace.
namespace DevExpress.XtraTreeList.StyleFormatConditions
{
    public class StyleFormatCondition { public string Expression { get; set; } }
}
