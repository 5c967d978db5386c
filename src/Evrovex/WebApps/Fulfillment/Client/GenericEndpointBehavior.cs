/*
 * Collects client and dispatch message inspectors on a single behavior per endpoint and adds them
 * to the runtime when WCF applies endpoint behaviors. The static helpers find or create that
 * behavior, so repeated calls on one endpoint append to the same lists. Inspectors added after the
 * runtime is built are not copied into it.
 */
#region Using directives

using System.Collections.Generic;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

#endregion

namespace Torritix.Evrovex.WebApps.Fulfillment.Client
{
	public class GenericEndpointBehavior : IEndpointBehavior
	{
		public List<IClientMessageInspector> ClientMessageInspector { get; set; }
		public List<IDispatchMessageInspector> DisplatchMessageInspector { get; set; }

		public static GenericEndpointBehavior FindEndpoint(ServiceEndpoint endpoint)
		{
			// Find returns null when no such behavior is attached. The first call on an endpoint
			// therefore attaches a new behavior, and later calls reuse it.
			GenericEndpointBehavior behavior = endpoint.Behaviors.Find<GenericEndpointBehavior>();
			if (behavior == null)
			{
				behavior = new GenericEndpointBehavior();
				endpoint.Behaviors.Add(behavior);
			}

			return behavior;
		}
		public static void AddClientMessageInspector(ServiceEndpoint endpoint, IClientMessageInspector inspector)
		{
			GenericEndpointBehavior behavior = FindEndpoint(endpoint);
			behavior.ClientMessageInspector.Add(inspector);
		}

		public static void AddDispatchMessageInspector(ServiceEndpoint endpoint, IDispatchMessageInspector inspector)
		{
			GenericEndpointBehavior behavior = FindEndpoint(endpoint);
			behavior.DisplatchMessageInspector.Add(inspector);
		}

		public GenericEndpointBehavior()
			: base()
		{
			ClientMessageInspector = new List<IClientMessageInspector>();
			DisplatchMessageInspector = new List<IDispatchMessageInspector>();
		}


		public void Validate(ServiceEndpoint endpoint)
		{
			return;
		}


		public void AddBindingParameters(ServiceEndpoint endpoint, System.ServiceModel.Channels.BindingParameterCollection bindingParameters)
		{
			return;
		}

		public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
		{
			foreach (var inspector in DisplatchMessageInspector)
			{
				endpointDispatcher.DispatchRuntime.MessageInspectors.Add(inspector);
			}
		}

		public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
		{
			// Inspectors are added in list order, which is the order in which they were
			// registered.
			foreach (var inspector in ClientMessageInspector)
			{
				clientRuntime.MessageInspectors.Add(inspector);
			}
		}
	}
}
