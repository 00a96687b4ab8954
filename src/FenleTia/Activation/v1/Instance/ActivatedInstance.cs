using System;

namespace FenleTia.Activation.v1.Instance
{
    /// <summary>
    /// Instance that has been activated.
    /// </summary>
    public class ActivatedInstance
    {
        /// <summary>
        /// Use this Id to de-activate intances that go offline for a while (virtuals that have been put to sleep, build solo servers, etc)
        /// </summary>
        public Guid ID { get; set; }

        /// <summary>
        /// Name of the machine assigned by the host
        /// </summary>
        public string MachineName { get; set; }
        
        /// <summary>
        /// DateTime UTC string when the instance was last recorded as being up
        /// </summary>
        public string LastActive { get; set; }

        /// <summary>
        /// Instance is about to be removed from the server instances when the last active period becomes long neough.
        /// </summary>
        public bool ToRemove { get; set; }
    }
}
