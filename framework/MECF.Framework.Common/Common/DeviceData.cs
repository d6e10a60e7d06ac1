namespace Torrozo.Core.Common.DeviceData
{
    /// <summary>
    /// Lamps and buzzer of the signal tower, published as System.SignalTower.DeviceData.
    /// </summary>
    public class AITSignalTowerData
    {
        public bool IsRedLightOn { get; set; }
        public bool IsYellowLightOn { get; set; }
        public bool IsGreenLightOn { get; set; }
        public bool IsBlueLightOn { get; set; }
        public bool IsBuzzerOn { get; set; }
    }
}
