using System;
using System.IO;
using System.Security.Cryptography;

namespace ValteMex.Net.SNMP
{
	/// <summary>
	/// Helper classes to encrypt or decrypt data using DES or AES algorithms.
	/// </summary>
	internal class SNMPEncryption
	{
		/// <summary>
		/// This routine uses the AES128 algorithm to perform encryption and decryption on a block of given text.
		/// Reference: [http://www.ietf.org/rfc/rfc3826.txt]
		/// </summary>
		/// <param name="bufOut">The buffer containing the encrypted or decrypted text</param>
		/// <param name="bufIn">The buffer containing the plain or cipher text on which encryption or decryption is to be performed</param>
		/// <param name="bufIV">The buffer containing the 16 byte Initialization Vector to use. Note this must be 16 bytes in length</param>
		/// <param name="bufKey">The buffer containing the AES128 Key. Note this is expected to be 128 bits or 16 bytes</param>
		/// <param name="encrypt">If this parameter is true the routine performs encrytption, if false it performs decryption</param>
		/// <param name="privType">Is this AES128, AES192 or AES256</param>
		/// <returns></returns>
		public static bool AES(out ByteBuffer bufOut, ByteBuffer bufIn, ByteBuffer bufIV, ByteBuffer bufKey, 
			bool encrypt, SNMPPriv privType)
		{
			// Maps the privacy type to a key length in bytes. An unknown type logs an error,
			// leaves bufOut null and returns false.
			Int32 nKeyLen = 0;

			if (SNMPPriv.AES == privType)
				nKeyLen = AES128_KEYLEN;
			else if (SNMPPriv.AES192 == privType)
				nKeyLen = AES192_KEYLEN;
			else if (SNMPPriv.AES256 == privType)
				nKeyLen = AES256_KEYLEN;
			else
			{
				if (SNMPLog.IsLogEnabled("Error"))
					SNMPLog.LogMessage("Error", String.Format("Unknown AES priv type: {0}", privType));

				bufOut = null;
				return false;
			}

			return AES(out bufOut, bufIn, bufIV, bufKey, encrypt, nKeyLen);
		}

		/// <summary>
		/// The caller's buffers are changed in place. The key and IV are trimmed to their required
		/// lengths and bufIn is padded with zeros. A key or IV that is too short throws instead of
		/// being padded.
		/// </summary>
		public static bool AES(out ByteBuffer bufOut, ByteBuffer bufIn, ByteBuffer bufIV, ByteBuffer bufKey, 
			bool encrypt, int keyLen)
		{
			bufOut = null;
			Boolean ret = true;

			if (bufIn == null) 
				throw new ArgumentNullException("bufIn");
			if (bufIV == null) 
				throw new ArgumentNullException("bufIV");
			if (bufKey == null) 
				throw new ArgumentNullException("bufKey");

			if (bufKey.DataSize < keyLen) 
				throw new ArgumentException("bufKey.DataSize < keyLen");
			if (bufIV.DataSize < AES_BLOCKLEN) 
				throw new ArgumentException("bufIV.DataSize < AES_BLOCKLEN");

			if (bufKey.DataSize > keyLen)
			{
				bufKey.DataSize = keyLen;
			}
			
			if (bufIV.DataSize > AES_BLOCKLEN)
			{
				bufIV.DataSize = AES_BLOCKLEN;
			}

			// The original length is kept so the output can be cut back to it after the cipher
			// runs.
			Int32 origDataSize = bufIn.DataSize;
			// Pads to a whole number of 16-byte blocks. Example: 37 bytes become 48, and the
			// output is then trimmed back to 37. Because CFB works like a stream cipher, the
			// trimmed bytes match the input byte for byte.
			while(bufIn.DataSize % AES_BLOCKLEN != 0)
			{
				bufIn.AppendToBuffer((byte)0);
			}

			AesCfbOpenSSL oAesCfb = new AesCfbOpenSSL();

			oAesCfb.KeySize = keyLen * 8; // number of bits
			oAesCfb.Key = bufKey.NewByteArray();
			oAesCfb.IV = bufIV.NewByteArray();								
			oAesCfb.Mode = CipherMode.CFB;				
			oAesCfb.Padding = PaddingMode.Zeros;

			MemoryStream msIn  = new MemoryStream(bufIn.NewByteArray());
			MemoryStream msOut = new MemoryStream();
			CryptoStream stream = null;

			try
			{
				if (encrypt)
				{
					stream = new CryptoStream(msIn, oAesCfb.CreateEncryptor(), CryptoStreamMode.Read);
				}
				else
				{
					stream = new CryptoStream(msIn, oAesCfb.CreateDecryptor(), CryptoStreamMode.Read);
				}
				
				int nBytesRead = 0;
				int BUFFERSIZE = 1024;
				int dataSize = 0;

				byte[] barr = new byte[BUFFERSIZE];
				while ((nBytesRead = stream.Read(barr, 0, BUFFERSIZE)) != 0)
				{
					msOut.Write(barr, 0, nBytesRead);
					dataSize += nBytesRead;
				}

			}
			catch (System.Exception e)
			{
				if (SNMPLog.IsLogEnabled("Error"))
					SNMPLog.LogMessage("Error", String.Format("AES Error: {0}", e.Message));
				ret = false;
			}
			finally
			{
				if (stream != null) 
					stream.Close();
				if (msIn != null)
					msIn.Close();
			}

			// On failure bufOut stays null and false is returned.
			if (msOut != null && ret)
			{
				bufOut = new ByteBuffer(msOut.ToArray());
				msOut.Close();

				// Remove the padding we added before encryption so that the resultant message is of proper length.
				bufOut.DataSize = origDataSize;
			}

			if (oAesCfb != null)
			{
				oAesCfb.Clear();
				oAesCfb = null;
			}

			return ret;
		}

