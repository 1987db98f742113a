/*
 * Keeps the call-control password as Base64 of its ASCII bytes in the preference XML. It answers
 * an MD5 challenge by hashing the stored password bytes followed by the challenge bytes.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace CydeLia
{

	public class Password : IPassword
	{
		private const string SECTION = "Config/Phone/CallControl";
		private const string KEY = SECTION + "/Passwd";

		IPrefManager Ipm;

		public Password()
		{
			Ipm = null;
		}

		public Password(IPrefManager ipm) : this()
		{
			Ipm = ipm;
		}

		void IPassword.Set(string passwd)
		{
			// Characters outside ASCII become '?' before encoding.
			byte[] bytes = Encoding.ASCII.GetBytes(passwd);
			string s = Convert.ToBase64String(bytes);
			Ipm.SetOption(KEY, s, true);
		}

		byte[] IPassword.GetMD5Chal(byte[] chal)
		{
			System.Security.Cryptography.MD5 md = new System.Security.Cryptography.MD5CryptoServiceProvider();
			md.Initialize();
			byte[] bpass = GetPasswd();

			int chal_len = bpass.Length + chal.Length;
			byte[] chal_block = new byte[chal_len + 10];
			bpass.CopyTo(chal_block, 0);
			chal.CopyTo(chal_block, bpass.Length);
			// Only the first chal_len bytes are hashed, so the ten extra bytes in the buffer do
			// not change the digest.
			md.TransformFinalBlock(chal_block, 0, chal_len);
			byte[] chal_res = md.Hash;

			return chal_res;
		}

		void IPassword.SetPrefManager(IPrefManager ipm)
		{
			Ipm = ipm;
		}

		private byte[] GetPasswd()
		{
			string s = Ipm.GetFirstOption(KEY, null);
			// A missing Passwd element is not created, since the default is null, and decodes to
			// an empty array, so the hash then covers the challenge alone.
			byte[] bpass = System.Convert.FromBase64String(s ?? string.Empty);
			return bpass;
		}
	}

}
