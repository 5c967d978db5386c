/*
 * Checks NetworkUtils against three values of http_proxy set in this process: a valid URI, text
 * that is not a URI, and no variable.
 */
using System;
using Torritix.Evrovex.Core;
using Xunit;

namespace Torritix.Evrovex.WebApps.Fulfillment.Tests
{
	public class NetworkUtilsTests
	{
		[Fact]
		public void ProxyComesFromHttpProxyVariable()
		{
			string saved = Environment.GetEnvironmentVariable("http_proxy");
			try
			{
				Environment.SetEnvironmentVariable("http_proxy", "http://proxy.localhost:3128/");
				Assert.True(NetworkUtils.IsProxyEnabled());
				Assert.Equal(new Uri("http://proxy.localhost:3128/"), NetworkUtils.GetProxyHTTPAddress());

				Environment.SetEnvironmentVariable("http_proxy", "not a uri");
				Assert.Throws<UriFormatException>(() => NetworkUtils.GetProxyHTTPAddress());

				Environment.SetEnvironmentVariable("http_proxy", null);
				Assert.False(NetworkUtils.IsProxyEnabled());
			}
			finally
			{
				// Restores the variable so later tests and the services connection see the
				// machine's own proxy setting.
				Environment.SetEnvironmentVariable("http_proxy", saved);
			}
		}
	}
}
