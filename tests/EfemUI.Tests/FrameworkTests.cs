/*
 * Tests framework pieces. View-model polls and config commands run over FakeRt, while the event
 * client, account client, rising-edge trigger and animation queue are driven directly. Each
 * private class at the end implements one service: ThrowingOnceRt fails its first data poll,
 * EventRt serves three fixed events after a given id, and AccountRt accepts one user and records
 * logouts. Sharing the "RT" collection with the other test classes keeps xUnit from running them
 * in parallel while each replaces the same client singletons.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using EfemUI.Views.Maintenance;
using MECF.Framework.Common.Account;
using MECF.Framework.UI.Core.Accounts;
using Torrozo.Core.RT.Event;
using Torrozo.Core.Util;
using Torrozo.Core.WCF;
using Torrozo.Sorter.UI.Controls.Common;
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
            // LP2's IsNotPresent3 was never put in Data, so it keeps its default false after the
            // poll.
            Assert.False(viewModel.LP2Data.IsNotPresent3);
        }

        [Fact]
        public void SystemConfig_reads_sets_one_and_sets_all()
        {
            var rt = FakeRt.Install();
            var viewModel = new SystemConfigViewModel2LP();
            // Seeds Config with every key the feedback object exposes, with an empty string for
            // null values, so every key the view model reads is present; three keys are then
            // overwritten with typed values.
            foreach (var item in viewModel.ConfigFeedback.GetValue())
                rt.Config[item.Key] = item.Value ?? "";
            rt.Config["Robot.RobotSpeed"] = 40;
            rt.Config["Process.CycleSource"] = "LP1";
            rt.Config["Process.CycleEnable"] = true;

            // After one update, both the feedback and the set-point copy are expected to carry the
            // RT values.
            viewModel.UpdateConfig();
            Assert.Equal(40, viewModel.ConfigFeedback.Robot_RobotSpeed);
            Assert.Equal(40, viewModel.ConfigSetPoint.Robot_RobotSpeed);
            Assert.Equal("LP1", viewModel.ConfigFeedback.Process_CycleSource);
            Assert.True(viewModel.ConfigSetPoint.Process_CycleEnable);

            viewModel.SetConfigCommand.Execute(new object[] { "Robot.RobotSpeed", 55 });
            // The int 55 is expected to reach the RT as the string "55" in a System.SetConfig
            // operation.
            Assert.Equal(new object[] { "System.SetConfig", "Robot.RobotSpeed", "55" }, rt.Operations[0]);

            rt.Operations.Clear();
            viewModel.SetAllConfigCommand.Execute(null);
            // Set-all is expected to send one operation per property of PageSC2LP, and these use
            // the bare SetConfig name, unlike the single set above.
            Assert.Equal(typeof(PageSC2LP).GetProperties().Length, rt.Operations.Count);
            Assert.All(rt.Operations, op => Assert.Equal("SetConfig", op[0]));
            Assert.Contains(rt.Operations, op => (string)op[1] == "Robot.RobotSpeed" && (string)op[2] == "40");
        }
    
        [Fact]
        public void Poll_converts_convertible_values_skips_others_and_survives_a_failed_poll()
        {
            // Only the query service is replaced here; the invoke singleton keeps whatever an
            // earlier test installed.
            var rt = new ThrowingOnceRt();
            Singleton<MECF.Framework.Common.DataCenter.QueryDataClient>.Instance.Service = rt;
            rt.Data["LP1.WaferSize"] = 8;
            // A plain object has no conversion to bool, so the view model is expected to skip it
            // and leave the flag false.
            rt.Data["LP1.IsNotPresent4"] = new object();
            var viewModel = new LoadPortViewModel();

            FakeRt.PollOnce(viewModel);

            // Failed being true shows the first poll threw, yet the view model still raised a
            // change notice, so polling went on after the failure.
            Assert.True(rt.Failed);
            // The int 8 is expected to be shown as the string "8".
            Assert.Equal("8", viewModel.LP1WaferSize);
            Assert.False(viewModel.LP1IsNotPresent4);
        }

        [Fact]
        public void Rising_edge_is_true_for_one_update()
        {
            var trig = new R_TRIG();
            var q = new List<bool>();
            // Trace: true rises from the starting false, so Q is true; true again holds, so Q is
            // false; false gives false; true rises again, so Q is true.
            foreach (var clk in new[] { true, true, false, true })
            {
                trig.CLK = clk;
                q.Add(trig.Q);
            }
            Assert.Equal(new[] { true, false, false, true }, q);
        }

        [Fact]
        public void EventClient_raises_each_new_event_once()
        {
            var service = new EventRt();
            var client = new EventClient { Service = service };
            var seen = new List<long>();
            var done = new ManualResetEventSlim();
            client.OnEvent += e => { seen.Add(e.Id); if (e.Id == 3) done.Set(); };

            client.Start();

            Assert.True(done.Wait(TimeSpan.FromSeconds(10)));
            // After delivering id 3, the client is expected to ask for events after 3, which shows
            // it moves its last id forward past each delivered event.
            Assert.True(SpinWait.SpinUntil(() => service.AskedAfter.Contains(3), TimeSpan.FromSeconds(10)));
            // Each id appears once and in order, so no event was raised twice across polls.
            Assert.Equal(new long[] { 1, 2, 3 }, seen);
        }

        [Fact]
        public void AccountClient_keeps_the_accepted_user_until_logoff()
        {
            var service = new AccountRt();
            var client = new AccountClient { Service = service };

            // A rejected login leaves CurrentUser null.
            Assert.False(client.Login("admin", "wrong"));
            Assert.Null(client.CurrentUser);
            Assert.True(client.Login("admin", "admin"));
            Assert.Equal("Admin", client.CurrentUser.Role);
            client.Logoff();

            Assert.Null(client.CurrentUser);
            // Logoff passes the account id of the logged-in user to the service.
            Assert.Equal("admin", service.LoggedOut);
        }

        [Fact]
        public void AnimationQueue_runs_one_animation_after_the_other_in_order()
        {
            var queue = new AnimationQueue("test");
            var targets = new List<string>();
            var done = new ManualResetEventSlim();
            queue.StatusUpdated += (s, e) =>
            {
                targets.Add(e.Parameter.Target);
                // Each handler releases its animation after 50 ms on another thread. The queue is
                // expected to raise the second one only after e.Event is set, so the targets come
                // out in enqueue order.
                ThreadPool.QueueUserWorkItem(_ => { Thread.Sleep(50); e.Event.Set(); });
                if (targets.Count == 2)
                    done.Set();
            };

            queue.EnqueueStatus(new AnimationParameter { Target = "ArmA.LP1" });
            queue.EnqueueStatus(new AnimationParameter { Target = "ArmB.LP2" });

            Assert.True(done.Wait(TimeSpan.FromSeconds(10)));
            Assert.Equal(new[] { "ArmA.LP1", "ArmB.LP2" }, targets);
        }

        /// <summary>
        /// Reimplements IQueryDataService.PollData explicitly, so calls through the interface reach
        /// this method first and then fall through to FakeRt's public PollData.
        /// </summary>
        private class ThrowingOnceRt : FakeRt, MECF.Framework.Common.DataCenter.IQueryDataService
        {
            public bool Failed;

            Dictionary<string, object> MECF.Framework.Common.DataCenter.IQueryDataService.PollData(IEnumerable<string> keys)
            {
                if (!Failed)
                {
                    Failed = true;
                    throw new TimeoutException("RT not reachable");
                }
                return PollData(keys);
            }
        }

        private class EventRt : IEventService
        {
            public readonly List<long> AskedAfter = new List<long>();
            /// <summary>
            /// Ids run from 1 to 3; GetEvents returns those above afterId, so an afterId of 3
            /// yields an empty list.
            /// </summary>
            private readonly EventItem[] _events = { new EventItem { Id = 1 }, new EventItem { Id = 2 }, new EventItem { Id = 3 } };

            public List<EventItem> GetEvents(long afterId)
            {
                AskedAfter.Add(afterId);
                return new List<EventItem>(Array.FindAll(_events, e => e.Id > afterId));
            }
        }

        private class AccountRt : IAccountService
        {
            public string LoggedOut;

            public Account Login(string user, string password)
            {
                // Only the pair admin/admin succeeds; any other pair returns null.
                return user == "admin" && password == "admin" ? new Account { AccountId = user, Role = "Admin" } : null;
            }

            public void Logout(string user)
            {
                LoggedOut = user;
            }
        }
    }
}
