/*
 * Result codes for certificate operations: zero means success, and each failure kind takes a
 * negative value, counting down by one from -225785.
 */
namespace NationalInstruments.Config.NetworkConfig.Certificates.Models
{
	#region Enumerations

	/// <summary>
	/// The status codes returned by certificate operations.
	/// </summary>
	public enum CertificateStatusCode
	{
		Success = 0,
		InvalidCertificateFile = -225785,
		WrongCertificateType = -225786,
		InvalidPrivateKeyFile = -225787,
		PrivateKeyMismatch = -225788,
		IncorrectPassword = -225789,
		InvalidFilesPosted = -225790,
		CertificateStorageOutOfSpace = -225791,
		InvalidCertificateID = -225792
	}

	#endregion
}
