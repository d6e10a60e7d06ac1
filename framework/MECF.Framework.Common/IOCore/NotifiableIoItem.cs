using MECF.Framework.Common.CommonData;

namespace MECF.Framework.Common.IOCore
{
    /// <summary>
    /// One input or output of an I/O card, as the RT publishes it in its DI/DO/AI/AO lists.
    /// </summary>
    public class NotifiableIoItem : NotifiableItem
    {
        public string Name { get; set; }
        public string Provider { get; set; }
        public string Description { get; set; }
        public string Address { get; set; }
        public bool BoolValue { get; set; }
        public float FloatValue { get; set; }
    }
}
