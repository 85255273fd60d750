using System;

namespace TELTATRO.Tenancy.Core.Repositories
{
	/// <summary>
	/// Local storage for tenancy provisioning process for keeping track
	/// of state of new tenant provisioning.
	/// </summary>
    [Obsolete("NOTE: This interface might be \"on the way out\" or it's possible we will add management features to it -- waiting to see what happens.")]
    public interface ITenantRegistry
    {
        /// <summary>
        /// The attribute sets no error flag, so each reference to ITenantRegistry raises a compiler
        /// warning.
        /// </summary>
        ITenantRepository TenantRepository { get; }
    }
}
