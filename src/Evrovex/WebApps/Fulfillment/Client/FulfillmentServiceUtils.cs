/*
 * Builds the client's connection to the fulfillment web services and parses its configuration XML.
 * The static constructor reads the device id once from the native service tag call.
 * CreateConnection then returns an injected connection if one is set. Otherwise it builds four
 * REST channels, each through CreateWebService with transport security, basic credentials, an
 * optional proxy and the header-adding message inspector. It wraps those channels with the device
 * id in one connection object.
 */
#region Using directives

using System;
using System.Configuration;
using System.IO;
using System.Xml;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using Torritix.Evrovex.Core;
using log4net;
using Torritix.CDA.Entitlement.Contracts;
using Torritix.CDA.DigitalFulfillment.Contracts;
using Torritix.CDA.ClientServices.Contracts;

#endregion

namespace Torritix.Evrovex.WebApps.Fulfillment.Client
{
	public class FulfillmentServiceUtils
	{
		private static readonly ILog Log = Logging.GetWinServiceLogger();

		private static string _deviceID;
		/// <summary>
		/// When this is set, CreateConnection returns this instance instead of building channels.
		/// Setting it back to null restores real channels.
		/// </summary>
		private static IFulfillmentConnection _fakeFulfillmentConnection;

		public static AppConfig GetAppConfigFromXml(string xml)
		{
			// Null or empty XML gives null instead of a serializer error. Malformed XML still
			// throws from ReadObject.
			if (string.IsNullOrEmpty(xml))
				return null;
			using (XmlTextReader reader = new XmlTextReader(new StringReader(xml)))
			{
				DataContractSerializer serializer = new DataContractSerializer(typeof(AppConfig));
				return (AppConfig)serializer.ReadObject(reader);
			}
		}

		static FulfillmentServiceUtils()
		{
			// post constructor so logger is set correctly
			InitializeServiceTag();
		}

		public static void SetFakeFulfillmentConnection(IFulfillmentConnection connection)
		{
			_fakeFulfillmentConnection = connection;
		}

		public static IFulfillmentConnection CreateConnection()
		{
			if (_fakeFulfillmentConnection != null)
				return _fakeFulfillmentConnection;

			// The ?? operator falls back to the built-in URL only when the ServicesUrl setting is
			// absent. An empty value is used as it is.
			string servicesUrl = ConfigurationManager.AppSettings["ServicesUrl"] ?? "https://services.example/";
			Log.DebugFormat("Connecting to Services URL: {0}", servicesUrl);
			return CreateConnection(servicesUrl);

		}

		public static T CreateWebService<T>(string host, string servicePath) where T : class
		{
			WebHttpBinding binding = new WebHttpBinding(WebHttpSecurityMode.Transport);
			binding.MaxReceivedMessageSize = Constants.BindingMaxBufferSize;

			// Proxy lookup failures are only logged. The binding keeps its default proxy settings,
			// so creating the connection does not fail on them.
			if (NetworkUtils.IsProxyEnabled())
			{
				try
				{
					Uri proxyUri = NetworkUtils.GetProxyHTTPAddress();
					if (proxyUri != null)
					{
						binding.UseDefaultWebProxy = false;
						binding.ProxyAddress = proxyUri;
						Log.InfoFormat("Using proxy server: {0}", proxyUri);
					}
				}
				catch (Exception ex)
				{
					Log.ErrorFormat("Not using proxy due to error: {0}", ex.Message);
				}
			}

			binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Basic;
			var channelFactory = new WebChannelFactory<T>(binding, new Uri(host + servicePath));
			channelFactory.Credentials.UserName.UserName = "<service-user>";
			channelFactory.Credentials.UserName.Password = "<service-password>";

			// The inspector is registered before CreateChannel so that it is in place when the
			// factory builds its client runtime.
			GenericEndpointBehavior.AddClientMessageInspector(channelFactory.Endpoint, new StpPasser());

			return channelFactory.CreateChannel();
		}

		private static IFulfillmentConnection CreateConnection(string uri)
		{
			// The URI is joined to each path by plain concatenation, so it needs a trailing slash.
			// The logging channel shares the client service path plus a Logging/ suffix.
			var entitlement = FulfillmentServiceUtils.CreateWebService<IDEEExternalServices>(uri, "DEEServices/DEE.svc/");
			var digitalFulfillment = FulfillmentServiceUtils.CreateWebService<IDFEExternal>(uri, "DFEServices/DFE.svc/");
			var clientSupport = FulfillmentServiceUtils.CreateWebService<IClientSupport>(uri, "ClientServices/Client.svc/");
			var logging = FulfillmentServiceUtils.CreateWebService<ILoggingService>(uri, "ClientServices/Client.svc/Logging/");

			return new TorritixItServicesConnection(_deviceID)
			{
				ClientChannel = clientSupport,
				EntitlementChannel = entitlement,
				FulfillmentChannel = digitalFulfillment,
				LoggingChannel = logging
			};
		}

		private static void InitializeServiceTag()
		{
			try
			{
				// Only PlatformNotSupportedException is caught, and it leads to a fixed
				// placeholder id. Any other exception escapes the static constructor and leaves
				// the type unusable.
				_deviceID = ServiceTagWrapper.GetServiceTag();
			}
			catch (PlatformNotSupportedException ex)
			{
				Log.Fatal("Apparently we're using Windows XP", ex);
				_deviceID = "FAKE!";
			}
		}

	}
}
