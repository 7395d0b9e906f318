namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Setup
{
    /// <summary>
    /// An entry in the setup completion summary.
    /// </summary>
    public class SummaryEntry
    {
        /// <summary>
        /// With this constructor there is no owner, so the entry is not linked to a page.
        /// </summary>
        public SummaryEntry(string description)
        {
            Description = description;
        }

        public SummaryEntry(string description, IPageViewModel owner)
        {
            Description = description;
            // HasOwner is true only when a page was passed, so callers may pass null for an
            // unlinked entry.
            HasOwner = owner != null;
            Owner = owner;
        }
        

        /// <summary>
        /// Gets the text description for this entry.
        /// </summary>
        public string Description { get; }

        /// <summary>
        /// Gets a value indicating whether this summary entry links to a setup page.
        /// </summary>
        public bool HasOwner { get; }

        /// <summary>
        /// Gets the page owned by this content, or <see langword="null"/> if no page is associated.
        /// </summary>
        /// <remarks>
        /// This is an optional link to a page where the setting can be modified.
        /// </remarks>
        public IPageViewModel Owner { get; }
    }
}
