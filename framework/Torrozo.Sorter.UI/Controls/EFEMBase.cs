using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using Torrozo.Core.Common;
using Torrozo.Core.Util;
using Torrozo.Sorter.UI.ViewModel;

namespace Torrozo.Sorter.UI.Controls
{
    /// <summary>
    /// Base of the EFEM pictures. SubscribeKeys lets a view model's poll feed the picture's
    /// [Subscription] properties and notify them.
    /// </summary>
    public class EFEMBase : UserControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void SubscribeKeys(UIViewModelBase viewModel)
        {
            viewModel.AddSubscriber(this, InvokePropertyChanged);
        }

        protected void InvokePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The wafers on the robot's blades: slot 1 on blade 1, slot 2 on blade 2.
        /// </summary>
        [Subscription("ModuleWaferList", "Robot")]
        public WaferInfo[] RobotWafers { get; set; }

        /// <summary>
        /// Robot poses per "Arm.Station" key.
        /// </summary>
        public virtual Dictionary<string, StationPosition> StationPosition => new Dictionary<string, StationPosition>();

        /// <summary>
        /// Sets which choices the transfer dialog shows for a move that starts from this picture.
        /// </summary>
        protected virtual void DoWaferTransferOption(WaferTransferOption option)
        {
        }

        /// <summary>
        /// Lets a move that ends on a station of this picture set the dialog's choices.
        /// </summary>
        public void ApplyWaferTransferOption(WaferTransferOption option)
        {
            DoWaferTransferOption(option);
        }
    }
}
