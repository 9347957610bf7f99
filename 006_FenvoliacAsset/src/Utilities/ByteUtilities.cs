using System.Text;
using System;

namespace Fenvolia.cAsset.Utilities
{
	/// <summary>
	/// Conversions between numbers, strings and big-endian byte arrays.
	/// </summary>
	public sealed class ByteUtilities
	{
		/// <summary>
		/// Returns a "hex dump" form of the data contained in a byte array.
		/// </summary>
		/// <param name="bytes">The byte array that will be converted.</param>
		/// <returns>The byte array as a string in "hex dump" form.</returns>
		public static string HexDump(byte[] bytes)
		{
			int index;
			string hexDump = "";

			// Each byte becomes two lower-case hex digits plus a tab, with a newline after every
			// eighth byte. For example, {0x0A, 0xFF} gives "0a\tff\t". An empty array gives "",
			// and a null array throws.
			for(index = 0; index < bytes.Length; index++)
			{
				hexDump += string.Format("{0:x2}", bytes[index]) + "\t";

				if((index + 1) % 8 == 0)
				{
					hexDump += "\n";
				}
			}
			return hexDump;
		}

		/// <summary>
		/// Returns a byte array for a given string.   The byte array will not be unicode encoded.
		/// </summary>
		/// <param name="text">The string to convert to an array of bytes.</param>
		/// <returns>An array of bytes containing the string.</returns>
		public static byte[] StringToBytes(string text)
		{
			// Characters outside 0 to 127 become '?' under Encoding.ASCII.
			Encoding asciiEncoder = Encoding.ASCII;

			return asciiEncoder.GetBytes(text);
		} 

		/// <summary>
		/// Returns a string for a give byte array.
		/// </summary>
		/// <param name="nonUnicodeBytes">The bytes used to construct the string.</param>
		/// <returns>The string represented by the array of bytes.</returns>
		public static string BytesToString(byte[] nonUnicodeBytes) 
		{
			Encoding asciiEncoder = Encoding.ASCII;

			// Bytes above 0x7F decode as '?'.
			return asciiEncoder.GetString(nonUnicodeBytes);
		} 

		//System.Int32
		/// <summary>
		/// Returns a byte array for a given 32-bit integer.
		/// Pertinent BitConverter attributes that might affect results: 
		///		"If IsLittleEndian is true, then multi-byte values are converted using low-order first (little-endian)."
		///		In addition the bytes will be swapped so the result will be big-endian.
		/// </summary>
		/// <param name="number">The 32-bit integer that will be converted.</param>
		/// <returns>The byte array of the 32-bit integer.</returns>
		public static byte[] Int32ToBytes(int number)        
		{
			// The result is always big-endian. For example, 0x01020304 gives {01, 02, 03, 04}.
			byte[] bytes = System.BitConverter.GetBytes(number);

			//if the order is little-endian we will swap the bytes
			if(System.BitConverter.IsLittleEndian)
			{
				bytes = SwapEndianFourBytes(bytes);
			}

			return bytes;
		}      

		/// <summary>
		/// Returns a 32-bit integer for a given byte array.
		/// Pertinent BitConverter attributes that might affect results: 
		///		"If IsLittleEndian is true, then multi-byte values are converted using low-order first (little-endian)."
		///		In addition the bytes will be swapped so the result will be little-endian
		/// </summary>
		/// <param name="bytes">The byte array that will be converted.</param>
		/// <returns>The 32-bit integer for the byte array.</returns>
		public static int BytesToInt32(byte[] bytes) 
		{
			//if the order is little-endian we will swap the bytes
			if(System.BitConverter.IsLittleEndian)
			{
				// The input must be the 4 bytes in big-endian order. The swap returns a new array,
				// so the caller's array is not changed.
				bytes = SwapEndianFourBytes(bytes);
			}

			return System.BitConverter.ToInt32(bytes, 0);
		} 

