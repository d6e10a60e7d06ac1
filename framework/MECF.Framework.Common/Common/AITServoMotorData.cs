namespace MECF.Framework.Common.Device.Bases
{
    /// <summary>
    /// State of one servo axis.
    /// </summary>
    public class AITServoMotorData
    {
        public string DeviceName { get; set; }
        public float CurrentPosition { get; set; }
        public bool IsServoOn { get; set; }
    }
}
