namespace NationalInstruments.Config.NetworkConfig.Certificates.Models
{
    #region Enumerations

    /// <summary>
    /// The type of a certificate - these correspond to the certificate's extended key usage. 
    /// When importing a certificate we should verify it is the correct type.
    /// </summary>
    public enum CertificateType
    {
        /// <summary>
        /// The numeric values are fixed because they map to the certificate's extended key usage.
        /// </summary>
        RootCertificateAuthority = 0,
        IntermediateCertificateAuthority = 1,
        ClientCertificate = 2,
    }

    #endregion
}
