/*
 * Stands in for the RT behind the UI clients. Install puts one instance behind both the invoke and
 * the query-data singletons, so view models under test read Data and Config from it and every
 * operation they send lands in Operations. PollOnce then runs a timer view model through one poll
 * and waits for a change notice. A test fills Data, polls once and asserts on the view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MECF.Framework.Common.DataCenter;
using MECF.Framework.Common.OperationCenter;
using Torrozo.Core.UI.MVVM;
using Torrozo.Core.Util;
using Xunit;

namespace EfemUI.Tests
{
    /// <summary>
    /// Takes the RT's place: answers polls from Data and Config and records every operation.
    /// </summary>
    public class FakeRt : IInvokeService, IQueryDataService
    {
        public readonly Dictionary<string, object> Data = new Dictionary<string, object>();
        public readonly Dictionary<string, object> Config = new Dictionary<string, object>();
        /// <summary>
        /// Each entry is the operation name followed by its arguments, so a test compares a whole
        /// call with one array; a null args array adds just the name.
        /// </summary>
        public readonly List<object[]> Operations = new List<object[]>();
        /// <summary>
        /// Every key asked for is appended, duplicates included, whether or not Data holds it.
        /// </summary>
        public readonly List<string> PolledKeys = new List<string>();

        public static FakeRt Install()
        {
            var rt = new FakeRt();
            Singleton<InvokeClient>.Instance.Service = rt;
            Singleton<QueryDataClient>.Instance.Service = rt;
            return rt;
        }

        public void DoOperation(string operation, params object[] args)
        {
            Operations.Add(new object[] { operation }.Concat(args ?? new object[0]).ToArray());
        }

        public Dictionary<string, object> PollData(IEnumerable<string> keys)
        {
            PolledKeys.AddRange(keys);
            // Keys missing from Data are left out rather than mapped to null; Distinct keeps
            // ToDictionary from throwing when a key is asked for twice.
            return keys.Where(Data.ContainsKey).Distinct().ToDictionary(k => k, k => Data[k]);
        }

        public Dictionary<string, object> PollConfig(IEnumerable<string> keys)
        {
            return keys.Where(Config.ContainsKey).Distinct().ToDictionary(k => k, k => Config[k]);
        }

        public object GetConfig(string key)
        {
            return Config.TryGetValue(key, out var value) ? value : null;
        }

        /// <summary>
        /// Lets the view model's timer run until one poll has raised its change notices.
        /// </summary>
        public static void PollOnce(TimerViewModelBase viewModel)
        {
            var done = new ManualResetEventSlim();
            // Any property change counts as a finished poll; the handler is never detached.
            viewModel.PropertyChanged += (s, e) => done.Set();
            viewModel.EnableTimer(true);
            try
            {
                Assert.True(done.Wait(TimeSpan.FromSeconds(10)), "no poll ran");
            }
            finally
            {
                // The timer is switched off in finally, so it is also disabled when the wait times
                // out and the assertion throws.
                viewModel.EnableTimer(false);
            }
        }
    }
}
