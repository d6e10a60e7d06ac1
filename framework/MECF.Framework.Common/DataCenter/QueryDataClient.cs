using System.Collections.Generic;
using System.ServiceModel;
using Torrozo.Core.Util;
using Torrozo.Core.WCF;

namespace MECF.Framework.Common.DataCenter
{
    [ServiceContract]
    [ServiceKnownType(nameof(RtChannel.GetKnownTypes), typeof(RtChannel))]
    public interface IQueryDataService
    {
        /// <summary>
        /// The current values of the keys the RT knows; unknown keys are left out.
        /// </summary>
        [OperationContract]
        Dictionary<string, object> PollData(IEnumerable<string> keys);

        [OperationContract]
        Dictionary<string, object> PollConfig(IEnumerable<string> keys);

        [OperationContract]
        object GetConfig(string key);
    }

    /// <summary>
    /// Reads data and settings from the RT. Service is connected on first use and can be set to
    /// another implementation.
    /// </summary>
    public class QueryDataClient : Singleton<QueryDataClient>
    {
        private IQueryDataService _service;

        public IQueryDataService Service
        {
            get { return RtChannel.Connect(ref _service, "QueryDataService"); }
            set { _service = value; }
        }
    }
}
