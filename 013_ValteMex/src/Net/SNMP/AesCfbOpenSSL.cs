/*
 * Provides AES in CFB mode with a 128-bit block and feedback size as a .NET SymmetricAlgorithm,
 * with the cipher work done by OpenSSL's native library. A process-wide mutex and static handle
 * make sure that library is loaded at most once, lazily, the first time a transform is created or
 * FIPS mode is queried. Key and IV are generated from RandomNumberGenerator when missing, and each
 * setter and factory checks sizes, mode and padding through one shared validator. The Create
 * methods clone key and IV and hand them to OpenSSLSymmetricAlgorithm, which does the actual
 * transform.
 */
using System;
using System.Security.Cryptography;
using System.IO;
using System.Text;
using System.Threading;
using System.Linq;

namespace ValteMex.Net.SNMP
{
    /// <summary>
    /// RFC 3826 - Advanced Encryption Standard (AES) Cipher Algorithm in the SNMP User-based Security Model
    /// This class realize symmetric AES-CFB with OpenSSL support 
    /// </summary>
    public sealed class AesCfbOpenSSL : SymmetricAlgorithm
    {
        private const string dllName = "libeay32.dll";
        /// <summary>
        /// Static, so the load check and assignment in InitializeOpenSSL are serialized across
        /// every instance and thread in the process.
        /// </summary>
        private static System.Threading.Mutex mut = new System.Threading.Mutex();
        /// <summary>
        /// Native module handle shared by all instances; IntPtr.Zero means not loaded yet, and
        /// EnableFipsMode resets it to that after a failure so the next call loads again.
        /// </summary>
        private static IntPtr opesslLibrary = IntPtr.Zero;
        private static bool fipsModeEnabled = false;
        /// <summary>
        /// Prefers the CommonProgramFiles(x86) variable, then CommonProgramFiles, then a fixed
        /// folder, so both 32- and 64-bit processes resolve to the same base directory.
        /// </summary>
        private static string dllDirPath = Path.Combine(Environment.GetEnvironmentVariable("CommonProgramFiles(x86)") ?? Environment.GetEnvironmentVariable("CommonProgramFiles") ?? @"C:\Program Files\Common Files", @"ValteMex\OpenSSL");
        /// <summary>
        /// A 4-byte pointer means a 32-bit process, which needs the x86 build of the native
        /// library.
        /// </summary>
        private static string architecture = IntPtr.Size == 4 ? "x86" : "x64";
        private static string libEay32Path = null;

        internal static string libEay32
        {
            // An explicitly set path wins. Otherwise the path is built as
            // base\ValteMex\OpenSSL\x64\libeay32.dll, or with x86 in a 32-bit process.
            private get
            {
                // A null override path means no caller has set one, so the default location is
                // used.
                if (libEay32Path == null)
                {
                    return Path.Combine(Path.Combine(dllDirPath, architecture), dllName);
                }
                else
                {
                    return libEay32Path;
                }
            }
            set
            {
                libEay32Path = value;
            }
        }

        /// <summary>
        /// AES specific Properties
        /// </summary>
        public override KeySizes[] LegalBlockSizes
        {
            get
            {
                KeySizes[] sizes = new KeySizes[1];
                // Min equals max with skip 0, so 128 is the only block and IV size ValidateSize
                // accepts.
                sizes[0] = new KeySizes(128, 128, 0);
                return sizes;
            }
        }

        public override KeySizes[] LegalKeySizes
        {
            get
            {
                // AES key length 128, 192 and 256 bits
                KeySizes[] sizes = new KeySizes[1];
                // With min 128, max 256 and skip 64, ValidateSize accepts exactly 128, 192 and
                // 256.
                sizes[0] = new KeySizes(128, 256, 64);
                return sizes;
            }

        }

        #region Construcors
        /// <summary>
        /// Default constructor  
        /// </summary>
        public AesCfbOpenSSL()
        {
            BlockSizeValue = 128;
            FeedbackSizeValue = 128;
            KeySizeValue = 256;
            ModeValue = CipherMode.CFB;
        }
        #endregion

        #region Initialization
        private void InitializeOpenSSL()
        {
            try
            {
                // The whole check-then-load runs under the mutex so two threads cannot both see a
                // zero handle and load twice; the finally releases it even when loading throws.
                if (mut.WaitOne())
                {
                    if (opesslLibrary == IntPtr.Zero)
                    {
                        opesslLibrary = LibraryLoader.LoadLibraryIntoProcess(libEay32);
                        if (opesslLibrary == IntPtr.Zero)
                        {
                            throw new DllNotFoundException(string.Format("Not able to load OpenSSL library from path: {0} into process.", libEay32));
                        }
                    }
                }
            }
            finally
            {
                mut.ReleaseMutex();
            }
        }

