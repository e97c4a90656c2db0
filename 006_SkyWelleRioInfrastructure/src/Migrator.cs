/*
 * Rebuilds system lookup tables in a database from embedded resource data, driven by static flags
 * set before a run. The constructor takes the EF context's connection string and picks an MSSQL or
 * MySQL adapter. RunMigrations clears the per-run processed list and calls MigrateDatabase, which
 * opens the adapter, calls RebuildResources only when RebuildAllSystemTables is set or
 * SystemTablesToRebuild has names, then closes the adapter and records the database.
 * RebuildResources first resolves the UI cultures from the first cluster's preferences. It then
 * rebuilds each selected Enumeration table found on the context's DbSet properties, then
 * SystemLanguages, AppraisalStates and Countries, stopping at the first failure.
 */
using Microsoft.EntityFrameworkCore;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Infrastructure.Resources;
using Sky.NetCore.Database;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Resources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace Sky.WelleRio.Infrastructure
{
    public class Migrator
    {
        /// <summary>
        /// Static, so the engine passed to any constructor replaces the value seen by every
        /// instance; GetDatabaseAdapter and InitializeUICultureLanguages both read it.
        /// </summary>
        public static DatabaseEngine DatabaseEngine { get; set; } = DatabaseEngine.MSSQL_SERVER;
        private DravelixDomainContext DBContext;
        private string ConnectionString { get; set; } = null;
        /// <summary>
        /// Keys are connection strings rebuilt from server and database name with empty
        /// credentials, so two connections to the same database with different logins count as one
        /// entry.
        /// </summary>
        private List<string> processedList = new List<string>();

        private Id MasterClusterId { get; set; }

        private IDatabaseAdapter DatabaseAdapter { get; set; }

        private string DefaultLanguageUICultureCode { get; set; } = null;
        private string AlternateLanguageUICultureCode { get; set; }


        public static bool IsInitialModelCreated { get; set; } = false;
        
        /// <summary>
        /// When true, every system table is rebuilt and SystemTablesToRebuild is ignored; otherwise
        /// only types whose simple class name is in the list, such as "Country", are rebuilt.
        /// </summary>
        public static bool RebuildAllSystemTables { get; set; } = false;
        public static List<string> SystemTablesToRebuild { get; set; } = new List<string>();
         
        /// <summary>
        /// Throws when the context is null or has no connection string; a whitespace-only
        /// connection string is stored as an empty string. The static DatabaseEngine is set before
        /// the adapter is built because GetDatabaseAdapter reads it.
        /// </summary>
        public Migrator(DravelixDomainContext dbContext, DatabaseEngine databaseEngine)
        {
            DBContext = dbContext;
            if (DBContext == null)
                throw new Exception("Migration failed, DB context cannot be null");

            if (DBContext.Database.GetConnectionString() == null)
                throw new Exception("Migration failed, empty connection string");

            var connectionStringEmpty = DBContext.Database.GetConnectionString();

            if (string.IsNullOrWhiteSpace(connectionStringEmpty))
            {
                ConnectionString = "";
            }
            else
            {
                ConnectionString = connectionStringEmpty;
            }

            DatabaseEngine = databaseEngine;
            DatabaseAdapter = GetDatabaseAdapter();
        }


        /// <summary>
        /// Clearing the list first means a database recorded by an earlier call to RunMigrations on
        /// this instance is processed again.
        /// </summary>
        public void RunMigrations()
        {
            processedList.Clear();

            MigrateDatabase();
        }

        private void MigrateDatabase()
        {
            if (IsProcessed())
                return;

            // The connection is opened before the rebuild because every query and command issued
            // by RebuildResources and the builders goes through this adapter.
            DatabaseAdapter.OpenConnection();

            //------ Process and rebuild Resources for special database tables
            if (RebuildAllSystemTables || SystemTablesToRebuild.Count > 0)
                if (!RebuildResources())
                    throw new Exception("Rebuild system tables failed");

            DatabaseAdapter.CloseConnection();

            //-------- Add this database to the processed-list --------
            AddToProcessedList();
        }

        private IDatabaseAdapter GetDatabaseAdapter()
        {
            IDatabaseAdapter databaseAdapter;


            if (DatabaseEngine == DatabaseEngine.MSSQL_SERVER)
                databaseAdapter = new MSSQLDatabaseAdapter(ConnectionString, false);
            else
                databaseAdapter = new MySQLDatabaseAdapter(ConnectionString, false);

            return databaseAdapter;
        }



        private bool IsProcessed()
        {
            IDatabaseAdapter localDatabaseAdapter;
            // Rebuilds a credential-free connection string from server and database name so the
            // key matches what AddToProcessedList stores.
            if (DatabaseAdapter.DatabaseEngine.ID == DatabaseEngine.MSSQL_SERVER.ID)
                localDatabaseAdapter = new MSSQLDatabaseAdapter(DatabaseAdapter.ServerName, DatabaseAdapter.DatabaseName, "", "", false);
            else
                localDatabaseAdapter = new MySQLDatabaseAdapter(DatabaseAdapter.ServerName, DatabaseAdapter.DatabaseName, "", "", false);


            var key = localDatabaseAdapter.ConnectionString;

            if (processedList != null)
                if (processedList.Contains(key))
                    return true;

            return false;
        }


        private void AddToProcessedList()
        {
            IDatabaseAdapter localDatabaseAdapter = null;

            // Unlike IsProcessed, an engine that is neither MSSQL_SERVER nor MYSQL leaves the
            // adapter null, and nothing is recorded.
            if (DatabaseAdapter.DatabaseEngine == DatabaseEngine.MSSQL_SERVER)
                localDatabaseAdapter = new MSSQLDatabaseAdapter(DatabaseAdapter.ServerName, DatabaseAdapter.DatabaseName, "", "", false);
            else if (DatabaseAdapter.DatabaseEngine == DatabaseEngine.MYSQL)
                localDatabaseAdapter = new MySQLDatabaseAdapter(DatabaseAdapter.ServerName, DatabaseAdapter.DatabaseName, "", "", false);



            if (localDatabaseAdapter != null)
                processedList.Add(localDatabaseAdapter.ConnectionString);
        }


        private bool RebuildResources()
        {
            // Must run first: every reader created below receives the default and alternate
            // culture codes this call sets.
            InitializeUICultureLanguages();

            // Enumeration tables go first; a failure there returns false before SystemLanguages,
            // AppraisalStates or Countries are touched.
            var isSucceeded = RebuildEnumerationTables();

            if (!isSucceeded)
                return false;

            //------------ Rebuild SystemLanguages resource ---------------
            if (RebuildAllSystemTables || SystemTablesToRebuild.Contains(typeof(SystemLanguage).Name))
            {
                var resourceReader = new SystemTableResourceReader<SystemLanguage>(DefaultLanguageUICultureCode, AlternateLanguageUICultureCode);

                var resourceBuilder = new SystemTableResourceBuilder<SystemLanguage>(DatabaseAdapter, resourceReader, "SystemLanguages", "LanguageCode");

                var result = resourceBuilder.BuildDatabaseTable();

                if (!result)
                    return false;
            }


            //------------ Rebuild AppraisalStates resource ---------------
            if (RebuildAllSystemTables || SystemTablesToRebuild.Contains(typeof(AppraisalState).Name))
            {
                var resourceReader = new SystemTableResourceReader<AppraisalState>(DefaultLanguageUICultureCode, AlternateLanguageUICultureCode);

                var resourceBuilder = new SystemTableResourceBuilder<AppraisalState>(DatabaseAdapter, resourceReader, "AppraisalStates", "StateId");

                var result = resourceBuilder.BuildDatabaseTable();

                if (!result)
                    return false;
            }

            //---------------- Rebuild Countries resource --------------------
            if (RebuildAllSystemTables || SystemTablesToRebuild.Contains(typeof(Country).Name))
            {
                var resourceReader = new CountryResourceReader(DefaultLanguageUICultureCode, AlternateLanguageUICultureCode);

                var resourceBuilder = new CountryResourceBuilder(DatabaseAdapter, resourceReader);

                var result = resourceBuilder.BuildDatabaseTable();

                if (!result)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Starts from "en" and no alternate, and keeps those values when the Clusters table has no
        /// row or the language query returns no table.
        /// </summary>
        private void InitializeUICultureLanguages()
        {
            DefaultLanguageUICultureCode = "en";
            AlternateLanguageUICultureCode = null;


            string clusterIdStr;
            // SQL Server uses TOP 1 and MySQL uses LIMIT 1 to read the id of whichever cluster row
            // comes back first.
            if (DatabaseEngine == DatabaseEngine.MSSQL_SERVER)
                clusterIdStr = DatabaseAdapter.ExecuteScalarCommand("Select top 1 ClusterId From Clusters")?.ToString();
            else
                clusterIdStr = DatabaseAdapter.ExecuteScalarCommand("Select ClusterId From Clusters Limit 1")?.ToString();

            string clusterId = null;
            if (clusterIdStr != null)
                clusterId = clusterIdStr.ToString();

            if (!string.IsNullOrEmpty(clusterId))
            {
                // int.Parse throws if the stored ClusterId is not an integer, which aborts the
                // whole rebuild.
                MasterClusterId = Id.Of(int.Parse(clusterId));

                // Left joins keep the cluster row even without preferences or matching languages;
                // the CASE turns a missing alternate culture into an empty string rather than
                // NULL.
                string strSql = " select a.ClusterId, c.UICultureCode as DefaultLanguageCultureCode, case when d.UICultureCode is null then '' else d.UICultureCode end as AlternateLanguageCultureCode ";
                strSql += " From Clusters as a Left join ";
                strSql += " ClusterPreferences as b on b.ClusterId= a.ClusterId Left join ";
                strSql += " SystemLanguages as c on c.LanguageCode = b.DefaultLanguageCode Left join";
                strSql += " SystemLanguages as d on d.LanguageCode = b.AlternateLanguageCode ";
                strSql += " Where a.ClusterId = '" + clusterId + "'";


                var dt = DatabaseAdapter.ExecuteDataAdapterCommand(strSql);

                if (dt == null)
                    return;

                var langCode = dt.Rows[0]["DefaultLanguageCultureCode"].ToString();
                // Example: a cluster whose default language code has no SystemLanguages match
                // yields an empty DefaultLanguageCultureCode, so "en" is kept.
                if (!string.IsNullOrEmpty(langCode))
                    DefaultLanguageUICultureCode = langCode;

                // After a successful query the alternate becomes the empty string, not null, when
                // the cluster has no alternate language.
                AlternateLanguageUICultureCode = dt.Rows[0]["AlternateLanguageCultureCode"].ToString();
            }
        }


        private bool RebuildEnumerationTables()
        {

            // Finds each Enumeration subclass the context exposes as a DbSet; unless
            // RebuildAllSystemTables is set, only those named in SystemTablesToRebuild remain.
            var derivedTypesList = GetTypesByBaseClass<Enumeration>();

            if (!RebuildAllSystemTables)
                derivedTypesList = derivedTypesList.Where(x => SystemTablesToRebuild.Contains(x.Name));

            foreach (var type in derivedTypesList)
            {
                // The table name is the DbSet property name; a type with no matching property
                // aborts the rebuild with false.
                var tableName = GetTableName(type);

                if (string.IsNullOrWhiteSpace(tableName))
                    return false;

                // The closed generic reader and builder types are built by reflection because the
                // element types are only known at run time. Arguments must match constructor
                // parameter order exactly: (default, alternate) for the reader and (table,
                // adapter, reader) for the builder.
                var resourceReaderType = typeof(EnumerationResourceReader<>).MakeGenericType(type);
                var resourceReader = Activator.CreateInstance(resourceReaderType, DefaultLanguageUICultureCode, AlternateLanguageUICultureCode);

                if (resourceReader == null)
                    throw new InvalidOperationException("Failed to create the enumeration resource reader");


                var resourceBuilderType = typeof(EnumerationResourceBuilder<>).MakeGenericType(type);
                var resourceBuilder = Activator.CreateInstance(resourceBuilderType, tableName, DatabaseAdapter, resourceReader);


                if (resourceBuilder == null)
                    throw new InvalidOperationException("Failed to create the enumeration resource builder");


                bool isSuccess = false;
                // If the builder type has no public BuildDatabaseTable method, isSuccess stays
                // false and the rebuild stops.
                var method = resourceBuilderType.GetMethod("BuildDatabaseTable");
                if (method != null)
                {
                    var invokeResult = (bool)method.Invoke(resourceBuilder, null);

                    isSuccess = invokeResult;
                }

                if (!isSuccess)
                    return false;

            }

            return true;
        }



        /// <summary>
        /// IsSubclassOf excludes TBase itself, so a DbSet&lt;Enumeration&gt; property is not
        /// listed. The query is lazy and runs each time it is enumerated.
        /// </summary>
        private IEnumerable<Type> GetTypesByBaseClass<TBase>()
        {
            var dbSetProperties = DBContext.GetType().GetProperties()
               .Where(prop => prop.PropertyType.IsGenericType &&
                              prop.PropertyType.GetGenericTypeDefinition() == typeof(DbSet<>) &&
                              prop.PropertyType.GetGenericArguments().FirstOrDefault()?.IsSubclassOf(typeof(TBase)) == true)
               .Select(prop => prop.PropertyType.GetGenericArguments().First());

            return dbSetProperties;
        }


        /// <summary>
        /// Returns the first DbSet property whose element type equals type or is a base of it, or
        /// null when none matches.
        /// </summary>
        private string GetTableName(Type type)
        {
            var tableName = DBContext.GetType().GetProperties()
                .Where(prop => prop.PropertyType.IsGenericType &&
                               prop.PropertyType.GetGenericTypeDefinition() == typeof(DbSet<>) &&
                               prop.PropertyType.GetGenericArguments().FirstOrDefault()?.IsAssignableFrom(type) == true)
                .Select(prop => prop.Name)
                .FirstOrDefault();

            return tableName;
        }
    }
}
