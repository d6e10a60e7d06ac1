namespace MECF.Framework.Common.OperationCenter
{
    public static class OperationName
    {
        public const string ResetAlarm = "System.ResetAlarm";
        public const string ResetDevice = "System.ResetDevice";
        public const string ResetRouteManager = "System.ResetRouteManager";
    }
}
