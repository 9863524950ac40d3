using System;
using System.Collections.Generic;
using System.Security.Cryptography;

public delegate void DelegateRPC(int error, NRpcParams packet);
public delegate void DelegatePushRPC(string name, NRpcParams packet);

public interface IHandleNetError
{
	bool HandleNetError(int code, string name, NRpcParams results);
}

/// <summary>
/// The parts of one packet. mode 0 is plain; NRpcNetwork encrypts request parts in modes 2 and 4
/// and decrypts reply parts in modes 3 and 4.
/// </summary>
public class NRpcParams : List<byte[]>
{
	#region member
	public static int mode = 0;

	static byte[] m_key = { 0x4e, 0x52, 0x70, 0x63, 0x50, 0x61, 0x72, 0x61, 0x6d, 0x73, 0x4b, 0x65, 0x79, 0x31, 0x36, 0x21 };
	#endregion

	#region method
	// AES-CBC with a fresh IV in front of each part.
	public static byte[] Encrypt(byte[] data)
	{
		using(Aes aes = Aes.Create()){
			aes.Key = m_key;
			byte[] iv = aes.IV;
			byte[] cipher = aes.EncryptCbc(data, iv);
			byte[] ret = new byte[iv.Length + cipher.Length];
			iv.CopyTo(ret, 0);
			cipher.CopyTo(ret, iv.Length);
			return ret;
		}
	}

	// Gives null for input that does not decrypt.
	public static byte[] Decrypt(byte[] data)
	{
		if(data == null || data.Length < 32) {
			return null;
		}
		using(Aes aes = Aes.Create()){
			aes.Key = m_key;
			try {
				return aes.DecryptCbc(new ReadOnlySpan<byte>(data, 16, data.Length - 16), new ReadOnlySpan<byte>(data, 0, 16));
			} catch(CryptographicException) {
				return null;
			}
		}
	}
	#endregion
}
