#pragma warning disable 0414, 1591
#region Designer generated code

using grpc = global::Grpc.Core;

namespace Com.Renrinor.Agent {
  public static partial class Messaging
  {
    static readonly string __ServiceName = "com.renrinor.agent.Messaging";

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

    static readonly grpc::Marshaller<global::Com.Renrinor.Agent.BroadcastMessage> __Marshaller_com_renrinor_agent_BroadcastMessage = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.Renrinor.Agent.BroadcastMessage.Parser));
    static readonly grpc::Marshaller<global::Com.Renrinor.Agent.SendMessageResponse> __Marshaller_com_renrinor_agent_SendMessageResponse = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.Renrinor.Agent.SendMessageResponse.Parser));
    static readonly grpc::Marshaller<global::Com.Renrinor.Agent.PrivateMessage> __Marshaller_com_renrinor_agent_PrivateMessage = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.Renrinor.Agent.PrivateMessage.Parser));
    static readonly grpc::Marshaller<global::Com.Renrinor.Agent.MessagingSubscription> __Marshaller_com_renrinor_agent_MessagingSubscription = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.Renrinor.Agent.MessagingSubscription.Parser));
    static readonly grpc::Marshaller<global::Com.Renrinor.Agent.IncomingMessage> __Marshaller_com_renrinor_agent_IncomingMessage = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.Renrinor.Agent.IncomingMessage.Parser));

    static readonly grpc::Method<global::Com.Renrinor.Agent.BroadcastMessage, global::Com.Renrinor.Agent.SendMessageResponse> __Method_SendBroadcastMessage = new grpc::Method<global::Com.Renrinor.Agent.BroadcastMessage, global::Com.Renrinor.Agent.SendMessageResponse>(
        grpc::MethodType.Unary,
        __ServiceName,
        "SendBroadcastMessage",
        __Marshaller_com_renrinor_agent_BroadcastMessage,
        __Marshaller_com_renrinor_agent_SendMessageResponse);

    static readonly grpc::Method<global::Com.Renrinor.Agent.PrivateMessage, global::Com.Renrinor.Agent.SendMessageResponse> __Method_SendDirectMessage = new grpc::Method<global::Com.Renrinor.Agent.PrivateMessage, global::Com.Renrinor.Agent.SendMessageResponse>(
        grpc::MethodType.Unary,
        __ServiceName,
        "SendDirectMessage",
        __Marshaller_com_renrinor_agent_PrivateMessage,
        __Marshaller_com_renrinor_agent_SendMessageResponse);

    static readonly grpc::Method<global::Com.Renrinor.Agent.MessagingSubscription, global::Com.Renrinor.Agent.IncomingMessage> __Method_Subscribe = new grpc::Method<global::Com.Renrinor.Agent.MessagingSubscription, global::Com.Renrinor.Agent.IncomingMessage>(
        grpc::MethodType.ServerStreaming,
        __ServiceName,
        "Subscribe",
        __Marshaller_com_renrinor_agent_MessagingSubscription,
        __Marshaller_com_renrinor_agent_IncomingMessage);

    /// <summary>Service descriptor</summary>
    public static global::Google.Protobuf.Reflection.ServiceDescriptor Descriptor
    {
      get { return global::Com.Renrinor.Agent.SidecarReflection.Descriptor.Services[1]; }
    }

    /// <summary>Base class for server-side implementations of Messaging</summary>
    [grpc::BindServiceMethod(typeof(Messaging), "BindService")]
    public abstract partial class MessagingBase
    {
      public virtual global::System.Threading.Tasks.Task<global::Com.Renrinor.Agent.SendMessageResponse> SendBroadcastMessage(global::Com.Renrinor.Agent.BroadcastMessage request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      public virtual global::System.Threading.Tasks.Task<global::Com.Renrinor.Agent.SendMessageResponse> SendDirectMessage(global::Com.Renrinor.Agent.PrivateMessage request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      public virtual global::System.Threading.Tasks.Task Subscribe(global::Com.Renrinor.Agent.MessagingSubscription request, grpc::IServerStreamWriter<global::Com.Renrinor.Agent.IncomingMessage> responseStream, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

    }

    /// <summary>Client for Messaging</summary>
    public partial class MessagingClient : grpc::ClientBase<MessagingClient>
    {
      /// <summary>Creates a new client for Messaging</summary>
      /// <param name="channel">The channel to use to make remote calls.</param>
      public MessagingClient(grpc::ChannelBase channel) : base(channel)
      {
      }
      /// <summary>Creates a new client for Messaging that uses a custom <c>CallInvoker</c>.</summary>
      /// <param name="callInvoker">The callInvoker to use to make remote calls.</param>
      public MessagingClient(grpc::CallInvoker callInvoker) : base(callInvoker)
      {
      }
      /// <summary>Protected parameterless constructor to allow creation of test doubles.</summary>
      protected MessagingClient() : base()
      {
      }
      /// <summary>Protected constructor to allow creation of configured clients.</summary>
      /// <param name="configuration">The client configuration.</param>
      protected MessagingClient(ClientBaseConfiguration configuration) : base(configuration)
      {
      }

      public virtual global::Com.Renrinor.Agent.SendMessageResponse SendBroadcastMessage(global::Com.Renrinor.Agent.BroadcastMessage request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return SendBroadcastMessage(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual global::Com.Renrinor.Agent.SendMessageResponse SendBroadcastMessage(global::Com.Renrinor.Agent.BroadcastMessage request, grpc::CallOptions options)
      {
        return CallInvoker.BlockingUnaryCall(__Method_SendBroadcastMessage, null, options, request);
      }
      public virtual grpc::AsyncUnaryCall<global::Com.Renrinor.Agent.SendMessageResponse> SendBroadcastMessageAsync(global::Com.Renrinor.Agent.BroadcastMessage request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return SendBroadcastMessageAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual grpc::AsyncUnaryCall<global::Com.Renrinor.Agent.SendMessageResponse> SendBroadcastMessageAsync(global::Com.Renrinor.Agent.BroadcastMessage request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncUnaryCall(__Method_SendBroadcastMessage, null, options, request);
      }
      public virtual global::Com.Renrinor.Agent.SendMessageResponse SendDirectMessage(global::Com.Renrinor.Agent.PrivateMessage request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return SendDirectMessage(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual global::Com.Renrinor.Agent.SendMessageResponse SendDirectMessage(global::Com.Renrinor.Agent.PrivateMessage request, grpc::CallOptions options)
      {
        return CallInvoker.BlockingUnaryCall(__Method_SendDirectMessage, null, options, request);
      }
      public virtual grpc::AsyncUnaryCall<global::Com.Renrinor.Agent.SendMessageResponse> SendDirectMessageAsync(global::Com.Renrinor.Agent.PrivateMessage request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return SendDirectMessageAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual grpc::AsyncUnaryCall<global::Com.Renrinor.Agent.SendMessageResponse> SendDirectMessageAsync(global::Com.Renrinor.Agent.PrivateMessage request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncUnaryCall(__Method_SendDirectMessage, null, options, request);
      }
      public virtual grpc::AsyncServerStreamingCall<global::Com.Renrinor.Agent.IncomingMessage> Subscribe(global::Com.Renrinor.Agent.MessagingSubscription request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return Subscribe(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual grpc::AsyncServerStreamingCall<global::Com.Renrinor.Agent.IncomingMessage> Subscribe(global::Com.Renrinor.Agent.MessagingSubscription request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncServerStreamingCall(__Method_Subscribe, null, options, request);
      }
      /// <summary>Creates a new instance of client from given <c>ClientBaseConfiguration</c>.</summary>
      protected override MessagingClient NewInstance(ClientBaseConfiguration configuration)
      {
        return new MessagingClient(configuration);
      }
    }

    /// <summary>Creates service definition that can be registered with a server</summary>
    /// <param name="serviceImpl">An object implementing the server-side handling logic.</param>
    public static grpc::ServerServiceDefinition BindService(MessagingBase serviceImpl)
    {
      return grpc::ServerServiceDefinition.CreateBuilder()
          .AddMethod(__Method_SendBroadcastMessage, serviceImpl.SendBroadcastMessage)
          .AddMethod(__Method_SendDirectMessage, serviceImpl.SendDirectMessage)
          .AddMethod(__Method_Subscribe, serviceImpl.Subscribe).Build();
    }

    /// <summary>Register service method with a service binder with or without implementation. Useful when customizing the service binding logic.
    /// Note: this method is part of an experimental API that can change or be removed without any prior notice.</summary>
    /// <param name="serviceBinder">Service methods will be bound by calling <c>AddMethod</c> on this object.</param>
    /// <param name="serviceImpl">An object implementing the server-side handling logic.</param>
    public static void BindService(grpc::ServiceBinderBase serviceBinder, MessagingBase serviceImpl)
    {
      serviceBinder.AddMethod(__Method_SendBroadcastMessage, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Com.Renrinor.Agent.BroadcastMessage, global::Com.Renrinor.Agent.SendMessageResponse>(serviceImpl.SendBroadcastMessage));
      serviceBinder.AddMethod(__Method_SendDirectMessage, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Com.Renrinor.Agent.PrivateMessage, global::Com.Renrinor.Agent.SendMessageResponse>(serviceImpl.SendDirectMessage));
      serviceBinder.AddMethod(__Method_Subscribe, serviceImpl == null ? null : new grpc::ServerStreamingServerMethod<global::Com.Renrinor.Agent.MessagingSubscription, global::Com.Renrinor.Agent.IncomingMessage>(serviceImpl.Subscribe));
    }

  }
}
#endregion
