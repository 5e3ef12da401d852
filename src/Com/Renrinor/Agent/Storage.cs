/*
 * Defines the client stub, the server base class and the binding helpers for a key-value storage
 * service with four unary calls (Store, Retrieve, Remove, RetrieveAllKeys) and one
 * server-streaming call (Subscribe). Each call is described by a static Method object that pairs
 * the service name and a method name with a request marshaller and a response marshaller. Every
 * marshaller shares one serialize helper and one generic deserialize helper. StorageClient turns
 * each call into a CallInvoker invocation, and BindService connects the overridable StorageBase
 * methods to the same Method objects. Static field initializers run in textual order, so the name
 * and marshaller fields must stay above the Method fields that read them, or those fields would
 * capture null.
 */
#pragma warning disable 0414, 1591
#region Designer generated code

using grpc = global::Grpc.Core;

namespace Com.Renrinor.Agent {
  public static class Storage
  {
    /// <summary>
    /// Full method names are this prefix plus each call's short name, so both client and server
    /// must use the same value for calls to match.
    /// </summary>
    static readonly string __ServiceName = "com.renrinor.agent.Storage";

    /// <summary>
    /// Takes the buffer path when the message supports it: the exact size is declared first, then
    /// the message is written straight into the context's writer. Otherwise the message is copied
    /// into a byte array. Both paths call Complete once, and the early return keeps the second
    /// Complete from also running.
    /// </summary>
    static void __Helper_SerializeMessage(global::Google.Protobuf.IMessage message, grpc::SerializationContext context)
    {
      if (message is global::Google.Protobuf.IBufferMessage)
      {
        // The length has to be set before writing so the context can size its buffer for
        // CalculateSize bytes.
        context.SetPayloadLength(message.CalculateSize());
        global::Google.Protobuf.MessageExtensions.WriteTo(message, context.GetBufferWriter());
        context.Complete();
        return;
      }
      // This fallback allocates a full byte array of the encoded message and hands it over in one
      // call.
      context.Complete(global::Google.Protobuf.MessageExtensions.ToByteArray(message));
    }

