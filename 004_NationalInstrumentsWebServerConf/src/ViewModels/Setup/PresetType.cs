namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Setup
{
    /// <summary>
    /// The setup wizard's presets; Help asks questions that lead to one.
    /// </summary>
    public enum PresetType
    {
        None = 0,
        Help,
        SimpleLocal,
        SecureRemote,
        InsecureRemote,
        PublicNetwork,
        LabNetwork,
        IsolatedNetwork,
        Custom
    }
}
