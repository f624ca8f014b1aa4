using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace ValteMex.Net.SNMP
{
	/// <summary>
	/// AES-CFB128 transform over the OpenSSL EVP cipher functions; the cipher is picked by the key
	/// length. CFB works as a stream cipher, so each block is handed on as it comes.
	/// </summary>
	internal sealed class OpenSSLSymmetricAlgorithm : ICryptoTransform
	{
		private IntPtr ctx;
		private readonly int blockSize;
		private readonly bool encrypt;

		public OpenSSLSymmetricAlgorithm(int blockSize, int feedbackSize, byte[] key, byte[] iv, CipherMode mode, PaddingMode padding, bool encrypt)
		{
			if (mode != CipherMode.CFB || feedbackSize != blockSize)
				throw new CryptographicException("Only CFB with a full block feedback is supported");

			this.blockSize = blockSize / 8;
			this.encrypt = encrypt;

			IntPtr cipher;
			switch (key.Length * 8)
			{
				case 128:
					cipher = OpenSSLWrapper.EVP_aes_128_cfb128();
					break;
				case 192:
					cipher = OpenSSLWrapper.EVP_aes_192_cfb128();
					break;
				case 256:
					cipher = OpenSSLWrapper.EVP_aes_256_cfb128();
					break;
				default:
					throw new CryptographicException("Invalid Key size");
			}

			ctx = OpenSSLWrapper.OpenSSLMalloc(Marshal.SizeOf(typeof(OpenSSLWrapper.EVP_CIPHER_CTX)));
			if (ctx == IntPtr.Zero)
				throw new OutOfMemoryException();
			OpenSSLWrapper.EVP_CIPHER_CTX_init(ctx);

			if (OpenSSLWrapper.EVP_CipherInit_ex(ctx, cipher, IntPtr.Zero, key, iv, encrypt ? 1 : 0) != (int)OpenSSLWrapper.OpenSSLErrorCode.OK)
			{
				Exception e = OpenSslException.CreateException();
				Dispose();
				throw e;
			}
			OpenSSLWrapper.EVP_CIPHER_CTX_set_padding(ctx, padding == PaddingMode.None || padding == PaddingMode.Zeros ? 0 : 1);
		}

		public int InputBlockSize
		{
			get { return blockSize; }
		}

		public int OutputBlockSize
		{
			get { return blockSize; }
		}

		public bool CanTransformMultipleBlocks
		{
			get { return true; }
		}

		public bool CanReuseTransform
		{
			get { return false; }
		}

		public int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset)
		{
			if (ctx == IntPtr.Zero)
				throw new ObjectDisposedException("OpenSSLSymmetricAlgorithm");

			byte[] input = new byte[inputCount];
			System.Buffer.BlockCopy(inputBuffer, inputOffset, input, 0, inputCount);
			byte[] output = new byte[inputCount + blockSize];
			int outl;
			int ok = encrypt
				? OpenSSLWrapper.EVP_EncryptUpdate(ctx, output, out outl, input, inputCount)
				: OpenSSLWrapper.EVP_DecryptUpdate(ctx, output, out outl, input, inputCount);
			if (ok != (int)OpenSSLWrapper.OpenSSLErrorCode.OK)
				throw OpenSslException.CreateException();

			System.Buffer.BlockCopy(output, 0, outputBuffer, outputOffset, outl);
			return outl;
		}

		public byte[] TransformFinalBlock(byte[] inputBuffer, int inputOffset, int inputCount)
		{
			byte[] output = new byte[inputCount + blockSize];
			int outl = TransformBlock(inputBuffer, inputOffset, inputCount, output, 0);

			byte[] final = new byte[blockSize];
			int finall;
			int ok = encrypt
				? OpenSSLWrapper.EVP_EncryptFinal_ex(ctx, final, out finall)
				: OpenSSLWrapper.EVP_DecryptFinal_ex(ctx, final, out finall);
			if (ok != (int)OpenSSLWrapper.OpenSSLErrorCode.OK)
				throw OpenSslException.CreateException();

			byte[] result = new byte[outl + finall];
			System.Buffer.BlockCopy(output, 0, result, 0, outl);
			System.Buffer.BlockCopy(final, 0, result, outl, finall);
			return result;
		}

		public void Dispose()
		{
			if (ctx != IntPtr.Zero)
			{
				OpenSSLWrapper.EVP_CIPHER_CTX_cleanup(ctx);
				OpenSSLWrapper.CRYPTO_free(ctx);
				ctx = IntPtr.Zero;
			}
		}
	}
}
