namespace Torrozo.Core.RT.DataCenter
{
    /// <summary>
    /// State of the RT's route manager, published as System.RTStatus.
    /// </summary>
    public enum RtState
    {
        UNKNOWN,
        IDLE,
        FRONTINIT,
        FRONTHOMING,
        FRONTRUNNING,
        FRONTWAITING,
        FRONTPAUSED,
        FRONTTERMINATING,
        FRONTABORTED,
        FRONTERROR,
        BACKSIDEINIT,
        BACKSIDEHOMING,
        BACKSIDERUNNING,
        BACKSIDEWAITING,
        BACKSIDEERROR,
    }
}
