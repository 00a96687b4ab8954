using Microsoft.Win32;

namespace RalroRex.RegEdit
{
    /// <summary>
    /// Helps operate on the Fenletia registry node that it is interested in from a developer / IT perspective
    /// </summary>
    public class RegistryAccessor
    {
        /// <summary>
        /// Use this constant with caution, it will be used to create or access the root registry key for Fenletia
        /// </summary>
        private const string QdKeyName = "FenleTia";

        /// <summary>
        /// determines whether the Fenletia registry key exists at the standard location
        /// </summary>
        /// <returns></returns>
        public bool FenletiaRegistryKeyExists()
        {
            // This reads under HKLM\SOFTWARE. On a 32-bit process running on 64-bit Windows, the
            // registry view is redirected.
            return Registry.LocalMachine.OpenSubKey("SOFTWARE").OpenSubKey(QdKeyName) != null;
        }

        /// <summary>
        /// Add the registry key with the standard naming
        /// </summary>
        public void AddFenletiaRegistryKey()
        {
            if (!FenletiaRegistryKeyExists())
            {
                // Writing under HKLM needs administrator rights, otherwise this call throws.
                RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE", true);
                key.CreateSubKey(QdKeyName);
                key.Close();
            }
        }

        /// <summary>
        /// Set the license key on the registry (used for silent upgrades / new installations etc.)
        /// </summary>
        /// <param name="input">the license string</param>
        public void SetFenletiaRegistryLicenseKeyValue(string input)
        {
            // When the FenleTia key is missing, nothing is written and no error is raised.
            if (FenletiaRegistryKeyExists())
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE", true).OpenSubKey(QdKeyName, true);
                key.SetValue("License", input);
                key.Close();
            }
        }

        /// <summary>
        /// get the license if it has been specified in the registry
        /// </summary>
        /// <returns>null or "" if it doesnt exist, otherwise the key</returns>
        public string GetFenletiaRegistryLicenseKeyValue()
        {
            object input = null;

            if (FenletiaRegistryKeyExists())
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE").OpenSubKey(QdKeyName);
                input = key.GetValue("License");
                key.Close();
            }

            // Returns "" when the key or the value is absent, so callers never receive null from
            // this method.
            input = input ?? "";
            
            return input.ToString();
        }

        /// <summary>
        /// Remove the registry key completely from the local machine, development / consider with care
        /// </summary>
        public void DeleteFenletiaRegistryKey()
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE",true);

            // DeleteSubKeyTree removes the key together with everything beneath it, including the
            // licence value.
            if(FenletiaRegistryKeyExists())
                key.DeleteSubKeyTree(QdKeyName);

            key.Close();
        }
    }
}
