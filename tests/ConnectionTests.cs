/*
 * Runs the real connection from FulfillmentServiceUtils against the server that ServicesFixture
 * starts, one operation per test, with expected values matching that server's data for
 * ServicesFixture.DeviceTag. The server keeps state between tests, so each request ends with an
 * UpdateDownloadStatus to Completed.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Torritix.CDA.ClientServices.Contracts;
using Torritix.CDA.Entitlement.Contracts.Enums;
using Torritix.Evrovex.WebApps.Fulfillment.Client;
using Xunit;

namespace Torritix.Evrovex.WebApps.Fulfillment.Tests
{
	/// <summary>
	/// Each test requests its own entitlement of the stand-in's device and completes it before it
	/// ends, so that no download stays pending for the next.
	/// </summary>
	[Collection("Services")]
	public class ConnectionTests
	{
		private readonly ServicesFixture _services;
		/// <summary>
		/// Built per test instance, after xUnit has created the fixture that sets SERVICE_TAG.
		/// </summary>
		private readonly IFulfillmentConnection _connection = FulfillmentServiceUtils.CreateConnection();

		public ConnectionTests(ServicesFixture services)
		{
			_services = services;
		}

		[Fact]
		public void GetEntitlementsListsTheDevicesEntitlements()
		{
			var entitlements = _connection.GetEntitlements();

			Assert.Equal(new[] { 101, 102, 103 }, entitlements.Select(e => e.ID));
			Assert.Equal(new[] { 9101, 9102, 9103 }, entitlements.Select(e => e.PackageID));
			Assert.Equal("Photo editor", entitlements[2].Description);
		}

		[Fact]
		public void RequestDownloadIsRequestedOnceAndThrowsForUnknownEntitlement()
		{
			try
			{
				Assert.Equal(EnumRequestStatus.Requested, _connection.RequestDownload(101));
				Assert.Equal(EnumRequestStatus.AlreadyRequested, _connection.RequestDownload(101));
				Assert.ThrowsAny<Exception>(() => _connection.RequestDownload(999));
			}
			finally
			{
				// In finally so that entitlement 101 is left pending for no later test, even when
				// an assertion fails.
				_connection.UpdateDownloadStatus(101, EnumDownloadStatus.Completed);
			}
		}

		[Fact]
		public void CompletedDownloadLeavesThePendingList()
		{
			_connection.RequestDownload(102);
			// Assert.Single with a filter also fails if 102 appears more than once in the pending
			// list.
			var download = Assert.Single(_connection.GetPendingDownloads(), d => d.DigitalDownloadID == 102);
			Assert.Equal("Office suite", download.TorritixDescription);
			Assert.Equal(9102, download.PackageID);

			Assert.True(_connection.UpdateDownloadStatus(102, EnumDownloadStatus.Completed));
			Assert.DoesNotContain(_connection.GetPendingDownloads(), d => d.DigitalDownloadID == 102);
			// An unknown entitlement gives false here, where RequestDownload throws.
			Assert.False(_connection.UpdateDownloadStatus(999, EnumDownloadStatus.Completed));
		}

		[Fact]
		public void GetHasWorkTellsOfPendingDownloads()
		{
			// NoWork holds only if every earlier test completed what it requested.
			Assert.Equal(WorkPendingEnum.NoWork, _connection.GetHasWork());
			_connection.RequestDownload(103);
			Assert.Equal(WorkPendingEnum.WorkPending, _connection.GetHasWork());
			_connection.UpdateDownloadStatus(103, EnumDownloadStatus.Completed);
		}

		[Fact]
		public void GetAppConfigReadsTheServiceConfiguration()
		{
			AppConfig config = _connection.GetAppConfig();

			Assert.Equal("2.1.0", config.AppVersion);
			Assert.Equal("https://localhost/client/2.1.0/setup.zip", config.AppUrl);
			Assert.Equal(5, config.FastPollingFrequencyMin);
			Assert.Equal(60, config.SlowPollingFrequencyMin);
			Assert.True(config.UploadCrash);
		}

		[Fact]
		public void SendLogReachesTheServer()
		{
			_connection.SendLog(new MemoryStream(Encoding.UTF8.GetBytes("client started")));

			// The log body is not checked; the test waits up to ten seconds for the server to
			// print a line naming the sending device.
			Assert.True(_services.WaitForOutput("from device " + ServicesFixture.DeviceTag));
		}
	}
}
