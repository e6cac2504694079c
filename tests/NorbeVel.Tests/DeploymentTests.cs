/*
 * Checks IxveliaRetailDeployment's view of installed SQL Server instances by writing instance keys
 * under HKEY_LOCAL_MACHINE\Software\Microsoft\Microsoft SQL Server and removing them again. xUnit
 * builds a new class instance for each test and disposes it afterwards, so the constructor and
 * Dispose bracket every test. The constructor notes whether the SQL Server key existed. Dispose
 * deletes the three instance keys, and deletes the SQL Server key only when it was absent before.
 * Writing there needs write access to the local machine hive.
 */
using System;
using Microsoft.Win32;
using NorbeVel;
using Xunit;

namespace NorbeVel.Tests
{
    public class DeploymentTests : IDisposable
    {
        const string SqlServerKey = @"Software\Microsoft\Microsoft SQL Server";
        /// <summary>
        /// Recorded before any test writes, so that Dispose doesn't delete a SQL Server key it
        /// didn't create.
        /// </summary>
        readonly bool sqlServerKeyExisted;

        public DeploymentTests()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(SqlServerKey))
            {
                sqlServerKeyExisted = key != null;
            }
        }

        public void Dispose()
        {
            foreach (string instance in new[] { "MSSQL.7", "MSSQL.8", "90" })
            {
                // With false, a missing key is no error, since each test writes only some of these
                // three keys.
                Registry.LocalMachine.DeleteSubKeyTree(SqlServerKey + @"\" + instance, false);
            }
            if (!sqlServerKeyExisted)
            {
                Registry.LocalMachine.DeleteSubKeyTree(SqlServerKey, false);
            }
        }

        /// <summary>
        /// Builds one instance entry: the key's default value holds the instance name, and its
        /// Setup subkey holds Edition and Version.
        /// </summary>
        static void WriteInstance(string key, string name, string edition, string version)
        {
            using (RegistryKey instance = Registry.LocalMachine.CreateSubKey(SqlServerKey + @"\" + key))
            using (RegistryKey setup = instance.CreateSubKey("Setup"))
            {
                instance.SetValue("", name);
                setup.SetValue("Edition", edition);
                setup.SetValue("Version", version);
            }
        }

        [Fact]
        public void AnInstalledExpressInstance_IsFound()
        {
            WriteInstance("MSSQL.7", "SQLEXPRESS", "Express Edition", "9.00.1399.06");
            string[] instances = null, editions = null, versions = null;

            // EnumSQLInstances returns the count and fills the three arrays in parallel, with one
            // entry per instance.
            Assert.Equal(1, IxveliaRetailDeployment.EnumSQLInstances(ref instances, ref editions, ref versions));
            Assert.Equal(new[] { "SQLEXPRESS" }, instances);
            Assert.Equal(new[] { "Express Edition" }, editions);
            Assert.Equal(new[] { "9.00.1399.06" }, versions);
            Assert.True(IxveliaRetailDeployment.IsExpressInstalled());
            Assert.True(IxveliaRetailDeployment.ExistsSQLInstance("SQLEXPRESS", "Express Edition", "9.00.1399.06"));
            // A match needs the name, the edition and the version to agree, so a different version
            // alone gives false.
            Assert.False(IxveliaRetailDeployment.ExistsSQLInstance("SQLEXPRESS", "Express Edition", "10.50.1600.1"));
            Assert.False(IxveliaRetailDeployment.ExistsSQLInstance("OTHER", "Express Edition", "9.00.1399.06"));
        }

        [Fact]
        public void OnlyMssqlKeysCount_AndOnlyExpressIsExpress()
        {
            WriteInstance("MSSQL.8", "MSSQLSERVER", "Standard Edition", "9.00.1399.06");
            // Only the MSSQL.8 entry is expected to count, because the entry under "90" is skipped
            // even though it has a Setup subkey. A Standard edition doesn't make
            // IsExpressInstalled true.
            WriteInstance("90", "NotAnInstance", "Express Edition", "9.00.1399.06");
            string[] instances = null, editions = null, versions = null;

            Assert.Equal(1, IxveliaRetailDeployment.EnumSQLInstances(ref instances, ref editions, ref versions));
            Assert.Equal(new[] { "MSSQLSERVER" }, instances);
            Assert.False(IxveliaRetailDeployment.IsExpressInstalled());
            Assert.False(IxveliaRetailDeployment.ExistsSQLInstance("NotAnInstance", "Express Edition", "9.00.1399.06"));
        }

        [Fact]
        public void WithoutSqlServerKey_NothingIsInstalled()
        {
            string[] instances = null, editions = null, versions = null;

            // Expects zero, so the test relies on the machine having no instance entries of its
            // own under this key.
            Assert.Equal(0, IxveliaRetailDeployment.EnumSQLInstances(ref instances, ref editions, ref versions));
            Assert.False(IxveliaRetailDeployment.IsExpressInstalled());
            Assert.False(IxveliaRetailDeployment.ExistsSQLInstance("SQLEXPRESS", "Express Edition", "9.00.1399.06"));
        }
    }
}
