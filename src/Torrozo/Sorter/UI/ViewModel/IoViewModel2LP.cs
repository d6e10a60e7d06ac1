/*
 * Feeds an I/O page that spans several cards. Six subscribed lists of I/O points, four digital and
 * two analog, are each copied on the WPF dispatcher into a bound observable collection. Only
 * points whose provider matches the expected card or motion-axis source are kept. Each setter
 * stores the raw list, then clears and refills its collection, so every update fully replaces the
 * points shown. SetDoCommand looks up a point by name in the two output collections and asks the
 * runtime to write the inverse of that point's current value.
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
    public class IoViewModel2LP : UIViewModelBase
    {
        /// <summary>
        /// Last raw lists received, one per subscription; each is null until its setter first runs,
        /// and the getters return it unchanged.
        /// </summary>
        private List<NotifiableIoItem> _di1 = null;
        private List<NotifiableIoItem> _do2 = null;

        private List<NotifiableIoItem> _di3 = null;
        private List<NotifiableIoItem> _do4 = null;
        private List<NotifiableIoItem> _ai=null;
        private List<NotifiableIoItem> _ao = null;


        public IoViewModel2LP()
            : base("IoViewModel2LP")
        {
            Card1DiList = new ObservableCollection<NotifiableIoItem>();
            Card2DoList = new ObservableCollection<NotifiableIoItem>();

            Card3DiList = new ObservableCollection<NotifiableIoItem>();
            Card4DoList = new ObservableCollection<NotifiableIoItem>();
            IOAiList = new ObservableCollection<NotifiableIoItem>();
            IOAoList = new ObservableCollection<NotifiableIoItem>();

            SetDoCommand = new DelegateCommand<string>(PerformSetDo);
        }

        public ObservableCollection<NotifiableIoItem> Card1DiList { get; set; }
        public ObservableCollection<NotifiableIoItem> Card2DoList { get; set; }

        public ObservableCollection<NotifiableIoItem> Card3DiList { get; set; }
        public ObservableCollection<NotifiableIoItem> Card4DoList { get; set; }
        public ObservableCollection<NotifiableIoItem> IOAiList { get; set; }
        public ObservableCollection<NotifiableIoItem> IOAoList { get; set; }

        /// <summary>
        /// Stores the raw list, then rebuilds Card1DiList on the UI thread, since bound collections
        /// must change there. The provider is lower-cased before the comparison, so "System.DIO000"
        /// is kept while a point from any other provider is dropped. Invoke is synchronous, so the
        /// collection is rebuilt before the setter returns.
        /// </summary>
        [Subscription("System.dio000.DIList")]
        public List<NotifiableIoItem> DiListData1
        {
            get { return _di1; }
            set
            {
                _di1 = value;
                Application.Current.Dispatcher.Invoke(() =>
                {
                    Card1DiList.Clear();
                    _di1.ForEach(x =>
                    {
                        if (x.Provider.ToLower() == "system.dio000")
                            Card1DiList.Add(x);
                    });
                });
            }
        }

        /// <summary>
        /// Output cards are the odd-numbered ones here: card 2 is dio001, and card 4 below is
        /// dio003, and these two collections are the ones PerformSetDo searches.
        /// </summary>
        [Subscription("System.dio001.DOList")]
        public List<NotifiableIoItem> DoListData2
        {
            get { return _do2; }
            set
            {
                _do2 = value;

                Application.Current.Dispatcher.Invoke(() =>
                {
                    Card2DoList.Clear();
                    _do2.ForEach(x =>
                    {
                        if (x.Provider.ToLower() == "system.dio001")
                            Card2DoList.Add(x);
                    });
                });
            }
        }

        [Subscription("System.dio002.DIList")]
        public List<NotifiableIoItem> DiListData3
        {
            get { return _di3; }
            set
            {
                _di3 = value;
                Application.Current.Dispatcher.Invoke(() =>
                {
                    Card3DiList.Clear();

                    _di3.ForEach(x =>
                    {
                        if (x.Provider.ToLower() == "system.dio002")
                            Card3DiList.Add(x);
                    });

                });
            }
        }

        [Subscription("System.dio003.DOList")]
        public List<NotifiableIoItem> DoListData4
        {
            get { return _do4; }
            set
            {
                _do4 = value;

                Application.Current.Dispatcher.Invoke(() =>
                {
                    Card4DoList.Clear();
                    _do4.ForEach(x =>
                    {
                        if (x.Provider.ToLower() == "system.dio003")
                            Card4DoList.Add(x);
                    });
                });
            }
        }

        /// <summary>
        /// The analog input and analog output lists both filter on the same provider,
        /// system.motionaxis, rather than on a card name.
        /// </summary>
        [Subscription("System.MotionAxis.AIList")]
        public List<NotifiableIoItem> AiListData
        {
            get { return _ai; }
            set
            {
                _ai = value;

                Application.Current.Dispatcher.Invoke(() =>
                {
                    IOAiList.Clear();
                    _ai.ForEach(x =>
                    {
                        if (x.Provider.ToLower() == "system.motionaxis")
                            IOAiList.Add(x);
                    });

                });
            }
        }

        [Subscription("System.MotionAxis.AOList")]
        public List<NotifiableIoItem> AoListData
        {
            get { return _ao; }
            set
            {
                _ao = value;

                Application.Current.Dispatcher.Invoke(() =>
                {
                    IOAoList.Clear();
                    _ao.ForEach(x =>
                    {
                        if (x.Provider.ToLower() == "system.motionaxis")
                            IOAoList.Add(x);
                    });
                });
            }
        }

        public ICommand SetDoCommand { set; get; }

        /// <summary>
        /// Searches Card2DoList first, then Card4DoList, and takes the first name match, so a name
        /// present in both resolves to card 2's point. An unknown name or an input name sends
        /// nothing. The value sent is the negation of BoolValue as last received, for example an
        /// output reading true is asked to go false.
        /// </summary>
        private void PerformSetDo(string ioName)
        {
            var item = Card2DoList.Concat(Card4DoList).FirstOrDefault(x => x.Name == ioName);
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
