/*
 * Converts objects to and from XML strings with XmlSerializer. The string form holds the encoded
 * bytes one per char, and each char is in the range U+0000 to U+00FF. Both methods catch every
 * exception, print it to Console, and return null or default(T) instead of throwing.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Text;
using System.IO;
using System.Xml.Serialization;

public class XMLSerializer 
{
    // シリアル化
    public static string SerializeObject(object obj)
    {
        try
        {
            string xmlizedString = null;
            MemoryStream memoryStream = new MemoryStream();
            XmlSerializer xs = new XmlSerializer(obj.GetType());
            // ISO-8859-1 writes each character as one byte, matching the one-byte-per-char mapping
            // in ByteArrayToString.
            XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.GetEncoding("ISO-8859-1"));
            xs.Serialize(xmlTextWriter, obj);
            memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
            xmlizedString = ByteArrayToString(memoryStream.ToArray());
            return xmlizedString;
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
            return null;
        }
    }
	
	// デシリアル化
    public static T DeserializeObject<T>(string xml)
    {
        try	// 例外処理：変換失敗時の処理
        {
			// XmlSerializerはシリアルか時にXmlタグ情報を記入しているので、デシリアル化はActivatorする必要はない模様
            XmlSerializer xs = new XmlSerializer(typeof(T));	// XMLシリアル化に使うオブジェクトの設定。引用は指定の型
            MemoryStream memoryStream = new MemoryStream(StringToByteArray(xml));	// 変換する文字列をバイト配列に変換
            XmlReaderSettings settings = new XmlReaderSettings();
            // Rejecting DTDs and clearing the resolver stops the reader from loading external
            // entities.
            settings.ProhibitDtd = true;
            settings.XmlResolver = null;
            XmlReader xmlReader = XmlReader.Create(memoryStream, settings);
            return (T)xs.Deserialize(xmlReader);	// XmlSerializerにデータをInput。指定の型にdowncastして返す
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
            return default(T);
        }
    }
    public static byte[] StringToByteArray(string s)
    {
        // Each char is cut to its low 8 bits; for example, 'é' (U+00E9) becomes 0xE9, and chars
        // above U+00FF lose their high bits.
        byte[] bytes = new byte[s.Length];
        int i;
        for (i = 0; i < s.Length; i++)
        {
            bytes[i] = (byte)s[i];
        }
        return bytes;
    }
    public static string ByteArrayToString(byte[] b)
    {
        string str = string.Empty;
        int i;
        for (i = 0; i < b.Length; i++)
        {
            // Each byte becomes the char with the same code, so an empty array gives an empty
            // string.
            str += (char)b[i];
        }
        return str;
    }
}
