/*
 * Plain data holder with two Guids, a generation timestamp and a name, and no behaviour.
 */
using System;

namespace RalroRex.Versions
{
    public class xObjectHistory
    {
        public xObjectHistory()
        {

        }

        public Guid ID { get; set; }

        public Guid ContextID { get; set; }

        public DateTime GenerateDate { get; set; }

        public string Name { get; set; }

    }
}
