using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;
using Torrozo.Core.RT.Event;
using Torrozo.Core.RT.Log;

namespace Torrozo.Core.WCF
{
    [ServiceContract]
    public interface IEventService
    {
        /// <summary>
        /// The events whose Id is greater than afterId, oldest first.
        /// </summary>
        [OperationContract]
        List<EventItem> GetEvents(long afterId);
    }

    /// <summary>
    /// Polls the RT's events once a second after Start and raises OnEvent for each new one.
    /// </summary>
    public class EventClient
    {
        private IEventService _service;
        private Timer _timer;
        private long _lastId;
        private int _polling;

        public event Action<EventItem> OnEvent;

        public IEventService Service
        {
            get { return RtChannel.Connect(ref _service, "EventService"); }
            set { _service = value; }
        }

        public void Start()
        {
            if (_timer == null)
                _timer = new Timer(_ => Poll(), null, 0, 1000);
        }

        private void Poll()
        {
            if (Interlocked.Exchange(ref _polling, 1) == 1)
                return;
            try
            {
                foreach (var item in Service.GetEvents(_lastId))
                {
                    _lastId = Math.Max(_lastId, item.Id);
                    OnEvent?.Invoke(item);
                }
            }
            catch (Exception ex)
            {
                LOG.Error("Event poll failed: " + ex.Message);
            }
            finally
            {
                _polling = 0;
            }
        }
    }
}
