using System;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;
namespace Lanrovo.Mobile.Forms.Services {
    /// <summary>
    /// AES methods take raw key and IV byte arrays, while RSA methods take RSAParameters, a struct,
    /// so keys pass by value. The two Obsolete members only raise compiler warnings at call sites,
    /// not errors, because no error flag is passed.
    /// </summary>
    public interface ILanrovoCrypto {
        /// <summary>
        /// [DO NOT USE] Encrypt and decrypt are deprecated precisely because they are not secure. This method should not be applied in
        /// any use case unless the unmanaged assets of this code are graduated to an NDK. Please use AesEncrypt or RsaDecrypt instead.
        /// </summary>
        [Obsolete("Encrypt is deprecated and not secure. Please use AesEncrypt or RsaDecrypt instead.")]
        string Encrypt(string content, byte[] Key, byte[] IV);

        /// <summary>
        /// [DO NOT USE] Encrypt and decrypt are deprecated precisely because they are not secure. This method should not be applied in
        /// any use case unless the unmanaged assets of this code are graduated to an NDK. Please use AesEncrypt or RsaDecrypt instead.
        /// </summary>
        [Obsolete("Decrypt is deprecated and not secure. Please use AesDecrypt or RsaDecrypt instead.")]
        string Decrypt(string encryptedContent, byte[] Key, byte[] IV);

        /// <summary>
        /// Encrypts a string using the given key and IV. Only use this when you don't control the usage of the key and IV, otherwise use RsaEncrypt
        /// </summary>
        /// <param name="stringToEncrypt"></param>
        /// <param name="key"></param>
        /// <param name="iv"></param>
        /// <returns></returns>
        public string AesEncrypt(string stringToEncrypt, byte[] key, byte[] iv);

        /// <summary>
        /// Decrypts the given string with the provided key and IV
        /// </summary>
        /// <param name="stringToDecrypt"></param>
        /// <param name="key"></param>
        /// <param name="iv"></param>
        /// <returns></returns>
        public string AesDecrypt(string stringToDecrypt, byte[] key, byte[] iv);

        /// <summary>
        /// Encrypts a string with the given RSA public key.
        /// </summary>
        /// <param name="stringToEncrypt"></param>
        /// <param name="publicKey"></param>
        /// <returns></returns>
        public string RsaEncrypt(string stringToEncrypt, RSAParameters publicKey);

        
        /// <summary>
        /// Decrypts a string with the given RSA private key.
        /// </summary>
        /// <param name="stringToDecrypt"></param>
        /// <param name="privateKey"></param>
        /// <returns></returns>
        public string RsaDecrypt(string stringToDecrypt, RSAParameters privateKey);
        /// <summary>
        /// Builds the RSAParameters that RsaEncrypt takes, from a key supplied as base64-encoded
        /// XML text.
        /// </summary>
        public RSAParameters GetRsaPublicKey(string base64EncodedXMLKey);
    }
}
