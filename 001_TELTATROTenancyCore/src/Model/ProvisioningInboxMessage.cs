using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace TELTATRO.Tenancy.Core.Model
{
    /// <summary>
    /// Envelope for every inbox message. CommandName decides which type Payload is read as through
    /// ToPayload.
    /// </summary>
    public class ProvisioningInboxMessage
    {
        /// <summary>
        /// The name of the command (must be one of the values from ProvisioningCommands).
        /// </summary>
        public string CommandName { get; set; }
        /// <summary>
        /// The Guid from the message that is used as RequestID - for differentiating messages/requests from one 
        /// another and also correlating other messages related to the same initial request.
        /// </summary>
        public Guid RequestID { get; set; }
        /// <summary>
        /// The payload is JSON - all messages to the tenancy provisioning process are passed as JSON. This is 
        /// usually represented by a C# object (e.g., ApplyTenantSchema command). Making it generic at this point
        /// makes it possible to persist the inbox message to a JSON-capable data store, and deserialize it later 
        /// in a strongly-typed way using Newtonsoft.Json.
        /// </summary>
        public Dictionary<string, object> Payload { get; set; }
    }

    public static class ProvisioningInboxMessageExtensions
    {
        /// <summary>
        /// Round-trips the dictionary through JSON text to bind it to T. Unknown keys are ignored
        /// and missing ones keep T's defaults. A null Payload serializes to "null" and yields
        /// default(T).
        /// </summary>
        public static T ToPayload<T>(this ProvisioningInboxMessage message)
        {
            string json = JsonConvert.SerializeObject(message.Payload);
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
