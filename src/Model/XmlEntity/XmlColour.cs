/*
 * Carries one colour string for XML serialization.
 */
using System.Xml.Serialization;

namespace DeckBuilder.Model.XmlEntity
{
    public class XmlColour
    {
        /// <summary>
        /// Serialized as the element's value attribute, not a child element.
        /// </summary>
        [XmlAttribute("value")]
        public string Value { get; set; }
    }
}
