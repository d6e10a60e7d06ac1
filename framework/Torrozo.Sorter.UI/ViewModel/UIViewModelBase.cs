using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MECF.Framework.Common.DataCenter;
using Torrozo.Core.UI.MVVM;
using Torrozo.Core.Util;

namespace Torrozo.Sorter.UI.ViewModel
{
    /// <summary>
    /// A view model fed from the RT. Each poll reads the values of its keys (those of its
    /// [Subscription] properties, of Subscribe calls and of the registered subscribers), hands them to
    /// InvokeBeforeUpdateProperty, sets the subscribed properties, calls InvokeAfterUpdateProperty
    /// and raises PropertyChanged on the view model and on each subscriber.
    /// </summary>
    public class UIViewModelBase : TimerViewModelBase
    {
        private readonly List<string> _keys = new List<string>();
        private readonly List<Subscriber> _subscribers = new List<Subscriber>();

        public UIViewModelBase(string name) : base(name)
        {
            AddSubscriber(this, null);
        }

        /// <summary>
        /// Polls the RT's value of key with the others; InvokeBeforeUpdateProperty receives it.
        /// </summary>
        public void Subscribe(string key)
        {
            _keys.Add(key);
        }

        /// <summary>
        /// Feeds the [Subscription] properties of target as well; notify raises its PropertyChanged.
        /// </summary>
        public void AddSubscriber(object target, Action<string> notify)
        {
            var subscriber = new Subscriber { Target = target, Notify = notify };
            foreach (var property in target.GetType().GetProperties())
            {
                var attribute = property.GetCustomAttribute<SubscriptionAttribute>(true);
                if (attribute == null || !property.CanWrite)
                    continue;
                subscriber.Properties.Add(new KeyValuePair<string, PropertyInfo>(attribute.Key, property));
                _keys.Add(attribute.Key);
            }
            if (notify != null)
                subscriber.Notified = GetNotifiedProperties(target.GetType());
            _subscribers.Add(subscriber);
        }

        protected override void Poll()
        {
            var data = Singleton<QueryDataClient>.Instance.Service.PollData(_keys) ?? new Dictionary<string, object>();
            InvokeBeforeUpdateProperty(data);
            foreach (var subscriber in _subscribers)
            {
                foreach (var item in subscriber.Properties)
                {
                    if (data.TryGetValue(item.Key, out var value))
                        SetProperty(subscriber.Target, item.Value, value);
                }
            }
            InvokeAfterUpdateProperty(data);
            InvokeAllPropertyChanged();
            foreach (var subscriber in _subscribers.Where(s => s.Notify != null))
            {
                foreach (var property in subscriber.Notified)
                    subscriber.Notify(property.Name);
            }
        }

        /// <summary>
        /// Assigns the value when the property can hold it, converts an IConvertible one, and skips
        /// any other.
        /// </summary>
        private static void SetProperty(object target, PropertyInfo property, object value)
        {
            if (value == null || property.PropertyType.IsInstanceOfType(value))
                property.SetValue(target, value, null);
            else if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(property.PropertyType) && !property.PropertyType.IsEnum)
                property.SetValue(target, Convert.ChangeType(value, property.PropertyType), null);
        }

        protected virtual void InvokeBeforeUpdateProperty(Dictionary<string, object> data)
        {
        }

        protected virtual void InvokeAfterUpdateProperty(Dictionary<string, object> data)
        {
        }

        private class Subscriber
        {
            public object Target;
            public Action<string> Notify;
            public PropertyInfo[] Notified;
            public readonly List<KeyValuePair<string, PropertyInfo>> Properties = new List<KeyValuePair<string, PropertyInfo>>();
        }
    }
}
