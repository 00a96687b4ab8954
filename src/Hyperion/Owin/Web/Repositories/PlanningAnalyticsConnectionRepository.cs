/*
 * Stores planning-analytics connection settings in PlanningAnalyticsConnections, one per
 * connection as FindByConnection expects, with the password held encrypted. Create and Update send
 * new passwords through EncryptPassword, which reads a salt and password from
 * ServerConfigRepository and appends its fixed suffix before AES-256 encryption. Update compares
 * against the previously stored record so that an unchanged, already-encrypted value is kept
 * instead of being encrypted again. Every method opens and disposes its own database connection.
 */
using Dapper;
using Dapper.Contrib.Extensions;
using Hyperion.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using RalroRex.Encryption;

namespace Hyperion.Owin.Web.Repositories
{
    public class PlanningAnalyticsConnectionRepository : BaseRepository, IEntityRepository
    {
        public PlanningAnalyticsConnection FindByConnection(int connectionId)
        {
            using (var conn = DatabaseConnection())
            {
                conn.Open();
                // QuerySingleOrDefault returns null when the connection has no row and throws if
                // it has more than one.
                return conn.QuerySingleOrDefault<PlanningAnalyticsConnection>("select * from PlanningAnalyticsConnections where connectionId = @connectionId", new { connectionId = connectionId });
            }
        }

        public PlanningAnalyticsConnection Create(PlanningAnalyticsConnection configuration, int connectionId)
        {
            // The caller's object is changed in place: it is given the owning id, its trailing
            // slash is trimmed, and its plain password is replaced with ciphertext before the
            // insert; that same object is returned.
            configuration.ConnectionId = connectionId;
            SanitizePath(configuration);
            configuration.Password = EncryptPassword(configuration.Password);
            using (var conn = DatabaseConnection())
            {
                conn.Open();
                conn.Insert(configuration);
            }
            return configuration;
        }

        public void Update(PlanningAnalyticsConnection oldConnection, PlanningAnalyticsConnection configuration)
        {
            // oldConnection is expected to be the stored record, whose Password is already
            // ciphertext. If the incoming Password equals it, the value is kept; otherwise it is
            // treated as new plain text and encrypted. A null stored Password makes Equals throw.
            bool encryptionNeeded = !oldConnection.Password.Equals(configuration.Password);
            if (encryptionNeeded)
            {
                configuration.Password = EncryptPassword(configuration.Password);
            }
            else
            {
                configuration.Password = oldConnection.Password;
            }

            using (var conn = DatabaseConnection())
            {
                conn.Open();
                conn.Update(configuration);
            }
        }

        public int Delete(int connectionId)
        {
            using (var conn = DatabaseConnection())
            {
                conn.Open();
                // Removes every row for the connection and returns the id that was passed in, not
                // a count of deleted rows.
                conn.Query("delete from PlanningAnalyticsConnections where connectionId = @connectionId", new { connectionId = connectionId });
            }
            return connectionId;
        }

        private void SanitizePath(PlanningAnalyticsConnection config)
        {
            // Only one trailing slash or backslash is stripped: "srv/api/" becomes "srv/api" and
            // "a//" becomes "a/". A null ConnectionString throws.
            if (config.ConnectionString.EndsWith("/") || config.ConnectionString.EndsWith("\\")) config.ConnectionString = config.ConnectionString.Remove(config.ConnectionString.Length - 1);
        }

        private string EncryptPassword(string password)
        {
            var configRepo = new ServerConfigRepository();
            try
            {
                string salt = configRepo.FindByName("EncryptionSalt");
                string pass = configRepo.FindByName("EncryptionPassword");
                // A missing or empty salt or password is logged as fatal and raised, so nothing is
                // saved without encryption settings.
                if (string.IsNullOrEmpty(salt) || string.IsNullOrEmpty(pass))
                {
                    string msg = "Cannot save connection. Encryption details not set.";
                    Program.Logger.Fatal(msg);
                    throw new Exception(msg);
                }
                // The key input is the stored EncryptionPassword followed by
                // ServerConfigRepository's fixed suffix, used with the stored salt and AES-256.
                return AesEncryption.Encrypt(password, pass + configRepo.GetFancyString(), salt, EncryptionType.Aes256);
            }
            catch(Exception e)
            {
                throw e;
            }
        }

        public void CreateTable()
        {
            using (var conn = DatabaseConnection())
            {
                conn.Open();
                conn.Execute(@"create table PlanningAnalyticsConnections (
                        planninganalyticsconnectionid integer primary key autoincrement, 
                        connectionid integer,
                        username varchar(512), 
                        password varchar(512), 
                        connectionstring varchar(512) not null, 
                        camnamespace varchar(512),
                        ignorecertificateerrors integer, 
                        connectiontype integer not null, 
                        authenticationtype integer,
                        configurationdirectory varchar(512)
                    )");
            }
        }
    }
}
