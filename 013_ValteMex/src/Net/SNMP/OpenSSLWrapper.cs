using System;
using System.Runtime.InteropServices;
using System.Reflection;

namespace ValteMex.Net.SNMP
{
	/// <summary>
	/// All imports use Cdecl to match how libeay32 exports them; declaring another convention would
	/// unbalance the stack on 32-bit x86.
	/// </summary>
	internal static class OpenSSLWrapper
	{
		#region Structures

		// struct evp_cipher_st will take the opaque pointer as an IntPtr
		[StructLayout( LayoutKind.Sequential )]
			public struct EVP_CIPHER
		{
			/// <summary>
			/// Sequential layout maps fields by position, so order and sizes must match the native
			/// struct exactly; adding, removing or reordering a field shifts every field after it.
			/// </summary>
			public int nid;
			public int block_size;
			public int key_len;
			public int iv_len;
			public uint flags;
			public IntPtr init;
			public IntPtr do_cipher;
			public IntPtr cleanup;
			public int ctx_size;
			public IntPtr set_asn1_parameters;
			public IntPtr get_asn1_parameters;
			public IntPtr ctrl;
			public IntPtr app_data;
		}

		//struct evp_cipher_ctx_st will take the opaque pointer as an IntPtr
		[StructLayout( LayoutKind.Sequential )]
			public struct EVP_CIPHER_CTX 
		{
			public IntPtr cipher;
			public IntPtr engine;
			public int encrypt;
			public int buf_len;
			/// <summary>
			/// SizeConst sets the inline array length and must equal the native array length, or
			/// all later fields land at the wrong offsets.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=16)]
			public byte[] oiv;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=16)]
			public byte[] iv;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=32)]
			public byte[] buf;
			public int num;
			public IntPtr app_data;
			public int key_len;
			public uint flags;
			public IntPtr cipher_data;
			public int  final_used;
			public int block_mask;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=32)]
			public byte[] final;
		}

		#endregion

		#region Enums
		/// <summary>
		/// Mirrors the EVP functions, which return 1 on success and 0 on failure.
		/// </summary>
		public enum OpenSSLErrorCode : int
		{
			OK =1,
			ERROR=0
		}

		// these correspond to true and false in FIPS_mode_set and FIPS_mode
		public enum OpenSSLFIPSMode : int
		{
			ENABLED=1,
			DISABLED=0
		}

		#endregion

		#region Wrapped functions

		/// <summary>
		/// Returns nonzero on success; on failure the reason is left in the error queue.
		/// </summary>
		[DllImport("libeay32", EntryPoint = "FIPS_mode_set", CallingConvention = CallingConvention.Cdecl)]
		public static extern int FIPS_mode_set(int onoff);

		[DllImport("libeay32", EntryPoint = "FIPS_mode", CallingConvention = CallingConvention.Cdecl)]
		public static extern int FIPS_mode();

		//EVP_CIPHER *EVP_aes_128_cfb128(void);
		[DllImport("libeay32", EntryPoint = "EVP_aes_128_cfb128", CallingConvention = CallingConvention.Cdecl)]
		public static extern IntPtr EVP_aes_128_cfb128();

		//EVP_CIPHER *EVP_aes_192_cfb128(void);
		[DllImport("libeay32", EntryPoint = "EVP_aes_192_cfb128", CallingConvention = CallingConvention.Cdecl)]
		public static extern IntPtr EVP_aes_192_cfb128();

		//EVP_CIPHER *EVP_aes_256_cfb128(void);
		[DllImport("libeay32", EntryPoint = "EVP_aes_256_cfb128", CallingConvention = CallingConvention.Cdecl)]
		public static extern IntPtr EVP_aes_256_cfb128();

		//void *CRYPTO_malloc(int num, const char *file, int line);
		[DllImport("libeay32", EntryPoint = "CRYPTO_malloc", CallingConvention = CallingConvention.Cdecl)]
		public static extern IntPtr CRYPTO_malloc(int num, string file, int line);

		//void CRYPTO_free(void *);
		[DllImport("libeay32", EntryPoint = "CRYPTO_free", CallingConvention = CallingConvention.Cdecl)]
		public static extern void CRYPTO_free(IntPtr p);

		//void EVP_CIPHER_CTX_init(EVP_CIPHER_CTX *a)
		[DllImport("libeay32", EntryPoint = "EVP_CIPHER_CTX_init", CallingConvention = CallingConvention.Cdecl)]
		public static extern void EVP_CIPHER_CTX_init(IntPtr a);

		//int   EVP_EncryptInit_ex(EVP_CIPHER_CTX *ctx, const EVP_CIPHER *cipher, ENGINE *impl, unsigned char *key, unsigned char *iv);
		[DllImport("libeay32", EntryPoint = "EVP_EncryptInit_ex", CallingConvention = CallingConvention.Cdecl)]
		public static extern int EVP_EncryptInit_ex(IntPtr ctx, IntPtr cipher, IntPtr impl, byte[] key, byte[] iv);

		//int   EVP_DecryptInit_ex(EVP_CIPHER_CTX *ctx, const EVP_CIPHER *cipher, ENGINE *impl,unsigned char *key, unsigned char *iv);
		[DllImport("libeay32", EntryPoint = "EVP_DecryptInit_ex", CallingConvention = CallingConvention.Cdecl)]
		public static extern int EVP_DecryptInit_ex(IntPtr ctx, IntPtr cipher, IntPtr impl, byte[] key, byte[] iv);

		//int   EVP_EncryptUpdate(EVP_CIPHER_CTX *ctx, unsigned char *out, int *out1, unsigned char *in1,int inl);
		[DllImport("libeay32", EntryPoint = "EVP_EncryptUpdate", CallingConvention = CallingConvention.Cdecl)]
		public static extern int EVP_EncryptUpdate(IntPtr ctx, byte[] output, out int outl, byte[] input,int inl);

		//int   EVP_DecryptUpdate(EVP_CIPHER_CTX *ctx, unsigned char *out, int *out1, unsigned char *in1, int inl);
		[DllImport("libeay32", EntryPoint = "EVP_DecryptUpdate", CallingConvention = CallingConvention.Cdecl)]
		public static extern int EVP_DecryptUpdate(IntPtr ctx, byte[] output, out int outl, byte[] input, int inl);

		//int   EVP_EncryptFinal_ex(EVP_CIPHER_CTX *ctx, unsigned char *out, int *out1);
		[DllImport("libeay32", EntryPoint = "EVP_EncryptFinal_ex", CallingConvention = CallingConvention.Cdecl)]
		public static extern int EVP_EncryptFinal_ex(IntPtr ctx, byte[] output, out int outl);

		//int   EVP_DecryptFinal_ex(EVP_CIPHER_CTX *ctx, unsigned char *outm, int *out1);
		[DllImport("libeay32", EntryPoint = "EVP_DecryptFinal_ex", CallingConvention = CallingConvention.Cdecl)]
		public static extern int EVP_DecryptFinal_ex(IntPtr ctx, byte[] output, out int outl);

		//int   EVP_CIPHER_CTX_set_padding(EVP_CIPHER_CTX *x, int padding);
		[DllImport("libeay32", EntryPoint = "EVP_CIPHER_CTX_set_padding", CallingConvention = CallingConvention.Cdecl)]
		public static extern int EVP_CIPHER_CTX_set_padding( IntPtr x, int padding );

		//int   EVP_CipherInit_ex(EVP_CIPHER_CTX *ctx, const EVP_CIPHER *type, ENGINE *impl, unsigned char *key, unsigned char *iv, int enc);
		[DllImport("libeay32", EntryPoint = "EVP_CipherInit_ex", CallingConvention = CallingConvention.Cdecl)]
		public static extern int EVP_CipherInit_ex(IntPtr ctx, IntPtr type, IntPtr impl, byte[] key, byte[] iv, int enc);

		//int   EVP_CIPHER_CTX_set_key_length(EVP_CIPHER_CTX *x, int keylen);
		[DllImport("libeay32", EntryPoint = "EVP_CIPHER_CTX_set_key_length", CallingConvention = CallingConvention.Cdecl)]
		public static extern int EVP_CIPHER_CTX_set_key_length(IntPtr x, int keylen);

		//int   EVP_CIPHER_CTX_cleanup(EVP_CIPHER_CTX *a);
		[DllImport("libeay32", EntryPoint = "EVP_CIPHER_CTX_cleanup", CallingConvention = CallingConvention.Cdecl)]
		public static extern int EVP_CIPHER_CTX_cleanup(IntPtr a);

		//void ERR_error_string_n(unsigned long e, char *buf, int len);
		[DllImport("libeay32", EntryPoint = "ERR_error_string_n", CallingConvention = CallingConvention.Cdecl)]
		public static extern void ERR_error_string_n( uint e, byte[] buf, int len );

		//char *ERR_lib_error_string(unsigned long e);
		[DllImport("libeay32", EntryPoint = "ERR_lib_error_string", CallingConvention = CallingConvention.Cdecl)]
		public static extern IntPtr ERR_lib_error_string( uint e );

		//char *ERR_reason_error_string(unsigned long e);
		[DllImport("libeay32", EntryPoint = "ERR_reason_error_string", CallingConvention = CallingConvention.Cdecl)]
		public static extern IntPtr ERR_reason_error_string( uint e );

		//char *ERR_func_error_string(unsigned long e);
		[DllImport("libeay32", EntryPoint = "ERR_func_error_string", CallingConvention = CallingConvention.Cdecl)]
		public static extern IntPtr ERR_func_error_string( uint e );

		//unsigned long ERR_get_error(void);
		[DllImport("libeay32", EntryPoint = "ERR_get_error", CallingConvention = CallingConvention.Cdecl)]
		public static extern uint ERR_get_error();

		//void ERR_load_crypto_strings(void);
		[DllImport("libeay32", EntryPoint = "ERR_load_crypto_strings", CallingConvention = CallingConvention.Cdecl)]
		public static extern void ERR_load_crypto_strings();

		//void ERR_free_strings(void);
		[DllImport("libeay32", EntryPoint = "ERR_free_strings", CallingConvention = CallingConvention.Cdecl)]
		public static extern void ERR_free_strings();
		#endregion

		/// <summary>
		/// The assembly name and line 0 only feed the library's allocation tracking. The block must
		/// be freed with CRYPTO_free.
		/// </summary>
		public static IntPtr OpenSSLMalloc( int cbSize )
		{
			return CRYPTO_malloc( cbSize, Assembly.GetExecutingAssembly().FullName, 0 );
		}
	}
}
