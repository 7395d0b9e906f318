using Newtonsoft.Json;

namespace NationalInstruments.Web.ServerConfiguration.Utility.UsageDataCollection
{
    internal static class UsageDataSerializer
    {
        public const string JsonSerializationPrefix = "JSON.V1::";

        private const string JsonSerializationErrorPrefix = "JSON.Error::";

        /// <summary>
        /// MaxDepth 4 and ignoring reference loops keep the recorded values small and prevent
        /// cyclic graphs from throwing.
        /// </summary>
        private static readonly JsonSerializerSettings _settings = new JsonSerializerSettings()
        {
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            MaxDepth = 4,
            NullValueHandling = NullValueHandling.Ignore,
        };

        /// <summary>
        /// Attempts to serialize a usage data object to the on-disk format.
        /// </summary>
        /// <param name="usageData">The object to serialize.</param>
        /// <param name="serializedValue">The serialized data, or the exception thrown during serialization.</param>
        /// <returns>True if the serialization succeeded; false otherwise.</returns>
        public static bool TrySerializeUsageDataEventValue(object usageData, out string serializedValue)
        {
            try
            {
                // The prefix tells readers that the value is JSON in this format version.
                serializedValue = JsonSerializationPrefix + JsonConvert.SerializeObject(usageData, _settings);
                return true;
            }
            catch (JsonException e)
            {
                // Only JsonException is caught; other exceptions reach the caller.
                serializedValue = JsonSerializationErrorPrefix + e.Message;
                return false;
            }
        }
    }
}
