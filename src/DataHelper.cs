using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Saves records as XML files; the root element names the record's class, so Load can read any of
/// them back.
/// </summary>
public class DataHelper
{
	public static void Save(object data, string path)
	{
		XmlSerializer serializer = new XmlSerializer(data.GetType());
		using (StreamWriter writer = new StreamWriter(path))
		{
			serializer.Serialize(writer, data);
		}
	}

	/// <summary>
	/// Gives null when the file is missing or unreadable.
	/// </summary>
	public static object Load(string path)
	{
		if (!File.Exists(path))
			return null;
		try
		{
			using (XmlReader reader = XmlReader.Create(path))
			{
				reader.MoveToContent();
				Type type = typeof(DataHelper).Assembly.GetType(reader.Name);
				if (type == null)
					return null;
				return new XmlSerializer(type).Deserialize(reader);
			}
		}
		catch (Exception)
		{
			return null;
		}
	}
}
