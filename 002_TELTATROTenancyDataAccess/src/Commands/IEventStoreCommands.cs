using TELTATRO.Tenancy.DataAccess.Models;

namespace TELTATRO.Tenancy.DataAccess.Commands;

/// <summary>
/// Changes a tenant's event store configurations on a Tenancy service.
/// </summary>
public interface IEventStoreCommands
{
    Task UpsertEventStoreConfiguration(UpsertEventStoreConfigurationRequest request);
    Task DeleteEventStoreConfiguration(DeleteEventStoreConfigurationRequest request);
}
