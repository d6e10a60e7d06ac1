/*
 * Backs a configuration page that holds two copies of the same keys: feedback, read back through
 * the query service, and set-points, edited locally. Commands send set-point values for chosen
 * keys or for all keys, save feedback values to an XML .cfg file, or load such a file into the
 * set-points. After each send, UpdateConfig polls both copies again and raises change
 * notifications for every property so bindings refresh.
 */
using Torrozo.Core.RT.Log;
using Torrozo.Core.UI.MVVM;
using Torrozo.Core.Util;
using Torrozo.Core.Utilities;
using MECF.Framework.Common.DataCenter;
using MECF.Framework.Common.OperationCenter;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml;

namespace Torrozo.Sorter.UI.ViewModel
{
	public class SystemConfigViewModel2LP : UIViewModelBase
    {
        [IgnorePropertyChange]
        public PageSC2LP ConfigFeedback { get; set; }
        [IgnorePropertyChange]
        public PageSC2LP ConfigSetPoint { get; set; }

        [IgnorePropertyChange]
        public System.Windows.Input.ICommand SetConfigCommand { get; private set; }
        [IgnorePropertyChange]
        public System.Windows.Input.ICommand SetConfig2Command { get; private set; }
        [IgnorePropertyChange]
        public System.Windows.Input.ICommand SaveAsConfigCommand { get; private set; }
        [IgnorePropertyChange]
        public System.Windows.Input.ICommand LoadConfigCommand { get; private set; }
        [IgnorePropertyChange]
        public System.Windows.Input.ICommand SetAllConfigCommand { get; private set; }

        /// <summary>
        /// Both pages are keyed from the same reflected property list of PageSC2LP, so feedback and
        /// set-point carry matching keys.
        /// </summary>
        public SystemConfigViewModel2LP() : base("SystemConfigViewModel3LP")
        {
            SetConfigCommand = new DelegateCommand<object>(SetConfig);
            SetConfig2Command = new DelegateCommand<object>(SetConfig2);
            SaveAsConfigCommand = new DelegateCommand<object>(SaveAsConfig);
            LoadConfigCommand = new DelegateCommand<object>(LoadConfig);
            SetAllConfigCommand = new DelegateCommand<object>(SetAllConfig);
         
            ConfigFeedback = new PageSC2LP();
            ConfigSetPoint = new PageSC2LP();
            ConfigFeedback.UpdateKeys(typeof(PageSC2LP).GetProperties());
            ConfigSetPoint.UpdateKeys(typeof(PageSC2LP).GetProperties());

        }
      

        /// <summary>
        /// Expects an object array whose first item is the key and second the value, both sent as
        /// text under System.SetConfig; a null or shorter parameter throws here.
        /// </summary>
        private void SetConfig(object param)
        {
            var p = param as object[];
            Singleton<InvokeClient>.Instance.Service.DoOperation("System.SetConfig", p[0].ToString(), p[1].ToString());
            UpdateConfig();
        }

        /// <summary>
        /// Takes a semicolon-separated list of three-part keys; empty entries are skipped, so
        /// "A.X.Y;A.Z.W;" gives two sends, followed by one UpdateConfig after the loop.
        /// </summary>
        private void SetConfig2(object param)
        {
            var strParam = param.ToString();
            string[] strParams = strParam.Split(';');
            foreach (var s in strParams)
            {
                if(string.IsNullOrEmpty(s))
                {
                    continue;
                }
                string[] scs = s.Split('.');
                // An entry with any other number of parts is logged with the whole parameter and
                // skipped, and the remaining entries still run.
                if (scs.Length != 3)
                {
                    Torrozo.Core.RT.Log.LOG.Error("Error SetConfig parameter" + param?.ToString());
                    continue;
                }
                // "A.Foo.Bar" sends setting "Foo.Bar" with the set-point value of that key.
                string setting = scs[1] + "." + scs[2];
                object p = null;
                // Keys missing from the set-point page are dropped silently; found values are
                // passed as objects, while SetAllConfig sends text.
                if (ConfigSetPoint.GetValue().TryGetValue(setting, out p))
                    Singleton<InvokeClient>.Instance.Service.DoOperation("SetConfig", setting, p);
            }
            UpdateConfig();
        }

