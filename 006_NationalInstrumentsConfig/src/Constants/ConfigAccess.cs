/*
 * Defines two uint-backed access levels: local only, or local and remote.
 */
namespace NationalInstruments.Config.Constants
{
	public enum ConfigAccess : uint
	{
        LocalOnly = 0,
        LocalAndRemote = 1
	}
}
