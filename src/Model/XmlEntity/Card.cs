/*
 * Reads and writes card XML files through the System.Xml.Serialization attributes, with XmlCard as
 * the root object and one small wrapper class for each child element. Each wrapper exposes that
 * element's attributes as plain strings with no parsing or validation, so values reach callers
 * exactly as the file spells them, or null when absent. Localised text becomes arrays of
 * XmlLocalisedText, each pairing a LanguageCode with the element's text. The ability elements of
 * all six kinds share one array, and a parallel kind array records which element each entry came
 * from.
 */
using System.Xml.Serialization;

namespace DeckBuilder.Model.XmlEntity
{
    /// <summary>
    /// XmlRoot fixes the root element name to CARD_V2. Elements missing from a card file leave
    /// their property null.
    /// </summary>
    [XmlRoot("CARD_V2")]
    public class XmlCard
    {
        private XmlFileName fileName;
        private XmlLocalisedText[] title;
        private XmlArtId artId;
        private XmlArtist artist;
        private XmlCastingCost castingCost;
        private XmlLocalisedText[] flavourText;
        private XmlColour[] colours;
        private XmlSuperType superType;
        private XmlType[] types;
        private XmlSubtype[] subtypes;
        private XmlExpansion expansion;
        private XmlRarity rarity;
        private XmlPower power;
        private XmlToughness toughness;
        private XmlToken token;
        private XmlAbility[] abilities;
        private XmlAbilityKind[] abilityKinds;

        [XmlElement("FILENAME")]
        public XmlFileName FileName { get { return fileName; } set { fileName = value; } }
        /// <summary>
        /// TITLE is a wrapper element, and each LOCALISED_TEXT child inside it becomes one array
        /// entry; a card file without TITLE leaves the array null.
        /// </summary>
        [XmlArray("TITLE")]
        [XmlArrayItem("LOCALISED_TEXT")]
        public XmlLocalisedText[] Title { get { return title; } set { title = value; } }
        [XmlElement("ARTID")]
        public XmlArtId ArtId { get { return artId; } set { artId = value; } }
        [XmlElement("ARTIST")]
        public XmlArtist Artist { get { return artist; } set { artist = value; } }
        [XmlElement("CASTING_COST")]
        public XmlCastingCost CastingCost { get { return castingCost; } set { castingCost = value; } }
        [XmlArray("FLAVOURTEXT")]
        [XmlArrayItem("LOCALISED_TEXT")]
        public XmlLocalisedText[] FlavourText { get { return flavourText; } set { flavourText = value; } }
        /// <summary>
        /// With XmlElement on an array there is no wrapper element: every COLOUR element placed
        /// directly under CARD_V2 adds one entry, in file order.
        /// </summary>
        [XmlElement("COLOUR")]
        public XmlColour[] Colours { get { return colours; } set { colours = value; } }
        [XmlElement("SUPERTYPE")]
        public XmlSuperType SuperType { get { return superType; } set { superType = value; } }
        /// <summary>
        /// TYPE elements repeat directly under the root in the same way, so a card with two TYPE
        /// elements gets a two-entry array.
        /// </summary>
        [XmlElement("TYPE")]
        public XmlType[] Types { get { return types; } set { types = value; } }
        [XmlElement("SUB_TYPE")]
        public XmlSubtype[] Subtypes { get { return subtypes; } set { subtypes = value; } }
        [XmlElement("EXPANSION")]
        public XmlExpansion Expansion { get { return expansion; } set { expansion = value; } }
        [XmlElement("RARITY")]
        public XmlRarity Rarity { get { return rarity; } set { rarity = value; } }
        [XmlElement("POWER")]
        public XmlPower Power { get { return power; } set { power = value; } }
        [XmlElement("TOUGHNESS")]
        public XmlToughness Toughness { get { return toughness; } set { toughness = value; } }
        /// <summary>
        /// XmlToken has no members, so only its presence carries information: Token is non-null
        /// exactly when the file contains a TOKEN element.
        /// </summary>
        [XmlElement("TOKEN")]
        public XmlToken Token { get { return token; } set { token = value; } }
        /// <summary>
        /// One array for the six ability elements keeps them in the order the file lists them;
        /// AbilityKinds holds the element name of each entry.
        /// </summary>
        [XmlElement("STATIC_ABILITY", typeof(XmlAbility))]
        [XmlElement("TRIGGERED_ABILITY", typeof(XmlAbility))]
        [XmlElement("ACTIVATED_ABILITY", typeof(XmlAbility))]
        [XmlElement("SPELL_ABILITY", typeof(XmlAbility))]
        [XmlElement("MANA_ABILITY", typeof(XmlAbility))]
        [XmlElement("UTILITY_ABILITY", typeof(XmlAbility))]
        [XmlChoiceIdentifier("AbilityKinds")]
        public XmlAbility[] Abilities { get { return abilities; } set { abilities = value; } }
        /// <summary>
        /// XmlIgnore stops AbilityKinds from being read or written as an element of its own; the
        /// serializer fills it in step with Abilities, so AbilityKinds[i] names the element of
        /// Abilities[i]. For example, STATIC_ABILITY followed by MANA_ABILITY gives two abilities
        /// and kinds {STATIC_ABILITY, MANA_ABILITY}. When writing, both arrays must have the same
        /// length.
        /// </summary>
        [XmlIgnore]
        public XmlAbilityKind[] AbilityKinds { get { return abilityKinds; } set { abilityKinds = value; } }
    }

