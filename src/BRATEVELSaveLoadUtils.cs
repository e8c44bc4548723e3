using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Keeps text values in PlayerPrefs under the caller's key, encrypted: AES-256 in CBC mode, the key
/// derived from a constant of this class, a fresh IV in front of each value, stored as base64.
/// </summary>
public class BRATEVELSaveLoadUtils {
	
	private const string KEY_PASSPHRASE = "BRATEVEL.SaveLoadUtils.PlayerPrefs.v1";
	private const int IV_LENGTH = 16;
	
	private static BRATEVELSaveLoadUtils instance;
	
	private readonly byte[] aesKey;
	
	public static BRATEVELSaveLoadUtils Instance {
		get {
			if (instance == null) {
				instance = new BRATEVELSaveLoadUtils();
			}
			return instance;
		}
	}
	
	private BRATEVELSaveLoadUtils() {
		aesKey = SHA256.HashData(Encoding.UTF8.GetBytes(KEY_PASSPHRASE));
	}
	
	/// <summary>
	/// Stores the value (null as empty text) and writes PlayerPrefs out at once.
	/// </summary>
	public void SaveEncryptedField(string key, string value) {
		PlayerPrefs.SetString(key, Encrypt(value ?? string.Empty));
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// The stored value, or defaultValue when the key is absent.
	/// </summary>
	public string LoadEncryptedField(string key, string defaultValue) {
		if (!PlayerPrefs.HasKey(key)) {
			return defaultValue;
		}
		return Decrypt(PlayerPrefs.GetString(key));
	}
	
	private string Encrypt(string plainText) {
		using (Aes aes = Aes.Create()) {
			aes.Key = aesKey;
			aes.GenerateIV();
			byte[] cipherBytes = aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText), aes.IV, PaddingMode.PKCS7);
			byte[] stored = new byte[IV_LENGTH + cipherBytes.Length];
			Buffer.BlockCopy(aes.IV, 0, stored, 0, IV_LENGTH);
			Buffer.BlockCopy(cipherBytes, 0, stored, IV_LENGTH, cipherBytes.Length);
			return Convert.ToBase64String(stored);
		}
	}
	
	private string Decrypt(string storedText) {
		byte[] stored = Convert.FromBase64String(storedText);
		byte[] iv = new byte[IV_LENGTH];
		byte[] cipherBytes = new byte[stored.Length - IV_LENGTH];
		Buffer.BlockCopy(stored, 0, iv, 0, IV_LENGTH);
		Buffer.BlockCopy(stored, IV_LENGTH, cipherBytes, 0, cipherBytes.Length);
		using (Aes aes = Aes.Create()) {
			aes.Key = aesKey;
			return Encoding.UTF8.GetString(aes.DecryptCbc(cipherBytes, iv, PaddingMode.PKCS7));
		}
	}
}