        private static void EnableFipsMode()
        {
            if (!fipsModeEnabled)
            {
                // FIPS_mode is read first so FIPS_mode_set is only attempted when the mode is not
                // already on; failure means neither returned 1.
                if ((OpenSSLWrapper.FIPS_mode() != 1 && OpenSSLWrapper.FIPS_mode_set(1) != 1))
                {
                    // The exception is built before the library is freed, while the native error
                    // queue can still be read.
                    var err = OpenSslException.CreateException();
                    if (opesslLibrary != IntPtr.Zero)
                    {
                        LibraryLoader.FreeLibraryFromProcess(opesslLibrary);
                    }
                    fipsModeEnabled = false;
                    opesslLibrary = IntPtr.Zero;
                    throw err;
                }

                fipsModeEnabled = true;
            }
        }
        #endregion

        #region Properties
        public bool FIPSMode
        {
            get
            {
                // Loads the native library on first use, since FIPS_mode is a native call.
                if (opesslLibrary == IntPtr.Zero)
                {
                    InitializeOpenSSL();
                }

                return OpenSSLWrapper.FIPS_mode() == 1;
            }
        }

        override public byte[] Key
        {
            get
            {
                // Reading Key before one is set produces a random key of the current KeySize, 32
                // bytes by default.
                if (KeyValue == null)
                {
                    GenerateKey();
                }
                return KeyValue;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                // The copy is validated and stored, so later changes to the caller's array do not
                // affect this instance; an illegal length throws CryptographicException and leaves
                // the old key unchanged.
                byte[] local = (byte[])value.Clone();
                ValidKeySize(local.Length * 8);
                KeyValue = local;
                // KeySize follows the key actually set, e.g. a 16-byte key makes it 128.
                KeySizeValue = local.Length * 8;
            }
        }

        override public byte[] IV
        {
            get
            {
                if (IVValue == null)
                {
                    GenerateIV();
                }
                return IVValue;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                byte[] local = (byte[])value.Clone();
                // Only a 16-byte IV passes, so BlockSizeValue always ends up as 128 here.
                ValidIVSize(local.Length * 8);
                IVValue = local;
                BlockSizeValue = local.Length * 8;
            }
        }

        public override CipherMode Mode
        {
            get
            {
                return base.Mode;
            }
            set
            {
                // Any mode other than CFB throws, so Mode can only ever hold CFB.
                ValidateCipherMode(value);
                base.Mode = value;
            }
        }

        public override PaddingMode Padding
        {
            get
            {
                return base.Padding;
            }
            set
            {
                // Every padding mode except ISO10126 is accepted.
                ValidatePadding(value);
                base.Padding = value;
            }
        }

        public override int BlockSize
        {
            get
            {
                return BlockSizeValue;
            }
            set
            {
                ValidateSize(value, LegalBlockSizes, "Not supported BlockSize");
                BlockSizeValue = value;
            }
        }

        public override int FeedbackSize
        {
            get
            {
                return FeedbackSizeValue;
            }
            set
            {
                // Feedback size is checked against the block sizes, so 128 is its only legal
                // value.
                ValidateSize(value, LegalBlockSizes, "Not supported FeedbackSize");
                FeedbackSizeValue = value;
            }
        }    
        #endregion

        public override ICryptoTransform CreateDecryptor()
        {
            // Unlike CreateEncryptor, no key or IV is generated here, so a null KeyValue makes the
            // overload throw ArgumentNullException.
            return CreateDecryptor(KeyValue, IVValue);
        }

        public override ICryptoTransform CreateDecryptor(byte[] key, byte[] iv)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }

            // Checks run before the native library is loaded, so bad sizes or mode fail without
            // touching OpenSSL.
            ValidateCipherMode(ModeValue);
            ValidKeySize(key.Length * 8);
            ValidIVSize(iv.Length * 8);

            InitializeOpenSSL();

            byte[] keyClone = (byte[])key.Clone();
            byte[] ivClone = null;
            if (iv != null)
            {
                ivClone = (byte[])iv.Clone();
            }
            // Receives copies of key and IV plus the current settings; false makes it a decryptor,
            // while CreateEncryptor passes true.
            ICryptoTransform sym = new OpenSSLSymmetricAlgorithm(BlockSize, FeedbackSize, keyClone, ivClone, Mode, Padding, false);

