/*
 * Holds the status of one provisioning request, identified by its request ID, with tenant code,
 * overall state, error text, timestamps and per-step records.
 */
using System;
using System.Collections.Generic;
using TELTATRO.Tenancy.Core.Model.TenantProvioningResultParts;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace TELTATRO.Tenancy.Core.Model
{
	public class TenantProvisioningResult
	{
		public Guid RequestID { get; set; }
		public string TenantCode { get; set; }
		public ProvisioningState State { get; set; }
		public string ErrorMessage { get; set; }
		public DateTime DateCreated { get; set; }
		public DateTime? DateUpdated { get; set; }
		/// <summary>
		/// Starts empty rather than null, so steps can be appended directly.
		/// </summary>
		public List<ProvisioningStep> Steps { get; set; } = [];
	}
}
