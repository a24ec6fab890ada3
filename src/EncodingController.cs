/*
 * Provides static string helpers: UTF-8 Base64 encoding and decoding, and Rijndael encryption in
 * CBC mode with the key and IV held in static fields. EncryptString returns the cipher text as
 * Base64, and EncryptStringWithEncode Base64-encodes that Base64 text once more.
 */
using UnityEngine;
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

public class EncodingController : MonoBehaviour {


	private static String key = "YOUR_32_CHARACTER_KEY_GOES_HERE!";
	private static string iv = "YOUR_16_CHAR_IV!";

	public static string Base64Encode(string plainText) {
		var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
		return System.Convert.ToBase64String(plainTextBytes);
	}
	
	public static string Base64Decode(string base64EncodedData) {
		var base64EncodedBytes = System.Convert.FromBase64String(base64EncodedData);
		return System.Text.Encoding.UTF8.GetString(base64EncodedBytes);
	}
	
	public static string EncryptStringWithEncode(string message)
	{
		return Base64Encode(EncryptString(message));
	}
	
	
	public static string EncryptString(string message)
	{
		string key = EncodingController.key;
		string iv = EncodingController.iv;
		byte[] keyBytes = System.Text.Encoding.UTF8.GetBytes(key);
		byte[] ivBytes = System.Text.Encoding.UTF8.GetBytes(iv);
		
		string encrypted = null;
		RijndaelManaged cipher = new RijndaelManaged();
		// Key and IV byte lengths must be valid for Rijndael. These assignments sit before the
		// try, so a bad length is not handled by the catches below.
		cipher.Key = keyBytes;
		cipher.IV = ivBytes;
		cipher.Mode = CipherMode.CBC;
		
		try
		{
			MemoryStream memoryStream = new MemoryStream();
			using (var cryptoStream =
			       new CryptoStream(memoryStream, cipher.CreateEncryptor(keyBytes, ivBytes),
			                        CryptoStreamMode.Write))
			{
				using (var streamWriter = new StreamWriter(cryptoStream))
				{
					streamWriter.Write(message);
					// Closing the writer closes the crypto stream, which writes the final padded
					// block. ToArray is read afterwards so that block is included.
					streamWriter.Close();
				}
				cryptoStream.Close();
			}
			byte[] cipherTextBytes = memoryStream.ToArray();
			encrypted = Convert.ToBase64String(cipherTextBytes);
			memoryStream.Close();
		}
		catch (CryptographicException e)
		{
			Console.WriteLine("A Cryptographic error occurred: {0}", e.Message);
			return null;
		}
		catch (UnauthorizedAccessException e)
		{
			Console.WriteLine("A file error occurred: {0}", e.Message);
			return null;
		}
		catch (Exception e)
		{
			// This handler logs and falls through, so the method returns encrypted, which is still
			// null unless the failure came after it was set.
			Console.WriteLine("An error occurred: {0}", e.Message);
		}
		finally
		{
			// Clear releases the cipher's resources whether or not encryption succeeded.
			cipher.Clear();
		}
		
		return encrypted;
	}
}
