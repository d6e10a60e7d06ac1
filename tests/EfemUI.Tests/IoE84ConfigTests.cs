/*
 * Tests the IO and E84 view models' commands against FakeRt. They cover setting a digital output
 * by name and sending config values one at a time or as a semicolon-separated list. Each test then
 * checks the recorded operations and the feedback read back from Config.
 */
using System;
using System.IO;
using EfemUI.Controls;
using MECF.Framework.Common.IOCore;
using Torrozo.Sorter.UI.ViewModel;
using Xunit;

namespace EfemUI.Tests
{
    [Collection("RT")]
    public class IoE84ConfigTests
    {
        [Fact]
        public void SetDo_switches_the_named_output()
        {
            var rt = FakeRt.Install();
            var viewModel = new IoViewModel2LP();
            viewModel.Card2DoList.Add(new NotifiableIoItem { Name = "DO_Lamp", Provider = "System.dio001", BoolValue = false });

            viewModel.SetDoCommand.Execute("DO_Lamp");
            // An unknown name is expected to send nothing, so exactly one operation remains.
            viewModel.SetDoCommand.Execute("DO_Unknown");

            // The output was false, so the command is expected to send true.
            Assert.Equal(new object[] { "System.SetDoValue", "DO_Lamp", true }, Assert.Single(rt.Operations));
        }

        [Fact]
        public void E84_SetConfig_sends_and_reads_back()
        {
            var rt = FakeRt.Install();
            var viewModel = new NewE84InfoViewModel();
            rt.Config["Fa.E84.TP1"] = 30;

            viewModel.SetConfigCommand.Execute(new object[] { "Fa.E84.TP1", 30 });

            // The int 30 goes out as the string "30"; the feedback then reads back the 30 already
            // placed in Config.
            Assert.Equal(new object[] { "System.SetConfig", "Fa.E84.TP1", "30" }, Assert.Single(rt.Operations));
            Assert.Equal(30, viewModel.ConfigFeedback.Fa_E84_TP1);
        }

        [Fact]
        public void SetConfig2_sends_three_part_entries_and_reads_back()
        {
            var rt = FakeRt.Install();
            var viewModel = new SystemConfigViewModel2LP();
            viewModel.ConfigSetPoint.Robot_RobotSpeed = 55;
            rt.Config["Robot.RobotSpeed"] = 55;
            var log = new StringWriter();
            var console = Console.Out;
            Console.SetOut(log);
            try
            {
                // Only the first entry is expected to be sent; the others are expected to be
                // rejected with an error written to Console.Out, which is redirected here and
                // restored in finally.
                viewModel.SetConfig2Command.Execute("System.Robot.RobotSpeed;;Robot.Bad");
            }
            finally
            {
                Console.SetOut(console);
            }

            // The value is taken from ConfigSetPoint and kept as the int 55, and the leading
            // System part is dropped from the key.
            Assert.Equal(new object[] { "SetConfig", "Robot.RobotSpeed", 55 }, Assert.Single(rt.Operations));
            Assert.Contains("Error SetConfig parameter", log.ToString());
            Assert.Equal(55, viewModel.ConfigFeedback.Robot_RobotSpeed);
        }
    }
}