        /// <summary>
        /// Writes the feedback values rather than the edited set-points, so the file records what
        /// was last polled; cancelling the dialog writes nothing.
        /// </summary>
        private void SaveAsConfig(object param)
        {
            var dialog = new System.Windows.Forms.SaveFileDialog();
            dialog.DefaultExt = ".cfg";
            dialog.Filter = ".cfg|*.*";
            dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            // The proposed name carries the current time down to milliseconds, so repeated saves
            // do not suggest the same file.
            dialog.FileName = string.Format("process_config_{0}.cfg", DateTime.Now.ToString("yyyyMMdd_HHmmssfff"));
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

            var xmlDoc = new XmlDocument();
            xmlDoc.LoadXml("<?xml version='1.0' encoding='utf-8'?><Torrozo><ProcessConfigs></ProcessConfigs></Torrozo>");

            Dictionary<string, object> value = ConfigFeedback.GetValue();
            foreach (var item in value)
            {
                CreateNode(xmlDoc, item.Key, item.Value.ToString());
            }
            try
            {
                xmlDoc.Save(dialog.FileName);
            }
            catch (Exception ex)
            {
                // A failed save is only reported; the page values are unchanged either way.
                System.Windows.MessageBox.Show(ex.Message, "Save Error", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void CreateNode(XmlDocument xmlDoc, string name, string value)
        {
            XmlNode node = xmlDoc.CreateElement("ProcessConfig");
            XmlAttribute attributeName = xmlDoc.CreateAttribute("Name");
            attributeName.Value = name;
            node.Attributes.Append(attributeName);
            XmlAttribute attributeValue = xmlDoc.CreateAttribute("Value");
            attributeValue.Value = value;
            node.Attributes.Append(attributeValue);
            // Relies on the Torrozo/ProcessConfigs skeleton loaded before; each setting becomes
            // one ProcessConfig element with Name and Value attributes.
            xmlDoc.SelectSingleNode("Torrozo/ProcessConfigs").AppendChild(node);
        }

        /// <summary>
        /// Loading changes only the set-point page; nothing is sent until SetAllConfig or
        /// SetConfig2 runs.
        /// </summary>
        private void LoadConfig(object param)
        {
            var dialog = new System.Windows.Forms.OpenFileDialog();
            dialog.DefaultExt = ".cfg";
            dialog.Filter = ".cfg|*.*";
            dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

            XmlDocument xmlDoc = new XmlDocument();
            try
            {
                xmlDoc.Load(dialog.FileName);
                Dictionary<string, object> value = ConfigSetPoint.GetValue();
                // Iterates the page's own keys, so file entries with unknown names are ignored and
                // keys absent from the file keep their current value.
                foreach (var item in value)
                {
                    ConfigSetPoint.Update(item.Key, GetNodeValue(xmlDoc, item.Key, item.Value.ToString()));
                }
            }
            catch (Exception e)
            {
                // A load or parse failure skips the notification below, though keys updated before
                // the failure keep their new values.
                MessageBox.Show(e.Message, "Open Failed", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            InvokeAllPropertyChanged();
        }

        /// <summary>
        /// Returns the Value attribute of the matching ProcessConfig element, or defaultValue when
        /// no element matches, the attribute is missing or the XPath query fails; such errors are
        /// logged, not thrown.
        /// </summary>
        private string GetNodeValue(XmlDocument xmlDoc, string configItem, string defaultValue)
        {
            try
            {
                XmlNode node = xmlDoc.SelectSingleNode(string.Format("Torrozo/ProcessConfigs/ProcessConfig[@Name='{0}']", configItem));
                if (node != null)
                {
                    return node.Attributes["Value"].InnerText;
                }
            }
            catch (Exception e)
            {
                Torrozo.Core.RT.Log.LOG.Write(e);
            }
            return defaultValue;
        }

        /// <summary>
        /// Sends every set-point key with its value as text, one operation per key, then refreshes
        /// once.
        /// </summary>
        private void SetAllConfig(object param)
        {
            Dictionary<string, object> value = ConfigSetPoint.GetValue();
            foreach (var item in value)
            {
                Singleton<InvokeClient>.Instance.Service.DoOperation("SetConfig",item.Key, item.Value.ToString());
            }
            UpdateConfig();
        }

        /// <summary>
        /// Polls both pages' keys, so set-point edits not yet sent are replaced by the polled
        /// values; InvokeAllPropertyChanged then refreshes every binding.
        /// </summary>
        public void UpdateConfig()
        {
            ConfigFeedback.Update(Singleton<QueryDataClient>.Instance.Service.PollConfig(ConfigFeedback.GetKeys()));
            ConfigSetPoint.Update(Singleton<QueryDataClient>.Instance.Service.PollConfig(ConfigSetPoint.GetKeys()));
            InvokeAllPropertyChanged();
        }

    }
}
