/*
 * Holds client settings that FulfillmentServiceUtils.GetAppConfigFromXml reads from service XML
 * through DataContractSerializer.
 */
#region Using directives

using System.Runtime.Serialization;

#endregion

namespace Torritix.Evrovex.WebApps.Fulfillment.Client
{
    /// <summary>
    /// No member sets an Order, so DataContractSerializer expects these elements in alphabetical
    /// order in the XML, not in declaration order.
    /// </summary>
    [DataContract]
    public class AppConfig
    {
        [DataMember]
        public int FastPollingFrequencyMin { get; set; }
        [DataMember]
        public int SlowPollingFrequencyMin { get; set; }
        [DataMember]
        public string AppVersion { get; set; }
        [DataMember]
        public string AppUrl { get; set; }
        [DataMember]
        public string AppHash { get; set; }
        [DataMember]
        public bool UploadCrash { get; set; }
    }
}
