namespace Alchemy.Helpers
{
	/// <summary>
	/// A static class to convert arrays of bytes to objects
	/// </summary>
	public static class ByteArrayConverter
	{
		#region Public Methods

		/// <summary>
		/// Converts a byte array to an integer. The byte array is read starting
		/// from the given offset and is assumed to be in Big endian format.
		/// </summary>
		/// <param name="bytes">The byte array</param>
		/// <param name="offset">The offset to start reading at</param>
		/// <returns>An integer version of the byte[offset:offset+1]</returns>
		public static int Convert2ByteBigEndianInt(this byte[] bytes, int offset)
		{
			// The high byte comes first. For example, 0x01 0x02 gives 258. The caller must make
			// sure both offset and offset + 1 are in range.
			int x = ((int)bytes[offset] << 8 | bytes[offset + 1]);

			// Adjust for negative numbers
			if (x >= 1 << 15)
			{
				x -= 1 << 16;
			}

			return x;
		}

		/// <summary>
		/// Converts a byte array to an unsigned integer. The byte array is read
		/// starting from the given offset and is assumed to be in Big endian
		/// format.
		/// </summary>
		/// <param name="bytes">The byte array</param>
		/// <param name="offset">The offset to start reading at</param>
		/// <returns>An unsigned integer version of the byte[offset:offset+2]
		/// </returns>
		public static uint Convert3ByteBigEndianUint(this byte[] bytes, int offset)
		{
			// There is no sign handling, so the result ranges from 0 to 16777215. For example,
			// 0x01 0x02 0x03 gives 66051.
			uint x = (uint)bytes[offset] << 16 | (uint)bytes[offset + 1] << 8
				| (uint)bytes[offset + 2];
			return x;
		}

		/// <summary>
		/// Converts a byte array to an unsigned integer. The byte array is read
		/// starting from the given offset and is assumed to be in Little endian
		/// format.
		/// </summary>
		/// <param name="bytes">The byte array</param>
		/// <param name="offset">The offset to start reading at</param>
		/// <returns>An unsigned integer version of the byte[offset:offset+2]
		/// </returns>
		public static uint Convert3ByteLittleEndianUint(this byte[] bytes, int offset)
		{
			// The same three bytes in reverse order: 0x03 0x02 0x01 also gives 66051.
			uint x = (uint)bytes[offset + 2] << 16 | (uint)bytes[offset + 1] << 8
				| (uint)bytes[offset];
			return x;
		}
		#endregion
	}
}
