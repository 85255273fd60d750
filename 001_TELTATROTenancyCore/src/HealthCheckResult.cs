/*
 * Collects the tenant codes that passed validation and the exceptions raised along the way,
 * derives overall health from both, and renders them as text.
 */
using TELTATRO.Common.Tenancy;
using System;
using System.Collections.Generic;
using System.Text;

namespace TELTATRO.Tenancy.Core
{
    public class HealthCheckResult
    {
        public bool IsHealthy
        {
            get
            {
                // At least one validated code and zero exceptions are required, so an empty
                // result, or two codes with one exception, reports unhealthy.
                return this.ValidatedTenantCodes.Count > 0 
                    && this.Exceptions.Count == 0;
            }
        }
        public IList<string> ValidatedTenantCodes { get; set; }
        public IList<Exception> Exceptions { get; set; }

        public HealthCheckResult()
        {
            this.ValidatedTenantCodes = new List<string>();
            this.Exceptions = new List<Exception>();
        }

        /// <summary>
        /// Validated codes come first, one per line, then each exception's full text; an empty
        /// result gives an empty string.
        /// </summary>
        public override string ToString()
        {
            StringBuilder result = new StringBuilder();

            foreach (string vt in this.ValidatedTenantCodes)
            {
                result.AppendLine($"Validated Tenant: {vt}");
            }

            foreach (Exception ex in this.Exceptions)
            {
                result.AppendLine($"EXCEPTION: {ex.ToString()}");
            }

            return result.ToString();
        }
    }
}
