/*
 * A pending download as the fulfillment service returns it in JSON, serialized member by member
 * through DataContract attributes.
 */
#region Using directives

using System.Runtime.Serialization;

#endregion

namespace Torritix.CDA.DigitalFulfillment.Contracts
{
	[DataContract]
	public class DigitalDownload
	{
		[DataMember]
		public int DigitalDownloadID { get; set; }
		[DataMember]
		public int PackageID { get; set; }
		[DataMember]
		public string TorritixDescription { get; set; }
	}
}