		//System.Int64
		/// <summary>
		/// Returns a byte array for a given 64-bit integer.
		/// Pertinent BitConverter attributes that might affect results:
		///		"If IsLittleEndian is true, then multi-byte values are converted using low-order first (little-endian)."
		///		In addition the bytes will be swapped so the result will be big-endian
		/// </summary>
		/// <param name="number">The 64-bit integer that will be converted.</param>
		/// <returns>The byte array of the 64-bit integer.</returns>
		public static byte[] Int64ToBytes(long number)            
		{
			byte[] bytes = System.BitConverter.GetBytes(number);	//if the order is little-endian we will swap the bytes
			if(System.BitConverter.IsLittleEndian)
			{
				// For example, 0x0102030405060708 gives {01, 02, 03, 04, 05, 06, 07, 08}.
				bytes = SwapEndianEightBytes(bytes);
			}

			return bytes;
		}          

		/// <summary>
		/// Returns a 64-bit integer for a given byte array.
		/// Pertinent BitConverter attributes that might affect results:
		///		"If IsLittleEndian is true, then multi-byte values are converted using low-order first (little-endian)."
		///		In addition the bytes will be forced to swap so the result will be little-endian
		/// </summary>
		/// <param name="bytes">The byte array that will be converted.</param>
		/// <returns>The 64-bit integer for the byte array.</returns>
		public static long BytesToInt64(byte[] bytes) 
		{
			//if the order is little-endian we will swap the bytes
			if(System.BitConverter.IsLittleEndian)
			{
				// The input must be the 8 bytes in big-endian order. The caller's array is left
				// unchanged.
				bytes = SwapEndianEightBytes(bytes);
			}

			return System.BitConverter.ToInt64(bytes, 0);
		} 

		//System.Float
		/// <summary>
		/// Returns a byte array for a given float.
		/// Pertinent BitConverter attributes that might affect results:
		///		"If IsLittleEndian is true, then multi-byte values are converted using low-order first (little-endian)."
		///		In addition the bytes will be swapped so the result will be big-endian
		/// </summary>
		/// <param name="number">The float that will be converted.</param>
		/// <returns>The byte array of the float.</returns>
		public static byte[] FloatToBytes(float number)          
		{
			byte[] bytes = System.BitConverter.GetBytes(number);

			//if the order is little-endian we will swap the bytes
			if(System.BitConverter.IsLittleEndian)
			{
				// For example, 1.0f, whose IEEE 754 bits are 0x3F800000, gives {3F, 80, 00, 00}.
				bytes = SwapEndianFourBytes(bytes);
			}

			return bytes;
		}          

		/// <summary>
		/// Returns a float for a given byte array.
		/// Pertinent BitConverter attributes that might affect results:
		///		"If IsLittleEndian is true, then multi-byte values are converted using low-order first (little-endian)."
		///		In addition the bytes will be swapped so the result will be little-endian
		/// </summary>
		/// <param name="bytes">The byte array that will be converted.</param>
		/// <returns>The float for the byte array.</returns>
		public static float BytesToFloat(byte[] bytes) 
		{
			//if the order is little-endian we will swap the bytes
			if(System.BitConverter.IsLittleEndian)
			{
				// The input must be the 4 big-endian bytes of an IEEE 754 single.
				bytes = SwapEndianFourBytes(bytes);
			}

			return System.BitConverter.ToSingle(bytes, 0);
		} 

		//System.Double
		/// <summary>
		/// Returns a byte array for a given double.
		/// Pertinent BitConverter attributes that might affect results:
		///		"If IsLittleEndian is true, then multi-byte values are converted using low-order first (little-endian)."
		///		In addition the bytes will be swapped so that the result will be big-endian
		/// </summary>
		/// <param name="number">The double that will be converted.</param>
		/// <returns>The byte array of the double.</returns>
		public static byte[] DoubleToBytes(double number)            
		{
			byte[] bytes = System.BitConverter.GetBytes(number);

			//if the order is little-endian we will swap the bytes
			if(System.BitConverter.IsLittleEndian)
			{
				// For example, 1.0 gives {3F, F0, 00, 00, 00, 00, 00, 00}.
				bytes = SwapEndianEightBytes(bytes);
			}

			return bytes;
		}            

