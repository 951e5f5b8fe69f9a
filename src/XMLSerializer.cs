using System.IO;
using System.Xml.Serialization;

/// <summary>
/// Turns a value into XML text and back, so it can be kept in PlayerPrefs.
/// </summary>
public static class XMLSerializer
{
	public static string Serialize<T>(T value)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(T));
		using (StringWriter writer = new StringWriter())
		{
			serializer.Serialize(writer, value);
			return writer.ToString();
		}
	}

	public static T Deserialize<T>(string text)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(T));
		using (StringReader reader = new StringReader(text))
		{
			return (T)serializer.Deserialize(reader);
		}
	}
}
