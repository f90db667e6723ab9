namespace IXVEVO.DisplayCenter.UI.Interfaces
{
    /// <summary>
    /// Reads and writes the text of one file.
    /// </summary>
    public interface IFileHandler
    {
        string ReadText();

        void WriteText(string content);
    }
}
