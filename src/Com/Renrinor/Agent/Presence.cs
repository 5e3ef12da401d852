#pragma warning disable 0414, 1591
#region Designer generated code

using grpc = global::Grpc.Core;

namespace Com.Renrinor.Agent {
  public static partial class Presence
  {
    static readonly string __ServiceName = "com.renrinor.agent.Presence";

    static void __Helper_SerializeMessage(global::Google.Protobuf.IMessage message, grpc::SerializationContext context)
    {
      #if !GRPC_DISABLE_PROTOBUF_BUFFER_SERIALIZATION
      if (message is global::Google.Protobuf.IBufferMessage)
      {
        context.SetPayloadLength(message.CalculateSize());
        global::Google.Protobuf.MessageExtensions.WriteTo(message, context.GetBufferWriter());
        context.Complete();
        return;
      }
      #endif
      context.Complete(global::Google.Protobuf.MessageExtensions.ToByteArray(message));
    }

    static class __Helper_MessageCache<T>
    {
      public static readonly bool IsBufferMessage = global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Google.Protobuf.IBufferMessage)).IsAssignableFrom(typeof(T));
    }

    static T __Helper_DeserializeMessage<T>(grpc::DeserializationContext context, global::Google.Protobuf.MessageParser<T> parser) where T : global::Google.Protobuf.IMessage<T>
    {
      #if !GRPC_DISABLE_PROTOBUF_BUFFER_SERIALIZATION
      if (__Helper_MessageCache<T>.IsBufferMessage)
      {
        return parser.ParseFrom(context.PayloadAsReadOnlySequence());
      }
      #endif
      return parser.ParseFrom(context.PayloadAsNewBuffer());
    }

    static readonly grpc::Marshaller<global::Com.Renrinor.Agent.GetRemoteAgentsRequest> __Marshaller_com_renrinor_agent_GetRemoteAgentsRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.Renrinor.Agent.GetRemoteAgentsRequest.Parser));
    static readonly grpc::Marshaller<global::Com.Renrinor.Agent.AgentList> __Marshaller_com_renrinor_agent_AgentList = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.Renrinor.Agent.AgentList.Parser));
    static readonly grpc::Marshaller<global::Com.Renrinor.Agent.PresenceSubscription> __Marshaller_com_renrinor_agent_PresenceSubscription = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.Renrinor.Agent.PresenceSubscription.Parser));
    static readonly grpc::Marshaller<global::Com.Renrinor.Agent.PresenceEvent> __Marshaller_com_renrinor_agent_PresenceEvent = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.Renrinor.Agent.PresenceEvent.Parser));

    static readonly grpc::Method<global::Com.Renrinor.Agent.GetRemoteAgentsRequest, global::Com.Renrinor.Agent.AgentList> __Method_GetRemoteAgents = new grpc::Method<global::Com.Renrinor.Agent.GetRemoteAgentsRequest, global::Com.Renrinor.Agent.AgentList>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetRemoteAgents",
        __Marshaller_com_renrinor_agent_GetRemoteAgentsRequest,
        __Marshaller_com_renrinor_agent_AgentList);

    static readonly grpc::Method<global::Com.Renrinor.Agent.PresenceSubscription, global::Com.Renrinor.Agent.PresenceEvent> __Method_Subscribe = new grpc::Method<global::Com.Renrinor.Agent.PresenceSubscription, global::Com.Renrinor.Agent.PresenceEvent>(
        grpc::MethodType.ServerStreaming,
        __ServiceName,
        "Subscribe",
        __Marshaller_com_renrinor_agent_PresenceSubscription,
        __Marshaller_com_renrinor_agent_PresenceEvent);

    /// <summary>Service descriptor</summary>
    public static global::Google.Protobuf.Reflection.ServiceDescriptor Descriptor
    {
      get { return global::Com.Renrinor.Agent.SidecarReflection.Descriptor.Services[2]; }
    }

    /// <summary>Base class for server-side implementations of Presence</summary>
    [grpc::BindServiceMethod(typeof(Presence), "BindService")]
    public abstract partial class PresenceBase
    {
      public virtual global::System.Threading.Tasks.Task<global::Com.Renrinor.Agent.AgentList> GetRemoteAgents(global::Com.Renrinor.Agent.GetRemoteAgentsRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      public virtual global::System.Threading.Tasks.Task Subscribe(global::Com.Renrinor.Agent.PresenceSubscription request, grpc::IServerStreamWriter<global::Com.Renrinor.Agent.PresenceEvent> responseStream, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

    }

    /// <summary>Client for Presence</summary>
    public partial class PresenceClient : grpc::ClientBase<PresenceClient>
    {
      /// <summary>Creates a new client for Presence</summary>
      /// <param name="channel">The channel to use to make remote calls.</param>
      public PresenceClient(grpc::ChannelBase channel) : base(channel)
      {
      }
      /// <summary>Creates a new client for Presence that uses a custom <c>CallInvoker</c>.</summary>
      /// <param name="callInvoker">The callInvoker to use to make remote calls.</param>
      public PresenceClient(grpc::CallInvoker callInvoker) : base(callInvoker)
      {
      }
      /// <summary>Protected parameterless constructor to allow creation of test doubles.</summary>
      protected PresenceClient() : base()
      {
      }
      /// <summary>Protected constructor to allow creation of configured clients.</summary>
      /// <param name="configuration">The client configuration.</param>
      protected PresenceClient(ClientBaseConfiguration configuration) : base(configuration)
      {
      }

      public virtual global::Com.Renrinor.Agent.AgentList GetRemoteAgents(global::Com.Renrinor.Agent.GetRemoteAgentsRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return GetRemoteAgents(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual global::Com.Renrinor.Agent.AgentList GetRemoteAgents(global::Com.Renrinor.Agent.GetRemoteAgentsRequest request, grpc::CallOptions options)
      {
        return CallInvoker.BlockingUnaryCall(__Method_GetRemoteAgents, null, options, request);
      }
      public virtual grpc::AsyncUnaryCall<global::Com.Renrinor.Agent.AgentList> GetRemoteAgentsAsync(global::Com.Renrinor.Agent.GetRemoteAgentsRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return GetRemoteAgentsAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual grpc::AsyncUnaryCall<global::Com.Renrinor.Agent.AgentList> GetRemoteAgentsAsync(global::Com.Renrinor.Agent.GetRemoteAgentsRequest request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncUnaryCall(__Method_GetRemoteAgents, null, options, request);
      }
      public virtual grpc::AsyncServerStreamingCall<global::Com.Renrinor.Agent.PresenceEvent> Subscribe(global::Com.Renrinor.Agent.PresenceSubscription request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return Subscribe(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual grpc::AsyncServerStreamingCall<global::Com.Renrinor.Agent.PresenceEvent> Subscribe(global::Com.Renrinor.Agent.PresenceSubscription request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncServerStreamingCall(__Method_Subscribe, null, options, request);
      }
      /// <summary>Creates a new instance of client from given <c>ClientBaseConfiguration</c>.</summary>
      protected override PresenceClient NewInstance(ClientBaseConfiguration configuration)
      {
        return new PresenceClient(configuration);
      }
    }

    /// <summary>Creates service definition that can be registered with a server</summary>
    /// <param name="serviceImpl">An object implementing the server-side handling logic.</param>
    public static grpc::ServerServiceDefinition BindService(PresenceBase serviceImpl)
    {
      return grpc::ServerServiceDefinition.CreateBuilder()
          .AddMethod(__Method_GetRemoteAgents, serviceImpl.GetRemoteAgents)
          .AddMethod(__Method_Subscribe, serviceImpl.Subscribe).Build();
    }

    /// <summary>Register service method with a service binder with or without implementation. Useful when customizing the service binding logic.
    /// Note: this method is part of an experimental API that can change or be removed without any prior notice.</summary>
    /// <param name="serviceBinder">Service methods will be bound by calling <c>AddMethod</c> on this object.</param>
    /// <param name="serviceImpl">An object implementing the server-side handling logic.</param>
    public static void BindService(grpc::ServiceBinderBase serviceBinder, PresenceBase serviceImpl)
    {
      serviceBinder.AddMethod(__Method_GetRemoteAgents, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Com.Renrinor.Agent.GetRemoteAgentsRequest, global::Com.Renrinor.Agent.AgentList>(serviceImpl.GetRemoteAgents));
      serviceBinder.AddMethod(__Method_Subscribe, serviceImpl == null ? null : new grpc::ServerStreamingServerMethod<global::Com.Renrinor.Agent.PresenceSubscription, global::Com.Renrinor.Agent.PresenceEvent>(serviceImpl.Subscribe));
    }

  }
}
#endregion
