/*
 * Locates the SQLite database file one directory above the application base directory and hands
 * out connections to it. When that file is missing, ValidateConnection creates an instance of
 * every non-interface IEntityRepository type in the loaded assemblies and calls CreateTable on
 * each. A failure is logged and the remaining types continue.
 */
using System;
using System.Linq;

namespace Hyperion.Owin.Web.Repositories
{
    using System.Data.SQLite;
    using System.IO;

    public class BaseRepository
    {
		public static string DatabaseLocation { get=>AppDomain.CurrentDomain.BaseDirectory+"\\..\\FenleTia.sqlite";}
		public static void ValidateConnection()
		{
			Program.Logger.Info("Checking for database here: " + DatabaseLocation);

			if (!File.Exists(DatabaseLocation))
			{
				var repositoryEntity = typeof(IEntityRepository);
				var types = AppDomain.CurrentDomain.GetAssemblies().SelectMany(s => s.GetTypes()).Where(p => repositoryEntity.IsAssignableFrom(p) && !p.IsInterface);

				foreach (var type in types)
				{
					try
					{
						var repository = (IEntityRepository)Activator.CreateInstance(type);
						repository.CreateTable();
					}
					catch (Exception e)
					{
						Program.Logger.Fatal("Failed to create table with exception $" + e.ToString());
					}
				}
			}



		}
		public static System.Data.IDbConnection DatabaseConnection()
		{
			return new SQLiteConnection("Data Source=" + DatabaseLocation);
		}

	
	}
}