            return sym;
        }

        public override ICryptoTransform CreateEncryptor()
        {
            if (KeyValue == null) GenerateKey();
            // Because Mode can only be CFB, a missing IV is always generated here.
            if (Mode != CipherMode.ECB && IVValue == null) GenerateIV();
            return CreateEncryptor(KeyValue, IVValue);
        }

        public override ICryptoTransform CreateEncryptor(byte[] key, byte[] iv)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }

            ValidateCipherMode(ModeValue);
            ValidKeySize(key.Length * 8);
            ValidIVSize(iv.Length * 8);

            InitializeOpenSSL();

            byte[] keyClone = (byte[])key.Clone();
            byte[] ivClone = null;
            if (iv != null)
            {
                ivClone = (byte[])iv.Clone();
            }
            ICryptoTransform sym = new OpenSSLSymmetricAlgorithm(BlockSize, FeedbackSize, keyClone, ivClone, Mode, Padding, true);

            return sym;
        }

        #region CreateAlgorithm
        public static new AesCfbOpenSSL Create()
        {
            return new AesCfbOpenSSL();
        }

        /// <summary>
        /// The name is only checked for null; any other value still yields a new AES-CFB instance.
        /// </summary>
        public static new AesCfbOpenSSL Create(string algorithmName)
        {
            if (algorithmName == null)
            {
                throw new ArgumentNullException("algorithmName");
            }
            return new AesCfbOpenSSL();
        }
        #endregion

        #region IV and Key Generation
        public override void GenerateIV()
        {
            // With the 128-bit block this gives a 16-byte IV.
            int nBytes = BlockSizeValue / 8;
            byte[] iv = new byte[nBytes];
            using (RandomNumberGenerator rnd = RandomNumberGenerator.Create())
            {
                rnd.GetBytes(iv);
            }
            IVValue = iv;
        }

        public override void GenerateKey()
        {
            // Uses the current KeySize, so setting KeySize to 192 first yields a 24-byte key.
            int nBytes = KeySize / 8;
            byte[] key = new byte[nBytes];
            using (RandomNumberGenerator rnd = RandomNumberGenerator.Create())
            {
                rnd.GetBytes(key);
            }
            KeyValue = key;
        }
        #endregion

        #region Validate methods

        public bool ValidKeySize(int bitLength)
        {
            // Never returns false: an illegal size throws CryptographicException, so callers can
            // use this as a guard.
            return ValidateSize(bitLength, LegalKeySizes, "Invalid Key size");
        }

        public bool ValidIVSize(int bitLength)
        {
            return ValidateSize(bitLength, LegalBlockSizes, "Invalid IV size");
        }

        private static bool ValidateSize(int bitLength, KeySizes[] Legalizes, string message)
        {
            bool isValid = false;
            foreach (var legalKeySizes in Legalizes)
            {
                // Steps from MinSize by SkipSize; e.g. 160 against 128..256 step 64 tests 128, 192
                // and 256, then stops because 320 exceeds 256, and is rejected.
                for (int size = legalKeySizes.MinSize; ;size += legalKeySizes.SkipSize)
                {
                    if (bitLength == size)
                    {
                        isValid = true;
                        break;
                    }
                    else if (size + legalKeySizes.SkipSize > legalKeySizes.MaxSize || legalKeySizes.MinSize == legalKeySizes.MaxSize)
                    {
                        break;
                    }
                }
            }

            if (!isValid)
            {
                // The exception text lists every legal range so the caller can see which sizes are
                // allowed.
                StringBuilder sb = new StringBuilder();
                foreach (var legalKeySizes in Legalizes)
                {
                    sb.AppendLine(string.Format(" Valid min size: {0}, max size: {1}, skip size: {2}", legalKeySizes.MinSize, legalKeySizes.MaxSize, legalKeySizes.SkipSize));
                }
                throw new CryptographicException(message + sb.ToString());
            }

            return isValid;
        }   

        private static void ValidateCipherMode(CipherMode mode)
        {
            if (mode != CipherMode.CFB)
            {
                throw new CryptographicException("Not supported mode");
            }
        }

        private static void ValidatePadding(PaddingMode mode)
        {
            if (mode == PaddingMode.ISO10126)
            {
                throw new CryptographicException("Not supported padding mode");
            }
        }
        #endregion
    } 
}
