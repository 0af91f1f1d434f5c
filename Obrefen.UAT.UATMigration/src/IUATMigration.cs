namespace Obrefen.UAT.UATMigration
{
    /// <summary>
    /// Database migration contract. Each method takes the connection string of the target database
    /// and, per its docs, reports failure by returning false.
    /// </summary>
    public interface IUATMigration
    {
        /// <summary>
        /// Migrates UAT 2.x database to UAT 3.0 database
        /// </summary>
        /// <param name="dbConnectionString">Connection string to the SQL Server/MSDE instance for UAT3.0 Database</param>
        /// <returns>true - if successfull; false - if not successfull</returns>
        bool MigrateUAT2xTo3(string dbConnectionString);

        /// <summary>
        /// Migrates UAT 3.0/3.1 SP1 database to UAT 3.1 SP2 database
        /// </summary>
        /// <param name="dbConnectionString">Connection string to the SQL Server/MSDE instance for UAT3.1SP2 Database</param>
        /// <returns>true - if successfull; false - if not successfull</returns>
        bool MigrateUAT3xTo3x(string dbConnectionString);
    }
}
