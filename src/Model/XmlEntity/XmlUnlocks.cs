/*
 * Binds an UNLOCKS XML root, with its identifiers, content pack and game mode, to objects through
 * XmlSerializer. Each CARD child element becomes one XmlUnlocksCard holding its name, order
 * positions and quantity.
 */
namespace DeckBuilder.Model.XmlEntity
{
    using System.Xml.Serialization;

    [XmlRoot("UNLOCKS")]
    public class XmlUnlocks
    {
        [XmlAttribute("uid")]
        public int Uid { get; set; }

        [XmlAttribute("deck_uid")]
        public int DeckUid { get; set; }

        [XmlAttribute("content_pack")]
        public string ContentPack { get; set; }

        [XmlAttribute("game_mode")]
        public string GameMode { get; set; }

        /// <summary>
        /// With XmlElement rather than XmlArray, the CARD elements sit directly under UNLOCKS and
        /// have no wrapping container element.
        /// </summary>
        [XmlElement("CARD")]
        public XmlUnlocksCard[] Cards { get; set; }
    }

    public class XmlUnlocksCard
    {
        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("deckOrderId")]
        public int DeckOrderId { get; set; }

        [XmlAttribute("unlocksOrderId")]
        public int UnlocksOrderId { get; set; }

        [XmlAttribute("quantity")]
        public int Quantity { get; set; }
    }
}
