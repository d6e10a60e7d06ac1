using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace MECF.Framework.UI.Core.View.Common
{
    /// <summary>
    /// A page of settings: each property is one setting, named by its key with '_' for '.', e.g.
    /// Robot_RobotSpeed is "Robot.RobotSpeed".
    /// </summary>
    public class PageSCValue : INotifyPropertyChanged
    {
        private readonly Dictionary<string, PropertyInfo> _properties = new Dictionary<string, PropertyInfo>();

        public event PropertyChangedEventHandler PropertyChanged;

        public void UpdateKeys(PropertyInfo[] properties)
        {
            foreach (var property in properties)
                _properties[property.Name.Replace('_', '.')] = property;
        }

        public List<string> GetKeys()
        {
            return new List<string>(_properties.Keys);
        }

        /// <summary>
        /// Key to current value of every setting.
        /// </summary>
        public Dictionary<string, object> GetValue()
        {
            var values = new Dictionary<string, object>();
            foreach (var item in _properties)
                values[item.Key] = item.Value.GetValue(this, null);
            return values;
        }

        /// <summary>
        /// Takes the values of the known keys, converted to each setting's type.
        /// </summary>
        public void Update(Dictionary<string, object> data)
        {
            foreach (var item in data)
                Update(item.Key, item.Value);
        }

        public void Update(string key, string value)
        {
            Update(key, (object)value);
        }

        private void Update(string key, object value)
        {
            if (!_properties.TryGetValue(key, out var property))
                return;
            property.SetValue(this, value == null ? null : System.Convert.ChangeType(value, property.PropertyType, CultureInfo.InvariantCulture), null);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property.Name));
        }
    }
}
