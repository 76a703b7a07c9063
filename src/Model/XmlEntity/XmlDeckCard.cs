/*
 * Maps a deck card XML element's name and deckOrderId attributes for XmlSerializer.
 */
namespace DeckBuilder.Model.XmlEntity
{
    using System.Xml.Serialization;

    public class XmlDeckCard
    {
        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("deckOrderId")]
        public int DeckOrderId { get; set; }
    }
}
