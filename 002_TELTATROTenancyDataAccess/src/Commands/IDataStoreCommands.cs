using TELTATRO.Tenancy.DataAccess.Models;

namespace TELTATRO.Tenancy.DataAccess.Commands;

/// <summary>
/// Changes a tenant's data store configurations on a Tenancy service.
/// </summary>
public interface IDataStoreCommands
{
    Task UpsertDataStoreConfiguration(UpsertDataStoreConfigurationRequest request);
    Task DeleteDataStoreConfiguration(DeleteDataStoreConfigurationRequest request);
}
