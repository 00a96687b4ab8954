/*
 * Wraps an Azure Key Vault SecretClient to read, create and delete secrets, with profile helpers
 * that name each secret as the profile, a hyphen, then the name. The client is built once in the
 * constructor from service-principal values and shared by every method. The profile methods only
 * format the name and pass it to ReadSecret, CreateSecret or DeleteSecret.
 */
using System;
using Azure.Identity;
using Azure.Security.KeyVault.Secrets;
using RalroRex;
using System.Linq;
using System.Security.Cryptography;

namespace RalroRex.Secrets
{
    public class AzureSecretManager
    {
        private readonly SecretClient _azureKeyVaultClient;

        public AzureSecretManager(string url)
        {
            Azure.Core.TokenCredential credential = null;

            // Tenant, client and secret are read from the user-scope environment variables, so
            // values set only on the running process are not seen.
            var tenantId = Environment.GetEnvironmentVariable("AZURE_TENANT_ID", EnvironmentVariableTarget.User);
            var clientId = Environment.GetEnvironmentVariable("AZURE_CLIENT_ID", EnvironmentVariableTarget.User);
            var clientSecret = Environment.GetEnvironmentVariable("AZURE_CLIENT_SECRET", EnvironmentVariableTarget.User);

            credential = new ClientSecretCredential(tenantId, clientId, clientSecret);
            _azureKeyVaultClient = new SecretClient(new Uri(url), credential);
        }

        public string ReadSecret(string secret)
        {
            return _azureKeyVaultClient.GetSecret(secret).Value.Value;
        }

        public string ReadSecretForProfile(string profile, string secret)
        {
            return ReadSecret($"{profile}-{secret}");
        }

        /// <summary>
        /// Returns Base64 of length random bytes, so the string is longer than length: 32 bytes
        /// give 44 characters and 256 give 344.
        /// </summary>
        public string GenerateRandomString(int length)
        {
            var provider = new RNGCryptoServiceProvider();
            var bytes = new byte[length];
            provider.GetBytes(bytes);
            return Convert.ToBase64String(bytes);
        }

        public string CreateSecretForProfile(string profile, string name, string secret = null)
        {
            if (secret == null)
            {
                secret = GenerateRandomString(256);
            }

            CreateSecret($"{profile}-{name}", secret);

            return secret;
        }

        public void CreateSecret(string name, string secret)
        {
            _azureKeyVaultClient.SetSecret(name, secret);
        }

        public void DeleteSecretForProfile(string profile, string name)
        {
            DeleteSecret($"{profile}-{name}");
        }

        /// <summary>
        /// Lists every secret in the vault and deletes each whose name starts with the profile
        /// followed by a hyphen.
        /// </summary>
        public void DeleteAllSecretsForProfile(string profile)
        {
            _azureKeyVaultClient
                .GetPropertiesOfSecrets()
                .Where(x => x.Name.StartsWith($"{profile}-"))
                .ForEach(x => DeleteSecret(x.Name));
        }

        public void DeleteSecret(string name)
        {
            // Only starts the vault's delete operation and does not wait for it to finish.
            _azureKeyVaultClient.StartDeleteSecret(name);
        }
    }
}
