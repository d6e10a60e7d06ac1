/*
 * Feeds an I/O page with a single card. The digital input and output lists of dio000 are each
 * copied on the WPF dispatcher into a bound collection, keeping only points whose lower-cased
 * provider is system.dio000. Each new list clears and refills its collection, and SetDoCommand
 * asks the runtime to write the inverse of the named output's current value.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Torrozo.Core.UI.MVVM;
using Torrozo.Core.Util;
using Torrozo.Sorter.Common;
using MECF.Framework.Common.IOCore;
using System;
using MECF.Framework.Common.OperationCenter;
using System.Windows.Input;

namespace Torrozo.Sorter.UI.ViewModel
{
    public class IoViewModelOnly1Card : UIViewModelBase
    {
        private List<NotifiableIoItem> _di = null;
        private List<NotifiableIoItem> _do = null;


        public IoViewModelOnly1Card()
            : base("IoViewModelOnly1Card")
        {
            Card1DiList = new ObservableCollection<NotifiableIoItem>();
            Card1DoList = new ObservableCollection<NotifiableIoItem>();

            SetDoCommand = new DelegateCommand<string>(PerformSetDo);
        }

        public ObservableCollection<NotifiableIoItem> Card1DiList { get; set; }
        public ObservableCollection<NotifiableIoItem> Card1DoList { get; set; }


        [Subscription("System.dio000.DIList")]
        public List<NotifiableIoItem> DiListData
        {
            get { return _di; }
            set
            {
                _di = value;
                // Invoke runs the rebuild on the UI thread and waits for it; "System.Dio000"
                // passes the lower-cased comparison, and points from other providers are dropped.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    Card1DiList.Clear();
                    _di.ForEach(x=>
                    {
                        if (x.Provider.ToLower() == "system.dio000")
                            Card1DiList.Add(x);
                    });

                });
            }
        }

        [Subscription("System.dio000.DOList")]
        public List<NotifiableIoItem> DoListData
        {
            get { return _do; }
            set
            {
                _do = value;

                Application.Current.Dispatcher.Invoke(() =>
                {
                    Card1DoList.Clear();
                    _do.ForEach(x =>
                    {
                        if (x.Provider.ToLower() == "system.dio000")
                            Card1DoList.Add(x);
                    });
                   
                });
            }
        }

        public ICommand SetDoCommand { set; get; }

        /// <summary>
        /// Only Card1DoList is searched, so an input name or an unknown name sends nothing. The
        /// write asks for the opposite of BoolValue as last received, so true becomes false.
        /// </summary>
        private void PerformSetDo(string ioName)
        {
            var item = Card1DoList.FirstOrDefault(x => x.Name == ioName);
            if (item != null)
                Singleton<InvokeClient>.Instance.Service.DoOperation("System.SetDoValue", ioName, !item.BoolValue);
        }

        private void SetDo()
        {
       
        }

        protected override void InvokeBeforeUpdateProperty(Dictionary<string, object> data)
        {
           
        }
    }
}
