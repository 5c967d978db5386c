/*
 * Pairs an entitlement record with its digital download record, serialized in that order.
 */
using System;
using Torritix.CDA.Entitlement.Contracts.Models;
using System.Runtime.Serialization;
using Torritix.CDA.DigitalFulfillment.Contracts;
using Torritix.CDA.Entitlement.Contracts.Enums;

namespace Torritix.Entitlement.Service
{
	[DataContract]
	public class CombinedEntitlementDownload
	{
		[DataMember(Order = 1)]
		public EntitlementDTO EntitlementDTO { get; set; }

		[DataMember(Order = 2)]
		public DigitalDownload DownloadDTO { get; set; }

		/// <summary>
		/// Both properties must be set before calling, or the first assignment throws. The
		/// download's description is copied from the entitlement only when it is null or empty. The
		/// status fields are reset on every call.
		/// </summary>
		public void SetId(int id)
		{
			EntitlementDTO.ID = id;
			DownloadDTO.DigitalDownloadID = id;
			EntitlementDTO.PackageID = id;
			DownloadDTO.PackageID = id;

			if (String.IsNullOrEmpty(DownloadDTO.TorritixDescription))
			{
				DownloadDTO.TorritixDescription = EntitlementDTO.Description;
			}

			EntitlementDTO.Status = EnumEntitlementStatus.Pending;
			EntitlementDTO.DownloadStatus = EnumDownloadStatus.NotStarted;
		}

	}
}