    /// <summary>
    /// A static field of a generic class is computed once for each T on first use, so the
    /// reflection check does not run on every message.
    /// </summary>
    static class __Helper_MessageCache<T>
    {
      /// <summary>
      /// True when T implements IBufferMessage, which selects the no-copy parse below.
      /// </summary>
      public static readonly bool IsBufferMessage = global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Google.Protobuf.IBufferMessage)).IsAssignableFrom(typeof(T));
    }

    /// <summary>
    /// Parses from the payload as a ReadOnlySequence when T supports buffer parsing, and otherwise
    /// from a freshly copied byte array of the payload.
    /// </summary>
    static T __Helper_DeserializeMessage<T>(grpc::DeserializationContext context, global::Google.Protobuf.MessageParser<T> parser) where T : global::Google.Protobuf.IMessage<T>
    {
      if (__Helper_MessageCache<T>.IsBufferMessage)
      {
        return parser.ParseFrom(context.PayloadAsReadOnlySequence());
      }
      return parser.ParseFrom(context.PayloadAsNewBuffer());
    }

    /// <summary>
    /// KeyValue is the request of Store and the response of Retrieve, so this one marshaller serves
    /// both directions.
    /// </summary>
    static readonly grpc::Marshaller<global::Com.Renrinor.Agent.KeyValue> __Marshaller_com_renrinor_agent_KeyValue = grpc::Marshallers.Create(__Helper_SerializeMessage, x => __Helper_DeserializeMessage(x, global::Com.Renrinor.Agent.KeyValue.Parser));
    static readonly grpc::Marshaller<global::Com.Renrinor.Agent.StoreKeyResponse> __Marshaller_com_renrinor_agent_StoreKeyResponse = grpc::Marshallers.Create(__Helper_SerializeMessage, x => __Helper_DeserializeMessage(x, global::Com.Renrinor.Agent.StoreKeyResponse.Parser));
    /// <summary>
    /// Key is the request type of both Retrieve and Remove.
    /// </summary>
    static readonly grpc::Marshaller<global::Com.Renrinor.Agent.Key> __Marshaller_com_renrinor_agent_Key = grpc::Marshallers.Create(__Helper_SerializeMessage, x => __Helper_DeserializeMessage(x, global::Com.Renrinor.Agent.Key.Parser));
    static readonly grpc::Marshaller<global::Com.Renrinor.Agent.RemoveKeyResponse> __Marshaller_com_renrinor_agent_RemoveKeyResponse = grpc::Marshallers.Create(__Helper_SerializeMessage, x => __Helper_DeserializeMessage(x, global::Com.Renrinor.Agent.RemoveKeyResponse.Parser));
    static readonly grpc::Marshaller<global::Com.Renrinor.Agent.RetrieveAllKeysRequest> __Marshaller_com_renrinor_agent_RetrieveAllKeysRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, x => __Helper_DeserializeMessage(x, global::Com.Renrinor.Agent.RetrieveAllKeysRequest.Parser));
    static readonly grpc::Marshaller<global::Com.Renrinor.Agent.KeyList> __Marshaller_com_renrinor_agent_KeyList = grpc::Marshallers.Create(__Helper_SerializeMessage, x => __Helper_DeserializeMessage(x, global::Com.Renrinor.Agent.KeyList.Parser));
    static readonly grpc::Marshaller<global::Com.Renrinor.Agent.StorageSubscription> __Marshaller_com_renrinor_agent_StorageSubscription = grpc::Marshallers.Create(__Helper_SerializeMessage, x => __Helper_DeserializeMessage(x, global::Com.Renrinor.Agent.StorageSubscription.Parser));
    static readonly grpc::Marshaller<global::Com.Renrinor.Agent.StorageEvent> __Marshaller_com_renrinor_agent_StorageEvent = grpc::Marshallers.Create(__Helper_SerializeMessage, x => __Helper_DeserializeMessage(x, global::Com.Renrinor.Agent.StorageEvent.Parser));

    /// <summary>
    /// Unary call: one KeyValue in, one StoreKeyResponse out.
    /// </summary>
    static readonly grpc::Method<global::Com.Renrinor.Agent.KeyValue, global::Com.Renrinor.Agent.StoreKeyResponse> __Method_Store = new grpc::Method<global::Com.Renrinor.Agent.KeyValue, global::Com.Renrinor.Agent.StoreKeyResponse>(
        grpc::MethodType.Unary,
        __ServiceName,
        "Store",
        __Marshaller_com_renrinor_agent_KeyValue,
        __Marshaller_com_renrinor_agent_StoreKeyResponse);

    /// <summary>
    /// Takes a Key and answers with a full KeyValue.
    /// </summary>
    static readonly grpc::Method<global::Com.Renrinor.Agent.Key, global::Com.Renrinor.Agent.KeyValue> __Method_Retrieve = new grpc::Method<global::Com.Renrinor.Agent.Key, global::Com.Renrinor.Agent.KeyValue>(
        grpc::MethodType.Unary,
        __ServiceName,
        "Retrieve",
        __Marshaller_com_renrinor_agent_Key,
        __Marshaller_com_renrinor_agent_KeyValue);

    static readonly grpc::Method<global::Com.Renrinor.Agent.Key, global::Com.Renrinor.Agent.RemoveKeyResponse> __Method_Remove = new grpc::Method<global::Com.Renrinor.Agent.Key, global::Com.Renrinor.Agent.RemoveKeyResponse>(
        grpc::MethodType.Unary,
        __ServiceName,
        "Remove",
        __Marshaller_com_renrinor_agent_Key,
        __Marshaller_com_renrinor_agent_RemoveKeyResponse);

    /// <summary>
    /// Takes an empty-shaped request message and answers with the whole KeyList in one response.
    /// </summary>
    static readonly grpc::Method<global::Com.Renrinor.Agent.RetrieveAllKeysRequest, global::Com.Renrinor.Agent.KeyList> __Method_RetrieveAllKeys = new grpc::Method<global::Com.Renrinor.Agent.RetrieveAllKeysRequest, global::Com.Renrinor.Agent.KeyList>(
        grpc::MethodType.Unary,
        __ServiceName,
        "RetrieveAllKeys",
        __Marshaller_com_renrinor_agent_RetrieveAllKeysRequest,
        __Marshaller_com_renrinor_agent_KeyList);

    /// <summary>
    /// Server streaming: the client sends one StorageSubscription and then reads any number of
    /// StorageEvent messages until the server ends the stream or the call is cancelled.
    /// </summary>
    static readonly grpc::Method<global::Com.Renrinor.Agent.StorageSubscription, global::Com.Renrinor.Agent.StorageEvent> __Method_Subscribe = new grpc::Method<global::Com.Renrinor.Agent.StorageSubscription, global::Com.Renrinor.Agent.StorageEvent>(
        grpc::MethodType.ServerStreaming,
        __ServiceName,
        "Subscribe",
        __Marshaller_com_renrinor_agent_StorageSubscription,
        __Marshaller_com_renrinor_agent_StorageEvent);

    /// <summary>Service descriptor</summary>
    public static global::Google.Protobuf.Reflection.ServiceDescriptor Descriptor
    {
      // Depends on the position of this service in the SidecarReflection descriptor's service
      // list; if that list changes order, index 3 names a different service.
      get { return global::Com.Renrinor.Agent.SidecarReflection.Descriptor.Services[3]; }
    }

    /// <summary>Base class for server-side implementations of Storage</summary>
    [grpc::BindServiceMethod(typeof(Storage), "BindService")]
    public abstract class StorageBase
    {
      /// <summary>
      /// Every default body fails with StatusCode.Unimplemented, so a subclass overrides only the
      /// calls it supports, and clients calling the rest get that status back.
      /// </summary>
      public virtual global::System.Threading.Tasks.Task<global::Com.Renrinor.Agent.StoreKeyResponse> Store(global::Com.Renrinor.Agent.KeyValue request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      public virtual global::System.Threading.Tasks.Task<global::Com.Renrinor.Agent.KeyValue> Retrieve(global::Com.Renrinor.Agent.Key request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      public virtual global::System.Threading.Tasks.Task<global::Com.Renrinor.Agent.RemoveKeyResponse> Remove(global::Com.Renrinor.Agent.Key request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      public virtual global::System.Threading.Tasks.Task<global::Com.Renrinor.Agent.KeyList> RetrieveAllKeys(global::Com.Renrinor.Agent.RetrieveAllKeysRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      /// <summary>
      /// Returns a plain Task rather than a response; the implementation pushes events through
      /// responseStream, and the call ends when the returned Task completes.
      /// </summary>
      public virtual global::System.Threading.Tasks.Task Subscribe(global::Com.Renrinor.Agent.StorageSubscription request, grpc::IServerStreamWriter<global::Com.Renrinor.Agent.StorageEvent> responseStream, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

    }

    /// <summary>Client for Storage</summary>
    public class StorageClient : grpc::ClientBase<StorageClient>
    {
      /// <summary>Creates a new client for Storage</summary>
      /// <param name="channel">The channel to use to make remote calls.</param>
      public StorageClient(grpc::ChannelBase channel) : base(channel)
      {
      }
      /// <summary>Creates a new client for Storage that uses a custom <c>CallInvoker</c>.</summary>
      /// <param name="callInvoker">The callInvoker to use to make remote calls.</param>
      public StorageClient(grpc::CallInvoker callInvoker) : base(callInvoker)
      {
      }
      /// <summary>Protected parameterless constructor to allow creation of test doubles.</summary>
      protected StorageClient() : base()
      {
      }
      /// <summary>Protected constructor to allow creation of configured clients.</summary>
      /// <param name="configuration">The client configuration.</param>
      protected StorageClient(ClientBaseConfiguration configuration) : base(configuration)
      {
      }

      /// <summary>
      /// Packs headers, deadline and cancellation token into CallOptions and forwards to the
      /// overload below; a null deadline sets no deadline.
      /// </summary>
      public virtual global::Com.Renrinor.Agent.StoreKeyResponse Store(global::Com.Renrinor.Agent.KeyValue request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return Store(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual global::Com.Renrinor.Agent.StoreKeyResponse Store(global::Com.Renrinor.Agent.KeyValue request, grpc::CallOptions options)
      {
        // Blocks the calling thread until the response arrives, and throws RpcException when the
        // call ends with a non-OK status. The null argument is the host, so the channel's default
        // is used.
        return CallInvoker.BlockingUnaryCall(__Method_Store, null, options, request);
      }
      /// <summary>
      /// The Async variants return at once; the response and any RpcException surface when
      /// ResponseAsync is awaited.
      /// </summary>
      public virtual grpc::AsyncUnaryCall<global::Com.Renrinor.Agent.StoreKeyResponse> StoreAsync(global::Com.Renrinor.Agent.KeyValue request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return StoreAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual grpc::AsyncUnaryCall<global::Com.Renrinor.Agent.StoreKeyResponse> StoreAsync(global::Com.Renrinor.Agent.KeyValue request, grpc::CallOptions options)
      {
        // Same Method object as the blocking form, so both paths share marshalling and the full
        // method name.
        return CallInvoker.AsyncUnaryCall(__Method_Store, null, options, request);
      }
      public virtual global::Com.Renrinor.Agent.KeyValue Retrieve(global::Com.Renrinor.Agent.Key request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return Retrieve(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual global::Com.Renrinor.Agent.KeyValue Retrieve(global::Com.Renrinor.Agent.Key request, grpc::CallOptions options)
      {
        return CallInvoker.BlockingUnaryCall(__Method_Retrieve, null, options, request);
      }
      public virtual grpc::AsyncUnaryCall<global::Com.Renrinor.Agent.KeyValue> RetrieveAsync(global::Com.Renrinor.Agent.Key request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return RetrieveAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual grpc::AsyncUnaryCall<global::Com.Renrinor.Agent.KeyValue> RetrieveAsync(global::Com.Renrinor.Agent.Key request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncUnaryCall(__Method_Retrieve, null, options, request);
      }
      public virtual global::Com.Renrinor.Agent.RemoveKeyResponse Remove(global::Com.Renrinor.Agent.Key request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return Remove(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual global::Com.Renrinor.Agent.RemoveKeyResponse Remove(global::Com.Renrinor.Agent.Key request, grpc::CallOptions options)
      {
        return CallInvoker.BlockingUnaryCall(__Method_Remove, null, options, request);
      }
      public virtual grpc::AsyncUnaryCall<global::Com.Renrinor.Agent.RemoveKeyResponse> RemoveAsync(global::Com.Renrinor.Agent.Key request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return RemoveAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual grpc::AsyncUnaryCall<global::Com.Renrinor.Agent.RemoveKeyResponse> RemoveAsync(global::Com.Renrinor.Agent.Key request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncUnaryCall(__Method_Remove, null, options, request);
      }
      public virtual global::Com.Renrinor.Agent.KeyList RetrieveAllKeys(global::Com.Renrinor.Agent.RetrieveAllKeysRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return RetrieveAllKeys(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual global::Com.Renrinor.Agent.KeyList RetrieveAllKeys(global::Com.Renrinor.Agent.RetrieveAllKeysRequest request, grpc::CallOptions options)
      {
        return CallInvoker.BlockingUnaryCall(__Method_RetrieveAllKeys, null, options, request);
      }
      public virtual grpc::AsyncUnaryCall<global::Com.Renrinor.Agent.KeyList> RetrieveAllKeysAsync(global::Com.Renrinor.Agent.RetrieveAllKeysRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return RetrieveAllKeysAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual grpc::AsyncUnaryCall<global::Com.Renrinor.Agent.KeyList> RetrieveAllKeysAsync(global::Com.Renrinor.Agent.RetrieveAllKeysRequest request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncUnaryCall(__Method_RetrieveAllKeys, null, options, request);
      }
      /// <summary>
      /// There is no blocking form for the streaming call; every overload returns a call handle.
      /// </summary>
      public virtual grpc::AsyncServerStreamingCall<global::Com.Renrinor.Agent.StorageEvent> Subscribe(global::Com.Renrinor.Agent.StorageSubscription request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return Subscribe(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual grpc::AsyncServerStreamingCall<global::Com.Renrinor.Agent.StorageEvent> Subscribe(global::Com.Renrinor.Agent.StorageSubscription request, grpc::CallOptions options)
      {
        // The returned handle's ResponseStream yields StorageEvent messages; disposing the handle
        // cancels the call on the server.
        return CallInvoker.AsyncServerStreamingCall(__Method_Subscribe, null, options, request);
      }
      /// <summary>Creates a new instance of client from given <c>ClientBaseConfiguration</c>.</summary>
      protected override StorageClient NewInstance(ClientBaseConfiguration configuration)
      {
        // ClientBase calls this when deriving a configured copy of the client, so the copy keeps
        // the concrete StorageClient type.
        return new StorageClient(configuration);
      }
    }

    /// <summary>Creates service definition that can be registered with a server</summary>
    /// <param name="serviceImpl">An object implementing the server-side handling logic.</param>
    public static grpc::ServerServiceDefinition BindService(StorageBase serviceImpl)
    {
      // Registers all five methods, including those StorageBase leaves at the default, which then
      // answer Unimplemented.
      return grpc::ServerServiceDefinition.CreateBuilder()
          .AddMethod(__Method_Store, serviceImpl.Store)
          .AddMethod(__Method_Retrieve, serviceImpl.Retrieve)
          .AddMethod(__Method_Remove, serviceImpl.Remove)
          .AddMethod(__Method_RetrieveAllKeys, serviceImpl.RetrieveAllKeys)
          .AddMethod(__Method_Subscribe, serviceImpl.Subscribe).Build();
    }

    /// <summary>Register service method with a service binder with or without implementation. Useful when customizing the service binding logic.
    /// Note: this method is part of an experimental API that can change or be removed without any prior notice.</summary>
    /// <param name="serviceBinder">Service methods will be bound by calling <c>AddMethod</c> on this object.</param>
    /// <param name="serviceImpl">An object implementing the server-side handling logic.</param>
    public static void BindService(grpc::ServiceBinderBase serviceBinder, StorageBase serviceImpl)
    {
      // With a null serviceImpl each method is still registered with a null handler, so a binder
      // can record the method descriptors without any implementation attached.
      serviceBinder.AddMethod(__Method_Store, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Com.Renrinor.Agent.KeyValue, global::Com.Renrinor.Agent.StoreKeyResponse>(serviceImpl.Store));
      serviceBinder.AddMethod(__Method_Retrieve, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Com.Renrinor.Agent.Key, global::Com.Renrinor.Agent.KeyValue>(serviceImpl.Retrieve));
      serviceBinder.AddMethod(__Method_Remove, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Com.Renrinor.Agent.Key, global::Com.Renrinor.Agent.RemoveKeyResponse>(serviceImpl.Remove));
      serviceBinder.AddMethod(__Method_RetrieveAllKeys, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Com.Renrinor.Agent.RetrieveAllKeysRequest, global::Com.Renrinor.Agent.KeyList>(serviceImpl.RetrieveAllKeys));
      // Subscribe needs the streaming delegate type because its handler writes to a response
      // stream instead of returning a value.
      serviceBinder.AddMethod(__Method_Subscribe, serviceImpl == null ? null : new grpc::ServerStreamingServerMethod<global::Com.Renrinor.Agent.StorageSubscription, global::Com.Renrinor.Agent.StorageEvent>(serviceImpl.Subscribe));
    }

  }
}
#endregion
