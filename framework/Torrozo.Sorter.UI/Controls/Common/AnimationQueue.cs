using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Torrozo.Sorter.UI.Controls.Common
{
    public class AnimationParameter
    {
        /// <summary>
        /// Where the animation goes, e.g. "ArmA.LP1".
        /// </summary>
        public string Target { get; set; }
    }

    /// <summary>
    /// One queued animation; the handler sets Event when it has finished.
    /// </summary>
    public class StatusUpdateArgs : EventArgs
    {
        public AnimationParameter Parameter { get; set; }
        public AutoResetEvent Event { get; } = new AutoResetEvent(false);
    }

    /// <summary>
    /// Runs queued animations one after the other on its own background thread: StatusUpdated is
    /// raised for each and the next waits until the handler sets the args' Event.
    /// </summary>
    public class AnimationQueue
    {
        private readonly BlockingCollection<AnimationParameter> _queue = new BlockingCollection<AnimationParameter>();

        public AnimationQueue(string name)
        {
            new Thread(Run) { Name = name, IsBackground = true }.Start();
        }

        public event EventHandler<StatusUpdateArgs> StatusUpdated;

        public void EnqueueStatus(AnimationParameter parameter)
        {
            _queue.Add(parameter);
        }

        private void Run()
        {
            foreach (var parameter in _queue.GetConsumingEnumerable())
            {
                var args = new StatusUpdateArgs { Parameter = parameter };
                var handler = StatusUpdated;
                if (handler == null)
                    continue;
                handler(this, args);
                args.Event.WaitOne();
                args.Event.Dispose();
            }
        }
    }
}