    /// <summary>
    /// Member names must match the element names listed on XmlCard.Abilities exactly, because the
    /// choice identifier maps each element to the enum member with the same name; renaming one
    /// breaks reading of that element.
    /// </summary>
    public enum XmlAbilityKind
    {
        STATIC_ABILITY,
        TRIGGERED_ABILITY,
        ACTIVATED_ABILITY,
        SPELL_ABILITY,
        MANA_ABILITY,
        UTILITY_ABILITY
    }

    public class XmlFileName
    {
        private string text;
        [XmlAttribute("text")]
        public string Text { get { return text; } set { text = value; } }
    }

    public class XmlArtId
    {
        private string artId;
        /// <summary>
        /// The public Value property reads the XML attribute named value and stores it in the field
        /// artId.
        /// </summary>
        [XmlAttribute("value")]
        public string Value { get { return artId; } set { artId = value; } }
    }

    public class XmlArtist
    {
        private string name;
        [XmlAttribute("name")]
        public string Name { get { return name; } set { name = value; } }
    }

    public class XmlCastingCost
    {
        private string cost;
        /// <summary>
        /// The cost stays an unparsed string, so any text in the attribute is accepted.
        /// </summary>
        [XmlAttribute("cost")]
        public string Cost { get { return cost; } set { cost = value; } }
    }

    public class XmlSuperType
    {
        private string metaName;
        [XmlAttribute("metaname")]
        public string MetaName { get { return metaName; } set { metaName = value; } }
    }

    public class XmlType
    {
        private string metaName;
        [XmlAttribute("metaname")]
        public string MetaName { get { return metaName; } set { metaName = value; } }
    }

    /// <summary>
    /// Besides metaname, each subtype carries one order attribute per locale, each null when the
    /// file omits it. The hyphen in the XML names cannot appear in a C# identifier, so the property
    /// names drop it while the attribute names keep it.
    /// </summary>
    public class XmlSubtype
    {
        private string metaName;
        private string orderDeDE;
        private string orderEsES;
        private string orderFrFR;
        private string orderItIT;
        private string orderJpJA;
        private string orderKoKR;
        private string orderPtBR;
        private string orderRuRU;

        [XmlAttribute("metaname")]
        public string MetaName { get { return metaName; } set { metaName = value; } }
        [XmlAttribute("order_de-DE")]
        public string Order_deDE { get { return orderDeDE; } set { orderDeDE = value; } }
        [XmlAttribute("order_es-ES")]
        public string Order_esES { get { return orderEsES; } set { orderEsES = value; } }
        [XmlAttribute("order_fr-FR")]
        public string Order_frFR { get { return orderFrFR; } set { orderFrFR = value; } }
        [XmlAttribute("order_it-IT")]
        public string Order_itIT { get { return orderItIT; } set { orderItIT = value; } }
        /// <summary>
        /// The attribute name must match the file character for character, including the jp-JA
        /// spelling, or the value is silently left null.
        /// </summary>
        [XmlAttribute("order_jp-JA")]
        public string Order_jpJA { get { return orderJpJA; } set { orderJpJA = value; } }
        [XmlAttribute("order_ko-KR")]
        public string Order_koKR { get { return orderKoKR; } set { orderKoKR = value; } }
        [XmlAttribute("order_pt-BR")]
        public string Order_ptBR { get { return orderPtBR; } set { orderPtBR = value; } }
        [XmlAttribute("order_ru-RU")]
        public string Order_ruRU { get { return orderRuRU; } set { orderRuRU = value; } }
    }

    public class XmlExpansion
    {
        private string expansion;
        [XmlAttribute("value")]
        public string Value { get { return expansion; } set { expansion = value; } }
    }

    public class XmlRarity
    {
        private string metaName;
        [XmlAttribute("metaname")]
        public string MetaName { get { return metaName; } set { metaName = value; } }
    }
    public class XmlPower
    {
        private string power;
        /// <summary>
        /// Power is kept as a string rather than a number, so non-numeric values in the file
        /// deserialize without error.
        /// </summary>
        [XmlAttribute("value")]
        public string Value { get { return power; } set { power = value; } }
    }

    public class XmlToughness
    {
        private string toughness;
        /// <summary>
        /// Toughness is kept as text for the same reason as Power.
        /// </summary>
        [XmlAttribute("value")]
        public string Value { get { return toughness; } set { toughness = value; } }
    }

    public class XmlToken
    {
    }

    /// <summary>
    /// One class serves all six ability kinds; XmlCard.AbilityKinds is what distinguishes them.
    /// </summary>
    public class XmlAbility
    {
        private string resourceId;
        private string commaSpace;
        private XmlLocalisedText[] description;

        [XmlAttribute("resource_id")]
        public string ResourceId { get { return resourceId; } set { resourceId = value; } }
        [XmlAttribute("commaspace")]
        public string CommaSpace { get { return commaSpace; } set { commaSpace = value; } }
        /// <summary>
        /// LOCALISED_TEXT children sit directly inside the ability element with no wrapper, each
        /// adding one entry to Description.
        /// </summary>
        [XmlElement("LOCALISED_TEXT")]
        public XmlLocalisedText[] Description { get { return description; } set { description = value; } }
    }

    public class XmlLocalisedText
    {
        private string text;
        private string languageCode;

        /// <summary>
        /// XmlText binds the element's character content to Value, while LanguageCode comes from
        /// the attribute on the same element.
        /// </summary>
        [XmlText]
        public string Value { get { return text; } set { text = value; } }
        [XmlAttribute("LanguageCode")]
        public string LanguageCode { get { return languageCode; } set { languageCode = value; } }
    }
}
