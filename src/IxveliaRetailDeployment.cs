/*
 * Reads SQL Server entries under HKEY_LOCAL_MACHINE to report installed instances.
 * IsExpressInstalled and EnumSQLInstances both consider only subkeys whose names begin with
 * MSSQL., in any letter case, and read Edition and Version from each one's Setup subkey.
 * ExistsSQLInstance builds on EnumSQLInstances to test for one exact instance.
 */
namespace NorbeVel
{
    using System;
    using Microsoft.Win32;

    public static class IxveliaRetailDeployment
    {
        public static bool IsExpressInstalled()
        {
            using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Microsoft SQL Server\"))
            {
                if (regKey == null)
                {
                    return false;
                }

                string[] strInstanceArray = regKey.GetSubKeyNames();

                if (strInstanceArray.Length == 0)
                {
                    return false;
                }

                foreach (string instance in strInstanceArray)
                {
                    // Returns at the first matching instance whose Edition is exactly Express
                    // Edition; that comparison is case-sensitive.
                    if (instance.StartsWith("MSSQL.", StringComparison.OrdinalIgnoreCase))
                    {
                        using (RegistryKey instRegKey = regKey.OpenSubKey(instance + @"\Setup\"))
                        {
                            if (instRegKey != null && (string)instRegKey.GetValue("Edition") == "Express Edition")
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Counts the matching subkeys first so that the three arrays can be sized exactly, then
        /// fills them in a second pass in the same order, so index n in every array describes the
        /// same instance. When the SQL Server key is missing or has no subkeys, 0 is returned and
        /// the caller's arrays are left as they were.
        /// </summary>
        public static int EnumSQLInstances(ref string[] strInstanceArray, ref string[] strEditionArray, ref string[] strVersionArray)
        {
            using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Microsoft SQL Server\"))
            {
                if (regKey == null)
                {
                    return 0;
                }

                string[] registryInstanceArray = regKey.GetSubKeyNames();

                if (registryInstanceArray.Length == 0)
                {
                    return 0;
                }

                int num = 0;

                foreach (string instance in registryInstanceArray)
                {
                    if (instance.StartsWith("MSSQL.", StringComparison.OrdinalIgnoreCase))
                    {
                        num += 1;
                    }
                }

                strInstanceArray = new string[num];
                strVersionArray = new string[num];
                strEditionArray = new string[num];

                int n = 0;

                foreach (string instance in registryInstanceArray)
                {
                    if (instance.StartsWith("MSSQL.", StringComparison.OrdinalIgnoreCase))
                    {
                        using (RegistryKey instRegKey = regKey.OpenSubKey(instance, false))
                        {
                            // The instance name is the unnamed default value of the instance's own
                            // key.
                            strInstanceArray[n] = (string)instRegKey.GetValue("");
                        }

                        using (RegistryKey regKeySetup = regKey.OpenSubKey(instance + @"\Setup\", false))
                        {
                            // When the Setup subkey is missing, that instance's edition and
                            // version are left null.
                            strEditionArray[n] = regKeySetup == null ? null : (string)regKeySetup.GetValue("Edition");
                            strVersionArray[n] = regKeySetup == null ? null : (string)regKeySetup.GetValue("Version");
                        }

                        n += 1;
                    }
                }

                return n;
            }
        }

        public static bool ExistsSQLInstance(string strInstance, string strEdition, string strVersion)
        {
            string[] instances = null;
            string[] editions = null;
            string[] versions = null;
            int count = EnumSQLInstances(ref instances, ref editions, ref versions);

            for (int n = 0; n < count; ++n)
            {
                // All three strings must match exactly and case-sensitively; a null argument
                // matches only an instance whose value is also null.
                if (instances[n] == strInstance && editions[n] == strEdition && versions[n] == strVersion)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
