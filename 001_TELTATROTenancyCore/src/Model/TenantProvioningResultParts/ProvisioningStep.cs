/*
 * Records one named step of a provisioning request, its state, any error text, and its completion
 * time.
 */
using System;
using Newtonsoft.Json;

namespace TELTATRO.Tenancy.Core.Model.TenantProvioningResultParts
{
	public class ProvisioningStep
	{
		public string Name { get; set; }
		public ProvisioningStepState State { get; set; }
		public string ErrorMessage { get; set; }
        public DateTime? DateCompleted { get; set; }
	}
}
