/*
 * A client message inspector that adds two identifying headers to every outgoing HTTP request and
 * turns any non-200 reply into an exception.
 */
#region Using directives

using System;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;
using System.ServiceModel;
using System.Net;
using System.Reflection;

#endregion

namespace Torritix.Evrovex.WebApps.Fulfillment.Client
{
	public class StpPasser : IClientMessageInspector
	{
		private static Version _currentVersion = null;

		public void AfterReceiveReply(ref Message reply, object correlationState)
		{
			var response = (HttpResponseMessageProperty)reply.Properties[HttpResponseMessageProperty.Name];
			// Any status other than 200, including other 2xx codes, throws a plain Exception to
			// the caller.
			if (response.StatusCode != HttpStatusCode.OK)
			{
				throw new Exception(string.Format("The service returned unexpected Status Code '{0}'.", response.StatusCode));
			}
		}

		public object BeforeSendRequest(ref Message request, IClientChannel channel)
		{
			HttpRequestMessageProperty prop = null;
			// An existing request property is reused so that headers already set on it are kept.
			// Otherwise a new one is attached.
			if (request.Properties.ContainsKey(HttpRequestMessageProperty.Name))
			{
				prop = (HttpRequestMessageProperty)request.Properties[HttpRequestMessageProperty.Name];
			}
			else
			{
				prop = new HttpRequestMessageProperty();
				request.Properties[HttpRequestMessageProperty.Name] = prop;
			}

		    prop.Headers["X-Torritix-STP"] = ServiceTagWrapper.GetServiceTagPlus();

            try
            {
                // The assembly version is cached in a static field after the first lookup. A
                // failure here only skips the version header, and the request is still sent.
                if ( _currentVersion == null ) 
                    _currentVersion = Assembly.GetExecutingAssembly().GetName().Version;
		    
                prop.Headers["X-Torritix-CirrusClientVersion"] = _currentVersion.ToString();
            }
            catch {}
			return null;
		}

	}
}
