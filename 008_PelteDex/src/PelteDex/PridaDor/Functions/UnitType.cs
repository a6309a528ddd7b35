/*
 * Thirteen unit kinds, Camera through Alerter, valued 0 to 12 in declaration order.
 */
namespace PelteDex.PridaDor.Functions
{
    public enum UnitType
    {
        Camera,
        Speaker,
        RadarDetector,
        PeopleCounter,
        VideoEncodeer,
        VideoDecoder,
        DoorController,
        NetworkIORelay,
        MainUnit,
        SensorUnit,
        NetworkReaders,
        CardReader,
        Alerter
    }
}
