/*
 * Encrypts and decrypts bytes with AES-CBC under one fixed key; each result carries its random IV
 * in its first 16 bytes, which Decrypt reads back off.
 */
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// ローカルセーブの暗号化（AES-256-CBC）
/// 暗号データは先頭16バイトがIV、その後が暗号文
/// </summary>
public static class CrypterAES
{
    const int IV_SIZE = 16;

    // 鍵（32バイト）
    static readonly byte[] Key = Encoding.ASCII.GetBytes("PlayerDataCenter:LocalSaveKey:01");

    public static byte[] EncryptBinary(byte[] data)
    {
        using (Aes aes = Aes.Create())
        {
            aes.Key = Key;
            // EncryptCbc pads with PKCS7 by default: 20 input bytes give 32 bytes of ciphertext,
            // and 16 give 32.
            byte[] body = aes.EncryptCbc(data, aes.IV);
            byte[] result = new byte[IV_SIZE + body.Length];
            aes.IV.CopyTo(result, 0);
            body.CopyTo(result, IV_SIZE);
            return result;
        }
    }

    public static byte[] Decrypt(byte[] data)
    {
        using (Aes aes = Aes.Create())
        {
            aes.Key = Key;
            return aes.DecryptCbc(data.AsSpan(IV_SIZE), data.AsSpan(0, IV_SIZE));
        }
    }
}
