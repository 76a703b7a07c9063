using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DeckBuilder.Model.XmlEntity;

namespace DeckBuilder.Model
{
    /// <summary>
    /// A card as the filter and the card view read it. FilterUtil reads these properties by
    /// reflection and calls string methods on them, so the strings are empty, never null, when
    /// the card file has no such element.
    /// </summary>
    public class Card
    {
        private const string LanguageCode = "en-US";

        public string Title { get; private set; }

        /// <summary>
        /// The cost without braces: "{2}{R}" gives "2R".
        /// </summary>
        public string CastingCost { get; private set; }

        public string SuperType { get; private set; }

        public List<string> Types { get; private set; }

        public List<string> Subtypes { get; private set; }

        /// <summary>
        /// The supertype and the types joined by spaces, such as "Legendary Creature".
        /// </summary>
        public string DisplayType { get; private set; }

        /// <summary>
        /// The subtypes joined by spaces.
        /// </summary>
        public string Subtype { get; private set; }

        /// <summary>
        /// One ability a line; after an ability with commaspace set, the next one follows on the
        /// same line after ", ".
        /// </summary>
        public string Ability { get; private set; }

        public string FlavourText { get; private set; }

        public XmlToken Token { get; private set; }

        public string ArtId { get; private set; }

        /// <summary>
        /// With neither ability nor flavour text the art may fill the card.
        /// </summary>
        public bool IsIllustrationFull { get; private set; }

        /// <summary>
        /// The full path of the PNG that FileUtil.ConvertTdx writes for ArtId.
        /// </summary>
        public string Illustration
        {
            get { return string.Format(@"{0}\{1}.png", Path.GetFullPath(Const.IllustrationsPath), this.ArtId); }
        }

        public static Card Parse(XmlCard xmlCard)
        {
            var card = new Card();

            card.Title = GetText(xmlCard.Title);
            card.FlavourText = GetText(xmlCard.FlavourText);
            card.CastingCost = xmlCard.CastingCost == null || xmlCard.CastingCost.Cost == null ? string.Empty : xmlCard.CastingCost.Cost.Replace("{", string.Empty).Replace("}", string.Empty);
            card.SuperType = xmlCard.SuperType == null || xmlCard.SuperType.MetaName == null ? string.Empty : xmlCard.SuperType.MetaName;
            card.Types = xmlCard.Types == null ? new List<string>() : xmlCard.Types.Select(d => d.MetaName).ToList();
            card.Subtypes = xmlCard.Subtypes == null ? new List<string>() : xmlCard.Subtypes.Select(d => d.MetaName).ToList();
            card.DisplayType = string.Join(" ", new string[] { card.SuperType }.Concat(card.Types).Where(d => !string.IsNullOrEmpty(d)));
            card.Subtype = string.Join(" ", card.Subtypes);
            card.Ability = GetAbility(xmlCard.Abilities);
            card.Token = xmlCard.Token;
            card.ArtId = xmlCard.ArtId == null ? null : xmlCard.ArtId.Value;
            card.IsIllustrationFull = card.Ability.Length == 0 && card.FlavourText.Length == 0;

            return card;
        }

        private static string GetText(XmlLocalisedText[] texts)
        {
            var text = texts == null ? null : texts.FirstOrDefault(d => d.LanguageCode == LanguageCode);

            return text == null || text.Value == null ? string.Empty : text.Value;
        }

        private static string GetAbility(XmlAbility[] abilities)
        {
            var builder = new StringBuilder();
            bool commaSpace = false;

            foreach (var ability in abilities ?? new XmlAbility[0])
            {
                var text = GetText(ability.Description);
                // An ability with no text of this language adds nothing, not even a separator.
                if (text.Length == 0)
                    continue;

                if (builder.Length > 0)
                    builder.Append(commaSpace ? ", " : Environment.NewLine);
                builder.Append(text);
                commaSpace = !string.IsNullOrEmpty(ability.CommaSpace);
            }

            return builder.ToString();
        }
    }
}
