namespace SpinnakerNET
{
	/// <summary>
	/// The payload type defines what the structure of the stream.
	/// </summary>
	public enum PayloadTypeInfoIDs
	{
		/// <summary>
		/// Device-Specific payload
		/// </summary>
		PAYLOAD_TYPE_UNKNOWN = 0,
		/// <summary>
		/// 2D image
		/// </summary>
		PAYLOAD_TYPE_IMAGE,
		/// <summary>
		/// Raw Data: an opaque block of data
		/// </summary>
		PAYLOAD_TYPE_RAW_DATA,
		/// <summary>
		/// File data: a block of data (size specified by "File Size" GenICam attribute)
		/// </summary>
		PAYLOAD_TYPE_FILE,
		/// <summary>
		/// Chunk data only: no data but the chunk data only
		/// </summary>
		PAYLOAD_TYPE_CHUNK_DATA,
		/// <summary>
		/// Image data in the JPEG format
		/// </summary>
		PAYLOAD_TYPE_JPEG,
		/// <summary>
		/// Image data in the JPEG2000 format
		/// </summary>
		PAYLOAD_TYPE_JPEG2000,
		/// <summary>
		/// Image data in the H.264 format
		/// </summary>
		PAYLOAD_TYPE_H264,
		/// <summary>
		/// Chunk data only: no data but the chunk data only (alias to PAYLOAD_TYPE_CHUNK_DATA)
		/// </summary>
		PAYLOAD_TYPE_CHUNK_ONLY,
		/// <summary>
		/// Device specific data; needed for some devices
		/// </summary>
		PAYLOAD_TYPE_DEVICE_SPECIFIC,
		/// <summary>
		/// Image data in a multi-part format
		/// </summary>
		PAYLOAD_TYPE_MULTI_PART,
		/// <summary>
		/// Custom ID. This value corresponds to the beginning of the range which is reserved for user-defined types.
		/// </summary>
		PAYLOAD_TYPE_CUSTOM_ID = 1000,
		/// <summary>
		/// Image and chunk data with a custom format. This data still requires special software to decode the contents of the buffer.
		/// </summary>
		PAYLOAD_TYPE_EXTENDED_CHUNK,
		/// <summary>
		/// Image can be uncompressed or reconstructed from the data.
		/// </summary>
		PAYLOAD_TYPE_LOSSLESS_COMPRESSED,
		/// <summary>
		/// The image can be compressed but will look visually very similar.
		/// </summary>
		PAYLOAD_TYPE_LOSSY_COMPRESSED,
		/// <summary>
		/// Image data in the JPEG lossless format
		/// </summary>
		PAYLOAD_TYPE_JPEG_LOSSLESS_COMPRESSED,
		/// <summary>
		/// Like PAYLOAD_TYPE_CHUNK_DATA (alias to PAYLOAD_TYPE_CHUNK_DATA), but the data might be compressed.
		/// </summary>
		PAYLOAD_TYPE_CHUNK_DATA_LOSSLESS_COMPRESSED,
		/// <summary>
		/// Like PAYLOAD_TYPE_CHUNK_DATA (alias to PAYLOAD_TYPE_CHUNK_DATA), but the data is compressed with the loss.
		/// </summary>
		PAYLOAD_TYPE_CHUNK_DATA_LOSSY_COMPRESSED,
	}
}
