/*
 * Hosts the admin web interface as a Windows service. OnStart runs a chain of stages in order: the
 * database check, migrations and Hangfire setup, then the OWIN web server, then seeding the
 * encryption secrets, then seeding a batch size. Each stage runs only if every earlier one
 * succeeded, which one shared error flag tracks. Failures are logged rather than thrown, and any
 * failure ends with OnStop tearing down what was started. The job server and web host handles are
 * kept in fields so that OnStop can dispose them.
 */
using Hangfire;
using Hangfire.Storage.SQLite;
using Hyperion.Owin.Web.Migrations;
using Hyperion.Owin.Web.Models;
using Hyperion.Owin.Web.Repositories;
using Hyperion.Owin.Web.Services;
using System;
using System.Diagnostics;
using System.Security.Cryptography;
using System.ServiceProcess;
using Dapper;
using System.Data.SQLite;
using System.Web.Security;
using System.Configuration;
using Hyperion.Contracts.Models;

namespace Hyperion.Owin.Web
{
    /// <summary>
    /// Runs under the service control manager, or from Program's console path, where TestStartup
    /// and TestStop call the protected hooks directly.
    /// </summary>
    public class AdminService : ServiceBase

    {
        private readonly Process _essbaseJavaApi;
        private BackgroundJobServer _jobServer;
        /// <summary>
        /// The + host binds every host name on port 8081; an appSettings entry named baseAddress
        /// replaces it at startup.
        /// </summary>
        private string baseAddress = "http://+:8081/";
        private readonly bool _debug;
        private IDisposable server;
        private System.ComponentModel.IContainer components = null;

        public AdminService(bool debug)
        {
            InitializeComponent();
            _essbaseJavaApi = new Process();

            _debug = debug;
        }

        protected override void OnStart(string[] args)
        {
            // Set by the first failing stage and checked by every later stage, so one failure
            // skips the rest of startup.
            bool error = false;

            if (ConfigurationManager.AppSettings["baseAddress"] != null)
                baseAddress = ConfigurationManager.AppSettings["baseAddress"].ToString();

            try
            {
                // Migrations run after the connection check and before any repository read, so the
                // ServerConfig lookups below see an up-to-date schema.
                BaseRepository.ValidateConnection();

                var migrationService = new MigrationService();
                migrationService.Run();

                Program.Logger.Info("Ran Migrations");

                // Hangfire's SQLite store lives one level above the application's base directory.
                GlobalConfiguration.Configuration.UseSQLiteStorage(AppDomain.CurrentDomain.BaseDirectory + @"..\Hangfire.db");
                // Zero attempts, registered globally, means failed jobs are not retried; the
                // single worker below runs queued jobs one at a time.
                GlobalJobFilters.Filters.Add(new AutomaticRetryAttribute { Attempts = 0 });
                var options = new BackgroundJobServerOptions
                {
                    WorkerCount = 1
                };
                _jobServer = new BackgroundJobServer(options);
            }
            catch (Exception ex)
            {
                error = true;
                Program.Logger.Info(ex, string.Format("Something's broken {0}", ex));
            }

            if (!error)
            {
                try
                {
                    OwinStartUp.Debug = _debug;
                    // The returned handle is kept so OnStop can shut the listener down; Debug is
                    // set first so the startup class sees it.
                    server = Microsoft.Owin.Hosting.WebApp.Start<OwinStartUp>(baseAddress);
                }
                catch (Exception ex)
                {
                    error = true;
                    Program.Logger.Fatal(ex, "Failed to start web server");
                }
            }

            if (!error)
            {
                try
                {
                    var serverrepo = new ServerConfigRepository();

                    // Check if salt exists and create if it doesn't
                    var salt = serverrepo.FindByName("EncryptionSalt");
                    // Secrets are created only when missing, so restarts keep existing values;
                    // GeneratePassword(24, 4) yields 24 characters with at least 4
                    // non-alphanumeric.
                    if (string.IsNullOrEmpty(salt))
                    {
                        serverrepo.Create(new Hyperion.Contracts.Models.ServerConfig
                        {
                            Name = "EncryptionSalt",
                            Value = Membership.GeneratePassword(24, 4)
                        });
                    }

                    // Check if password for encryption exists and create if it doesn't
                    var password = serverrepo.FindByName("EncryptionPassword");
                    if (string.IsNullOrEmpty(password))
                    {
                        serverrepo.Create(new Hyperion.Contracts.Models.ServerConfig
                        {
                            Name = "EncryptionPassword",
                            Value = Membership.GeneratePassword(24, 4)
                        });
                    }
                }
                catch (Exception ex)
                {
                    error = true;
                    Program.Logger.Fatal(ex, "Failed to retrieve encryption values");
                }
            }
            if (!error)
            {
                try
                {
                    var serverrepo = new ServerConfigRepository();

                    //Check if the planning batch size if it doesn't exist then create it
                    var batchsize = serverrepo.FindByName("PABatchSize");

                    // Stored as the string "10"; an existing value is left as it is.
                    if (string.IsNullOrEmpty(batchsize))
                    {
                        serverrepo.Create(new Hyperion.Contracts.Models.ServerConfig
                        {
                            Name = "PABatchSize",
                            Value = "10"
                        });
                    }
                }
                catch (Exception ex)
                {
                    error = true;
                    Program.Logger.Fatal(ex, "Failed to retrieve batch value");
                }
            }
            if (error)
            {
                Program.Logger.Fatal("Shutting down the FenleTia Connector");
                // Tears down whatever earlier stages created; the start message below is still
                // logged afterwards.
                OnStop();
            }
            Program.Logger.Info("Started the FenleTia Admin Interface.");
        }

        protected override void OnStop()
        {
            try
            {
                // If startup failed before the job server or web host was created, the field is
                // null and Dispose throws; each try logs that so the other disposal still runs.
                _jobServer.Dispose();
            }
            catch (Exception ex)
            {
                Program.Logger.Fatal(ex, "Failed to stop job server ");
            }

            try
            {
                server.Dispose();
            }
            catch (Exception ex)
            {
                Program.Logger.Fatal(ex, "Failed to stop server ");
            }
            Program.Logger.Info("Stopped the FenleTia Admin Interface.");
        }

        internal void TestStartup(string[] args)
        {
             // Exposes the protected OnStart so Program can run the service from a console.
             OnStart(args);
        }

        internal void TestStop()
        {
            OnStop();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ServiceName = "AdminService";
        }
    }
}
