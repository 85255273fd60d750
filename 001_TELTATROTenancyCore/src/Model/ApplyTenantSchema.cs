using System;
using System.Linq;

namespace TELTATRO.Tenancy.Core.Model
{
	/// <summary>
	/// Command sent on an area's SchemaProvisioningQueueName. TenantSchemaAppliedResult carries the
	/// same RequestID and TenantCode fields, so the reply on ReplyToQueue can be matched to this
	/// command.
	/// </summary>
	public class ApplyTenantSchema
	{
		/// <summary>
		/// The requestID that was received by the provisioning process from the Admin
		/// </summary>
		public Guid RequestID { get; set; }

        /// <summary>
        /// The code uniquely identifying the tenant for which to deploy schema.
        /// </summary>
		public string TenantCode { get; set; }

		/// <summary>
		/// The name of the database to create on the data store server.
		/// </summary>
		public string DatabaseName { get; set; }

		/// <summary>
		/// The connection string for the tenant data store database.
		/// </summary>
		public string DataStoreConnectionString { get; set; }

		/// <summary>
		/// The area of the tenant request (e.g., "hiLevel")
		/// </summary>
		public string Area { get; set; }

		/// <summary>
		/// The domain of the tenant requests (e.g., "cifSG")
		/// </summary>
		public string Domain { get; set; }

		/// <summary>
		/// The queue on which to send the result of 
		/// the ApplyTenantSchema command (TenantSchemaAppliedResult event)
		/// </summary>
		public string ReplyToQueue { get; set; }
	}
}
