/*
 * Checks CombinedEntitlementDownload.SetId on a pair whose entitlement and download start with
 * four different IDs and a Completed download status.
 */
using Torritix.CDA.DigitalFulfillment.Contracts;
using Torritix.CDA.Entitlement.Contracts.Enums;
using Torritix.CDA.Entitlement.Contracts.Models;
using Torritix.Entitlement.Service;
using Xunit;

namespace Torritix.Evrovex.WebApps.Fulfillment.Tests
{
	public class CombinedEntitlementDownloadTests
	{
		private static CombinedEntitlementDownload Pair(string downloadDescription)
		{
			return new CombinedEntitlementDownload
			{
				EntitlementDTO = new EntitlementDTO { ID = 1, PackageID = 2, Description = "Recovery image", DownloadStatus = EnumDownloadStatus.Completed },
				DownloadDTO = new DigitalDownload { DigitalDownloadID = 3, PackageID = 4, TorritixDescription = downloadDescription }
			};
		}

		[Fact]
		public void SetIdWritesOneIdAndResetsTheEntitlement()
		{
			var combined = Pair("");
			combined.SetId(42);

			// After SetId(42) the entitlement ID, both package IDs and the download ID all read
			// 42; the distinct starting values 1 to 4 show that none was skipped.
			Assert.Equal(new[] { 42, 42, 42, 42 }, new[] { combined.EntitlementDTO.ID, combined.EntitlementDTO.PackageID,
				combined.DownloadDTO.DigitalDownloadID, combined.DownloadDTO.PackageID });
			// With an empty download description, SetId fills it from the entitlement's
			// description.
			Assert.Equal("Recovery image", combined.DownloadDTO.TorritixDescription);
			Assert.Equal(EnumEntitlementStatus.Pending, combined.EntitlementDTO.Status);
			Assert.Equal(EnumDownloadStatus.NotStarted, combined.EntitlementDTO.DownloadStatus);

			// A description that is already set is kept.
			var described = Pair("Own text");
			described.SetId(42);
			Assert.Equal("Own text", described.DownloadDTO.TorritixDescription);
		}
	}
}
