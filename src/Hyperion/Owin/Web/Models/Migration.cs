/*
 * Records one applied migration for MigrationRepository; RunDate is kept as plain text.
 */
using Dapper.Contrib.Extensions;

namespace Hyperion.Owin.Web.Models
{
    public class Migration
    {
        [Key]
        public int MigrationId { get; set; }
        public string MigrationName { get; set; }
        public string RunDate { get; set; }
    }
}
