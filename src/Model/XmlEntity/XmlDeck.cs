/*
 * Maps a DECK document onto XmlDeck through XmlSerializer attributes. Almost every deck setting is
 * an attribute on the root element, read into a string property, with two read as int. A single
 * DECKSTATISTICS child and any number of CARD children are the only nested elements, handled by
 * their own types. Nothing here checks or converts values beyond what the serializer does.
 */
using System.Xml.Serialization;

namespace DeckBuilder.Model.XmlEntity
{
    /// <summary>
    /// XmlSerializer matches the document's root element against this name, so a file whose root is
    /// not DECK fails to deserialize as XmlDeck.
    /// </summary>
    [XmlRoot("DECK")]
    public class XmlDeck
    {
        private string personality;
        private string deckBoxImage;
        private string deckBoxImageLocked;
        private string cheatMenuFilterDeckType;
        /// <summary>
        /// As an int, a missing tus_save_data_id attribute leaves 0, while text that is not an
        /// integer makes the whole deserialization throw.
        /// </summary>
        private int tusSaveDataId;
        private string iosId1;
        private string iosId2;
        private string steamId1;
        private string steamId2;
        private string androidId1;
        private string androidId2;
        private string cheatMenuFilterDatapool;
        private string contentPack;
        private string alwaysAvailable;
        private string neverAvailable;
        /// <summary>
        /// Uid follows the same rules as TusSaveDataId: absent gives 0, non-integer text aborts
        /// reading.
        /// </summary>
        private int uid;
        /// <summary>
        /// The colour flags are strings, not booleans, so whatever text the file holds passes
        /// through unchanged and an absent flag is null.
        /// </summary>
        private string isWhite;
        private string isBlue;
        private string isBlack;
        private string isRed;
        private string isGreen;
        private string nameTag;
        private string descriptionTag;
        private XmlDeckStatistics deckStatistics;
        private XmlDeckCard[] cards;

        /// <summary>
        /// Attribute names are matched case-sensitively; an attribute spelled differently in the
        /// file is ignored and its property stays null.
        /// </summary>
        [XmlAttribute("personality")]
        public string Personality { get { return personality; } set { personality = value; } }
        [XmlAttribute("deck_box_image")]
        public string DeckBoxImage { get { return deckBoxImage; } set { deckBoxImage = value; } }
        [XmlAttribute("deck_box_image_locked")]
        public string DeckBoxImageLocked { get { return deckBoxImageLocked; } set { deckBoxImageLocked = value; } }
        [XmlAttribute("cheat_menu_filter_deck_type")]
        public string CheatMenuFilterDeckType { get { return cheatMenuFilterDeckType; } set { cheatMenuFilterDeckType = value; } }
        [XmlAttribute("tus_save_data_id")]
        public int TusSaveDataId { get { return tusSaveDataId; } set { tusSaveDataId = value; } }
        [XmlAttribute("ios_id_1")]
        public string IosId1 { get { return iosId1; } set { iosId1 = value; } }
        [XmlAttribute("ios_id_2")]
        public string IosId2 { get { return iosId2; } set { iosId2 = value; } }
        [XmlAttribute("steam_id_1")]
        public string SteamId1 { get { return steamId1; } set { steamId1 = value; } }
        [XmlAttribute("steam_id_2")]
        public string SteamId2 { get { return steamId2; } set { steamId2 = value; } }
        [XmlAttribute("android_id_1")]
        public string AndroidId1 { get { return androidId1; } set { androidId1 = value; } }
        [XmlAttribute("android_id_2")]
        public string AndroidId2 { get { return androidId2; } set { androidId2 = value; } }
        [XmlAttribute("cheat_menu_filter_datapool")]
        public string CheatMenuFilterDatapool { get { return cheatMenuFilterDatapool; } set { cheatMenuFilterDatapool = value; } }
        [XmlAttribute("content_pack")]
        public string ContentPack { get { return contentPack; } set { contentPack = value; } }
        [XmlAttribute("always_available")]
        public string AlwaysAvailable { get { return alwaysAvailable; } set { alwaysAvailable = value; } }
        [XmlAttribute("never_available")]
        public string NeverAvailable { get { return neverAvailable; } set { neverAvailable = value; } }
        [XmlAttribute("uid")]
        public int Uid { get { return uid; } set { uid = value; } }
        [XmlAttribute("is_white")]
        public string IsWhite { get { return isWhite; } set { isWhite = value; } }
        [XmlAttribute("is_blue")]
        public string IsBlue { get { return isBlue; } set { isBlue = value; } }
        [XmlAttribute("is_black")]
        public string IsBlack { get { return isBlack; } set { isBlack = value; } }
        [XmlAttribute("is_red")]
        public string IsRed { get { return isRed; } set { isRed = value; } }
        [XmlAttribute("is_green")]
        public string IsGreen { get { return isGreen; } set { isGreen = value; } }
        [XmlAttribute("name_tag")]
        public string NameTag { get { return nameTag; } set { nameTag = value; } }
        [XmlAttribute("description_tag")]
        public string DescriptionTag { get { return descriptionTag; } set { descriptionTag = value; } }
        /// <summary>
        /// Null when the deck file has no DECKSTATISTICS element.
        /// </summary>
        [XmlElement("DECKSTATISTICS")]
        public XmlDeckStatistics DeckStatistics { get { return deckStatistics; } set { deckStatistics = value; } }
        /// <summary>
        /// Each CARD element placed directly under DECK becomes one entry, in file order; a deck
        /// with no CARD elements leaves Cards null.
        /// </summary>
        [XmlElement("CARD")]
        public XmlDeckCard[] Cards { get { return cards; } set { cards = value; } }

    }
}
