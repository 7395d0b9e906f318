// Stand-in for the configuration-explorer host: the operations a ViewOperationResult reports.
namespace NationalInstruments.Internal.MAX.Interop
{
    public enum ItemOperation
    {
        Refresh,
        Save,
        DoSaveWork
    }
}
