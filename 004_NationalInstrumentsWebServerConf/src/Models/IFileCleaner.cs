namespace NationalInstruments.Web.ServerConfiguration.Models
{
    /// <summary>
    /// Keeps a list of files to delete later.
    /// </summary>
    public interface IFileCleaner
    {
        void Watch(string path);

        void StopWatching(string path);
    }
}
