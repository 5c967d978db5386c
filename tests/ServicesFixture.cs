using System;
using Xunit;

// The device, the fake connection and the proxy variable are process-wide: no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Torritix.Evrovex.WebApps.Fulfillment.Tests
{
	/// <summary>
	/// Names the device before FulfillmentServiceUtils reads it, once per process.
	/// </summary>
	public class ServicesFixture
	{
		public const string DeviceTag = "TAG-0001";

		public ServicesFixture()
		{
			Environment.SetEnvironmentVariable("SERVICE_TAG", DeviceTag);
		}
	}

	[CollectionDefinition("Services")]
	public class ServicesCollection : ICollectionFixture<ServicesFixture>
	{
	}
}
