using System.ComponentModel;

namespace MECF.Framework.Common.CommonData
{
    /// <summary>
    /// Base of the bindable data items: raises PropertyChanged for one property or for all of them.
    /// </summary>
    public class NotifiableItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void InvokePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public void InvokePropertyChanged()
        {
            foreach (var property in GetType().GetProperties())
            {
                InvokePropertyChanged(property.Name);
            }
        }
    }
}
