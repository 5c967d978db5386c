/*
 * An entitlement of a device as the entitlement service returns it; ID is the value passed back as
 * entitlementID to RequestDownload and UpdateDownloadStatus.
 */
#region Using directives

using System.Runtime.Serialization;
using Torritix.CDA.Entitlement.Contracts.Enums;

#endregion

namespace Torritix.CDA.Entitlement.Contracts.Models
{
	[DataContract]
	public class EntitlementDTO
	{
		[DataMember]
		public int ID { get; set; }
		[DataMember]
		public int PackageID { get; set; }
		[DataMember]
		public string Description { get; set; }
		[DataMember]
		public EnumEntitlementStatus Status { get; set; }
		[DataMember]
		public EnumDownloadStatus DownloadStatus { get; set; }
	}
}
