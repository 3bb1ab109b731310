/*
 * Wraps .NET symmetric and asymmetric ciphers behind string-in, string-out methods. Text becomes
 * bytes, is transformed, and comes back as Base64, and each reverse method undoes those steps in
 * the opposite order. The Rijndael and AES pairs take the caller's key and IV on every call and
 * keep no state between calls. The RSA pair reads its key size from the app settings singleton,
 * and GetRsaPublicKey builds the RSAParameters those methods import.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Lanrovo.Mobile.Forms.Services
{
    public class LanrovoCrypto : ILanrovoCrypto
    {
        public LanrovoCrypto()
        {
        }

        #region Rijndael AES Methods
        /// <summary>
        /// Returns Base64 of CBC ciphertext with PKCS7 padding, so a 3-byte UTF-8 input such as
        /// "abc" grows to one 16-byte block, which is 24 Base64 characters. A null or empty string
        /// still yields one full padding block.
        /// </summary>
        public string Encrypt(string content, byte[] Key, byte[] IV)
        {
            RijndaelManaged keyManaged = new RijndaelManaged();
            keyManaged.Padding = PaddingMode.PKCS7;
            string _encryptedContent = null;

            using (MemoryStream encryptedContent = new MemoryStream())
            {
                // The IV must match the 16-byte block size and the key must be 16, 24 or 32 bytes,
                // otherwise CreateEncryptor throws.
                using (CryptoStream cs = new CryptoStream(encryptedContent, keyManaged.CreateEncryptor(Key, IV), CryptoStreamMode.Write))
                {
                    using (StreamWriter sw = new StreamWriter(cs))
                    {
                        sw.Write(content);
                    }
                }
                // Read only after the writer and CryptoStream are disposed, because disposing them
                // flushes the final padded block; reading earlier would drop it.
                _encryptedContent = Convert.ToBase64String(encryptedContent.ToArray());
            }
            return _encryptedContent;
        }

        /// <summary>
        /// Needs the same key and IV that Encrypt used. Text that is not valid Base64 throws
        /// FormatException, and a wrong key or damaged data usually fails the padding check with a
        /// CryptographicException.
        /// </summary>
        public string Decrypt(string encryptedContent, byte[] Key, byte[] IV)
        {
            RijndaelManaged keyManaged = new RijndaelManaged();
            keyManaged.Padding = PaddingMode.PKCS7;
            byte[] IpBytes = Convert.FromBase64String(encryptedContent);
            string _decryptedContent = null;

            using (MemoryStream decryptedContent = new MemoryStream(IpBytes))
            {
                using (CryptoStream cs = new CryptoStream(decryptedContent, keyManaged.CreateDecryptor(Key, IV), CryptoStreamMode.Read))
                {
                    using (StreamReader sw = new StreamReader(cs))
                    {
                        _decryptedContent = sw.ReadToEnd();
                    }
                }
            }
            return _decryptedContent;
        }
        #endregion

        #region AES
        /// <summary>
        /// The AesEncrypt() method accepts the plain text, symmetric key,
        /// and initialization vector, then returns a base64-encoded result 
        /// </summary>
        public string AesEncrypt(string stringToEncrypt, byte[] key, byte[] iv)
        {
            // An empty string is rejected just like null, so both cases throw
            // ArgumentNullException.
            if (stringToEncrypt == null || stringToEncrypt.Length <= 0)
                throw new ArgumentNullException("plainText");
            if (key == null || key.Length == 0)
                throw new ArgumentNullException("Key");
            if (iv == null || iv.Length == 0)
                throw new ArgumentNullException("IV");
            byte[] encrypted;
            // Uses CBC mode with PKCS7 padding by default, and the Key and IV setters throw on
            // lengths other than 16/24/32 and 16 bytes.
            using (var aes = new AesCryptoServiceProvider())
            {
                aes.Key = key;
                aes.IV = iv;
                ICryptoTransform encryptor = aes.CreateEncryptor(aes.Key, aes.IV);

                using (var ms = new MemoryStream())
                {
                    using (var cryptoStream = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
                    {
                        using (var srEncrypt = new StreamWriter(cryptoStream))
                        {
                            srEncrypt.Write(stringToEncrypt);
                        }
                        // Disposing the StreamWriter has already closed the CryptoStream and
                        // flushed its last block, so the MemoryStream holds the complete
                        // ciphertext here even though the CryptoStream's using block has not
                        // ended.
                        encrypted = ms.ToArray();
                    }
                }
            }
            return Convert.ToBase64String(encrypted);
        }

        /// <summary>
        /// The AesDecrypt() method accepts the base64-encoded 
        /// ciphertext, the symmetric key, and the initialization 
        /// vector then returns the decrypted message.
        /// </summary>
        public string AesDecrypt(string stringToDecrypt, byte[] key, byte[] iv)
        {
            if (stringToDecrypt == null || stringToDecrypt.Length <= 0)
                throw new ArgumentNullException("cipherText");
            if (key == null || key.Length == 0)
                throw new ArgumentNullException("Key");
            if (iv == null || iv.Length == 0)
                throw new ArgumentNullException("IV");
            string DecryptString = null;
            using (var aes = new AesCryptoServiceProvider())
            {
                aes.Key = key;
                aes.IV = iv;
                ICryptoTransform decryptor = aes.CreateDecryptor(aes.Key, aes.IV);

                using (var ms = new MemoryStream(Convert.FromBase64String(stringToDecrypt)))
                {
                    using (var cryptoStream = new CryptoStream(ms, decryptor, CryptoStreamMode.Read))
                    {
                        using (var srDecrypt = new StreamReader(cryptoStream))
                        {
                            DecryptString = srDecrypt.ReadToEnd();
                        }
                    }
                }

            }
            return DecryptString;
        }
        #endregion

        #region RSA

        /// <summary>
        /// Text is encoded as UTF-16, two bytes per character, and encrypted with OAEP padding, so
        /// input length is capped by the key size. For a 2048-bit key, OAEP with SHA-1 allows 256 -
        /// 42 = 214 bytes, or 107 characters; longer input makes Encrypt throw.
        /// </summary>
        public string RsaEncrypt(string stringToEncrypt, RSAParameters publicKey)
        {
            var rsa = new RSACryptoServiceProvider(MobileApp.Instance.Settings.RsaKeySize);
            rsa.ImportParameters(publicKey);
            byte[] eBuffer = Encoding.Unicode.GetBytes(stringToEncrypt);
            var encryptedMessageBytes = rsa.Encrypt(eBuffer, true);
            return Convert.ToBase64String(encryptedMessageBytes);
        }
        /// <summary>
        /// Reverses RsaEncrypt: the parameters must include the private fields, and the decrypted
        /// bytes are read back as UTF-16.
        /// </summary>
        public string RsaDecrypt(string stringToDecrypt, RSAParameters privateKey)
        {
            var rsa = new RSACryptoServiceProvider(MobileApp.Instance.Settings.RsaKeySize);
            rsa.ImportParameters(privateKey);
            var decryptedBytes = Convert.FromBase64String(stringToDecrypt);
            var plainBytes = rsa.Decrypt(decryptedBytes, true);
            return Encoding.Unicode.GetString(plainBytes);
        }

        /// <summary>
        /// The argument is Base64 of UTF-16 XML text. Both layers are undone before XmlSerializer
        /// maps the elements onto RSAParameters fields, whose byte arrays are themselves Base64
        /// inside the XML.
        /// </summary>
        public RSAParameters GetRsaPublicKey(string base64EncodedXMLKey)
        {
            var modulusXmlBytes = Convert.FromBase64String(base64EncodedXMLKey);
            RSAParameters publicKey;
            // DTDs are refused and no resolver is set, so a document containing a DOCTYPE throws
            // XmlException and no external content is loaded.
            using (var stringReader = new System.IO.StringReader(Encoding.Unicode.GetString(modulusXmlBytes)))
            using (var xmlReader = XmlReader.Create(stringReader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
            {
                var serializer = new XmlSerializer(typeof(RSAParameters));
                publicKey = (RSAParameters)serializer.Deserialize(xmlReader);
            }
            return publicKey;
        }

        #endregion
    }
}
