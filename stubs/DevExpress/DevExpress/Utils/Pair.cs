// Stand-in for DevExpress.Utils.Pair<TFirst, TSecond>: two values compared by value (usable as a grouping key).
using System.Collections.Generic;

namespace DevExpress.Utils
{
    public class Pair<TFirst, TSecond>
    {
        public Pair() { }
        public Pair(TFirst first, TSecond second) { First = first; Second = second; }

        public TFirst First { get; set; }
        public TSecond Second { get; set; }

        public override bool Equals(object obj) =>
            obj is Pair<TFirst, TSecond> p && EqualityComparer<TFirst>.Default.Equals(First, p.First) && EqualityComparer<TSecond>.Default.Equals(Second, p.Second);

        public override int GetHashCode()
        {
            unchecked { return (EqualityComparer<TFirst>.Default.GetHashCode(First) * 397) ^ EqualityComparer<TSecond>.Default.GetHashCode(Second); }
        }

        public override string ToString() => "(" + First + ", " + Second + ")";
    }
}
