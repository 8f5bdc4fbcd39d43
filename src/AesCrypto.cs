/*
 * Encrypts and decrypts strings with AES, both methods using the same static key and IV so that
 * EncryptString output round-trips through DecryptString. Plaintext is converted as UTF-16 bytes
 * and ciphertext is carried as Base64.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace GitElteraLibrary
{
	public class AesCrypto
	{
		/// <summary>
		/// A 32-byte array assigned as Key selects a 256-bit AES key.
		/// </summary>
		private static byte[] key = new byte[32];
		/// <summary>
		/// The IV must match the 16-byte AES block size.
		/// </summary>
		private static byte[] iv = new byte[16];

		public static string EncryptString(string inString)
		{
			var aesEncryptionProvider = Aes.Create();
			aesEncryptionProvider.Key = key;
			aesEncryptionProvider.IV = iv;
			var input = Encoding.Unicode.GetBytes(inString);
			return Convert.ToBase64String(aesEncryptionProvider.CreateEncryptor().TransformFinalBlock(input, 0, input.Length));
		}
		public static string DecryptString(string inString)
		{
			var aesEncryptionProvider = Aes.Create();
			aesEncryptionProvider.Key = key;
			aesEncryptionProvider.IV = iv;
			// Input that is not valid Base64 throws FormatException here, before any decryption.
			var input = Convert.FromBase64String(inString);
			var outdata = aesEncryptionProvider.CreateDecryptor().TransformFinalBlock(input, 0, input.Length);
			return Encoding.Unicode.GetString(outdata);
		}
	}
}
