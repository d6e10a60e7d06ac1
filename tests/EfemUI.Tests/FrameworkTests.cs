using System.Collections.Generic;
using EfemUI.Views.Maintenance;
using Torrozo.Sorter.UI.ViewModel;
using Xunit;

namespace EfemUI.Tests
{
    [Collection("RT")]
    public class FrameworkTests
    {
        [Fact]
        public void LoadPortViewModel_poll_fills_the_port_data()
        {
            var rt = FakeRt.Install();
            rt.Data["LP1.IsNotPresent3"] = true;
            rt.Data["LP1.WaferSize"] = "WS8";
            rt.Data["LP2.CassetteState"] = "Normal";
            rt.Data["LP2.IsWaferNotProtrude"] = true;
            var viewModel = new LoadPortViewModel();

            FakeRt.PollOnce(viewModel);

            Assert.True(viewModel.LP1Data.IsNotPresent3);
            Assert.Equal("WS8", viewModel.LP1Data.WaferSize);
            Assert.Equal("Normal", viewModel.LP2Data.CassetteState);
            Assert.True(viewModel.LP2Data.IsNotProtrude);
            Assert.False(viewModel.LP2Data.IsNotPresent3);
        }

        [Fact]
        public void SystemConfig_reads_sets_one_and_sets_all()
        {
            var rt = FakeRt.Install();
            var viewModel = new SystemConfigViewModel2LP();
            foreach (var item in viewModel.ConfigFeedback.GetValue())
                rt.Config[item.Key] = item.Value ?? "";
            rt.Config["Robot.RobotSpeed"] = 40;
            rt.Config["Process.CycleSource"] = "LP1";
            rt.Config["Process.CycleEnable"] = true;

            viewModel.UpdateConfig();
            Assert.Equal(40, viewModel.ConfigFeedback.Robot_RobotSpeed);
            Assert.Equal(40, viewModel.ConfigSetPoint.Robot_RobotSpeed);
            Assert.Equal("LP1", viewModel.ConfigFeedback.Process_CycleSource);
            Assert.True(viewModel.ConfigSetPoint.Process_CycleEnable);

            viewModel.SetConfigCommand.Execute(new object[] { "Robot.RobotSpeed", 55 });
            Assert.Equal(new object[] { "System.SetConfig", "Robot.RobotSpeed", "55" }, rt.Operations[0]);

            rt.Operations.Clear();
            viewModel.SetAllConfigCommand.Execute(null);
            Assert.Equal(typeof(PageSC2LP).GetProperties().Length, rt.Operations.Count);
            Assert.All(rt.Operations, op => Assert.Equal("SetConfig", op[0]));
            Assert.Contains(rt.Operations, op => (string)op[1] == "Robot.RobotSpeed" && (string)op[2] == "40");
        }
    }
}
