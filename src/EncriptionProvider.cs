/*
 * Produces and checks salted SHA-2 digests stored as one Base64 string. ComputeHash appends the
 * salt to the UTF-8 text, hashes it, and returns Base64 of the digest followed by the salt.
 * Confirm reads the salt back from past the digest length and recomputes. Both calls must use the
 * same algorithm member, since the stored string does not record which one produced it.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace DataLayer
{
    public class EncriptionProvider
    {
        public enum Supported_HA
        {
            SHA256 = 0,
            SHA384 = 1,
            SHA512 = 2
        }

        /// <summary>
        /// Passing a salt reproduces an earlier hash, and passing null makes a fresh random one.
        /// Null text hashes the same as empty text.
        /// </summary>
        public static string ComputeHash(string plainText, Supported_HA hash, byte[] salt)
        {
            if (plainText == null)
                plainText = "";

            int minSaltSize = 4;
            
            int maxSaltSize = 16;

            byte[] saltBytes = null;
            if (salt != null)
            {
                saltBytes = salt;
            }
            else
            {
                // The length runs from 4 to 15 bytes because the upper bound of Next is exclusive.
                // The cryptographic generator then fills those bytes with non-zero values.
                saltBytes = new byte[new Random().Next(minSaltSize, maxSaltSize)];
                RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
                rng.GetNonZeroBytes(saltBytes);
                rng.Dispose();
            }

            byte[] plainByts = Encoding.UTF8.GetBytes(plainText);
            byte[] plainTextWithSaltBytes = new byte[plainByts.Length + saltBytes.Length]; 

            for (int i = 0; i < plainByts.Length; i++)
                plainTextWithSaltBytes[i] = plainByts[i];

            for (int i = 0; i < saltBytes.Length; i++)
                plainTextWithSaltBytes[plainByts.Length + i] = saltBytes[i];

            byte[] hasfBytes = null;
            // A value outside the three members leaves hasfBytes null, so the allocation after the
            // switch throws.
            switch (hash)
            {
                case Supported_HA.SHA256:
                    SHA256Managed sha256 = new SHA256Managed();
                    hasfBytes = sha256.ComputeHash(plainTextWithSaltBytes);
                    sha256.Dispose();
                    break;
                case Supported_HA.SHA384:
                    SHA384Managed sha384 = new SHA384Managed();
                    hasfBytes = sha384.ComputeHash(plainTextWithSaltBytes);
                    sha384.Dispose();
                    break;
                case Supported_HA.SHA512:
                    SHA512Managed sha512 = new SHA512Managed();
                    hasfBytes = sha512.ComputeHash(plainTextWithSaltBytes);
                    sha512.Dispose();
                    break;
            }

            // The salt goes after the digest so Confirm can split it off by digest length. For
            // example, a 32-byte SHA256 digest with an 8-byte salt gives 40 bytes, which is 56
            // Base64 characters.
            byte[] hashWithSalt = new byte[hasfBytes.Length + saltBytes.Length];
            for (int i = 0; i < hasfBytes.Length; i++)
                hashWithSalt[i] = hasfBytes[i];

            for (int i = 0; i < saltBytes.Length; i++)
                hashWithSalt[hasfBytes.Length + i] = saltBytes[i];


            string hashValue = Convert.ToBase64String(hashWithSalt);

            return hashValue;
        }

        /// <summary>
        /// Returns true only when recomputing with the stored salt yields the identical Base64
        /// string. A stored value shorter than the digest makes the salt length negative, and the
        /// allocation throws.
        /// </summary>
        public static bool Confirm(string plainText, string hashValue, Supported_HA hash)
        {
            if (plainText == null)
                plainText = "";

            //Convert base64-encoded hash value into a byte array.
            byte[] hashWithSaltBytes = Convert.FromBase64String(hashValue);

            // This must equal the digest length ComputeHash produces for the same member, or the
            // salt is split at the wrong byte. A value exactly this long gives an empty but
            // non-null salt, so ComputeHash does not generate a random one.
            int hashSize = 0;
            // Size in bytes of the hash produced by the chosen algorithm.
            switch (hash)
            {
                case Supported_HA.SHA256:
                    hashSize = 256 / 8;
                    break;
                case Supported_HA.SHA384:
                    hashSize = 384 / 8;
                    break;
                case Supported_HA.SHA512:
                    hashSize = 512 / 8;
                    break;
            }

            // Allocate array, which will hold salt.
            byte[] saltBytes = new byte[hashWithSaltBytes.Length -
                                                    hashSize];

            // Copy salt from the end of the hash to the new array.
            for (int i = 0; i < saltBytes.Length; i++)
                saltBytes[i] = hashWithSaltBytes[hashSize + i];

            // Compute a new hash string.
            string expectedHashString = ComputeHash(plainText, hash, saltBytes);

            // If the computed hash matches the specified hash,
            // the plain text value must be correct.
            return CryptographicOperations.FixedTimeEquals(
                Encoding.UTF8.GetBytes(hashValue),
                Encoding.UTF8.GetBytes(expectedHashString));
        }
    }
}
