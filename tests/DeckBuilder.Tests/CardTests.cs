/*
 * Each test writes card XML into a fresh temporary folder and reads it back the way the program
 * does, so the assertions cover both the XML loading and Card.Parse. xUnit makes a new instance
 * for every test, so each test gets its own folder, and Dispose removes it with everything in it.
 * The tests cover three cases: a full card for language choice, cost, types and ability joining; a
 * bare card for the empty-string defaults; and a file with a DOCTYPE, which must fail to load.
 */
using System;
using System.IO;
using DeckBuilder.Model;
using DeckBuilder.Model.XmlEntity;
using DeckBuilder.Utils;
using Xunit;

namespace DeckBuilder.Tests
{
    /// <summary>
    /// The job "read a card file": FileUtil.LoadFromXmlFile&lt;XmlCard&gt; then Card.Parse.
    /// </summary>
    public class CardTests : IDisposable
    {
        /// <summary>
        /// The random folder name keeps this instance's files apart from any other folder under the
        /// system temp path.
        /// </summary>
        private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Every call writes to the same card.xml and replaces whatever is there, which is fine
        /// because each test reads only one card.
        /// </summary>
        private Card Read(string xml)
        {
            var file = Path.Combine(dir, "card.xml");
            File.WriteAllText(file, xml);
            return Card.Parse(FileUtil.LoadFromXmlFile<XmlCard>(file));
        }

        [Fact]
        public void FullCard()
        {
            // The German title comes first, so the test shows that the en-US text is chosen rather
            // than the first entry. Elements such as ARTIST, COLOUR and POWER, which Card.Parse
            // never reads, must not stop the file from loading. The four ability element names all
            // end up in Abilities.
            var card = Read(@"<?xml version='1.0'?>
<CARD_V2>
  <FILENAME text='[FILENAME]' />
  <TITLE>
    <LOCALISED_TEXT LanguageCode='de-DE'><![CDATA[Sturmwächter]]></LOCALISED_TEXT>
    <LOCALISED_TEXT LanguageCode='en-US'><![CDATA[Storm Warden]]></LOCALISED_TEXT>
  </TITLE>
  <MULTIVERSEID value='1' />
  <ARTID value='A123' />
  <ARTIST name='Someone' />
  <CASTING_COST cost='{2}{W}{U}' />
  <FLAVOURTEXT>
    <LOCALISED_TEXT LanguageCode='en-US'><![CDATA[It never sleeps.]]></LOCALISED_TEXT>
  </FLAVOURTEXT>
  <COLOUR value='W' />
  <COLOUR value='U' />
  <SUPERTYPE metaname='Legendary' />
  <TYPE metaname='Artifact' />
  <TYPE metaname='Creature' />
  <SUB_TYPE metaname='Golem' />
  <SUB_TYPE metaname='Warrior' />
  <EXPANSION value='X1' />
  <RARITY metaname='R' />
  <POWER value='3' />
  <TOUGHNESS value='*' />
  <TRIGGERED_ABILITY>
    <LOCALISED_TEXT LanguageCode='en-US'><![CDATA[When Storm Warden enters, draw a card.]]></LOCALISED_TEXT>
  </TRIGGERED_ABILITY>
  <STATIC_ABILITY commaspace='1'>
    <LOCALISED_TEXT LanguageCode='de-DE'><![CDATA[Fliegend]]></LOCALISED_TEXT>
    <LOCALISED_TEXT LanguageCode='en-US'><![CDATA[Flying]]></LOCALISED_TEXT>
  </STATIC_ABILITY>
  <UTILITY_ABILITY>
    <LOCALISED_TEXT LanguageCode='de-DE'><![CDATA[Nur deutsch]]></LOCALISED_TEXT>
  </UTILITY_ABILITY>
  <STATIC_ABILITY>
    <LOCALISED_TEXT LanguageCode='en-US'><![CDATA[vigilance]]></LOCALISED_TEXT>
  </STATIC_ABILITY>
  <MANA_ABILITY>
    <LOCALISED_TEXT LanguageCode='en-US'><![CDATA[{T}: Add {W}.]]></LOCALISED_TEXT>
  </MANA_ABILITY>
</CARD_V2>");

            Assert.Equal("Storm Warden", card.Title);
            Assert.Equal("2WU", card.CastingCost);
            Assert.Equal("Legendary", card.SuperType);
            Assert.Equal(new[] { "Artifact", "Creature" }, card.Types);
            Assert.Equal(new[] { "Golem", "Warrior" }, card.Subtypes);
            // The supertype comes first and the types follow in file order, all joined by single
            // spaces.
            Assert.Equal("Legendary Artifact Creature", card.DisplayType);
            Assert.Equal("Golem Warrior", card.Subtype);
            // The trace runs as follows. The triggered ability goes on line one. Flying has
            // commaspace set. The German-only ability gives empty text and is skipped before
            // commaSpace is reset, so Flying's flag still applies and "vigilance" follows after ",
            // ". Vigilance has no commaspace, so the mana ability starts a new line.
            Assert.Equal(string.Join(Environment.NewLine, "When Storm Warden enters, draw a card.", "Flying, vigilance", "{T}: Add {W}."), card.Ability);
            Assert.Equal("It never sleeps.", card.FlavourText);
            Assert.Equal("A123", card.ArtId);
            Assert.Null(card.Token);
            // This is false because both the ability and the flavour text are non-empty.
            Assert.False(card.IsIllustrationFull);
        }

        [Fact]
        public void BareCard()
        {
            // The file has no XML declaration. The missing elements must give empty strings and an
            // empty list, not nulls. An empty TOKEN element still gives a non-null Token.
            var card = Read(@"<CARD_V2>
  <TITLE><LOCALISED_TEXT LanguageCode='en-US'>Soldier</LOCALISED_TEXT></TITLE>
  <ARTID value='T9' />
  <TYPE metaname='Creature' />
  <TOKEN />
</CARD_V2>");

            Assert.Equal("Soldier", card.Title);
            Assert.Equal(string.Empty, card.CastingCost);
            Assert.Equal(string.Empty, card.SuperType);
            Assert.Equal("Creature", card.DisplayType);
            Assert.Empty(card.Subtypes);
            Assert.Equal(string.Empty, card.Subtype);
            Assert.Equal(string.Empty, card.Ability);
            Assert.Equal(string.Empty, card.FlavourText);
            Assert.NotNull(card.Token);
            // This is true because Ability and FlavourText are both empty.
            Assert.True(card.IsIllustrationFull);
        }

        [Fact]
        public void FileWithDoctypeIsRefused()
        {
            // ThrowsAny lets the loader wrap the error, and the message is checked on the inner
            // exception whenever there is one.
            var ex = Assert.ThrowsAny<Exception>(() => Read("<!DOCTYPE CARD_V2 [<!ENTITY x 'y'>]><CARD_V2><TITLE /></CARD_V2>"));

            Assert.Contains("DTD", (ex.InnerException ?? ex).Message);
        }
    }
}
