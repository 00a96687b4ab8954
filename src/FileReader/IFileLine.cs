namespace FileReader
{
    /// <summary>
    /// One line of a source file.
    /// </summary>
    public interface IFileLine
    {
        string Data { get; }
    }
}
