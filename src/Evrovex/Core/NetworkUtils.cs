#region Using directives

using System;

#endregion

namespace Torritix.Evrovex.Core
{
	/// <summary>
	/// The machine's HTTP proxy, as named by the http_proxy environment variable.
	/// </summary>
	public static class NetworkUtils
	{
		public static bool IsProxyEnabled()
		{
			return !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("http_proxy"));
		}

		/// <summary>
		/// Throws UriFormatException when the variable does not hold an absolute URI.
		/// </summary>
		public static Uri GetProxyHTTPAddress()
		{
			return new Uri(Environment.GetEnvironmentVariable("http_proxy"));
		}
	}
}
