/*
 * Encrypts and decrypts byte arrays with AES-128 in CBC mode and PKCS7 padding, keyed from this
 * device's unique identifier, so data sealed on one device opens only where that identifier is the
 * same. Encrypt prefixes each result with its own fresh 16-byte IV, and Decrypt reads that IV back
 * from the first 16 bytes.
 */
using System.Text;
using System.IO;
using System.Security.Cryptography;
using UnityEngine;

public class Aes
{
	public static byte[] Encrypt(byte[] bytes)
	{
		AesManaged aes = createAes();
		byte[] iv = aes.IV;
		
		ICryptoTransform encryptor = aes.CreateEncryptor();
		MemoryStream outStream = new MemoryStream();
		// The IV is written ahead of the ciphertext so Decrypt can rebuild the same cipher.
		outStream.Write(iv, 0, 16);
		
		CryptoStream cs = new CryptoStream(outStream, encryptor, CryptoStreamMode.Write);
		cs.Write(bytes, 0, bytes.Length);
		cs.Close();
		encryptor.Dispose();
		outStream.Close();
		
		return outStream.ToArray();
	}
	
	public static byte[] Decrypt(byte[] bytes)
	{
		AesManaged aes = createAes();
		byte[] iv = aes.IV;
		
		/// inStreamはbytesからIVを読み込むためCloseしない
		MemoryStream inStream = new MemoryStream(bytes);
		// Replaces the freshly generated IV with the one Encrypt stored; the stream is left
		// positioned at the ciphertext.
		inStream.Read(iv, 0, 16);
		aes.IV = iv;
		
		ICryptoTransform decryptor = aes.CreateDecryptor();
		MemoryStream outStream = new MemoryStream();
		CryptoStream cs = new CryptoStream(outStream, decryptor, CryptoStreamMode.Write);
		
		byte[] buffer = new byte[1024];
		int size;
		while ((size = inStream.Read(buffer, 0, buffer.Length)) > 0){  
			cs.Write(buffer, 0, size);
		}
		inStream.Close();
		cs.Close();
		decryptor.Dispose();
		outStream.Close();
		
		return outStream.ToArray();
	}
	
	private static AesManaged createAes()
	{
		AesManaged aes = new AesManaged();
		aes.BlockSize = 128; // 16byte固定
		aes.KeySize = 128;
		aes.Mode = CipherMode.CBC;
		aes.Padding = PaddingMode.PKCS7;
		aes.GenerateIV();
		
		// The key is the first 16 UTF-8 bytes of the identifier, padded with zeros when it is
		// shorter.
		byte[] src = Encoding.UTF8.GetBytes(SystemInfo.deviceUniqueIdentifier);
		byte[] key = new byte[16];
		for(int i = 0; i < 16; ++i){
			if( i < src.Length ){
				key[i] = src[i];
			} else {
				key[i] = 0;
			}
		}
		aes.Key = key;
		return aes;
	}
}
