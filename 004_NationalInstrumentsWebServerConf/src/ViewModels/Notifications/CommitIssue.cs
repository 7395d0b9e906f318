/*
 * Lists the reasons a configuration cannot be committed yet: missing authentication settings,
 * missing mappings, certificate steps, origins, and host names.
 */
namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Notifications
{
    /// <summary>
    /// Why the configuration cannot be committed.
    /// </summary>
    public enum CommitIssue
    {
        /// <summary>
        /// This member has value 0, so a default CommitIssue reads as MustSelectAuthnProvider, not
        /// as having no issue.
        /// </summary>
        MustSelectAuthnProvider,
        MustSetAdminPassword,
        MustSetLdapUrl,
        MustProvideUserMapping,
        MustProvideGroupMapping,
        MustProvideLdapUserMapping,
        MustProvideLdapGroupMapping,
        InvalidLdapAttributeName,
        MustGenerateCertificate,
        MustInstallCertificate,
        MustEnterAtLeastOneOrigin,
        InvalidPreferredHostName
    }
}
