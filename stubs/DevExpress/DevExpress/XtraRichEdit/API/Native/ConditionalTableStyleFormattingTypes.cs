// Stand-in for DevExpress.XtraRichEdit.API.Native.ConditionalTableStyleFormattingTypes: the parts of a table a conditional style applies to.
namespace DevExpress.XtraRichEdit.API.Native
{
    public enum ConditionalTableStyleFormattingTypes
    {
        WholeTable = 4096, FirstRow = 2048, LastRow = 1024, FirstColumn = 512, LastColumn = 256,
        OddColumnBanding = 128, EvenColumnBanding = 64, OddRowBanding = 32, EvenRowBanding = 16,
        TopRightCell = 8, TopLeftCell = 4, BottomRightCell = 2, BottomLeftCell = 1,
    }
}
