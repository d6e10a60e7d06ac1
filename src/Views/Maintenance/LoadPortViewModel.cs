/*
 * Mirrors the subscribed state of load ports LP1 and LP2 into two LoadPortData objects that the
 * view binds to. On each update, InvokeAfterUpdateProperty calls the base method first. It then
 * copies the flat subscribed properties into the data objects and raises a property-changed
 * notification on each. Page controls are enabled only while the system is not online.
 */
using Torrozo.Core.Util;
using Torrozo.Sorter.UI.ViewModel.Maintenance;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace EfemUI.Views.Maintenance
{
    public class LoadPortViewModel : Torrozo.Sorter.UI.ViewModel.UIViewModelBase
    {
        public bool EnablePageControl => !IsOnlineMode;

        [Subscription("System.IsOnlineMode")]
        public bool IsOnlineMode { get; set; }


        [Subscription("LP1.IsNotPresent3")]
        public bool LP1IsNotPresent3 { get; set; }
        [Subscription("LP1.IsNotPresent4")]
        public bool LP1IsNotPresent4 { get; set; }
        [Subscription("LP1.IsNotPresent6")]
        public bool LP1IsNotPresent6 { get; set; }
        /// <summary>
        /// The property name drops "Wafer" from the IsWaferNotProtrude key; it is copied to
        /// IsNotProtrude.
        /// </summary>
        [Subscription("LP1.IsWaferNotProtrude")]
        public bool LP1NotProtrude { get; set; }
        [Subscription("LP1.WaferSize")]
        public string LP1WaferSize { get; set; }
        [Subscription("LP1.CassetteState")]
        public string LP1CassetteState { get; set; }

        [Subscription("LP2.IsNotPresent3")]
        public bool LP2IsNotPresent3 { get; set; }
        [Subscription("LP2.IsNotPresent4")]
        public bool LP2IsNotPresent4 { get; set; }
        [Subscription("LP2.IsNotPresent6")]
        public bool LP2IsNotPresent6 { get; set; }
        [Subscription("LP2.IsWaferNotProtrude")]
        public bool LP2NotProtrude { get; set; }
        [Subscription("LP2.WaferSize")]
        public string LP2WaferSize { get; set; }
        [Subscription("LP2.CassetteState")]
        public string LP2CassetteState { get; set; }

        /// <summary>
        /// Created once in the constructor and updated in place on every update.
        /// </summary>
        public LoadPortData LP1Data { get; set; }
        public LoadPortData LP2Data { get; set; }

        public LoadPortViewModel() : base("LoadPort")
        {
            LP1Data = new LoadPortData
            {
                DeviceName = $"LP1",
            };
            LP2Data = new LoadPortData
            {
                DeviceName = $"LP2",
            };

        }
        /// <summary>
        /// The notification calls at the end are needed because LoadPortData uses plain
        /// auto-properties; the assignments alone would not tell bindings that anything changed.
        /// </summary>
        protected override void InvokeAfterUpdateProperty(Dictionary<string, object> data)
        {
            base.InvokeAfterUpdateProperty(data);
            LP1Data.IsNotPresent3 = LP1IsNotPresent3;
            LP1Data.IsNotPresent4 = LP1IsNotPresent4;
            LP1Data.IsNotPresent6 = LP1IsNotPresent6;
            LP1Data.IsNotProtrude = LP1NotProtrude;
            LP1Data.CassetteState = LP1CassetteState;
            LP1Data.WaferSize = LP1WaferSize;

            // LP2 follows the same field mapping as LP1.
            LP2Data.IsNotPresent3 = LP2IsNotPresent3;
            LP2Data.IsNotPresent4 = LP2IsNotPresent4;
            LP2Data.IsNotPresent6 = LP2IsNotPresent6;
            LP2Data.IsNotProtrude = LP2NotProtrude;
            LP2Data.CassetteState = LP2CassetteState;
            LP2Data.WaferSize = LP2WaferSize;

            // Raised only after both ports are fully assigned.
            LP1Data.InvokePropertyChanged();
            LP2Data.InvokePropertyChanged();
        }
    }
}
