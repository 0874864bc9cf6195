/*
 * Extends Dictionary with IXmlSerializable so that XmlSerializer writes each entry as an item
 * element holding a key element and a value element. Each key or value inside those elements is
 * serialized by its own XmlSerializer for TKey or TValue. ReadXml reads that layout back and adds
 * the entries to whatever the dictionary already holds. WriteXml emits the items in Keys order and
 * leaves the enclosing element to the caller's serializer.
 */
namespace Alchemy.Silverlight.Helpers
{
    using System.Collections.Generic;
    using System.Xml.Schema;
    using System.Xml;
    using System.Xml.Serialization;



    /// <summary>
    /// Represents a dictionary that is XML serializable.
    /// </summary>
    [XmlRoot("dictionary")]
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
    {
        /// <summary>
        /// Gets the XML schema.
        /// </summary>
        /// <returns></returns>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Read the XML.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            // The flag must be taken before Read moves past the start tag, because an empty
            // dictionary element has no end tag for the loop to stop at.
            bool wasEmpty = reader.IsEmptyElement;
            reader.Read();

            if (wasEmpty)
                return;

            while (reader.NodeType != XmlNodeType.EndElement)
            {
                reader.ReadStartElement("item");

                reader.ReadStartElement("key");
                TKey key = (TKey)keySerializer.Deserialize(reader);
                reader.ReadEndElement();

                reader.ReadStartElement("value");
                TValue value = (TValue)valueSerializer.Deserialize(reader);
                reader.ReadEndElement();

                // Add throws on a duplicate key, so XML that repeats a key fails partway, and
                // entries read before the duplicate stay in the dictionary.
                this.Add(key, value);

                reader.ReadEndElement();
                // Skips whitespace between items so the loop test sees the next item or the
                // closing tag.
                reader.MoveToContent();
            }

            // Consumes the dictionary's own end tag and leaves the reader just after the element.
            reader.ReadEndElement();
        }

        /// <summary>
        /// Write the XML.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            foreach (TKey key in this.Keys)
            {
                writer.WriteStartElement("item");

                writer.WriteStartElement("key");
                keySerializer.Serialize(writer, key);
                writer.WriteEndElement();

                writer.WriteStartElement("value");
                TValue value = this[key];
                valueSerializer.Serialize(writer, value);
                writer.WriteEndElement();

                writer.WriteEndElement();
            }
        }
    }
}
