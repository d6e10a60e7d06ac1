namespace MECF.Framework.Common.CommonData
{
    /// <summary>
    /// The robot's current move, published as Robot.RobotMoveInfo.
    /// </summary>
    public class RobotMoveInfo
    {
        /// <summary>
        /// Arm and station the blade goes to, e.g. "ArmA.LP1".
        /// </summary>
        public string BladeTarget { get; set; }
    }
}
