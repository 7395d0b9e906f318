using System;

namespace NationalInstruments.SystemApi
{
    #region Enumerations

    /// <summary>
    /// Notification event types
    /// </summary>
    public enum NotifyEventType
    {
        /// <summary>
        /// Starts at 1, so the members after it are 2, 3 and 4.
        /// </summary>
        PlugPlayAdd = 1,
        PlugPlayRemove,
        PropertyChange,
        MustReregister
    }

    /// <summary>
    /// Validation mode when renaming
    /// </summary>
    [Flags]
    public enum RenameValidationMode
    {
        None = 0,
        ForceIfNameExists = 1,
        RenameIfDependenciesExist = 2,
        /// <summary>
        /// This value includes the RenameIfDependenciesExist bit, so it equals 6, and setting it
        /// also sets that bit.
        /// </summary>
        UpdateDependencies = RenameIfDependenciesExist | 4
    }

    #endregion
}
