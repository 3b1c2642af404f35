/*
 * Encrypts and decrypts strings with DES. Each call first stores the Base64 key and IV it is
 * given, and keyIv decodes them into a fresh DESCryptoServiceProvider held in mCSP. The text then
 * goes through a write-mode CryptoStream into a MemoryStream. Encryption turns UTF-8 bytes into
 * Base64 text and decryption reverses it, so both sides must pass the same key and IV.
 */
using System;
using System.IO; 
using System.Security.Cryptography; 
using System.Text; 

namespace Crypt
{
	/// <summary>
	/// CryptClass 的摘要说明。
	/// </summary>
	public class CryptClass
	{
		private SymmetricAlgorithm mCSP; //加密算法实现的实例
		private string txtKey="MTIzNDU2Nzg=";
		private string txtIV ="MTIzNDU2Nzg=";
		public CryptClass()
		{}
        
		/// <summary>
		/// 初始化值
		/// </summary>
		private void keyIv()
		{
			mCSP=new DESCryptoServiceProvider();
			// DES needs an 8-byte key and IV, so each Base64 argument must decode to exactly 8
			// bytes or these setters throw.
			mCSP.Key  = Convert.FromBase64String( this.txtKey ); 
			mCSP.IV   = Convert.FromBase64String( this.txtIV ); 
		}
		/// <summary>
		/// 加密字符
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		public string EncryptString(string str,string sKey,string sIV)
		{
			txtKey=sKey;
			txtIV=sIV;
			keyIv();
			ICryptoTransform ct=mCSP.CreateEncryptor(mCSP.Key,mCSP.IV);
			byte[] byt=Encoding.UTF8.GetBytes(str);
			//避免出现未处理的异常,using块将保证退出块(通过正常路径或异常) 
			//的任何方式都自动调用stream上的Dispose 
			using ( MemoryStream ms = new MemoryStream() ) 
			{ 
				CryptoStream cs=new CryptoStream(ms,ct,CryptoStreamMode.Write); 
				cs.Write(byt,0,byt.Length);
				// FlushFinalBlock pads and writes the last block before ms is read. For example, 3
				// input bytes come out as one 8-byte DES block, and 8 bytes come out as 16.
				cs.FlushFinalBlock(); 
				cs.Close(); 
				return Convert.ToBase64String(ms.ToArray());

			} 
		}
        
		/// <summary>
		/// 解密字符
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		public string DecryptString(string str,string sKey,string sIV)
		{
			txtKey=sKey;
			txtIV=sIV;
			keyIv();
			ICryptoTransform ct=mCSP.CreateDecryptor(mCSP.Key,mCSP.IV);
			byte[] byt=Convert.FromBase64String(str);

			using ( MemoryStream ms = new MemoryStream() ) 
			{ 
				CryptoStream cs=new CryptoStream(ms,ct,CryptoStreamMode.Write); 
				cs.Write(byt,0,byt.Length); 
				cs.FlushFinalBlock(); 
				cs.Close(); 
				return Encoding.UTF8.GetString(ms.ToArray());

			}
		}
	}
}