		/// <summary>
		/// This routine uses the DES56 algorithm to perform encryption and decryption on a block of given text.
		/// Reference: [http://www.ietf.org/rfc/rfc3414.txt]
		/// </summary>
		/// <param name="bufOut">The buffer containing the encrypted or decrypted text</param>
		/// <param name="bufIn">The buffer containing the plain or cipher text on which encryption or decryption is to be performed</param>
		/// <param name="bufIV">The buffer containing the 8 byte Initialization Vector to use. Note this must be 8 bytes in length</param>
		/// <param name="bufKey">The buffer containing the DES56 Key. Note this is expected to be 56 bits or 8 bytes</param>
		/// <param name="encrypt">If this parameter is true the routine performs encrytption, if false it performs decryption</param>
		/// <returns></returns>
		public static bool DES56(out ByteBuffer bufOut, ByteBuffer bufIn, ByteBuffer bufIV, ByteBuffer bufKey, 
			bool encrypt)
		{
			bufOut = null;
			Boolean ret = true;

			if (bufIn == null) 
				throw new ArgumentNullException("bufIn");
			if (bufIV == null) 
				throw new ArgumentNullException("bufIV");
			if (bufKey == null) 
				throw new ArgumentNullException("bufKey");

			if (bufKey.DataSize < DES_KEYLEN) 
				throw new ArgumentException("bufKey size < 8 bytes");  // 8 byte keylen = 64 bits
			if (bufIV.DataSize < DES_KEYLEN) 
				throw new ArgumentException("bufIV size < 8 bytes");  // 8 byte keylen = 64 bits			

			// Ensure the key and IV are exactly 8 bytes.
			if (bufKey.DataSize > DES_KEYLEN)
			{
				bufKey.DataSize = DES_KEYLEN;
			}
			
			if (bufIV.DataSize > DES_KEYLEN)
			{
				bufIV.DataSize = DES_KEYLEN;
			}

			// As mentioned in the RFC, append bytes at the end of the plain text so that its length becomes a multiple of 8 bytes.
			while(bufIn.DataSize % DES_KEYLEN != 0)
			{
				bufIn.AppendToBuffer((byte)0);
			}

			DESCryptoServiceProvider oDes = new DESCryptoServiceProvider();

			oDes.Key = bufKey.NewByteArray();
			oDes.IV  = bufIV.NewByteArray();								
			oDes.Mode = CipherMode.CBC;				// We use Cipher Block Chaining
			oDes.Padding = PaddingMode.Zeros;		// Append zeros if required

			MemoryStream msIn  = new MemoryStream(bufIn.NewByteArray());
			MemoryStream msOut = new MemoryStream();
			CryptoStream stream = null;

			try
			{
				if (encrypt)
				{
					stream = new CryptoStream(msIn, oDes.CreateEncryptor(), CryptoStreamMode.Read);
				}
				else
				{
					stream = new CryptoStream(msIn, oDes.CreateDecryptor(), CryptoStreamMode.Read);
				}
				
				int nBytesRead = 0;
				int BUFFERSIZE = 1024;
				int dataSize = 0;
				byte[] barr = new byte[BUFFERSIZE];
				while ((nBytesRead = stream.Read(barr, 0, BUFFERSIZE)) != 0)
				{
					msOut.Write(barr, 0, nBytesRead);
					dataSize += nBytesRead;
				}
			}
			catch (System.Exception e)
			{
				if (SNMPLog.IsLogEnabled("Error"))
					SNMPLog.LogMessage("Error", String.Format("DES Error: {0}", e.Message));
				ret = false;
			}
			finally
			{
				if (stream != null) 
					stream.Close();
				if (msIn != null)
					msIn.Close();
			}

			if (msOut != null && ret)
			{
				bufOut = new ByteBuffer(msOut.ToArray());
				msOut.Close();
			}

			if (oDes != null)
			{
				oDes.Clear();
				oDes = null;
			}

			return ret;
		}

