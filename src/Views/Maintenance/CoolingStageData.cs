/*
 * Holds the display values and move commands for one cooling stage row, with 3 and 4 inch
 * positions and a lift but no 6 inch position.
 */
using System.Windows.Input;
using Torrozo.Core.RT.Log;
using Torrozo.Core.UI.MVVM;
using Torrozo.Core.Util;
using Torrozo.Sorter.UI.ViewModel;
using MECF.Framework.Common.CommonData;
using MECF.Framework.Common.OperationCenter;

namespace EfemUI.Views.Maintenance
{
    public class CoolingStageData : NotifiableItem
    {
        public string DeviceName { get; set; }

        /// <summary>
        /// Views may bind this to a row's enabled state; its meaning depends on what the owning
        /// view model writes into it.
        /// </summary>
        public bool Disable { get; set; }

        public string Feedback3 { get; set; }
        public string SetPoint3 { get; set; }

        public string Feedback4 { get; set; }
        public string SetPoint4 { get; set; }

        public string FeedbackLift { get; set; }
        public string SetPointLift { get; set; }

        public string WaferSizeByWafer { get; set; }
        public string WaferSizeBySetPoint { get; set; }

        /// <summary>
        /// Commands are assigned from outside and carry no logic of their own; the owner decides
        /// which device they act on.
        /// </summary>
        public ICommand MoveUp3 { get; set; }
        public ICommand MoveDown3 { get; set; }

        public ICommand MoveUp4 { get; set; }
        public ICommand MoveDown4 { get; set; }

        public ICommand MoveUpLift { get; set; }
        public ICommand MoveDownLift { get; set; }
    }
}
