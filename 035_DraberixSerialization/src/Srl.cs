/*
 * Writes an object to a file and reads it back, using BinaryFormatter or XmlSerializer as chosen
 * by a SerializeFormats value. The short overloads default to Soap and take the type from the
 * instance, and every call ends in the two full methods. Writing first removes any existing file,
 * so each write starts empty. Reading needs the same format, and for XML the same type, used when
 * writing.
 */
namespace Draberix.Serialization
{
  using System;
  using System.IO;
  using System.Runtime.Serialization.Formatters.Binary;
  using System.Xml;
  using System.Xml.Serialization;

  /// <summary>
  /// ˇSerialize and Deserialize instance as file.
  /// </summary>
  public static class Srl
  {
    /// <summary>
    /// ˇSerialize instance as Soap format.
    /// </summary>
    /// <param name="aFileName">File path and name.</param>
    /// <param name="aObjInstance">Instance object.</param>
    /// <returns>True is serialize successed. False is failed.</returns>
    public static bool Serialize(string aFileName, object aObjInstance)
    {
      // GetType() on a null instance throws NullReferenceException before any file is touched.
      return Serialize(aFileName, aObjInstance.GetType(), aObjInstance, SerializeFormats.Soap);
    }

    /// <summary>
    /// ˇſSerialize instance as specify format.
    /// </summary>
    /// <param name="aFileName">File path and name.</param>
    /// <param name="aObjInstance">Instance object.</param>
    /// <param name="aFormat">Formmat type for serialize.</param>
    /// <returns>True is serialize successed. False is failed.</returns>
    public static bool Serialize(string aFileName, object aObjInstance, SerializeFormats aFormat)
    {
      return Serialize(aFileName, aObjInstance.GetType(), aObjInstance, aFormat);
    }

    /// <summary>
    /// ˇSerialize instance as specify format.
    /// </summary>
    /// <param name="aFileName">File path and name.</param>
    /// <param name="aTypeObj">Instance type.</param>
    /// <param name="aObjInstance">Instance object.</param>
    /// <param name="aFormat">Formmat type for serialize.</param>
    /// <returns>True is serialize successed. False is failed.</returns>
    public static bool Serialize(string aFileName, Type aTypeObj, object aObjInstance, SerializeFormats aFormat)
    {
      // Repeats until the file is gone, and returns false only if Delete throws.
      while (File.Exists(aFileName))
      {
        try
        {
          File.Delete(aFileName);
        }
        catch 
        {
          return false;
        }
      }

      // Because the old file was deleted, OpenOrCreate always makes a fresh file, so no bytes from
      // a longer earlier write can remain after the new content.
      var wStream = new FileStream(aFileName, FileMode.OpenOrCreate);
      try
      {
        // Only Binary takes this branch, so Soap, Xml and XML_Simple all produce the same
        // XmlSerializer output.
        if (aFormat == SerializeFormats.Binary)
        {
          var wFormatter = new BinaryFormatter();
          wFormatter.Serialize(wStream, aObjInstance);
        }
        else
        {
          var wFormatter = new XmlSerializer(aTypeObj);
          wFormatter.Serialize(wStream, aObjInstance);
        }
      }
      finally
      {
        // Closing in finally releases the file even when the serializer throws; the exception
        // still propagates rather than becoming a false result.
        wStream.Close();
      }

      // After a completed write the file exists, so this returns true; a failed write throws
      // before reaching here.
      return File.Exists(aFileName);
    }

    /// <summary>
    /// ˇDeserialize instance from soap formatter.
    /// </summary>
    /// <param name="aFileName">File path and name.</param>
    /// <param name="aTypeObj">Instance type.</param>
    /// <returns>Instance object.</returns>
    public static object Deserialize(string aFileName, Type aTypeObj)
    {
      return Deserialize(aFileName, aTypeObj, SerializeFormats.Soap);
    }

    /// <summary>
    /// ˇDeserialize instance.
    /// </summary>
    /// <param name="aFileName">File path and name.</param>
    /// <param name="aTypeObj">Instance type.</param>
    /// <param name="aFormat">Formmat type for deserialize.</param>
    /// <returns>Instance object.</returns>
    public static object Deserialize(string aFileName, Type aTypeObj, SerializeFormats aFormat)
    {
      // FileMode.Open throws if the file does not exist.
      var wStream = new FileStream(aFileName, FileMode.Open);
      try
      {
        if (aFormat == SerializeFormats.Binary)
        {
          var wFormatter = new BinaryFormatter();
          // aTypeObj is ignored here; the object comes back as whatever type was stored.
          return wFormatter.Deserialize(wStream);
        }
        else
        {
          var wFormatter = new XmlSerializer(aTypeObj);
          var wSettings = new XmlReaderSettings();
          // With DTDs prohibited and no resolver, a file containing a DTD makes reading throw, and
          // no external resources are fetched.
          wSettings.DtdProcessing = DtdProcessing.Prohibit;
          wSettings.XmlResolver = null;
          using (var wReader = XmlReader.Create(wStream, wSettings))
          {
            return wFormatter.Deserialize(wReader);
          }
        }
      }
      finally
      {
        // Runs after the reader is disposed, whether deserializing returned or threw.
        wStream.Close();
      }
    }
  }

  /// <summary>
  /// ˇSerialize formmat.
  /// </summary>
  public enum SerializeFormats
  {
    /// <summary>
    /// ˇJust as byte.
    /// </summary>
    Binary,

    /// <summary>
    /// ˇXml (soap) format.
    /// </summary>
    Soap,

    /// <summary>
    /// Xml format (XmlSerializer).
    /// </summary>
    Xml,

    /// <summary>
    /// Plain Xml format (XmlSerializer).
    /// </summary>
    XML_Simple
  }
}