		/// <summary>
		/// This routine computes a keyed message digest using the HMAC-MD5-96 or the HMAC-SHA-96 algorithm.
		/// Reference: [http://www.ietf.org/rfc/rfc2104.txt]
		/// </summary>
		/// <param name="bufOut">The calculated message digest</param>
		/// <param name="bufIn">The input buffer from which the message digest is to be computed</param>
		/// <param name="bufKey">The key to be used in computing the message digest</param>
		/// <param name="Alg">The algorithm to use. It can be either HMAC-MD5-96 or HMAC-SHA-96</param>
		public static bool HMAC(out ByteBuffer bufOut, ByteBuffer bufIn, ByteBuffer bufKey, SNMPAuth Alg)
		{
			bufOut = null;

			if (bufIn == null) 
				throw new ArgumentNullException("bufIn");
			if (bufKey == null) 
				throw new ArgumentNullException("bufKey");
			if (bufIn.DataSize == 0) 
				throw new ArgumentException("bufIn.DataSize == 0");
			if (bufKey.DataSize == 0) 
				throw new ArgumentException("bufKey.DataSize == 0");

			try
			{
				switch (Alg)
				{
					case SNMPAuth.MD5:
						HMACMD5 oMD5Ext = new HMACMD5();
						if (oMD5Ext != null)
						{
							oMD5Ext.Key = bufKey.NewByteArray();							
							byte[] barr = oMD5Ext.ComputeHash(bufIn.NewByteArray());
							bufOut = new ByteBuffer(barr);
							oMD5Ext.Clear();
							oMD5Ext = null;
						}
						break;
					case SNMPAuth.SHA1:
						HMACSHA1 oSHA1Ext = new HMACSHA1();
						if (oSHA1Ext != null)
						{
							oSHA1Ext.Key = bufKey.NewByteArray();
							byte[] barr = oSHA1Ext.ComputeHash(bufIn.NewByteArray());							
							bufOut = new ByteBuffer(barr);
							oSHA1Ext.Clear();
							oSHA1Ext = null;
						}
						break;
				}
			}
			catch (System.Exception e)
			{
				if (SNMPLog.IsLogEnabled("Error"))
					SNMPLog.LogMessage("Error", String.Format("SNMPEncryption HMAC Error: {0}", e.Message));
				return false;
			}

			return true;
		}
		/// <summary>
		/// This routine computes the MD5 or SHA1 hash of the given block of data.
		/// </summary>
		/// <param name="bufOut">The output buffer containing the hash</param>
		/// <param name="bufIn">The input buffer doing the hash on</param>
		/// <param name="Alg">The hashing algorithm to use</param>
		public static bool Hash(out ByteBuffer bufOut, ByteBuffer bufIn, SNMPAuth Alg)
		{
			bufOut = null;
			if (bufIn == null) 
				throw new ArgumentNullException("bufIn == null");
			if (bufIn.DataSize == 0) 
				throw new ArgumentException("bufIn == null");

			try
			{
				switch (Alg)
				{
					case SNMPAuth.MD5:
						MD5CryptoServiceProvider oMD5CryptoGraphy = new MD5CryptoServiceProvider();
						if (oMD5CryptoGraphy != null)
						{
							byte[] barr = oMD5CryptoGraphy.ComputeHash(bufIn.NewByteArray());
							bufOut = new ByteBuffer(barr);
							oMD5CryptoGraphy.Clear();
							oMD5CryptoGraphy = null;
						}
						break;
					case SNMPAuth.SHA1:
						SHA1CryptoServiceProvider oSHA1CryptoGraphy = new SHA1CryptoServiceProvider();
						if (oSHA1CryptoGraphy != null)
						{
							byte[] barr = oSHA1CryptoGraphy.ComputeHash(bufIn.NewByteArray());
							bufOut = new ByteBuffer(barr);
							oSHA1CryptoGraphy.Clear();
							oSHA1CryptoGraphy = null;
						}
						break;
				}
			}
			catch (System.Exception e)
			{
				if (SNMPLog.IsLogEnabled("Error"))
					SNMPLog.LogMessage("Error", String.Format("SNMPEncryption Hash Error: {0}", e.Message));
				return false;
			}

			return true;
		}

