/*
 * Writes and reads objects as JSON text files, and turns objects into byte arrays by wrapping
 * their JSON string in an XML-serialized string. SaveBytes and ReadBytes form the byte pair:
 * object to JSON to XML bytes, and back through the same two steps. File writes and reads go
 * through one static writer and one static reader. Each is closed before being replaced and again
 * when the call ends.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;
using Formatting = Newtonsoft.Json.Formatting;

public class JsonSerializeClass
{

    /// <summary>
    /// Shared by every call; a new file operation closes any previous instance before opening its
    /// own.
    /// </summary>
    private static TextWriter writer;
    private static TextReader reader;

    public static void WriteToJsonFile<T>(string filePath, T objectToWrite, bool append = false) where T : new()
    {
        string jsonStr = JsonConvert.SerializeObject(objectToWrite, Formatting.Indented);

        WriteToFile(filePath, jsonStr, append);
    }


    internal static void WriteToFile(string filePath, string data, bool append = false)
    {
        var fileStream = default(FileStream);
        // A missing file is created and closed at once, before the writer opens it.
        if (!File.Exists(filePath))
        {
            fileStream = File.Create(filePath);
            fileStream.Close();
        }
        // Only IOException is caught and logged; other exceptions propagate after the finally
        // block closes the writer.
        try
        {
            if (writer != null)
            {
                writer.Close();
                writer.Dispose();
            }
            writer = new StreamWriter(filePath, append);
            writer.Write(data);

        }
        catch (IOException e)
        {
            UnityEngine.Debug.LogError("IO EXEPECTION : " + e.Source + " : " + e.Message + "\n" + e.StackTrace);

        }
        finally
        {
            if (writer != null)
            {
                writer.Close();
                writer.Dispose();
            }
        }

        if (fileStream != null)
        {
            fileStream.Close();
            fileStream.Dispose();
        }
    }


    public static T ReadFromJsonFile<T>(string filePath) where T : new()
    {
        string jsonStr = ReadFromFile(filePath);
        return JsonConvert.DeserializeObject<T>(jsonStr);
    }


    /// <summary>
    /// There is no catch here, so a missing or unreadable file throws to the caller; the reader is
    /// still closed.
    /// </summary>
    internal static string ReadFromFile(string filePath)
    {
        string toreturn = "";
        try
        {
            if (reader != null)
            {
                reader.Close();
            }
            reader = new StreamReader(filePath);
            toreturn = reader.ReadToEnd();
        }
        finally
        {
            if (reader != null)
            {
                reader.Close();
            }
        }
        return toreturn;
    }


    /// <summary>
    /// Any failure is logged and yields default(T), which is null for reference types.
    /// </summary>
    internal static T ReadBytes<T>(byte[] data)
    {
        T toreturn = default(T);

        try
        {
            toreturn = JsonConvert.DeserializeObject<T>(DeserializeObject<string>(data));
        }
        catch (Exception e)
        {
            Debug.Log("Failed deserializing: " + e.Message);
        }

        if (toreturn != null)
        {
            Debug.Log("Deeserialized match: " + toreturn.ToString());
        }

        return toreturn;
    }

    internal static byte[] SaveBytes<T>(T objectToSave)
    {
        Debug.Log("start with:" + objectToSave);

        string json = JsonConvert.SerializeObject(objectToSave);

        Debug.Log("saved string:" + json);

        return SerializeObject(json);

    }

    /// <summary>
    /// Uses the static type T; for a string, the bytes are a complete XML document holding that
    /// string.
    /// </summary>
    public static byte[] SerializeObject<T>(T serializableObject)
    {
        using (MemoryStream memoryStream = new MemoryStream())
        {

            XmlSerializer xmlserializer = new XmlSerializer(typeof(T));

            // for debug

            Debug.Log("SERIALISE: " + serializableObject.ToString());

            xmlserializer.Serialize(memoryStream, serializableObject);
            return memoryStream.ToArray();
        }
    }

    public static string SerializeObjectString<T>(T toSerialize)
    {
        // Uses the runtime type, so a derived object serializes as itself, and a null argument
        // throws here.
        XmlSerializer xmlSerializer = new XmlSerializer(toSerialize.GetType());

        using (StringWriter textWriter = new StringWriter())

        {
            xmlSerializer.Serialize(textWriter, toSerialize);
            return textWriter.ToString();

        }

    }


    public static T DeserializeObject<T>(byte[] serilizedBytes)
    {
        XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));

        using (MemoryStream stream = new MemoryStream(serilizedBytes))
        using (XmlReader xmlReader = XmlReader.Create(stream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
        {
            return (T)xmlSerializer.Deserialize(xmlReader);
        }
    }
}
