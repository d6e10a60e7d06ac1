namespace Torrozo.Sorter.UI.Controls
{
    /// <summary>
    /// Joint angles of one robot arm and, at a start pose, its place along the track.
    /// </summary>
    public class RobotPosition
    {
        public int? X { get; set; }
        public int Root { get; set; }
        public int Arm { get; set; }
        public int Hand { get; set; }
    }

    /// <summary>
    /// The arm's pose before reaching into a station and its pose inside it.
    /// </summary>
    public class StationPosition
    {
        public RobotPosition StartPosition { get; set; }
        public RobotPosition EndPosition { get; set; }
    }
}
