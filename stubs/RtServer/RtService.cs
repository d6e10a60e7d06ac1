// Stand-in for the equipment runtime server (RT): it answers the RT services from tables in
// memory, seeded from data.xml, and drives no machine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using System.Xml.Linq;
using MECF.Framework.Common.Account;
using MECF.Framework.Common.CommonData;
using MECF.Framework.Common.DataCenter;
using MECF.Framework.Common.Equipment;
using MECF.Framework.Common.IOCore;
using MECF.Framework.Common.OperationCenter;
using Torrozo.Core.Common;
using Torrozo.Core.Common.DeviceData;
using Torrozo.Core.RT.Event;
using Torrozo.Core.WCF;
using Torrozo.Sorter.Common;

namespace RtServer
{
    /// <summary>
    /// One instance serves all four contracts; WCF runs its calls one at a time.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class RtService : IInvokeService, IQueryDataService, IEventService, IAccountService
    {
        private readonly Dictionary<string, object> _data = new Dictionary<string, object>();
        private readonly Dictionary<string, object> _config = new Dictionary<string, object>();
        private readonly List<XElement> _accounts;
        private readonly List<EventItem> _events = new List<EventItem>();

        public RtService(string dataFile)
        {
            var root = XDocument.Load(dataFile).Root;
            foreach (var e in root.Elements("Data"))
                _data[(string)e.Attribute("key")] = Parse((string)e.Attribute("type"), (string)e.Attribute("value"));
            foreach (var e in root.Elements("Config"))
                _config[(string)e.Attribute("key")] = Parse((string)e.Attribute("type"), (string)e.Attribute("value"));
            foreach (var e in root.Elements("Wafers"))
            {
                var station = (ModuleName)Enum.Parse(typeof(ModuleName), ((string)e.Attribute("key")).Split('.')[0]);
                _data[(string)e.Attribute("key")] = e.Elements("Slot").Select(s => new WaferInfo
                {
                    Station = station,
                    SlotID = (int)s.Attribute("slot"),
                    WaferID = (string)s.Attribute("wafer") ?? "",
                    Status = s.Attribute("wafer") == null ? WaferStatus.Empty : WaferStatus.Normal,
                    WaferSize = (string)s.Attribute("size") ?? "",
                }).ToArray();
            }
            foreach (var e in root.Elements("IoList"))
            {
                var key = (string)e.Attribute("key");
                _data[key] = e.Elements("Io").Select(io => new NotifiableIoItem
                {
                    Name = (string)io.Attribute("name"),
                    Provider = key.Substring(0, key.LastIndexOf('.')),
                    Description = (string)io.Attribute("description"),
                    Address = (string)io.Attribute("address"),
                    BoolValue = (bool?)io.Attribute("bool") ?? false,
                    FloatValue = (float?)io.Attribute("float") ?? 0,
                }).ToList();
            }
            foreach (var e in root.Elements("CarrierTypes"))
                _data[(string)e.Attribute("key")] = e.Elements("Type").Select(t => Tuple.Create((int)t.Attribute("id"), (string)t.Attribute("name"))).ToArray();
            foreach (var e in root.Elements("RobotMoveInfo"))
                _data[(string)e.Attribute("key")] = new RobotMoveInfo { BladeTarget = (string)e.Attribute("bladeTarget") };
            foreach (var e in root.Elements("SignalTower"))
            {
                _data[(string)e.Attribute("key")] = new AITSignalTowerData
                {
                    IsRedLightOn = (bool)e.Attribute("red"),
                    IsYellowLightOn = (bool)e.Attribute("yellow"),
                    IsGreenLightOn = (bool)e.Attribute("green"),
                    IsBlueLightOn = (bool)e.Attribute("blue"),
                    IsBuzzerOn = (bool)e.Attribute("buzzer"),
                };
            }
            _accounts = root.Elements("Account").ToList();
            Log(EventLevel.Info, "RT stand-in started", EventType.PopUIMessage);
        }

        private static object Parse(string type, string value)
        {
            switch (type)
            {
                case "bool":
                    return bool.Parse(value);
                case "int":
                    return int.Parse(value, CultureInfo.InvariantCulture);
                case "int[]":
                    return value.Split(',').Select(v => int.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                case "IndicatorState":
                    return Enum.Parse(typeof(IndicatorState), value);
                default:
                    return value;
            }
        }

        /// <summary>
        /// Prints the text and queues it for GetEvents as an event of the given type, a LogEvent by
        /// default.
        /// </summary>
        private void Log(EventLevel level, string text, EventType type = EventType.LogEvent)
        {
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss ") + text);
            _events.Add(new EventItem { Id = _events.Count + 1, Type = type, Level = level, Description = text, OccuringTime = DateTime.Now });
        }

        public void DoOperation(string operation, params object[] args)
        {
            args = args ?? new object[0];
            Log(EventLevel.Info, operation + "(" + string.Join(", ", args) + ")");
            try
            {
                switch (operation)
                {
                    case "SetConfig":
                    case "System.SetConfig":
                        var key = args[0].ToString();
                        _config[key] = _config.TryGetValue(key, out var old) && old != null
                            ? Convert.ChangeType(args[1], old.GetType(), CultureInfo.InvariantCulture) : args[1];
                        break;
                    case "System.MoveWafer":
                        MoveWafer(args[0].ToString(), Convert.ToInt32(args[1]), args[2].ToString(), Convert.ToInt32(args[3]));
                        break;
                    case "System.SetDoValue":
                        var item = _data.Values.OfType<List<NotifiableIoItem>>().SelectMany(list => list).First(io => io.Name == args[0].ToString());
                        item.BoolValue = Convert.ToBoolean(args[1]);
                        break;
                    case "System.SetSlot13":
                    case "System.SetSlot25":
                        _data[args[0] + ".ValidSlotsNumber"] = int.Parse(operation.Substring("System.SetSlot".Length));
                        break;
                    case "System.SetWaferSize3":
                    case "System.SetWaferSize4":
                    case "System.SetWaferSize6":
                    case "System.SetWaferSize8":
                        _data[args[0] + ".WaferSizeInfo"] = _data[args[0] + ".WaferSize"] = operation.Substring("System.SetWaferSize".Length);
                        break;
                    case "System.SetWaferThick":
                    case "System.SetWaferThin":
                        _data[args[0] + ".WaferThickness"] = operation.Substring("System.SetWafer".Length);
                        break;
                    case "FFU.SetSpeed":
                        _data["FFU.FFU1Speed"] = int.Parse(args[0].ToString(), CultureInfo.InvariantCulture);
                        break;
                    case "System.ClearEventLogEnable":
                        _data["System.ClearEventLogEnable"] = false;
                        break;
                    default:
                        // "<LP>.SetInfoPadIndex" (type id) and "<LP>.WriteCarrierIDByIndex" (index, text)
                        var port = operation.Split('.')[0];
                        if (operation.EndsWith(".SetInfoPadIndex"))
                            _data[port + ".InfoPadCarrierTypeInformation"] = ((Tuple<int, string>[])_data[port + ".ValidCarrierTypeList"]).First(t => t.Item1 == Convert.ToInt32(args[0])).Item2;
                        else if (operation.EndsWith(".WriteCarrierIDByIndex"))
                            _data[port + ".CarrierId"] = args[1].ToString();
                        break;
                }
            }
            catch (Exception ex)
            {
                Log(EventLevel.Warning, operation + " failed: " + ex.Message, EventType.PopMessageBox);
            }
        }

        /// <summary>
        /// Moves the wafer of a 1-based slot to an empty 1-based slot of another station.
        /// </summary>
        private void MoveWafer(string fromStation, int fromSlot, string toStation, int toSlot)
        {
            var source = ((WaferInfo[])_data[fromStation + ".ModuleWaferList"])[fromSlot - 1];
            var target = ((WaferInfo[])_data[toStation + ".ModuleWaferList"])[toSlot - 1];
            if (source.Status == WaferStatus.Empty || target.Status != WaferStatus.Empty)
                throw new InvalidOperationException("source slot empty or target slot occupied");
            target.WaferID = source.WaferID;
            target.Status = source.Status;
            target.WaferSize = source.WaferSize;
            source.WaferID = "";
            source.Status = WaferStatus.Empty;
            source.WaferSize = "";
        }

        public Dictionary<string, object> PollData(IEnumerable<string> keys)
        {
            return Lookup(_data, keys);
        }

        public Dictionary<string, object> PollConfig(IEnumerable<string> keys)
        {
            return Lookup(_config, keys);
        }

        private static Dictionary<string, object> Lookup(Dictionary<string, object> table, IEnumerable<string> keys)
        {
            var result = new Dictionary<string, object>();
            foreach (var key in keys)
            {
                if (table.TryGetValue(key, out var value))
                    result[key] = value;
            }
            return result;
        }

        public object GetConfig(string key)
        {
            return _config.TryGetValue(key, out var value) ? value : null;
        }

        public List<EventItem> GetEvents(long afterId)
        {
            return _events.Where(e => e.Id > afterId).ToList();
        }

        public Account Login(string user, string password)
        {
            var account = _accounts.FirstOrDefault(a => (string)a.Attribute("user") == user && (string)a.Attribute("password") == password);
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss ") + "Login " + user + (account != null ? " accepted" : " refused"));
            return account == null ? null : new Account { AccountId = user, Role = (string)account.Attribute("role") };
        }

        public void Logout(string user)
        {
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss ") + "Logout " + user);
        }
    }
}
