/*
 * Turns objects into strings or byte arrays and back: XML through XmlSerializer with UTF-8 text,
 * and binary through BinaryFormatter. A round trip needs the same T on both sides.
 */
using System.IO;
using System.Text;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;
using System.Xml.Serialization;
using System;

public class Utils
{
    public static string XMLSerialize<T>(T value)
    {
        string xmlizedString = string.Empty;
        // XmlSerializer needs T to be public with a parameterless constructor.
        var xs = new XmlSerializer(typeof(T));
        using (var ms = new MemoryStream())
        {
            xs.Serialize(ms, value);
            // The serialized bytes are decoded as UTF-8, the same encoding XMLDeserialize uses to
            // turn the text back into bytes.
            xmlizedString = Encoding.UTF8.GetString(ms.ToArray());
            ms.Close();
        }
        return xmlizedString;
    }

    public static T XMLDeserialize<T>(string content)
    {
        var xs = new XmlSerializer(typeof(T));
        T result;
        try
        {
            using (MemoryStream memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(content)))
            {
                var reader = new XmlTextReader(memoryStream);
                // With a null resolver, external resources referenced by the document, such as a
                // DTD, are not fetched.
                reader.XmlResolver = null;
                // Keeps only significant whitespace, and normalization applies standard XML
                // attribute-value normalization.
                reader.WhitespaceHandling = WhitespaceHandling.Significant;
                reader.Normalization = true;
                // The cast throws if the XML describes a different root type.
                result = (T)xs.Deserialize(reader);
                memoryStream.Close();
            }
            return result;
        }
        catch (Exception e)
        {
            throw e;
        }
    }

    public static byte[] BinarySerialize<T>(T value)
    {
        byte[] content;
        // BinaryFormatter requires T and its fields to be marked serializable.
        var bf = new BinaryFormatter();
        using (MemoryStream memoryStream = new MemoryStream())
        {
            bf.Serialize(memoryStream, value);
            content = memoryStream.ToArray();
            memoryStream.Close();
        }
        return content;
    }

    public static T BinaryDeserialize<T>(byte[] content)
    {
        BinaryFormatter bf = new BinaryFormatter();
        T result;
        using (MemoryStream memoryStream = new MemoryStream(content))
        {
            // The cast throws InvalidCastException if the bytes hold a different type than T.
            result = (T) bf.Deserialize(memoryStream);
            memoryStream.Close();
        }
        return result;
    }
}
