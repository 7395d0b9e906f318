namespace NationalInstruments.SystemApi
{
    #region Enumerations

    /// <summary>
    /// Mode used to filter items
    /// </summary>
    public enum FilterMode
    {
        /// <summary>
        /// Choose all items
        /// </summary>
        All = 1,
        /// <summary>
        /// Choose any item matching at least one property
        /// </summary>
        Any = 2,
        /// <summary>
        /// Choose any item not matching any properties
        /// </summary>
        None = 3,
        /// <summary>
        /// Choose any item if it has any propertiy, value not checked
        /// </summary>
        HasPropertyAll = 4
    }

    /// <summary>
    /// Validation mode when deleting
    /// </summary>
    public enum DeleteValidationMode
    {
        /// <summary>
        /// This is the only negative value; Normal follows as 0 and the next two members count on
        /// as 1 and 2.
        /// </summary>
        ValidateOnlyWithoutDeleting = -1,
        Normal,
        DeleteItemAndDependencies,
        LeaveBrokenDependencies
    }

    #endregion
}
