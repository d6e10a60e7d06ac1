using System;
using System.Collections.Generic;
using System.Configuration;
using System.Reflection;
using System.ServiceModel;
using MECF.Framework.Common.CommonData;
using MECF.Framework.Common.Equipment;
using MECF.Framework.Common.IOCore;
using Torrozo.Core.Common;
using Torrozo.Core.Common.DeviceData;
using Torrozo.Sorter.Common;

namespace Torrozo.Core.WCF
{
    /// <summary>
    /// The connection to the RT: its binding, its address and the value types that travel as object.
    /// </summary>
    public static class RtChannel
    {
        public static NetTcpBinding CreateBinding()
        {
            var binding = new NetTcpBinding(SecurityMode.None)
            {
                MaxReceivedMessageSize = int.MaxValue,
                MaxBufferSize = int.MaxValue,
                SendTimeout = TimeSpan.FromSeconds(10),
            };
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            return binding;
        }

        /// <summary>
        /// The app setting RtServerAddress followed by the service name.
        /// </summary>
        public static string GetAddress(string serviceName)
        {
            return ConfigurationManager.AppSettings["RtServerAddress"] + serviceName;
        }

        /// <summary>
        /// The client's channel to the service, made on first use and again after it failed (a
        /// failed channel stays faulted).
        /// </summary>
        public static T Connect<T>(ref T channel, string serviceName) where T : class
        {
            if (channel == null || channel is ICommunicationObject c && c.State == CommunicationState.Faulted)
                channel = new ChannelFactory<T>(CreateBinding(), new EndpointAddress(GetAddress(serviceName))).CreateChannel();
            return channel;
        }

        public static IEnumerable<Type> GetKnownTypes(ICustomAttributeProvider provider)
        {
            return new[]
            {
                typeof(WaferInfo[]), typeof(RobotMoveInfo), typeof(AITSignalTowerData), typeof(List<NotifiableIoItem>),
                typeof(Tuple<int, string>[]), typeof(int[]), typeof(string[]), typeof(IndicatorState), typeof(ModuleName),
            };
        }
    }
}
