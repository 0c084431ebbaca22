using System;
using System.IO;
using Melviria;

namespace EvriroSchoonmaak.Tests
{
    /// <summary>
    /// The Firebird server the tests use, from the environment that .ci/run sets.
    /// </summary>
    internal static class Firebird
    {
        static string Env(string name, string fallback)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }

        public static string Host => Env("FB_HOST", "localhost");
        public static string Port => Env("FB_PORT", "3050");
        public static string User => Env("FB_USER", "SYSDBA");
        public static string Password => Env("FB_PASSWORD", "masterkey");
        public static string Folder => Env("FB_DBDIR", "/var/lib/evriro-test");

        /// <summary>A path for a new database, unique for each call.</summary>
        public static string NewDatabasePath(string name)
        {
            return Path.Combine(Folder, name + "_" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".fdb");
        }

        public static string ConnectionString(string database) =>
            "User=" + User + ";Password=" + Password + ";Database=" + database + ";DataSource=" + Host +
            ";Port=" + Port + ";Dialect=3;Charset=UTF8;ServerType=0;";

        /// <summary>A DataAccessLayer as Actions.DAL_Init sets one up.</summary>
        public static DataAccessLayer Dal(string database)
        {
            DataAccessLayer dal = new DataAccessLayer(true);
            dal.ProviderName = "FirebirdSql.Data.FirebirdClient";
            dal.ConnectionString = ConnectionString(database);
            return dal;
        }
    }
}
