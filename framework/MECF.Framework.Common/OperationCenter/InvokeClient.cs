using System.ServiceModel;
using Torrozo.Core.Util;
using Torrozo.Core.WCF;

namespace MECF.Framework.Common.OperationCenter
{
    [ServiceContract]
    [ServiceKnownType(nameof(RtChannel.GetKnownTypes), typeof(RtChannel))]
    public interface IInvokeService
    {
        [OperationContract]
        void DoOperation(string operation, params object[] args);
    }

    /// <summary>
    /// Sends operations to the RT. Service is connected on first use and can be set to another
    /// implementation.
    /// </summary>
    public class InvokeClient : Singleton<InvokeClient>
    {
        private IInvokeService _service;

        public IInvokeService Service
        {
            get { return RtChannel.Connect(ref _service, "InvokeService"); }
            set { _service = value; }
        }
    }
}
