using NationalInstruments.Internal.SystemApi;

namespace NationalInstruments.Config.NetworkConfig.Models
{
    /// <summary>
    /// Interface used by the BeginChoiceUpdate method.
    /// </summary>
    public interface IGetChoicesAsync
    {
        /// <summary>
        /// The name suggests that choices arrive later and not on return from this call.
        /// </summary>
        void BeginChoiceUpdate();
    }
}
