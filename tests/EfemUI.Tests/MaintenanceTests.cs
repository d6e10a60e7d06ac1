/*
 * Tests maintenance view models over FakeRt. They cover a cooling stage poll filling a buffer row
 * and that row's move command, a move on the 006 cooling stage, and the robot pick command with
 * its target, slot and hand.
 */
using EfemUI.Views.Maintenance;
using Torrozo.Sorter.UI.ViewModel.Maintenance;
using Xunit;

namespace EfemUI.Tests
{
    [Collection("RT")]
    public class MaintenanceTests
    {
        [Fact]
        public void CoolingStage_poll_fills_the_row_and_its_command_moves_the_device()
        {
            var rt = FakeRt.Install();
            // The assertions expect the inverse: buffer 1, set true here, reads false, and buffer
            // 2, whose key is absent, reads true.
            rt.Data["System.CoolingBuffer1Disable"] = true;
            rt.Data["CoolingBuffer1.CoolingBuffer1.Feedback3Inch"] = "12.5";
            rt.Data["CoolingBuffer1.CoolingBuffer1.WaferSizeBySetPoint"] = "WS6";
            var viewModel = new CoolingStageViewModel();

            FakeRt.PollOnce(viewModel);
            var row = viewModel.Buffer1Data;
            row.MoveUp3.Execute(row.DeviceName);

            Assert.False(row.Disable);
            Assert.True(viewModel.Buffer2Data.Disable);
            Assert.Equal("12.5", row.Feedback3);
            Assert.Equal("WS6", row.WaferSizeBySetPoint);
            // The move sends a single operation named device.device.action with no arguments.
            Assert.Equal(new object[] { "CoolingBuffer1.CoolingBuffer1.MoveUp3" }, rt.Operations[0]);
        }

        [Fact]
        public void CoolingStage006_move_goes_to_the_rt()
        {
            var rt = FakeRt.Install();

            // Given the device name Aligner2, the command is expected to build the operation name
            // Aligner2.Aligner2.MoveUp6.
            new CoolingStage006ViewModel().MoveUp6.Execute("Aligner2");

            Assert.Equal(new object[] { "Aligner2.Aligner2.MoveUp6" }, rt.Operations[0]);
        }

        [Fact]
        public void Robot_pick_sends_target_slot_and_hand()
        {
            var rt = FakeRt.Install();
            var viewModel = new RobotViewModel2 { PickTarget = "LP2", PickSlot = "7", PickHand = "Blade2" };

            viewModel.PickCommand.Execute(null);

            Assert.Equal(new object[] { "Robot.Pick", "LP2", "7", "Blade2" }, rt.Operations[0]);
        }
    }
}
