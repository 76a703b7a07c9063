/*
 * Four cards are built in memory through Card.Parse and filtered with FilterUtil.Filter using
 * conditions made by Titles. The result is compared as the titles joined by "|". Every expected
 * string lists the titles in library order, so the tests also require Filter to keep the order of
 * its input. The text cases check matching that ignores case and the effect of each TextMode; the
 * type cases match against supertype and subtype; the colour cases cover each colour flag.
 */
using System.Collections.Generic;
using System.Linq;
using DeckBuilder.Model;
using DeckBuilder.Model.XmlEntity;
using DeckBuilder.Utils;
using Xunit;

namespace DeckBuilder.Tests
{
    /// <summary>
    /// The job "filter the card library": FilterUtil.Filter on cards made by Card.Parse.
    /// </summary>
    public class FilterUtilTests
    {
        /// <summary>
        /// A null superType or subtype leaves that XmlCard element null, which Card.Parse turns
        /// into an empty string or an empty list. Each card gets exactly one type and one ability.
        /// </summary>
        private static Card MakeCard(string title, string cost, string ability, string superType, string type, string subtype)
        {
            var en = new[] { new XmlLocalisedText { LanguageCode = "en-US", Value = title } };
            return Card.Parse(new XmlCard
            {
                Title = en,
                CastingCost = new XmlCastingCost { Cost = cost },
                SuperType = superType == null ? null : new XmlSuperType { MetaName = superType },
                Types = new[] { new XmlType { MetaName = type } },
                Subtypes = subtype == null ? null : new[] { new XmlSubtype { MetaName = subtype } },
                Abilities = new[] { new XmlAbility { Description = new[] { new XmlLocalisedText { LanguageCode = "en-US", Value = ability } } } }
            });
        }

        /// <summary>
        /// By cost, the colours are Goblin Guide R, Elf Chief R and G, Iron Idol none, and Sun
        /// Blessing W. Elf Chief's ability contains "goblins" but its title does not, which is what
        /// the text modes rely on.
        /// </summary>
        private static readonly List<Card> library = new List<Card>
        {
            MakeCard("Goblin Guide", "{R}", "Haste", null, "Creature", "Goblin"),
            MakeCard("Elf Chief", "{1}{R}{G}", "Other goblins you control get +1/+1.", "Legendary", "Creature", "Elf"),
            MakeCard("Iron Idol", "{3}", "Flying", null, "Artifact", null),
            MakeCard("Sun Blessing", "{2}{W}", "Gain 3 life.", null, "Instant", null)
        };

        /// <summary>
        /// The colours string is split into one-letter strings in the same way Program does it, so
        /// "RG" becomes { "R", "G" }.
        /// </summary>
        private static string Titles(string text, string textMode, string type, string subtype, string colors, bool includeColorless, bool exact, bool exclude)
        {
            var condition = new FilterCondition
            {
                Text = text,
                TextMode = textMode,
                Type = type,
                Subtype = subtype,
                SelectedColors = colors.Select(c => c.ToString()).ToArray(),
                IncludeColorless = includeColorless,
                MatchColorsExactly = exact,
                ExcludeUnselectedColors = exclude
            };
            return string.Join("|", FilterUtil.Filter(library, condition).Select(d => d.Title));
        }

        /// <summary>
        /// "GOB" in mode 1 finds "Goblin Guide", so matching ignores case. Mode "4" with text
        /// matches nothing, but with empty text it returns every card.
        /// </summary>
        [Theory]
        [InlineData("GOB", "1", "Goblin Guide")]
        [InlineData("gob", "2", "Elf Chief")]
        [InlineData("gob", "3", "Goblin Guide|Elf Chief")]
        [InlineData("gob", "4", "")]
        [InlineData("", "4", "Goblin Guide|Elf Chief|Iron Idol|Sun Blessing")]
        public void Text(string text, string textMode, string expected)
        {
            Assert.Equal(expected, Titles(text, textMode, "", "", "", false, false, false));
        }

        /// <summary>
        /// "Legendary" finds Elf Chief, so Type is also matched against the supertype. In the
        /// second case both filters must hold, which leaves out Elf Chief, a Creature of subtype
        /// Elf.
        /// </summary>
        [Theory]
        [InlineData("Legendary", "", "Elf Chief")]
        [InlineData("Creature", "Goblin", "Goblin Guide")]
        public void TypeAndSubtype(string type, string subtype, string expected)
        {
            Assert.Equal(expected, Titles("", "1", type, subtype, "", false, false, false));
        }

        /// <summary>
        /// RW without flags finds every card with R or W and leaves out colourless Iron Idol. RG
        /// with an exact match keeps only Elf Chief. R with exclusion drops Elf Chief because of
        /// its G. W with colourless adds Iron Idol. No colours selected means no colour filter,
        /// even when exclusion is set.
        /// </summary>
        [Theory]
        [InlineData("RW", false, false, false, "Goblin Guide|Elf Chief|Sun Blessing")]
        [InlineData("RG", false, true, false, "Elf Chief")]
        [InlineData("R", false, false, true, "Goblin Guide")]
        [InlineData("W", true, false, false, "Iron Idol|Sun Blessing")]
        [InlineData("", false, false, true, "Goblin Guide|Elf Chief|Iron Idol|Sun Blessing")]
        public void Colors(string colors, bool includeColorless, bool exact, bool exclude, string expected)
        {
            Assert.Equal(expected, Titles("", "1", "", "", colors, includeColorless, exact, exclude));
        }
    }
}
