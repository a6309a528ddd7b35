// Stand-in for DevExpress.XtraRichEdit.API.Native.CompatibilityMode: the Word version a document is laid out like.
namespace DevExpress.XtraRichEdit.API.Native
{
    public enum CompatibilityMode { Word2003 = 11, Word2007 = 12, Word2010 = 14, Word2013 = 15 }
}
