using System;

namespace Torrozo.Core.Util
{
    /// <summary>
    /// Feeds the property from the RT data key <see cref="Key"/>: the key itself, or
    /// "module.key" when a module is given, e.g. ("Status", "LP1") is "LP1.Status".
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SubscriptionAttribute : Attribute
    {
        public SubscriptionAttribute(string key)
        {
            Key = key;
        }

        public SubscriptionAttribute(string key, string module)
        {
            Key = module + "." + key;
        }

        public string Key { get; }
    }
}
