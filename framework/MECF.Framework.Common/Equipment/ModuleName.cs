namespace MECF.Framework.Common.Equipment
{
    /// <summary>
    /// The stations of the machine; the name is also the RT's module name.
    /// </summary>
    public enum ModuleName
    {
        System,
        Efem,
        Robot,
        LP1,
        LP2,
        LP3,
        LP4,
        Aligner,
        Aligner1,
        Aligner2,
        CoolingBuffer1,
        CoolingBuffer2,
        Buffer,
        Buffer1,
        Buffer2,
        LL1,
        LL2,
        BM1A,
        Pm1,
    }
}
