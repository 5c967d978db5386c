/*
 * Calls StpPasser's inspector methods directly on hand-built messages, with no channel. It joins
 * the Services collection so SERVICE_TAG already holds ServicesFixture.DeviceTag, which the
 * X-Torritix-STP header must carry.
 */
using System;
using System.Net;
using System.ServiceModel.Channels;
using Torritix.Evrovex.WebApps.Fulfillment.Client;
using Xunit;

namespace Torritix.Evrovex.WebApps.Fulfillment.Tests
{
	[Collection("Services")]
	public class StpPasserTests
	{
		[Fact]
		public void BeforeSendRequestAddsTheDeviceTagAndClientVersion()
		{
			Message request = Message.CreateMessage(MessageVersion.None, "GetEntitlements");
			new StpPasser().BeforeSendRequest(ref request, null);

			var headers = ((HttpRequestMessageProperty)request.Properties[HttpRequestMessageProperty.Name]).Headers;
			Assert.Equal(ServicesFixture.DeviceTag, headers["X-Torritix-STP"]);
			Assert.Equal(typeof(StpPasser).Assembly.GetName().Version.ToString(), headers["X-Torritix-CirrusClientVersion"]);
		}

		[Fact]
		public void AfterReceiveReplyRefusesEveryStatusButOk()
		{
			// Accepted is a success code but still throws, while OK returns normally.
			Assert.Throws<Exception>(() => Receive(HttpStatusCode.Accepted));
			Receive(HttpStatusCode.OK);
		}

		private static void Receive(HttpStatusCode status)
		{
			Message reply = Message.CreateMessage(MessageVersion.None, "reply");
			reply.Properties[HttpResponseMessageProperty.Name] = new HttpResponseMessageProperty { StatusCode = status };
			new StpPasser().AfterReceiveReply(ref reply, null);
		}
	}
}
