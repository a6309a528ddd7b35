// Stand-in for DevExpress.XtraRichEdit.API.Native.HeaderFooterType: which header/footer of a section.
namespace DevExpress.XtraRichEdit.API.Native
{
    public enum HeaderFooterType { First = 0, Odd = 1, Even = 2, Primary = Odd }
}
