/*
 * Wraps the sidecar's storage gRPC client as a key-value store whose keys can be tied to an agent
 * id. store, retrieve, remove and retrieveAllKeys are blocking unary calls, while
 * SubscribeToStorage opens a server stream and reads it in the background. Each open stream is
 * kept in a list so unsubscribeAll can dispose of them together. Local and wire event types are
 * mapped both ways, and All is the fallback for anything unmatched.
 */
using Com.Renrinor.Agent;
using System.Collections.Generic;
using Grpc.Core;
using Grpc.Core.Utils;
using System.Threading.Tasks;
using System;

namespace StreamingAgentPlugin
{
    public class StorageService
    {
        public enum StorageEventType { All, Write, Remove }
        public delegate void StorageEventHandler(String agentId, String key, String value, StorageEventType type);

        private readonly Storage.StorageClient storageClient;
        /// <summary>
        /// Grows by one per SubscribeToStorage call and is emptied only by unsubscribeAll.
        /// </summary>
        private readonly List<AsyncServerStreamingCall<StorageEvent>> activeStreams = new List<AsyncServerStreamingCall<StorageEvent>>();

        internal StorageService(Channel grpcChannel)
        {
            this.storageClient = new Storage.StorageClient(grpcChannel);
        }

        /// <summary>
        /// Only RpcException becomes false; any other exception still reaches the caller.
        /// </summary>
        public Boolean store(String key, String value, String agentId = null)
        {
            var storeKeyValue = new KeyValue { Key = composeKey(key, agentId), Value = value };
            try
            {
                // !!WARNING!! Do not do BLOCKING calls within a thread that the sidecar client uses.
                storageClient.Store(storeKeyValue);
                return true;
            }
            catch (RpcException)
            {
                return false;
            }
        }

        /// <summary>
        /// Unlike store and remove, an RpcException here is not caught; a null reply or value gives
        /// an empty string.
        /// </summary>
        public String retrieve(String key, String agentId = null)
        {
            // !!WARNING!! Do not do BLOCKING calls within a thread that the sidecar client uses.
            KeyValue value = storageClient.Retrieve(composeKey(key, agentId));
            return value?.Value ?? "";
        }

        public Boolean remove(String key, String agentId = null)
        {
            try
            {
                //!!WARNING!! Do not do BLOCKING calls within a thread that the sidecar client uses.
                storageClient.Remove(composeKey(key, agentId));
                return true;
            }
            catch (RpcException)
            {
                return false;
            }
        }

        /// <summary>
        /// A null agentId leaves Agent unset; an empty string still sets an Agent with an empty id.
        /// </summary>
        private Key composeKey(String keyName, String agentId)
        {
            var key = new Key { Name = keyName };
            if (agentId != null)
                key.Agent = new Com.Renrinor.Agent.Agent { Id = agentId };
            return key;
        }

        public IList<String> retrieveAllKeys(String agentId = null)
        {
            var request = new RetrieveAllKeysRequest();
            if (agentId != null)
                request.Agent = new Com.Renrinor.Agent.Agent { Id = agentId };
            var keyNames = new List<String>();
            // !!WARNING!! Do not do BLOCKING calls within a thread that the sidecar client uses.
            KeyList keyList = storageClient.RetrieveAllKeys(request);

            // If keyList or Keys is null, i < null is false, so the loop is skipped and an empty
            // list is returned.
            for (var i = 0; i < keyList?.Keys?.Count; i++)
            {
                keyNames.Add(keyList.Keys[i].Name);
            }

            return keyNames;
        }

        public void SubscribeToStorage(StorageEventType type, string key, StorageEventHandler handler, String agentId = null)
        {
            var request = new StorageSubscription { Key = composeKey(key, agentId) };
            // Write and Remove map directly; All or any other value is sent as All.
            switch (type)
            {
                case StorageEventType.Write:
                    request.Type = StorageEvent.Types.StorageType.Write;
                    break;
                case StorageEventType.Remove:
                    request.Type = StorageEvent.Types.StorageType.Remove;
                    break;
                default:
                    request.Type = StorageEvent.Types.StorageType.All;
                    break;
            }

            var call = storageClient.Subscribe(request);
            // ForEachAsync reads events in the background and its task is not awaited, so this
            // method returns right after starting the stream.
            call.ResponseStream.ForEachAsync(storageEvent =>
            {
                // Missing fields fall back: the agent and key to the ones passed when subscribing,
                // and the value to an empty string.
                var agent = storageEvent?.KeyValue?.Key?.Agent?.Id;
                var keyName = storageEvent?.KeyValue?.Key?.Name;
                var value = storageEvent?.KeyValue?.Value ?? "";
                var eventType = StorageEventType.All;

                // A null event or an unknown type is reported as All.
                switch (storageEvent?.Type ?? StorageEvent.Types.StorageType.All)
                {
                    case StorageEvent.Types.StorageType.Write:
                        eventType = StorageEventType.Write;
                        break;
                    case StorageEvent.Types.StorageType.Remove:
                        eventType = StorageEventType.Remove;
                        break;
                    default:
                        eventType = StorageEventType.All;
                        break;
                }

                try
                {
                    handler(agent ?? agentId, keyName ?? key, value, eventType);
                }
                catch (Exception)
                {
                    // A handler that throws loses only this event; the read loop goes on.
                }
                return Task.CompletedTask;
            });

            activeStreams.Add(call);
        }

        public void unsubscribeAll()
        {
            foreach (var stream in activeStreams)
            {
                // Disposing a streaming call cancels it if it is still running, which ends its
                // read loop.
                stream.Dispose();
            }

            activeStreams.Clear();
        }
    }
}
