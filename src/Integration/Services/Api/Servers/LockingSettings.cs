/*
 * Two lock-behaviour flags, for subset element locking and for public dynamic subsets.
 */
namespace Integration.Services.Api.Servers
{
    public class LockingSettings
    {
        public bool SubsetElementLockBreathing { get; set; }

        public bool UseLocalCopiesForPublicDunamicSubsets { get; set; }
    }
}
