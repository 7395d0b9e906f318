namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Setup.Preset
{
    /// <summary>
    /// Where the preset help pages move.
    /// </summary>
    public enum NavigationDirection
    {
        None,
        Back,
        Next
    }
}
