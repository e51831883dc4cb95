/*
 * Base request with server and client ids plus a SHA-1 hash of the client id, the server id and a
 * fixed suffix.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;

[System.Serializable]
public class RequestObjectBase {

	public string server_id;
	public string client_id;
	public string hash;

	public RequestObjectBase()
	{
		server_id = null;
		client_id = null;
	}

	public RequestObjectBase(string s, string c)
	{
		server_id = s;
		client_id = c;

		// Hashing is skipped unless both ids are non-empty, which leaves hash null, as the
		// parameterless constructor also does.
		if(!string.IsNullOrEmpty(server_id) && !string.IsNullOrEmpty(client_id))
		{
			MakeHash();
		}
	}

	//ハッシュ文字列生成
	public virtual void MakeHash()
	{
		string str = client_id + server_id + "HASH_KEY_1_PLACEHOLDER";
        SHA1 sha = new SHA1CryptoServiceProvider();
        UTF8Encoding encode = new UTF8Encoding();
        byte[] bs = sha.ComputeHash(encode.GetBytes(str));
        string ret = string.Empty;
        foreach (byte number in bs)
        {
            // Each byte becomes two lowercase hex digits, e.g. 10 gives "0a", so the 20-byte
            // digest yields 40 characters.
            ret += string.Format("{0,0:x2}", number);
        }
        hash = ret;
	}
}
