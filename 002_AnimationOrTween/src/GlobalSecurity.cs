/*
 * Turns UTF-8 text into lowercase hexadecimal digests. StringEnc, the only public entry, hashes
 * its input with MD5 and then hashes the resulting 32-character hex string with MD5 again.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;
using P31RestKit;

public class GlobalSecurity : MonoBehaviour {
    
    public static string StringEnc(string message) {
	
		return Md5Sum(Md5Sum(message));
	}
	
	
	
	
	private static string Md5Sum(string strToEncrypt){
		byte[] bytes = Encoding.UTF8.GetBytes(strToEncrypt);

        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        // hash bytes
        byte[] hashBytes = md5.ComputeHash(bytes);

        // Convert the hash bytes to a string (base 16)
        string hashString = "";

        for (int i = 0; i < hashBytes.Length; i++){
            // Each byte becomes two hex digits, with PadLeft adding the leading zero below 16, so
            // 0x0A gives "0a" and 16 bytes give 32 characters.
            hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        return hashString.PadLeft(32, '0');
    }
	
	/// <summary>
	/// Uses the same hex encoding over a 32-byte SHA-256 digest, giving 64 characters.
	/// </summary>
	private static string Sha256(string strToEncrypt)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(strToEncrypt);
		
        SHA256CryptoServiceProvider sha256 = new SHA256CryptoServiceProvider();
        // hash bytes
        byte[] hashBytes = sha256.ComputeHash(bytes);

		// Convert the hash bytes to a string (base 16)
        string hashString = "";

        for (int i = 0; i < hashBytes.Length; i++)
        {
            hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        return hashString.PadLeft(32, '0');
    }
}
