namespace Torrozo.Core.Util
{
    /// <summary>
    /// Rising-edge trigger: Q is true for the one update of CLK in which it went from false to true.
    /// </summary>
    public class R_TRIG
    {
        private bool _last;

        public bool CLK
        {
            set
            {
                Q = value && !_last;
                _last = value;
            }
        }

        public bool Q { get; private set; }
    }
}
