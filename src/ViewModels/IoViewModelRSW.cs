/*
 * Keeps one observable collection for each I/O card, the PLC and the motion axis in step with
 * incoming lists of I/O items, and lets the view toggle digital outputs. Each property tagged with
 * a Subscription key stores the list assigned to it in its backing field. It then clears its
 * collection on the UI dispatcher and refills it with only the items whose provider matches that
 * source. The view binds to the collections, which are created once in the constructor and
 * refilled in place rather than replaced. SetDoCommand looks up an output by name across the
 * output collections and asks the service to flip it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using MECF.Framework.Common.IOCore;
using MECF.Framework.Common.OperationCenter;
using Torrozo.Core.UI.MVVM;
using System.Windows;
using Torrozo.Core.Util;
using Torrozo.Sorter.UI.ViewModel;


namespace EfemUI.ViewModels
{
    public class IoViewModelRSW : UIViewModelBase
    {

        /// <summary>
        /// Each field keeps the last list assigned to its property unfiltered. The getter therefore
        /// returns every item received, including items whose provider was dropped from the
        /// matching collection.
        /// </summary>
        List<NotifiableIoItem> _di1;
        List<NotifiableIoItem> _do2;
        List<NotifiableIoItem> _di3;
        List<NotifiableIoItem> _do4;
        List<NotifiableIoItem> _plcDi;
        List<NotifiableIoItem> _plcDo;

        List<NotifiableIoItem> _ai5;
        List<NotifiableIoItem> _ai6;
        List<NotifiableIoItem> _ai7;
        List<NotifiableIoItem> _motionAi;
        List<NotifiableIoItem> _motionAo;

        public IoViewModelRSW() : base("IoViewModelRSW")
        {
            // The collections must exist before any property setter runs, because each setter
            // clears and fills one of them. They are never reassigned afterwards, so bindings to
            // these instances stay valid.
            Card1DiList = new ObservableCollection<NotifiableIoItem>();
            Card2DoList = new ObservableCollection<NotifiableIoItem>();
            Card3DiList = new ObservableCollection<NotifiableIoItem>();
            Card4DoList = new ObservableCollection<NotifiableIoItem>();
            PlcDiList = new ObservableCollection<NotifiableIoItem>();
            PlcDoList = new ObservableCollection<NotifiableIoItem>();
            Card5AiList = new ObservableCollection<NotifiableIoItem>();
            Card6AiList = new ObservableCollection<NotifiableIoItem>();
            Card7AiList = new ObservableCollection<NotifiableIoItem>();
            MotionAiList = new ObservableCollection<NotifiableIoItem>();
            MotionAoList = new ObservableCollection<NotifiableIoItem>();
            // The command's string parameter is the name of the output to toggle.
            SetDoCommand = new DelegateCommand<string>(PerformSetDo);
        }


        public ObservableCollection<NotifiableIoItem> Card1DiList { get; set; }
        public ObservableCollection<NotifiableIoItem> Card2DoList { get; set; }
        public ObservableCollection<NotifiableIoItem> Card3DiList { get; set; }
        public ObservableCollection<NotifiableIoItem> Card4DoList { get; set; }

        public ObservableCollection<NotifiableIoItem> Card5AiList { get; set; }
        public ObservableCollection<NotifiableIoItem> Card6AiList { get; set; }
        public ObservableCollection<NotifiableIoItem> Card7AiList { get; set; }
        public ObservableCollection<NotifiableIoItem> MotionAiList { get; set; }
        public ObservableCollection<NotifiableIoItem> MotionAoList { get; set; }
        public ObservableCollection<NotifiableIoItem> PlcDiList { get; set; }
        public ObservableCollection<NotifiableIoItem> PlcDoList { get; set; }

        [Subscription("System.dio000.DIList")]
        public List<NotifiableIoItem> DiListData1
        {
            get { return _di1; }
            set
            {
                _di1 = value;
                // Invoke runs the refill synchronously on the UI thread, because WPF expects
                // change notifications from a bound ObservableCollection on the dispatcher thread.
                // The setter returns only after the collection is rebuilt.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    Card1DiList.Clear();
                    // Provider is compared in lower case, so "System.DIO000" also matches. Items
                    // from other providers in the same list are left out of Card1DiList.
                    _di1.ForEach(x => { if (x.Provider.ToLower() == "system.dio000") Card1DiList.Add(x);   });
                });
            }
        }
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
                    _do2.ForEach(x => { if (x.Provider.ToLower() == "system.dio001") Card2DoList.Add(x);   });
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
                    _di3.ForEach(x => {  if (x.Provider.ToLower() == "system.dio002") Card3DiList.Add(x);   });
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
                    _do4.ForEach(x => { if (x.Provider.ToLower() == "system.dio003") Card4DoList.Add(x);   });
                });
            }
        }

        [Subscription("System.dio004.AIList")]
        public List<NotifiableIoItem> AiListData5
        {
            get { return _ai5; }
            set
            {
                _ai5 = value;
                Application.Current.Dispatcher.Invoke(() =>
                {
                    Card5AiList.Clear();
                    // The analog-input cards filter on the dio-numbered provider named in their
                    // subscription key, so AiListData5 keeps only "system.dio004" items.
                    _ai5.ForEach(x => { if (x.Provider.ToLower() == "system.dio004") Card5AiList.Add(x);   });
                });
            }
        }

        [Subscription("System.dio005.AIList")]
        public List<NotifiableIoItem> AiListData6
        {
            get { return _ai6; }
            set
            {
                _ai6 = value;
                Application.Current.Dispatcher.Invoke(() =>
                {
                    Card6AiList.Clear();
                    _ai6.ForEach(x => { if (x.Provider.ToLower() == "system.dio005") Card6AiList.Add(x);   });
                });
            }
        }

        [Subscription("System.dio006.AIList")]
        public List<NotifiableIoItem> AiListData7
        {
            get { return _ai7; }
            set
            {
                _ai7 = value;
                Application.Current.Dispatcher.Invoke(() =>
                {
                    Card7AiList.Clear();
                    _ai7.ForEach(x => { if (x.Provider.ToLower() == "system.dio006") Card7AiList.Add(x);   });
                });
            }
        }


        [Subscription("System.MotionAxis.AIList")]
        public List<NotifiableIoItem> AiListData
        {
            get { return _motionAi; }
            set
            {
                _motionAi = value;
                Application.Current.Dispatcher.Invoke(() =>
                {
                    MotionAiList.Clear();
                    // The motion inputs and outputs both filter on the same provider name, so the
                    // two lists are told apart only by which property receives them.
                    _motionAi.ForEach(x => { if (x.Provider.ToLower() == "system.motionaxis") MotionAiList.Add(x);   });
                });
            }
        }

        [Subscription("System.MotionAxis.AOList")]
        public List<NotifiableIoItem> AoListData
        {
            get { return _motionAo; }
            set
            {
                _motionAo = value;
                Application.Current.Dispatcher.Invoke(() =>
                {
                    MotionAoList.Clear();
                    _motionAo.ForEach(x => { if (x.Provider.ToLower() == "system.motionaxis") MotionAoList.Add(x);   });
                });
            }
        }


        [Subscription("System.MainPlc.DIList")]
        public List<NotifiableIoItem> DiListData9
        {
            get { return _plcDi; }
            set
            {
                _plcDi = value;

                // The PLC lists follow the same pattern: the provider filter still applies, so any
                // item whose provider is not the main PLC is dropped from PlcDiList.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    PlcDiList.Clear();
                    _plcDi.ForEach(x => {
                        if (x.Provider.ToLower() == "system.mainplc") PlcDiList.Add(x);
                    });
                });
            }

        }

        [Subscription("System.MainPlc.DOList")]
        public List<NotifiableIoItem> DoListData10
        {
            get { return _plcDo; }
            set
            {
                _plcDo = value;

                Application.Current.Dispatcher.Invoke(() =>
                {
                    PlcDoList.Clear();
                    _plcDo.ForEach(x => {
                        if (x.Provider.ToLower() == "system.mainplc") PlcDoList.Add(x);
                    });
                });
            }
        }



        /// <summary>
        /// The view binds to this command and passes the output's name as the execution parameter.
        /// </summary>
        public ICommand SetDoCommand { get; set; }

        private void PerformSetDo(string ioName)
        {
            // The search order is Card2DoList, then Card4DoList, then PlcDoList, so if two outputs
            // share a name, the first one found in that order wins. Only the current filtered
            // collections are searched, not the raw lists.
            var item = Card2DoList.Concat(Card4DoList).Concat(PlcDoList).FirstOrDefault(x => x.Name == ioName);
            // The call sends the inverse of the displayed state, so an output shown as true is set
            // to false. A name that matches no item sends nothing.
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
