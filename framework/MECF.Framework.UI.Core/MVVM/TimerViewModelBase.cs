using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using Torrozo.Core.RT.Log;
using Torrozo.Core.Utilities;

namespace Torrozo.Core.UI.MVVM
{
    /// <summary>
    /// A view model that polls while its timer is enabled: Poll runs about every 500 ms, one run at
    /// a time, on a thread-pool thread. A run that throws is logged and the next one goes on.
    /// </summary>
    public abstract class TimerViewModelBase : INotifyPropertyChanged
    {
        private const int Interval = 500;
        private readonly Timer _timer;
        private int _polling;
        private PropertyInfo[] _notified;

        public event PropertyChangedEventHandler PropertyChanged;

        protected TimerViewModelBase(string name)
        {
            Name = name;
            _timer = new Timer(OnTimer, null, Timeout.Infinite, Timeout.Infinite);
        }

        public string Name { get; }

        public void Start()
        {
            EnableTimer(true);
        }

        public void EnableTimer(bool enable)
        {
            if (enable)
                _timer.Change(0, Interval);
            else
                _timer.Change(Timeout.Infinite, Timeout.Infinite);
        }

        protected abstract void Poll();

        private void OnTimer(object state)
        {
            if (Interlocked.Exchange(ref _polling, 1) == 1)
                return;
            try
            {
                Poll();
            }
            catch (Exception ex)
            {
                LOG.Error(Name + " poll failed: " + ex.Message);
            }
            finally
            {
                _polling = 0;
            }
        }

        public void InvokePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Raises PropertyChanged for every public property not marked [IgnorePropertyChange].
        /// </summary>
        public void InvokeAllPropertyChanged()
        {
            if (_notified == null)
                _notified = GetNotifiedProperties(GetType());
            foreach (var property in _notified)
                InvokePropertyChanged(property.Name);
        }

        protected static PropertyInfo[] GetNotifiedProperties(Type type)
        {
            return type.GetProperties().Where(p => !p.IsDefined(typeof(IgnorePropertyChangeAttribute), true)).ToArray();
        }
    }
}
