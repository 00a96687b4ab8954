/*
 * Pairs an integer identifier with a name and holds no logic.
 */
namespace DordaTix.Data_Model.Documents
{
    public class DocumentType
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }
}
