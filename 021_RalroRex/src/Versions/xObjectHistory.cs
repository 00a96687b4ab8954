/*
 * A plain data record of an ID, a context ID, a name and a generation timestamp.
 */
using System;

namespace RalroRex.Versions
{
    public class xObjectHistory
    {
        public Guid ID { get; set; }
        public Guid ContextID { get; set; }
        public DateTime GenerateDate { get; set; }
        public string Name { get; set; }

        public xObjectHistory()
        {
        }
    }
}
