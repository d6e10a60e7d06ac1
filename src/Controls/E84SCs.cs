/*
 * Adds six settable integer properties, Fa_E84_TP1 through Fa_E84_TP6, to a class derived from
 * PageSCValue.
 */
using MECF.Framework.UI.Core.View.Common;

namespace EfemUI.Controls
{
    public class E84SCs : PageSCValue
    {
        public int Fa_E84_TP1 { get; set; }
        public int Fa_E84_TP2 { get; set; }
        public int Fa_E84_TP3 { get; set; }
        public int Fa_E84_TP4 { get; set; }
        public int Fa_E84_TP5 { get; set; }
        public int Fa_E84_TP6 { get; set; }
    }
}
