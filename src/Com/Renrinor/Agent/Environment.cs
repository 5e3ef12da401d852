#pragma warning disable 0414, 1591
#region Designer generated code

using grpc = global::Grpc.Core;

namespace Com.Renrinor.Agent {
  public static partial class Environment
  {
    static readonly string __ServiceName = "com.renrinor.agent.Environment";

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

    static readonly grpc::Marshaller<global::Com.Renrinor.Agent.HeartBeatRequest> __Marshaller_com_renrinor_agent_HeartBeatRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.Renrinor.Agent.HeartBeatRequest.Parser));
    static readonly grpc::Marshaller<global::Com.Renrinor.Agent.HeartBeatResponse> __Marshaller_com_renrinor_agent_HeartBeatResponse = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.Renrinor.Agent.HeartBeatResponse.Parser));

    static readonly grpc::Method<global::Com.Renrinor.Agent.HeartBeatRequest, global::Com.Renrinor.Agent.HeartBeatResponse> __Method_HeartBeat = new grpc::Method<global::Com.Renrinor.Agent.HeartBeatRequest, global::Com.Renrinor.Agent.HeartBeatResponse>(
        grpc::MethodType.ServerStreaming,
        __ServiceName,
        "HeartBeat",
        __Marshaller_com_renrinor_agent_HeartBeatRequest,
        __Marshaller_com_renrinor_agent_HeartBeatResponse);

    /// <summary>Service descriptor</summary>
    public static global::Google.Protobuf.Reflection.ServiceDescriptor Descriptor
    {
      get { return global::Com.Renrinor.Agent.SidecarReflection.Descriptor.Services[0]; }
    }

    /// <summary>Base class for server-side implementations of Environment</summary>
    [grpc::BindServiceMethod(typeof(Environment), "BindService")]
    public abstract partial class EnvironmentBase
    {
      public virtual global::System.Threading.Tasks.Task HeartBeat(global::Com.Renrinor.Agent.HeartBeatRequest request, grpc::IServerStreamWriter<global::Com.Renrinor.Agent.HeartBeatResponse> responseStream, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

    }

    /// <summary>Client for Environment</summary>
    public partial class EnvironmentClient : grpc::ClientBase<EnvironmentClient>
    {
      /// <summary>Creates a new client for Environment</summary>
      /// <param name="channel">The channel to use to make remote calls.</param>
      public EnvironmentClient(grpc::ChannelBase channel) : base(channel)
      {
      }
      /// <summary>Creates a new client for Environment that uses a custom <c>CallInvoker</c>.</summary>
      /// <param name="callInvoker">The callInvoker to use to make remote calls.</param>
      public EnvironmentClient(grpc::CallInvoker callInvoker) : base(callInvoker)
      {
      }
      /// <summary>Protected parameterless constructor to allow creation of test doubles.</summary>
      protected EnvironmentClient() : base()
      {
      }
      /// <summary>Protected constructor to allow creation of configured clients.</summary>
      /// <param name="configuration">The client configuration.</param>
      protected EnvironmentClient(ClientBaseConfiguration configuration) : base(configuration)
      {
      }

      public virtual grpc::AsyncServerStreamingCall<global::Com.Renrinor.Agent.HeartBeatResponse> HeartBeat(global::Com.Renrinor.Agent.HeartBeatRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return HeartBeat(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual grpc::AsyncServerStreamingCall<global::Com.Renrinor.Agent.HeartBeatResponse> HeartBeat(global::Com.Renrinor.Agent.HeartBeatRequest request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncServerStreamingCall(__Method_HeartBeat, null, options, request);
      }
      /// <summary>Creates a new instance of client from given <c>ClientBaseConfiguration</c>.</summary>
      protected override EnvironmentClient NewInstance(ClientBaseConfiguration configuration)
      {
        return new EnvironmentClient(configuration);
      }
    }

    /// <summary>Creates service definition that can be registered with a server</summary>
    /// <param name="serviceImpl">An object implementing the server-side handling logic.</param>
    public static grpc::ServerServiceDefinition BindService(EnvironmentBase serviceImpl)
    {
      return grpc::ServerServiceDefinition.CreateBuilder()
          .AddMethod(__Method_HeartBeat, serviceImpl.HeartBeat).Build();
    }

    /// <summary>Register service method with a service binder with or without implementation. Useful when customizing the service binding logic.
    /// Note: this method is part of an experimental API that can change or be removed without any prior notice.</summary>
    /// <param name="serviceBinder">Service methods will be bound by calling <c>AddMethod</c> on this object.</param>
    /// <param name="serviceImpl">An object implementing the server-side handling logic.</param>
    public static void BindService(grpc::ServiceBinderBase serviceBinder, EnvironmentBase serviceImpl)
    {
      serviceBinder.AddMethod(__Method_HeartBeat, serviceImpl == null ? null : new grpc::ServerStreamingServerMethod<global::Com.Renrinor.Agent.HeartBeatRequest, global::Com.Renrinor.Agent.HeartBeatResponse>(serviceImpl.HeartBeat));
    }

  }
}
#endregion
