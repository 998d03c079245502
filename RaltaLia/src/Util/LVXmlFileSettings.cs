using System;
using System.Security.Cryptography;
using System.Text;

namespace RaltaLia.Util
{
	/// <summary>
	/// Protection of the values kept in the settings files.
	/// </summary>
	public class LVXmlFileSettings
	{
		/// <summary>
		/// One-way, repeatable encryption of paramValue (SHA-256 of its UTF-8 bytes, in Base64):
		/// a typed password is checked by comparing its result with the stored result.
		/// </summary>
		public static string EncryptValue(string paramValue)
		{
			using (SHA256 aSha = SHA256.Create())
				return Convert.ToBase64String(aSha.ComputeHash(Encoding.UTF8.GetBytes(paramValue)));
		}
	}
}
