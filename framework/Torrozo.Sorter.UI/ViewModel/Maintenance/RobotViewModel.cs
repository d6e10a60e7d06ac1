namespace Torrozo.Sorter.UI.ViewModel.Maintenance
{
    public class RobotViewModel : UIViewModelBase
    {
        public RobotViewModel() : base("RobotViewModel")
        {
        }
    }

    public class RobotViewModel2 : RobotViewModel
    {
    }
}
