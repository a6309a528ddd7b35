// Stand-in helper (no real counterpart; the real grid uses DevExpress.Data.Filtering.CriteriaOperator): parses a filter string such as
// "[Imperial] = 'mm' And Contains([Name], 'cam')" and tests rows against it. A string it cannot parse filters nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace DevExpress.XtraGrid
{
    internal sealed class FilterCriteria
    {
        private readonly Func<Func<string, object>, object> eval;
        private FilterCriteria(Func<Func<string, object>, object> eval) { this.eval = eval; }

        public static FilterCriteria Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            try
            {
                var p = new Parser(text);
                var e = p.Or();
                p.Skip();
                return p.AtEnd ? new FilterCriteria(e) : null;
            }
            catch (FormatException) { return null; }
        }

        /// <summary>True when the row passes; getValue reads a field of the row.</summary>
        public bool Fits(Func<string, object> getValue) => Truthy(eval(getValue));

        private static bool Truthy(object v) => v is bool b && b;

        private static int Compare(object a, object b)
        {
            if (a == null || a is DBNull) return b == null || b is DBNull ? 0 : -1;
            if (b == null || b is DBNull) return 1;
            if (IsNumber(a) && IsNumber(b)) return Convert.ToDecimal(a).CompareTo(Convert.ToDecimal(b));
            if (a is bool || b is bool) return Convert.ToString(a).Equals(Convert.ToString(b), StringComparison.OrdinalIgnoreCase) ? 0 : 1;
            return string.Compare(Convert.ToString(a, CultureInfo.InvariantCulture), Convert.ToString(b, CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsNumber(object o) => o is sbyte || o is byte || o is short || o is ushort || o is int || o is uint || o is long || o is ulong || o is float || o is double || o is decimal;

        private sealed class Parser
        {
            private readonly string s;
            private int i;
            public Parser(string s) { this.s = s; }
            public bool AtEnd => i >= s.Length;
            public void Skip() { while (i < s.Length && char.IsWhiteSpace(s[i])) i++; }

            private bool Word(string w)
            {
                Skip();
                if (string.Compare(s, i, w, 0, w.Length, StringComparison.OrdinalIgnoreCase) != 0) return false;
                int end = i + w.Length;
                if (char.IsLetter(w[w.Length - 1]) && end < s.Length && (char.IsLetterOrDigit(s[end]) || s[end] == '_')) return false;
                i = end;
                return true;
            }

            private void Expect(string w) { if (!Word(w)) throw new FormatException(); }

            public Func<Func<string, object>, object> Or()
            {
                var left = And();
                while (Word("Or") || Word("||")) { var l = left; var r = And(); left = g => Truthy(l(g)) || Truthy(r(g)); }
                return left;
            }

            private Func<Func<string, object>, object> And()
            {
                var left = Not();
                while (Word("And") || Word("&&")) { var l = left; var r = Not(); left = g => Truthy(l(g)) && Truthy(r(g)); }
                return left;
            }

            private Func<Func<string, object>, object> Not()
            {
                if (Word("Not") || Word("!")) { var e = Not(); return g => !Truthy(e(g)); }
                return Comparison();
            }

            private Func<Func<string, object>, object> Comparison()
            {
                var left = Operand();
                if (Word("Is")) { bool neg = Word("Not"); Expect("Null"); return g => { var v = left(g); bool isNull = v == null || v is DBNull; return neg ? !isNull : isNull; }; }
                foreach (var op in new[] { "<>", "!=", ">=", "<=", "==", "=", ">", "<", "Like" })
                {
                    if (!Word(op)) continue;
                    var right = Operand();
                    switch (op)
                    {
                        case "<>": case "!=": return g => Compare(left(g), right(g)) != 0;
                        case ">=": return g => Compare(left(g), right(g)) >= 0;
                        case "<=": return g => Compare(left(g), right(g)) <= 0;
                        case ">": return g => Compare(left(g), right(g)) > 0;
                        case "<": return g => Compare(left(g), right(g)) < 0;
                        case "Like": return g => Like(left(g), right(g));
                        default: return g => Compare(left(g), right(g)) == 0;
                    }
                }
                return left;
            }

            private static bool Like(object value, object pattern)
            {
                var rx = "^" + Regex.Escape(Convert.ToString(pattern)).Replace("%", ".*").Replace("_", ".") + "$";
                return Regex.IsMatch(Convert.ToString(value) ?? string.Empty, rx, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            }

            private Func<Func<string, object>, object> Operand()
            {
                Skip();
                if (AtEnd) throw new FormatException();
                char c = s[i];
                if (c == '(') { i++; var e = Or(); Expect(")"); return e; }
                if (c == '[') { int end = s.IndexOf(']', i); if (end < 0) throw new FormatException(); string field = s.Substring(i + 1, end - i - 1); i = end + 1; return g => g(field); }
                if (c == '\'')
                {
                    var sb = new System.Text.StringBuilder();
                    i++;
                    while (true)
                    {
                        if (i >= s.Length) throw new FormatException();
                        if (s[i] == '\'') { if (i + 1 < s.Length && s[i + 1] == '\'') { sb.Append('\''); i += 2; continue; } i++; break; }
                        sb.Append(s[i++]);
                    }
                    string str = sb.ToString();
                    return g => str;
                }
                if (char.IsDigit(c) || c == '-' || c == '.')
                {
                    int start = i++;
                    while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                    var num = decimal.Parse(s.Substring(start, i - start), CultureInfo.InvariantCulture);
                    return g => num;
                }
                if (Word("True")) return g => true;
                if (Word("False")) return g => false;
                if (Word("Null")) return g => null;
                foreach (var fn in new[] { "Contains", "StartsWith", "EndsWith", "IsNullOrEmpty", "Lower", "Upper" })
                {
                    if (!Word(fn)) continue;
                    Expect("(");
                    var args = new List<Func<Func<string, object>, object>> { Or() };
                    while (Word(",")) args.Add(Or());
                    Expect(")");
                    string Str(Func<string, object> g, int k) => Convert.ToString(args[k](g)) ?? string.Empty;
                    switch (fn)
                    {
                        case "Contains": return g => Str(g, 0).IndexOf(Str(g, 1), StringComparison.OrdinalIgnoreCase) >= 0;
                        case "StartsWith": return g => Str(g, 0).StartsWith(Str(g, 1), StringComparison.OrdinalIgnoreCase);
                        case "EndsWith": return g => Str(g, 0).EndsWith(Str(g, 1), StringComparison.OrdinalIgnoreCase);
                        case "IsNullOrEmpty": return g => Str(g, 0).Length == 0;
                        case "Lower": return g => Str(g, 0).ToLowerInvariant();
                        default: return g => Str(g, 0).ToUpperInvariant();
                    }
                }
                throw new FormatException();
            }
        }
    }
}
