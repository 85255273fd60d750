using System;

namespace TELTATRO.Tenancy.Core.Model
{
	/// <summary>
	/// Reply to ApplyTenantSchema, named by ProvisioningCommands.TenantSchemaAppliedResult.
	/// RequestID ties it back to the stored TenantProvisioningResult.
	/// </summary>
	public class TenantSchemaAppliedResult
	{
		/// <summary>
		/// The requestID that was used on the corresponding request for new tenant provisioning.
		/// </summary>
		public Guid RequestID { get; set; }
		/// <summary>
		/// The code of the tenant about which this event pertains.
		/// </summary>
		public string TenantCode { get; set; }
		/// <summary>
		/// Whether or not the schema is applied.
		/// </summary>
		public bool WasSuccessful { get; set; }

		/// <summary>
		/// Should this result be something other than WasSuccessful== true,
		/// then this ErrorMessage will have text indicating what happened
		/// </summary>
		public string ErrorMessage { get; set; }
	}
}
