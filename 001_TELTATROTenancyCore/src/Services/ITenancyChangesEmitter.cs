using System.Threading.Tasks;

namespace TELTATRO.Tenancy.Core.Services
{
	/// <summary>
	/// A service to notify subscribers of
	/// changes to tenancy, specifically when new tenants are
	/// provisioned.
	/// </summary>
	public interface ITenancyChangesEmitter
	{
		/// <summary>
		/// Only a tenant code is sent, so subscribers must load any other details themselves.
		/// </summary>
		Task Emit(string tenantCode);
	}
}
