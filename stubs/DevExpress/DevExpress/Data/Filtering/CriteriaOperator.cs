// Stand-in for DevExpress.Data.Filtering.CriteriaOperator: base of filter criteria (callers only pass instances through).
namespace DevExpress.Data.Filtering
{
    public abstract class CriteriaOperator
    {
        public static string ToString(CriteriaOperator criteria) => criteria?.ToString() ?? string.Empty;
        public static bool Equals(CriteriaOperator a, CriteriaOperator b) => ReferenceEquals(a, b) || (a != null && a.Equals(b));
    }
}
