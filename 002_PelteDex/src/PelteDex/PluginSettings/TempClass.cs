namespace PelteDex.PluginSettings
{
    /// <summary>
    /// Test인스턴스 및 딕셔너리 값 설정
    /// </summary>
    public class TempClass
    {
        /// <summary>
        /// Fixed sample keys kept in static settable properties for test setups.
        /// </summary>
        public static string Value1 { get; set; } = "PedestalZAxisLocation";
        public static string Value2 { get; set; } = "HoodProfileOffset";
    }
}
