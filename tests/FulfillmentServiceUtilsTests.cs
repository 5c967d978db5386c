/*
 * Tests two static helpers of FulfillmentServiceUtils: parsing AppConfig XML and swapping in a
 * fake connection. The class joins the Services collection so the fixture has set SERVICE_TAG
 * before CreateConnection builds the real connection.
 */
using Torritix.Evrovex.WebApps.Fulfillment.Client;
using Xunit;

namespace Torritix.Evrovex.WebApps.Fulfillment.Tests
{
	[Collection("Services")]
	public class FulfillmentServiceUtilsTests
	{
		[Fact]
		public void GetAppConfigFromXmlReadsTheServiceXml()
		{
			const string xml = "<AppConfig xmlns=\"http://schemas.datacontract.org/2004/07/Torritix.Evrovex.WebApps.Fulfillment.Client\">"
				+ "<AppHash>ab12</AppHash><AppUrl>https://localhost/app.zip</AppUrl><AppVersion>2.1.0</AppVersion>"
				+ "<FastPollingFrequencyMin>5</FastPollingFrequencyMin><SlowPollingFrequencyMin>60</SlowPollingFrequencyMin>"
				+ "<UploadCrash>true</UploadCrash></AppConfig>";

			AppConfig config = FulfillmentServiceUtils.GetAppConfigFromXml(xml);

			Assert.Equal("ab12", config.AppHash);
			Assert.Equal("https://localhost/app.zip", config.AppUrl);
			Assert.Equal("2.1.0", config.AppVersion);
			Assert.Equal(5, config.FastPollingFrequencyMin);
			Assert.Equal(60, config.SlowPollingFrequencyMin);
			Assert.True(config.UploadCrash);
			// An empty string, as GetRegionalConfig returns for an unknown key, yields null rather
			// than an exception.
			Assert.Null(FulfillmentServiceUtils.GetAppConfigFromXml(""));
		}

		[Fact]
		public void FakeConnectionReplacesTheRealOneUntilCleared()
		{
			var fake = new TorritixItServicesConnection("fake");
			try
			{
				FulfillmentServiceUtils.SetFakeFulfillmentConnection(fake);
				Assert.Same(fake, FulfillmentServiceUtils.CreateConnection());
			}
			finally
			{
				// Cleared in finally, since the fake is process-wide and would otherwise be
				// returned to every later test.
				FulfillmentServiceUtils.SetFakeFulfillmentConnection(null);
			}
			var real = Assert.IsType<TorritixItServicesConnection>(FulfillmentServiceUtils.CreateConnection());
			Assert.NotSame(fake, real);
			Assert.NotNull(real.EntitlementChannel);
		}
	}
}
