using System.Data;

namespace RalroRex
{
    public interface IWriter
    {
        /// <summary>
        /// Saves with no DataSet argument, unlike the overload below.
        /// </summary>
        void Save();

        /// <summary>
        /// Saves the contents of the specified DataSet to the Writer.
        /// </summary>
        /// <param name="DataSet">The DataSet containing the data to be written.</param>
        void Save(DataSet DataSet);
    }
}
