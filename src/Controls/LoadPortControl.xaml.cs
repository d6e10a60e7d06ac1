/*
 * Code-behind for a load-port WPF control. Its constructor creates one string-parameter command
 * and routes it to DoLoadPortOperationCmd, which branches on the operation name.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Torrozo.Core.UI.MVVM;
using Torrozo.Core.Common.DeviceData;

namespace EfemUI.Controls
{
    /// <summary>
    /// Interaction logic for LoadPortControl.xaml
    /// </summary>
    public partial class LoadPortControl : UserControl
    {
        public LoadPortControl()
        {
            InitializeComponent();

            LPOperationCommand = new DelegateCommand<string>(DoLoadPortOperationCmd);
        }

        private void DoLoadPortOperationCmd(string cmd)
        {
            switch (cmd)
            {
                case "Home":
                    break;
            }
        }

        /// <summary>
        /// Plain auto-property without change notification. A command assigned after bindings have
        /// read it does not reach them.
        /// </summary>
        public ICommand LPOperationCommand
        {
            get;
            set;
        }
    }
}