		/// <summary>
		/// Returns a double for a given byte array. 
		/// Pertinent BitConverter attributes that might affect results:
		///		"If IsLittleEndian is true, then multi-byte values are converted using low-order first (little-endian)."
		///		In addition the bytes will be swapped so the result will be little-endian
		/// </summary>
		/// <param name="bytes">The byte array that will be converted.</param>
		/// <returns>The double for the byte array.</returns>
		public static double BytesToDouble(byte[] bytes) 
		{
			//if the order is little-endian we will swap the bytes
			if(System.BitConverter.IsLittleEndian)
			{
				// The input must be the 8 big-endian bytes of an IEEE 754 double.
				bytes = SwapEndianEightBytes(bytes);
			}

			return System.BitConverter.ToDouble(bytes, 0);
		} 

		/// <summary>
		/// Returns a byte array swapped to match the endianness opposite the platform
		/// </summary>
		/// <param name="bytes">The array of the bytes to be swapped</param>
		/// <returns>The result of the byte swap</returns>
		public static byte[] SwapEndianTwoBytes(byte[] bytes)	
		{
			int index, length;
			// The output is always a new 2-byte array with the halves exchanged, so {A, B} gives
			// {B, A}. The input must hold exactly 2 bytes.
			byte[] swappedBytes = new byte[2];

			//loop through the bytes to switch them to the opposite endianness
			length = bytes.Length/2;
			for(index = 0;index < length; index++)
			{
				swappedBytes[index] = bytes[length+index];
				swappedBytes[length+index] = bytes[index];
			}

			return swappedBytes;
		}

		/// <summary>
		/// Returns a byte array swapped to match the endianness opposite the platform
		/// </summary>
		/// <param name="bytes">The array of the bytes to be swapped</param>
		/// <returns>The result of the byte swap</returns>
		public static byte[] SwapEndianFourBytes(byte[] bytes)	
		{
			int index, length;
			// The input must hold exactly 4 bytes. Each half is reversed and then the halves trade
			// places: {1, 2, 3, 4} splits into {2, 1} and {4, 3}, giving {4, 3, 2, 1}.
			byte[] swappedBytes = new byte[4];
			byte[] leftBytes = new byte[2];
			byte[] rightBytes = new byte[2];

			//get the left-hand and right-hand bytes
			length = bytes.Length/2;
			for(index = 0; index < length; index++)
			{
				leftBytes[index] = bytes[index];
				rightBytes[index] = bytes[length+index];
			}

			//swap the left and right bits
			leftBytes = SwapEndianTwoBytes(leftBytes);
			rightBytes = SwapEndianTwoBytes(rightBytes);

			//return the concatenation of the byte-swapped bytes in the opposite order (right-to-left)
			for(index = 0; index < length; index++)
			{
				swappedBytes[index] = rightBytes[index];
				swappedBytes[length+index] = leftBytes[index];
			}
			return swappedBytes;
		}


		/// <summary>
		/// Returns a byte array swapped to match the endianness opposite the platform
		/// </summary>
		/// <param name="bytes">The array of the bytes to be swapped</param>
		/// <returns>The result of the byte swap</returns>
		public static byte[] SwapEndianEightBytes(byte[] bytes)	
		{
			int index, length;
			// The input must hold exactly 8 bytes. This works like the four-byte swap, one level
			// up: {1, 2, 3, 4, 5, 6, 7, 8} gives {8, 7, 6, 5, 4, 3, 2, 1}. The input array is not
			// modified.
			byte[] swappedBytes = new byte[8];
			byte[] leftBytes = new byte[4];
			byte[] rightBytes = new byte[4];

			//get the left-hand and right-hand bytes
			length = bytes.Length/2;
			for(index = 0; index < length; index++)
			{
				leftBytes[index] = bytes[index];
				rightBytes[index] = bytes[length+index];
			}

			//swap the left and right bits
			leftBytes = SwapEndianFourBytes(leftBytes);
			rightBytes = SwapEndianFourBytes(rightBytes);

			//return the concatenation of the byte-swapped bytes in the opposite order (right-to-left)
			for(index = 0; index < length; index++)
			{
				swappedBytes[index] = rightBytes[index];
				swappedBytes[length+index] = leftBytes[index];
			}
			return swappedBytes;
		}
	}
}
