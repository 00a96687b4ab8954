/*
 * Holds one line of text, and ToString returns that text unchanged.
 */
namespace FileReader
{
    public class FileLine : IFileLine
    {
        public FileLine(string data)
        {
            Data = data;
        }

        public string Data { get; set; }

        public override string ToString()
        {
            return Data;
        }
    }
}
