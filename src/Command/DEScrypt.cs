using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using System.Runtime.CompilerServices;

namespace DraneTro.Command
{
	internal sealed class DEScrypt
	{
		public string cryptKey;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string DesEncrypt(string strText)
		{
			string result;
			byte[] array = null;
			var iV = new byte[] { 18, 52, 86, 120, 144, 171, 205, 239 };
			try
			{
				array = Key(cryptKey);
				var dESCryptoServiceProvider = new DESCryptoServiceProvider();
				dESCryptoServiceProvider.Mode = CipherMode.ECB;
				dESCryptoServiceProvider.Key = array;
				dESCryptoServiceProvider.Padding = PaddingMode.PKCS7;
				dESCryptoServiceProvider.IV = iV;
				var bytes = Encoding.UTF8.GetBytes(strText);
				var memoryStream = new MemoryStream();
				var cryptoStream = new CryptoStream(memoryStream, dESCryptoServiceProvider.CreateEncryptor(), CryptoStreamMode.Write);
				cryptoStream.Write(bytes, 0, bytes.Length);
				cryptoStream.FlushFinalBlock();
				result = Convert.ToBase64String(memoryStream.ToArray());
			}
			catch (Exception)
			{
				result = "";
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string DesDecrypt(string strText)
		{
			string result;
			byte[] array = null;
			var iV = new byte[] { 18, 52, 86, 120, 144, 171, 205, 239 };
			var array2 = new byte[strText.Length];
			try
			{
				array = Key(cryptKey);
				var dESCryptoServiceProvider = new DESCryptoServiceProvider();
				dESCryptoServiceProvider.Mode = CipherMode.ECB;
				dESCryptoServiceProvider.Key = array;
				dESCryptoServiceProvider.Padding = PaddingMode.PKCS7;
				dESCryptoServiceProvider.IV = iV;
				array2 = Convert.FromBase64String(strText);
				var memoryStream = new MemoryStream();
				var cryptoStream = new CryptoStream(memoryStream, dESCryptoServiceProvider.CreateDecryptor(), CryptoStreamMode.Write);
				cryptoStream.Write(array2, 0, array2.Length);
				cryptoStream.FlushFinalBlock();
                result = new UTF8Encoding().GetString(memoryStream.ToArray());
			}
			catch (Exception)
			{
				result = "";
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private byte[] Key(string key)
		{
			byte[] array = new byte[8];
			byte[] bytes = Encoding.UTF8.GetBytes(key);
			Buffer.BlockCopy(bytes, 0, array, 0, bytes.Length);
			return array;
		}
	}
}
