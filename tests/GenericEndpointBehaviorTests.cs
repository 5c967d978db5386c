/*
 * Checks that GenericEndpointBehavior gathers the inspectors added through its static helpers into
 * a single behavior on the endpoint and applies them to the client and dispatch runtimes. A
 * hand-built EndpointDispatcher supplies both runtimes, so no host or channel is opened.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using Torritix.CDA.ClientServices.Contracts;
using Torritix.Evrovex.WebApps.Fulfillment.Client;
using Xunit;

namespace Torritix.Evrovex.WebApps.Fulfillment.Tests
{
	public class GenericEndpointBehaviorTests
	{
		/// <summary>
		/// Does nothing; it implements both inspector interfaces so one instance can be registered
		/// on either side and compared by reference.
		/// </summary>
		private class Inspector : IClientMessageInspector, IDispatchMessageInspector
		{
			public void AfterReceiveReply(ref Message reply, object correlationState) { }
			public object BeforeSendRequest(ref Message request, IClientChannel channel) { return null; }
			public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext) { return null; }
			public void BeforeSendReply(ref Message reply, object correlationState) { }
		}

		[Fact]
		public void InspectorsShareOneBehaviorAndAreInstalledInOrder()
		{
			var endpoint = new ServiceEndpoint(ContractDescription.GetContract(typeof(IClientSupport)));
			Inspector first = new Inspector(), second = new Inspector();
			GenericEndpointBehavior.AddClientMessageInspector(endpoint, first);
			GenericEndpointBehavior.AddClientMessageInspector(endpoint, second);
			GenericEndpointBehavior.AddDispatchMessageInspector(endpoint, second);
			// Three additions leave exactly one behavior, so each helper reuses the behavior
			// already on the endpoint.
			var behavior = Assert.Single(endpoint.Behaviors.FindAll<GenericEndpointBehavior>());

			var dispatcher = new EndpointDispatcher(new EndpointAddress("https://localhost/"), "IClientSupport", "urn:test");
			ClientRuntime clientRuntime = dispatcher.DispatchRuntime.CallbackClientRuntime;
			behavior.ApplyClientBehavior(endpoint, clientRuntime);
			behavior.ApplyDispatchBehavior(endpoint, dispatcher);

			// Client inspectors keep the order they were added, and the dispatch side gets only
			// the one added for it.
			Assert.Equal(new IClientMessageInspector[] { first, second }, clientRuntime.MessageInspectors);
			Assert.Equal(new IDispatchMessageInspector[] { second }, dispatcher.DispatchRuntime.MessageInspectors);
		}
	}
}
