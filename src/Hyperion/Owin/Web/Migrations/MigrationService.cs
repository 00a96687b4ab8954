/*
 * Brings the database schema up to date. Every IScript type in the loaded assemblies whose class
 * name the repository has not recorded is run in CreationDate order. After each one runs, a
 * Migration row with that name and the UTC run time is written.
 */
using Hyperion.Owin.Web.Migrations;
using Hyperion.Owin.Web.Models;
using Hyperion.Owin.Web.Repositories;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Hyperion.Owin.Web.Migrations
{
    public class MigrationService
    {
        private readonly MigrationRepository _migrationRepository;

        public MigrationService()
        {
            _migrationRepository = new MigrationRepository();
        }

        public void Run()
        {
            IEnumerable<Migration> appliedMigrations = new List<Migration>();
            // Any loading exception is logged and leaves the list empty, so every discovered
            // script counts as pending.
            try
            {
                appliedMigrations = _migrationRepository.GetAll();
            }
            catch (Exception ex)
            {
                Program.Logger.Warn(ex, "Failed to load migrations, table does not exist");
            }

            var migrations = GetAllMigrations();

            // Matching uses the simple class name, so renaming a script class makes it run again.
            var toApply = migrations.Where(x => !appliedMigrations.Select(y => y.MigrationName).Contains(x.GetType().Name));

            foreach (var migration in toApply.OrderBy(x => x.CreationDate))
            {
                Program.Logger.Info("Attempting to run migration " + migration.GetType().Name);
                // If the script throws, no record is written and the remaining scripts are not
                // run.
                _migrationRepository.RunScript(migration.Script);

                _migrationRepository.Create(new Migration { MigrationName = migration.GetType().Name, RunDate = DateTime.UtcNow.ToString(CultureInfo.InvariantCulture) });
            }
        }

        private IEnumerable<IScript> GetAllMigrations()
        {
            Type type = typeof(IScript);

            var types = AppDomain.CurrentDomain.GetAssemblies().SelectMany(s => s.GetTypes()).Where(p => type.IsAssignableFrom(p) && !p.IsInterface);
            foreach (var typeToIntialise in types)
            {
                yield return (IScript)Activator.CreateInstance(typeToIntialise);
            }
        }
    }
}
