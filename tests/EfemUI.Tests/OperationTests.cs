/*
 * Tests the multi load port operation view model built for two ports. One poll should copy LP1's
 * wafer list and LP2's slot count into the FOUP list. The transfer command should send a MoveWafer
 * operation built from a WaferTransferOption.
 */
using MECF.Framework.Common.Equipment;
using Torrozo.Core.Common;
using Torrozo.Sorter.UI.Controls;
using Torrozo.Sorter.UI.ViewModel;
using Xunit;

namespace EfemUI.Tests
{
    [Collection("RT")]
    public class OperationTests
    {
        [Fact]
        public void Poll_shows_the_load_ports_wafers_and_slot_count()
        {
            var rt = FakeRt.Install();
            var wafers = new[]
            {
                new WaferInfo { Station = ModuleName.LP1, SlotID = 1, Status = WaferStatus.Normal, WaferID = "W1" },
                new WaferInfo { Station = ModuleName.LP1, SlotID = 2, Status = WaferStatus.Empty },
            };
            rt.Data["LP1.ModuleWaferList"] = wafers;
            rt.Data["LP2.ValidSlotsNumber"] = 13;
            var viewModel = new OperationMultiLPViewModel(2);

            FakeRt.PollOnce(viewModel);

            var shown = viewModel.FoupList[0].WaferInfos;
            Assert.Equal(2, shown.Length);
            // The shown wafers are expected to be copies, not the objects placed in Data.
            Assert.NotSame(wafers[0], shown[0]);
            Assert.Equal("W1", shown[0].WaferID);
            Assert.Equal(WaferStatus.Empty, shown[1].Status);
            Assert.Equal(13, viewModel.FoupList[1].SlotCount);
            // LP1 has no ValidSlotsNumber in Data, so its slot count is expected to stay at 25.
            Assert.Equal(25, viewModel.FoupList[0].SlotCount);
        }

        [Fact]
        public void WaferTransferCommand_sends_MoveWafer_with_the_option()
        {
            var rt = FakeRt.Install();
            var viewModel = new OperationMultiLPViewModel(2);

            viewModel.WaferTransferCommand.Execute(new WaferTransferOption
            {
                FromStation = ModuleName.LP1, FromSlot = 3, ToStation = ModuleName.Aligner1, ToSlot = 1, Align = true,
            });

            // Modules go out as their names, slots and Align as given, and the two flags the
            // option leaves unset as false.
            Assert.Equal(new object[] { "System.MoveWafer", "LP1", 3, "Aligner1", 1, true, false, false }, rt.Operations[0]);
        }
    }
}