		/// <summary>
		/// This routine computes the unlocalized 16 byte MD5 or 20 byte SHA1 authentication key given a passwod and the engine id. It uses the password
		/// to key algorithm.
		/// </summary>
		/// <param name="bufOut">The output key buffer</param>
		/// <param name="bufIn">The input buffer from which the key is generated</param>
		/// <param name="Alg">The algorithm to be used. Its either MD5 or SHA1</param>
		public static bool PasswordToKey(out ByteBuffer bufOut, ByteBuffer bufIn, SNMPAuth Alg)
		{
			bufOut = null;

			if (bufIn == null) 
				throw new ArgumentNullException("bufIn == null");
			if (bufIn.DataSize == 0) 
				throw new ArgumentException("bufIn.DataSize == 0");

			// 16384 blocks times 64 bytes gives the 1,048,576 bytes the password is stretched to.
			Int32 count = 16384;
			Int32 icount = 0;
			MD5CryptoServiceProvider oMD5CryptoGraphy = null;
			SHA1CryptoServiceProvider oSHA1CryptoGraphy = null;
			ICryptoTransform oCryptoTransform = null;

			try
			{
				switch (Alg)
				{
					case SNMPAuth.MD5:
						oMD5CryptoGraphy = new MD5CryptoServiceProvider();
						oCryptoTransform = oMD5CryptoGraphy;
						break;
					case SNMPAuth.SHA1:
						oSHA1CryptoGraphy = new SHA1CryptoServiceProvider();
						oCryptoTransform = oSHA1CryptoGraphy;
						break;
				}

				if (oCryptoTransform != null)
				{
					byte[] barr = new byte[64];
					int keylen = bufIn.DataSize;
					byte[] b = bufIn.Buffer;
					while (count-- > 0)
					{
						for (Int32 i = 0; i < 64; i++)
						{
							// icount keeps running across blocks, so the password wraps without a
							// break. Example: a 10-byte password starts the second block at its
							// 5th byte, since 64 % 10 = 4.
							System.Buffer.BlockCopy(b, icount % keylen, barr, i, 1);
							icount++;
						}

						// The last block is not hashed here. It is passed to TransformFinalBlock
						// below, so TransformBlock handles 16383 blocks and the final call handles
						// the 16384th.
						if (count == 0)
							break;

						oCryptoTransform.TransformBlock(barr, 0, 64, barr, 0);
					}

					oCryptoTransform.TransformFinalBlock(barr, 0, 64);

					// An unhandled Alg leaves oCryptoTransform null, skips this step and returns
					// true with bufOut null.
					switch (Alg)
					{
						case SNMPAuth.MD5:
							bufOut = new ByteBuffer(oMD5CryptoGraphy.Hash);
							oMD5CryptoGraphy.Clear();
							bufOut.DataSize = 16;  // Specifically required by the RFC
							break;
						case SNMPAuth.SHA1:
							bufOut = new ByteBuffer(oSHA1CryptoGraphy.Hash);
							oSHA1CryptoGraphy.Clear();
							bufOut.DataSize = 20;
							break;
					}
				}
			}
			catch (System.Exception e)
			{
				if (SNMPLog.IsLogEnabled("Error"))
					SNMPLog.LogMessage("Error", String.Format("SNMPEncryption PasswordToKey Error: {0}", e.Message));
				return false;
			}

			return true;
		}

		/// <summary>
		/// This routine returns a buffer conatining a cryptographic salt of given length.
		/// </summary>
		/// <param name="bufOut">The ouput buffer containing cryptographic salts</param>
		/// <param name="SizeInBytes">The size in bytes of the output cryptographic salts</param>
		public static bool RNG(out ByteBuffer bufOut, Int32 SizeInBytes)
		{
			bufOut = null;
			RNGCryptoServiceProvider oRNG = new RNGCryptoServiceProvider();
			byte[] barr = new byte[SizeInBytes];

			if (oRNG != null && barr != null)
			{
				oRNG.GetBytes(barr);
				bufOut = new ByteBuffer(barr);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Lengths in bytes. DES_KEYLEN is also used as the DES IV length and block length.
		/// </summary>
		public static Int32 AES256_KEYLEN = 32;
		public static Int32 AES192_KEYLEN = 24;
		public static Int32 AES128_KEYLEN = 16;
		public static Int32 AES_BLOCKLEN = 16;
		public static Int32 DES_KEYLEN = 8;
	}
}
