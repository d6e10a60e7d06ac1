// Stand-in for the Hardcodet.Wpf.TaskbarNotification package, which no registry here serves:
// its TaskbarIcon is H.NotifyIcon's, which does the work.
namespace Hardcodet.Wpf.TaskbarNotification
{
    public class TaskbarIcon : H.NotifyIcon.TaskbarIcon
    {
    }
}
