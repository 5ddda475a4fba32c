using System;
using System.Data.Common;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Espir_Data
{
    /// <summary>
    /// Helper functions of the data layer: the encryption of the stored connection string, file
    /// checks and the cleaning of search and key values.
    /// </summary>
    public static class DOFunctions
    {
        /// <summary>
        /// Encrypts a text with AES under the given key. The random IV is put in front of the
        /// cipher text and the whole is returned as Base64, so DecryptString with the same key
        /// gives the text back.
        /// </summary>
        public static string EncryptString(string plainText, string key)
        {
            using (Aes aes = CreateCipher(key))
            {
                aes.GenerateIV();
                byte[] plain = Encoding.UTF8.GetBytes(plainText);
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                {
                    byte[] cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                    byte[] result = new byte[aes.IV.Length + cipher.Length];
                    Buffer.BlockCopy(aes.IV, 0, result, 0, aes.IV.Length);
                    Buffer.BlockCopy(cipher, 0, result, aes.IV.Length, cipher.Length);
                    return Convert.ToBase64String(result);
                }
            }
        }

        /// <summary>
        /// Decrypts a text written by EncryptString with the same key.
        /// </summary>
        public static string DecryptString(string cipherText, string key)
        {
            byte[] data = Convert.FromBase64String(cipherText);
            using (Aes aes = CreateCipher(key))
            {
                byte[] iv = new byte[aes.BlockSize / 8];
                Buffer.BlockCopy(data, 0, iv, 0, iv.Length);
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length));
                }
            }
        }

        /// <summary>
        /// The 256-bit AES key is the SHA-256 hash of the key text.
        /// </summary>
        private static Aes CreateCipher(string key)
        {
            Aes aes = Aes.Create();
            using (SHA256 sha = SHA256.Create())
            {
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
            }
            return aes;
        }

        /// <summary>
        /// Returns the file named by the Data Source key of a connection string, or an empty
        /// string when there is none.
        /// </summary>
        public static string retrieveFileNameFromConnectionString(string connectionString)
        {
            object fileName;
            new DbConnectionStringBuilder { ConnectionString = connectionString }.TryGetValue("Data Source", out fileName);
            return Convert.ToString(fileName);
        }

        /// <summary>
        /// Checks that an existing file can be opened for writing and, when checkFolder is set,
        /// that a file can be created in the folder that holds it (or in the folder itself, when
        /// path is one).
        /// </summary>
        public static bool CheckWriteAccess(string path, bool checkFolder)
        {
            try
            {
                if (File.Exists(path))
                {
                    if ((File.GetAttributes(path) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    {
                        return false;
                    }
                    using (new FileStream(path, FileMode.Open, FileAccess.Write, FileShare.ReadWrite))
                    {
                    }
                }

                if (checkFolder)
                {
                    string folder = Directory.Exists(path) ? path : Path.GetDirectoryName(Path.GetFullPath(path));
                    string probe = Path.Combine(folder, Path.GetRandomFileName());
                    using (File.Create(probe))
                    {
                    }
                    File.Delete(probe);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the path when the file can be written there (an existing file itself, a new one
        /// in its folder); otherwise the same file name in the temp folder.
        /// </summary>
        public static string CheckWriteAccessIfNoChangeToTemp(string path)
        {
            if (CheckWriteAccess(path, !File.Exists(path)))
            {
                return path;
            }
            return Path.Combine(Path.GetTempPath(), Path.GetFileName(path));
        }

        /// <summary>
        /// Keeps only the letters and digits of a value, in upper case, so that numbers and names
        /// written with other spacing or punctuation compare equal. The result is cut to
        /// maxLength characters; -1 means no limit.
        /// </summary>
        public static string Clean(string value, int maxLength)
        {
            StringBuilder clean = new StringBuilder();
            foreach (char c in value ?? string.Empty)
            {
                if (char.IsLetterOrDigit(c))
                {
                    clean.Append(char.ToUpperInvariant(c));
                }
            }
            if (maxLength >= 0 && clean.Length > maxLength)
            {
                clean.Length = maxLength;
            }
            return clean.ToString();
        }

        /// <summary>
        /// Removes the wildcards '*' and '%' a user typed, since the search adds its own.
        /// </summary>
        public static string FilterOutStarOrPercentage(string value)
        {
            return value.Replace("*", string.Empty).Replace("%", string.Empty);
        }
    }
}
