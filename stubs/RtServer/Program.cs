// Stand-in for the equipment runtime server (RT): it hosts the four RT services on localhost,
// keeps everything in memory and drives no machine.
using System;
using System.IO;
using System.ServiceModel;
using System.Threading;
using MECF.Framework.Common.Account;
using MECF.Framework.Common.DataCenter;
using MECF.Framework.Common.OperationCenter;
using Torrozo.Core.WCF;

namespace RtServer
{
    public static class Program
    {
        /// <summary>
        /// Opens the services at RtServerAddress + service name, as the clients build them, and
        /// runs until the process is stopped.
        /// </summary>
        public static void Main()
        {
            var service = new RtService(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.xml"));
            var host = new ServiceHost(service);
            // All four listen on the base address with one binding: Mono opens one TCP listener
            // per listen address, so four of them on one port would collide.
            var binding = RtChannel.CreateBinding();
            var listenUri = new Uri(RtChannel.GetAddress(""));
            host.AddServiceEndpoint(typeof(IInvokeService), binding, RtChannel.GetAddress("InvokeService"), listenUri);
            host.AddServiceEndpoint(typeof(IQueryDataService), binding, RtChannel.GetAddress("QueryDataService"), listenUri);
            host.AddServiceEndpoint(typeof(IEventService), binding, RtChannel.GetAddress("EventService"), listenUri);
            host.AddServiceEndpoint(typeof(IAccountService), binding, RtChannel.GetAddress("AccountService"), listenUri);
            host.Open();
            Console.WriteLine("RT stand-in listening at " + RtChannel.GetAddress(""));
            new ManualResetEvent(false).WaitOne();
        }
    }
}
