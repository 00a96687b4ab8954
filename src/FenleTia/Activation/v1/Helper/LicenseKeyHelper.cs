using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;
using FenleTia.Activation.v1.Instance;

namespace FenleTia.Activation.v1.Helper
{
    /// <summary>
    /// Responsible for signing license keys
    /// </summary>
    public class LicenseKeyHelper
    {
        /// <summary>
        /// Signs and converts signature to license key.
        /// </summary>
        /// <param name="instanceInfo">Information that needs to encrypted</param>
        /// <param name="privateKeyString">Private key for RSA encryption</param>
        /// <returns>Encoded base64 string</returns>
        public string Generate(OfflineInstance instanceInfo, string privateKeyString)
        {
            var uncipheredSignature = GenerateUncipheredSignature(instanceInfo);

            var provider = GetCryptoServiceProvider(privateKeyString);
            var data = Encoding.UTF8.GetBytes(uncipheredSignature);
            var signature = provider.SignData(data, SHA256.Create());

            instanceInfo.Signature = BitConverter.ToString(signature);

            return Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(instanceInfo)));
        }

        /// <summary>
        /// Converts license key to an object.
        /// </summary>
        /// <param name="key">License key</param>
        /// <returns>Instance containing license details</returns>
        public OfflineInstance Decrypt(string key)
        {
            return JsonConvert.DeserializeObject<OfflineInstance>(Encoding.UTF8.GetString(Convert.FromBase64String(key)));
        }

        /// <summary>
        /// Converts license key to an object.
        /// </summary>
        /// <param name="key">License key</param>
        /// <returns>Instance containing license details</returns>
        public T Decrypt<T>(string key)
        {
            return JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(Convert.FromBase64String(key)));
        }

        /// <summary>
        /// Retrieves a crypto service provider based on an RSA key
        /// </summary>
        /// <param name="keyString">RSA key as a string</param>
        /// <returns></returns>
        private RSACryptoServiceProvider GetCryptoServiceProvider(string keyString)
        {
            var key = GetRSAParams(keyString);

            var provider = new RSACryptoServiceProvider();
            provider.ImportParameters(key);
            return provider;
        }

        /// <summary>
        /// Retrieves RSA parameters from base64 string.
        /// </summary>
        /// <param name="keyString">RSA key as a base64 encoded string</param>
        /// <returns></returns>
        private RSAParameters GetRSAParams(string keyString)
        {
            var base64Data = Convert.FromBase64String(keyString);

            var dataString = Encoding.UTF8.GetString(base64Data);

            var xmlSerializer = new XmlSerializer(typeof(RSAParameters));
            var readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            return (RSAParameters)xmlSerializer.Deserialize(XmlReader.Create(new StringReader(dataString), readerSettings));
        }

        /// <summary>
        /// Used to generate the signature for cloud
        /// </summary>
        /// <param name="keyInfo">License Key</param>
        /// <returns>Signature</returns>
        public string GenerateUncipheredSignature(OfflineInstance keyInfo)
        {
            using (var md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(
                    JsonConvert.SerializeObject(keyInfo.LicenseProperties, Newtonsoft.Json.Formatting.Indented, new JsonSerializerSettings
                    {
                        DateTimeZoneHandling = DateTimeZoneHandling.Utc
                    }))
                )).Replace("-", string.Empty);
            }
        }

        /// <summary>
        /// Checks that the signature is valid with a given public key.
        /// </summary>
        /// <param name="keyInfo">License key</param>
        /// <param name="publicKeyString">Public key</param>
        /// <returns></returns>
        public bool ValidateSignature(OfflineInstance keyInfo, string publicKeyString)
        {
            var signature = keyInfo.Signature.Split('-').Select(b => Convert.ToByte(b, 16)).ToArray();

            var data = Encoding.UTF8.GetBytes(GenerateUncipheredSignature(keyInfo));

            var provider = GetCryptoServiceProvider(publicKeyString);
            return provider.VerifyData(data, SHA256.Create(), signature);
        }
    }
}
