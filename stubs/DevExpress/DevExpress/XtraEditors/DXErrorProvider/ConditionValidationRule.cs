// Stand-in for DevExpress.XtraEditors.DXErrorProvider.ConditionValidationRule: compares a value with Value1/Value2 by ConditionOperator.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public class ConditionValidationRule : ValidationRuleBase
    {
        public ConditionValidationRule() { }
        public ConditionValidationRule(string name, ConditionOperator conditionOperator) { Name = name; ConditionOperator = conditionOperator; }
        public ConditionValidationRule(string name, ConditionOperator conditionOperator, object value1) : this(name, conditionOperator) { Value1 = value1; }
        public ConditionValidationRule(string name, ConditionOperator conditionOperator, object value1, object value2) : this(name, conditionOperator, value1) { Value2 = value2; }

        public string Name { get; set; }
        public ConditionOperator ConditionOperator { get; set; }
        public object Value1 { get; set; }
        public object Value2 { get; set; }
        public IList Values { get; set; }

        public override bool Validate(Control control, object value)
        {
            bool blank = value == null || value is DBNull || (value is string s && s.Trim().Length == 0);
            switch (ConditionOperator)
            {
                case ConditionOperator.None: return true;
                case ConditionOperator.IsBlank: return blank;
                case ConditionOperator.IsNotBlank: return !blank;
                case ConditionOperator.Equals: return Compare(value, Value1) == 0;
                case ConditionOperator.NotEquals: return Compare(value, Value1) != 0;
                case ConditionOperator.Less: return Compare(value, Value1) < 0;
                case ConditionOperator.Greater: return Compare(value, Value1) > 0;
                case ConditionOperator.LessOrEqual: return Compare(value, Value1) <= 0;
                case ConditionOperator.GreaterOrEqual: return Compare(value, Value1) >= 0;
                case ConditionOperator.Between: return Compare(value, Value1) >= 0 && Compare(value, Value2) <= 0;
                case ConditionOperator.NotBetween: return !(Compare(value, Value1) >= 0 && Compare(value, Value2) <= 0);
                case ConditionOperator.BeginsWith: return Text(value).StartsWith(Text(Value1), Comparison);
                case ConditionOperator.EndsWith: return Text(value).EndsWith(Text(Value1), Comparison);
                case ConditionOperator.Contains: return Text(value).IndexOf(Text(Value1), Comparison) >= 0;
                case ConditionOperator.NotContains: return Text(value).IndexOf(Text(Value1), Comparison) < 0;
                case ConditionOperator.Like: return Like(value);
                case ConditionOperator.NotLike: return !Like(value);
                case ConditionOperator.AnyOf: return Values != null && Values.Cast<object>().Any(v => Compare(value, v) == 0);
                case ConditionOperator.NotAnyOf: return Values == null || !Values.Cast<object>().Any(v => Compare(value, v) == 0);
                default: return true;
            }
        }

        private StringComparison Comparison => CaseSensitive ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase;
        private static string Text(object v) => Convert.ToString(v, CultureInfo.CurrentCulture) ?? string.Empty;

        private bool Like(object value)
        {
            string pattern = "^" + Regex.Escape(Text(Value1)).Replace("%", ".*").Replace("_", ".") + "$";
            return Regex.IsMatch(Text(value), pattern, CaseSensitive ? RegexOptions.None : RegexOptions.IgnoreCase);
        }

        private int Compare(object a, object b)
        {
            if (a == null || a is DBNull) return b == null || b is DBNull ? 0 : -1;
            if (b == null || b is DBNull) return 1;
            try
            {
                if (a is IComparable ca && !(a is string) && !(b is string)) return ca.CompareTo(Convert.ChangeType(b, a.GetType(), CultureInfo.CurrentCulture));
            }
            catch (InvalidCastException) { }
            catch (FormatException) { }
            return string.Compare(Text(a), Text(b), Comparison);
        }
    }
}
