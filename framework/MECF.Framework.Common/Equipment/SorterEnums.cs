namespace Torrozo.Sorter.Common
{
    public enum LoadPortCarrierMode
    {
        Absent,
        NoCarrier,
        Normal,
        Open,
        Transfer,
    }

    public enum FoupType
    {
        Joc,
        LL,
        LP25CN,
        OpenCassette,
        OpenBufferCassette,
    }

    /// <summary>
    /// State of one indicator lamp of a load port.
    /// </summary>
    public enum IndicatorState
    {
        Unknown,
        Off,
        On,
        Blink,
    }
}
