/*
 * SSL settings: an enable flag and a flag for clients exporting the server certificate. Strings
 * cover the certificate ID and file, password and key files, authority and revocation file, export
 * key ID, key file, stash file and label, cipher list and FIPS mode. A separate boolean holds the
 * NIST mode.
 */
namespace Integration.Services.Api.Servers
{
    public class SSLSettings
    {
        public bool Enable { get; set; }

        public bool ClientExportServerCertificate { get; set; }

        public string CertificateID { get; set; }

        public string CertifcateFile { get; set; }

        public string PrivateKeyPwdFile { get; set; }

        public string PwdKeyFile { get; set; }

        public string CertAuthority { get; set; }

        public string CertRevocationFile { get; set; }

        public string ClientExportServerKeyID { get; set; }

        public string KeyFile { get; set; }

        public string KeyStashFile { get; set; }

        public string KeyLabel { get; set; }

        public string TLSCipherList { get; set; }

        public string FIPSOperationMode { get; set; }

        public bool NIST_SP800_131A_MODE { get; set; }
    }
}
