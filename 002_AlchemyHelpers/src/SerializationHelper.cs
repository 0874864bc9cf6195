using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;

namespace Alchemy.Helpers
{
	public static class SerializationHelper
	{
		#region Methods

		//Serializes an object to xml and returns the xml as a string.
		public static string Serialize(object serializeableObject)
		{
			// The serializer is built from the runtime type rather than the declared one, so
			// derived objects keep their own members. A null argument throws here before any
			// output is written.
			XmlSerializer serializer = new XmlSerializer(serializeableObject.GetType());
			MemoryStream memoryStream = new MemoryStream();

			//Save the data as utf-8, without a byte order mark
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.OmitXmlDeclaration = false;
			settings.Encoding = new UTF8Encoding(false);
			settings.Indent = false;
			settings.NewLineChars = Environment.NewLine;
			settings.ConformanceLevel = ConformanceLevel.Document;

			// The writer is never flushed or closed before the stream is read, so any output it
			// still buffers will not appear in the returned string.
			XmlWriter writer = XmlWriter.Create(memoryStream, settings);

			serializer.Serialize(writer, serializeableObject);

			// The whole buffer is decoded as UTF-8; the writer's encoding has no preamble, so the
			// string starts with the XML declaration.
			string data = Encoding.UTF8.GetString(
				memoryStream.ToArray(),
				0,
				(int)memoryStream.Length);

			return data;
		}

		//Deserializes an xml string and returns the serialized object. 
		public static T Deserialize<T>(string xml)
		{
			XmlSerializer deserializer = new XmlSerializer(typeof(T));
			// The string is encoded back to UTF-8 bytes so that it matches what Serialize
			// produced.
			byte[] byteArray = Encoding.UTF8.GetBytes(xml);
			MemoryStream memoryStream = new MemoryStream(byteArray);
			
			// Throws if the XML does not describe a T.
			return (T)deserializer.Deserialize(memoryStream);
		}
		#endregion
	}
}
