/*
 * Session request whose override hashes session_id with a fixed suffix instead of the client and
 * server ids, using the same lowercase hex encoding as the base.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;

[System.Serializable]	
public class RequestObject : RequestObjectBase
{
	public	string	session_id;
	
	public RequestObject(){}

	/// <summary>
	/// Argument order is client, server, session, the reverse of the base constructor's server,
	/// client; hashing runs last so that session_id is already set.
	/// </summary>
	public RequestObject(string c, string s, string session)
	{
		server_id = s;
		client_id = c;
		session_id = session;
		MakeHash();
	}

	//ハッシュ文字列生成
	public override void MakeHash()
	{
		string str = session_id + "HASH_KEY_2_PLACEHOLDER";
        SHA1 sha = new SHA1CryptoServiceProvider();
        UTF8Encoding encode = new UTF8Encoding();
        byte[] bs = sha.ComputeHash(encode.GetBytes(str)); 
        string ret = string.Empty;
        foreach (byte number in bs){
            ret += string.Format("{0,0:x2}", number);
        }
        hash = ret;
	}	
}
