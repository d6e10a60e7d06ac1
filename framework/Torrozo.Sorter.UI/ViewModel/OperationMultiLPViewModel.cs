using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using MECF.Framework.Common.Equipment;
using MECF.Framework.Common.OperationCenter;
using Torrozo.Core.Common;
using Torrozo.Core.UI.MVVM;
using Torrozo.Core.Util;
using Torrozo.Sorter.Common;
using Torrozo.Sorter.UI.Controls;

namespace Torrozo.Sorter.UI.ViewModel
{
    /// <summary>
    /// Base of the operation screens: one FoupListItem per load port, fed from the ports'
    /// LPn.ModuleWaferList and LPn.ValidSlotsNumber, and the wafer transfer command.
    /// </summary>
    public class OperationMultiLPViewModel : UIViewModelBase
    {
        private readonly int _loadPortCount;

        public OperationMultiLPViewModel(int loadPortCount) : base("OperationMultiLPViewModel")
        {
            _loadPortCount = loadPortCount;
            for (int i = 1; i <= loadPortCount; i++)
            {
                Subscribe($"LP{i}.ModuleWaferList");
                Subscribe($"LP{i}.ValidSlotsNumber");
            }
            WaferTransferCommand = new DelegateCommand<WaferTransferOption>(DoWaferTransfer);
            InitFoupList();
        }

        public ObservableCollection<FoupListItem> FoupList { get; set; }

        public ICommand WaferTransferCommand { get; set; }

        /// <summary>
        /// Builds FoupList, one item per load port: LP1, LP2, ...
        /// </summary>
        protected virtual void InitFoupList()
        {
            FoupList = new ObservableCollection<FoupListItem>();
            for (int i = 0; i < _loadPortCount; i++)
            {
                var station = ModuleName.LP1 + i;
                FoupList.Add(new FoupListItem
                {
                    DeviceName = station.ToString(),
                    CarrierName = station.ToString(),
                    Station = station,
                    CarrierMode = LoadPortCarrierMode.Normal,
                });
            }
        }

        /// <summary>
        /// Shows the polled wafers of load port index (0 is LP1).
        /// </summary>
        public virtual void UpdateWafers(WaferInfo[] sourceWaferInfos, int index)
        {
            FoupList[index].WaferInfos = UpdateWaferInfo(sourceWaferInfos);
        }

        /// <summary>
        /// Display copies of the RT's wafers, so the screen can hold them apart from the polled data.
        /// </summary>
        protected WaferInfo[] UpdateWaferInfo(WaferInfo[] source)
        {
            return source?.Select(wafer =>
            {
                var copy = new WaferInfo();
                copy.Update(wafer);
                return copy;
            }).ToArray();
        }

        protected override void InvokeBeforeUpdateProperty(Dictionary<string, object> data)
        {
            for (int i = 0; i < _loadPortCount; i++)
            {
                if (data.TryGetValue($"LP{i + 1}.ModuleWaferList", out var wafers) && wafers is WaferInfo[])
                    UpdateWafers((WaferInfo[])wafers, i);
                if (data.TryGetValue($"LP{i + 1}.ValidSlotsNumber", out var slots) && slots is int)
                    FoupList[i].SlotCount = (int)slots;
            }
        }

        /// <summary>
        /// Asks the RT to move the wafer the option names.
        /// </summary>
        private void DoWaferTransfer(WaferTransferOption option)
        {
            Singleton<InvokeClient>.Instance.Service.DoOperation("System.MoveWafer", option.FromStation.ToString(), option.FromSlot,
                option.ToStation.ToString(), option.ToSlot, option.Align, option.ReadLaserMarker, option.ReadT7Code);
        }
    }
}
