/*
 * Carries four deck statistic attributes that XmlSerializer reads as raw strings, so any numeric
 * parsing has to happen outside this class.
 */
namespace DeckBuilder.Model.XmlEntity
{
    using System.Xml.Serialization;

    public class XmlDeckStatistics
    {
        [XmlAttribute("Size")]
        public string Size { get; set; }

        [XmlAttribute("Speed")]
        public string Speed { get; set; }

        [XmlAttribute("Flex")]
        public string Flex { get; set; }

        [XmlAttribute("Syn")]
        public string Syn { get; set; }
    }
}
