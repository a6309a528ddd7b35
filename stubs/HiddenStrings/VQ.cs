// Stand-in for the program's hidden constant-string class VQ (nested QATYA), whose values are missing from the sources.
// It decodes nothing: each constant holds its own name as text, so the constants stay distinct for switch cases.
internal static class VQ
{
    internal static class QATYA
    {
        internal const string ikwUOLfqb8qZMn2AYuAg = nameof(ikwUOLfqb8qZMn2AYuAg);
        internal const string lQrpEqZdu6qURNa6y4He = nameof(lQrpEqZdu6qURNa6y4He);
        internal const string EGQSGByN3RxcnmTDp5yF = nameof(EGQSGByN3RxcnmTDp5yF);
        internal const string Y3THtUANR3BOxHOMD7gl = nameof(Y3THtUANR3BOxHOMD7gl);
        internal const string c6QfluEj9H3FZ8Em6Vi2 = nameof(c6QfluEj9H3FZ8Em6Vi2);
        internal const string y7J4Lzy8gmCk4LKZgjHW = nameof(y7J4Lzy8gmCk4LKZgjHW);
        internal const string XV4KoDYf1ffSn7wv8Zq7 = nameof(XV4KoDYf1ffSn7wv8Zq7);
        internal const string Q7hRbVVXhUDLyoo4N5RM = nameof(Q7hRbVVXhUDLyoo4N5RM);
        internal const string HaAeIKYndQ5WPyE9GYnN = nameof(HaAeIKYndQ5WPyE9GYnN);
    }
}
