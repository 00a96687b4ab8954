/*
 * Audit log settings: an enable flag, an update interval as text, and two long size limits named
 * in kilobytes.
 */
namespace Integration.Services.Api.Servers
{
    public class AuditLogSettings
    {
        public bool Enable { get; set; }

        public string UpdateInterval { get; set; }

        public long MaxFileSizeKilobytes { get; set; }

        public long MaxQueryMemoryKilobytes { get; set; }
    }
}
