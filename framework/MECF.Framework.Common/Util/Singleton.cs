namespace Torrozo.Core.Util
{
    /// <summary>
    /// One lazily created instance of T per process.
    /// </summary>
    public class Singleton<T> where T : new()
    {
        private static readonly object _lock = new object();
        private static T _instance;

        public static T Instance
        {
            get
            {
                lock (_lock)
                {
                    if (_instance == null)
                        _instance = new T();
                    return _instance;
                }
            }
        }
    }
}
