namespace TELTATRO.Tenancy.Core.Model
{
	/// <summary>
	/// Provides constants for use with the tenancy provisioning inbox messages
	/// as the CommandName property.
	/// </summary>
    public static class ProvisioningCommands
    {
        /// <summary>
        /// Each value equals its identifier, so renaming it changes the CommandName expected on the
        /// wire.
        /// </summary>
        public const string RequestNewTenantProvisioning = nameof(RequestNewTenantProvisioning);
        public const string TenantSchemaAppliedResult = nameof(TenantSchemaAppliedResult);
    }
}
