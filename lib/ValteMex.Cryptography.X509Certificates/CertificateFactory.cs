/*
 * Builds a self-signed certificate and its PKCS#12 container by writing DER by hand, then loads
 * the container as an X509Certificate2. CreateSelfSignedCertificate makes the RSA key and passes
 * its parameters to CreateCertificate, which assembles and signs the to-be-signed part. It also
 * passes them to CreatePkcs12, which wraps certificate and key and adds a MAC keyed by
 * DeriveMacKey. Every structure is a nesting of calls to Encode through small helpers such as
 * Sequence and Integer, each returning a complete tag-length-value byte array. The to-be-signed
 * bytes are also hashed to name the machine key container when the certificate is stored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace ValteMex.Cryptography.X509Certificates
{
    /// <summary>
    /// Creates self-signed certificates: an X.509 v3 certificate for "CN=subject" signed with
    /// SHA-256 by a new 2048-bit RSA key, valid from a day ago for ten years, handed back together
    /// with its key as a PKCS#12 with an empty password.
    /// </summary>
    public class CertificateFactory
    {
        /// <summary>
        /// Dotted OIDs, turned into DER by ObjectIdentifier where they are used; Data wraps each
        /// PKCS#12 content and Sha1 names the MAC digest.
        /// </summary>
        private const string Sha256WithRsa = "1.2.840.113549.1.1.11";
        private const string RsaEncryption = "1.2.840.113549.1.1.1";
        private const string CommonName = "2.5.4.3";
        private const string Data = "1.2.840.113549.1.7.1";
        private const string KeyBag = "1.2.840.113549.1.12.10.1.1";
        private const string CertBag = "1.2.840.113549.1.12.10.1.3";
        private const string X509Certificate = "1.2.840.113549.1.9.22.1";
        private const string Sha1 = "1.3.14.3.2.26";

        /// <summary>
        /// When addToStore is set the certificate is also added to the local machine's personal
        /// store.
        /// </summary>
        public X509Certificate2 CreateSelfSignedCertificate(string subjectName, bool addToStore)
        {
            // An empty name is refused the same way as null, with ArgumentNullException.
            if (string.IsNullOrEmpty(subjectName)) throw new ArgumentNullException("subjectName");

            try
            {
                // The provider lives only for this block; its parameters, exported with the
                // private part, are copied into the PKCS#12 and, when the certificate is stored,
                // into a named container.
                using (var rsa = new RSACryptoServiceProvider(2048))
                {
                    RSAParameters key = rsa.ExportParameters(true);
                    byte[] toBeSigned;
                    byte[] certificate = CreateCertificate(subjectName, key, rsa, out toBeSigned);
                    // The empty-string password matches the one DeriveMacKey derives the MAC key
                    // from; PersistKeySet with MachineKeySet keeps the imported key in the machine
                    // store rather than deleting it with this object.
                    var result = new X509Certificate2(CreatePkcs12(certificate, key), string.Empty,
                        X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet | X509KeyStorageFlags.MachineKeySet);

                    if (addToStore)
                    {
                        // Mono's store finds the private key in the machine key container named by the certificate's hash.
                        using (var sha = SHA256.Create())
                        using (var storedKey = new RSACryptoServiceProvider(new CspParameters
                            { KeyContainerName = BitConverter.ToString(sha.ComputeHash(toBeSigned)).Replace("-", string.Empty), Flags = CspProviderFlags.UseMachineKeyStore }))
                        {
                            // PersistKeyInCsp keeps the container after the provider is disposed
                            // at the end of the using; the container name is the hash in hex with
                            // the dashes removed, so bytes 0xAB 0x01 give "AB01".
                            storedKey.ImportParameters(key);
                            storedKey.PersistKeyInCsp = true;
                        }
                        var store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
                        // The store is opened read-write for Add, and the Close in finally runs
                        // even when Add throws.
                        store.Open(OpenFlags.ReadWrite);
                        try
                        {
                            store.Add(result);
                        }
                        finally
                        {
                            store.Close();
                        }
                    }
                    return result;
                }
            }
            catch (CryptographicException ex)
            {
                // Any cryptographic failure, from key creation through the store, surfaces as
                // CertificateException with the original as its inner exception.
                throw new CertificateException(string.Format("Self-signed certificate for '{0}' could not be created.", subjectName), ex);
            }
        }

        private static byte[] CreateCertificate(string subjectName, RSAParameters key, RSACryptoServiceProvider rsa, out byte[] toBeSigned)
        {
            // The same AlgorithmIdentifier goes inside the signed part and after it, since X.509
            // requires the two to match.
            byte[] signatureAlgorithm = Sequence(ObjectIdentifier(Sha256WithRsa), Null());
            // A Name holding one SET (0x31) with the common name as a UTF8String (0x0c); it is
            // used as both issuer and subject.
            byte[] name = Sequence(Encode(0x31, Sequence(ObjectIdentifier(CommonName), Encode(0x0c, Encoding.UTF8.GetBytes(subjectName)))));
            byte[] publicKey = Sequence(
                Sequence(ObjectIdentifier(RsaEncryption), Null()),
                Encode(0x03, new byte[] { 0 }, Sequence(Integer(key.Modulus), Integer(key.Exponent))));
            DateTime now = DateTime.UtcNow;
            byte[] serialNumber = Guid.NewGuid().ToByteArray();
            // Clearing the top bit of the GUID's first byte keeps the 16-byte serial positive
            // without Integer adding a pad byte.
            serialNumber[0] &= 0x7f;

            // The [0]-tagged INTEGER 2 marks version v3; validity runs from one day before now to
            // ten years after, both in UTC.
            toBeSigned = Sequence(
                Encode(0xa0, Integer(new byte[] { 2 })),
                Integer(serialNumber),
                signatureAlgorithm,
                name,
                Sequence(Time(now.AddDays(-1)), Time(now.AddYears(10))),
                name,
                publicKey);

            // SignData hashes toBeSigned with SHA-256 and signs it with the RSA key; the signature
            // is appended as a BIT STRING with zero unused bits.
            byte[] signature = rsa.SignData(toBeSigned, CryptoConfig.MapNameToOID("SHA256"));
            return Sequence(toBeSigned, signatureAlgorithm, Encode(0x03, new byte[] { 0 }, signature));
        }

        /// <summary>
        /// Certificate and key in plain bags, protected by a SHA-1 MAC under the empty password.
        /// </summary>
        private static byte[] CreatePkcs12(byte[] certificate, RSAParameters key)
        {
            // RSAPrivateKey with version 0 and its fields in PKCS#1 order; each field goes through
            // Integer, so a field whose first byte has the top bit set gets a zero pad.
            byte[] privateKey = Sequence(Integer(new byte[] { 0 }), Integer(key.Modulus), Integer(key.Exponent), Integer(key.D),
                Integer(key.P), Integer(key.Q), Integer(key.DP), Integer(key.DQ), Integer(key.InverseQ));
            byte[] privateKeyInfo = Sequence(Integer(new byte[] { 0 }), Sequence(ObjectIdentifier(RsaEncryption), Null()), Encode(0x04, privateKey));
            // The key bag holds the PrivateKeyInfo in clear, not in a shrouded form.
            byte[] keyBag = Sequence(ObjectIdentifier(KeyBag), Encode(0xa0, privateKeyInfo));
            byte[] certBag = Sequence(ObjectIdentifier(CertBag), Encode(0xa0, Sequence(ObjectIdentifier(X509Certificate), Encode(0xa0, Encode(0x04, certificate)))));
            // Two data contents, each a SafeContents sequence of one bag: the certificate first,
            // then the key.
            byte[] authenticatedSafe = Sequence(DataContent(Sequence(certBag)), DataContent(Sequence(keyBag)));

            // Eight random salt bytes; they are written into macData so that a reader can derive
            // the same MAC key.
            byte[] salt = new byte[8];
            using (var random = new RNGCryptoServiceProvider())
            {
                random.GetBytes(salt);
            }
            byte[] mac;
            using (var hmac = new HMACSHA1(DeriveMacKey(salt)))
            {
                // The MAC covers the authenticatedSafe bytes, the same bytes that are later
                // wrapped as the outer data content.
                mac = hmac.ComputeHash(authenticatedSafe);
            }
            // MacData holds a DigestInfo with SHA-1 and the MAC, then the salt, then an iteration
            // count of 1, which must match DeriveMacKey's single hash.
            byte[] macData = Sequence(Sequence(Sequence(ObjectIdentifier(Sha1), Null()), Encode(0x04, mac)), Encode(0x04, salt), Integer(new byte[] { 1 }));

            // PFX version 3, then the authenticated safe as data, then the MAC data.
            return Sequence(Integer(new byte[] { 3 }), DataContent(authenticatedSafe), macData);
        }

        /// <summary>
        /// PKCS#12 key derivation of the MAC key (ID 3, one iteration) for the empty password.
        /// </summary>
        private static byte[] DeriveMacKey(byte[] salt)
        {
            // The empty password in BMPString form is just its two-byte zero terminator.
            byte[] password = { 0, 0 };
            byte[] input = new byte[192];
            // The D, S and P blocks each fill 64 bytes, the SHA-1 block size: D is all 3s, S is
            // the 8-byte salt repeated eight times, and P is the two zero bytes repeated.
            for (int i = 0; i < 64; i++)
            {
                input[i] = 3;
                input[64 + i] = salt[i % salt.Length];
                input[128 + i] = password[i % password.Length];
            }
            using (var sha = SHA1.Create())
            {
                // One SHA-1 pass yields 20 bytes, exactly the HMAC-SHA1 key length, so no further
                // rounds are needed.
                return sha.ComputeHash(input);
            }
        }

        private static byte[] DataContent(byte[] content)
        {
            return Sequence(ObjectIdentifier(Data), Encode(0xa0, Encode(0x04, content)));
        }

        private static byte[] Sequence(params byte[][] parts)
        {
            return Encode(0x30, parts);
        }

        private static byte[] Null()
        {
            return new byte[] { 0x05, 0x00 };
        }

        private static byte[] Integer(byte[] value)
        {
            // DER INTEGERs are two's complement, so a value whose first byte has the top bit set
            // gets a leading zero: the input { 0x80 } encodes as 02 02 00 80.
            if ((value[0] & 0x80) != 0)
            {
                var positive = new byte[value.Length + 1];
                Array.Copy(value, 0, positive, 1, value.Length);
                value = positive;
            }
            return Encode(0x02, value);
        }

        private static byte[] Time(DateTime time)
        {
            // UTCTime (0x17) written as yyMMddHHmmss followed by Z.
            return Encode(0x17, Encoding.ASCII.GetBytes(time.ToString("yyMMddHHmmss") + "Z"));
        }

        private static byte[] ObjectIdentifier(string oid)
        {
            // EncodeOID already returns the complete DER, including its 0x06 tag and length, so
            // the result is not wrapped again.
            byte[] encoded = CryptoConfig.EncodeOID(oid);
            return encoded;
        }

        private static byte[] Encode(byte tag, params byte[][] parts)
        {
            var content = new MemoryStream();
            foreach (byte[] part in parts)
            {
                content.Write(part, 0, part.Length);
            }

            var output = new MemoryStream();
            output.WriteByte(tag);
            long length = content.Length;
            // Short form: a length under 128 fits in the single length byte.
            if (length < 0x80)
            {
                output.WriteByte((byte)length);
            }
            else
            {
                // Long form: the length as big-endian bytes, after a count byte with the top bit
                // set, so 300 (0x012C) becomes 82 01 2C.
                var lengthBytes = new List<byte>();
                for (; length > 0; length >>= 8)
                {
                    lengthBytes.Insert(0, (byte)(length & 0xff));
                }
                output.WriteByte((byte)(0x80 | lengthBytes.Count));
                output.Write(lengthBytes.ToArray(), 0, lengthBytes.Count);
            }
            // The output is the tag, then the length, then the parts concatenated in order.
            content.WriteTo(output);
            return output.ToArray();
        }
    }
}
