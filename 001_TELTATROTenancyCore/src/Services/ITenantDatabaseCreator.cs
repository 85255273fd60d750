using System.Threading.Tasks;

namespace TELTATRO.Tenancy.Core.Services
{
    /// <summary>
    /// Schema is not part of this call. ApplyTenantSchema commands carry that work on a separate
    /// queue.
    /// </summary>
    public interface ITenantDatabaseCreator
    {
        /// <summary>
        /// Create a database on the data store server identified by the adminConnectionString 
        /// with the name identified by the databaseName.
        /// </summary>
        /// <param name="adminConnectionString">A connection string used to create the database on 
        /// the data store server. The database is not specified in the connection string, only
        /// the server on which to create the database.</param>
        /// <param name="databaseName">The name of the database to create.</param>
        Task CreateDatabase(string adminConnectionString, string databaseName);
    }
}
