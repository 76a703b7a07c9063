/*
 * These tests drive FileUtil on real files in a temporary folder that belongs to each instance and
 * is deleted in Dispose. They cover the deck and unlocks XML round trip and the format of the
 * written text, replacing a file's text, packing a folder into a WAD and unpacking it again,
 * moving files into a folder that already holds a file of the same name, and converting a TDX into
 * a PNG. Wherever FileUtil builds a path with a backslash, the expected path here is built the
 * same way.
 */
using System;
using System.IO;
using System.Linq;
using DeckBuilder.Model.XmlEntity;
using DeckBuilder.Utils;
using Xunit;

namespace DeckBuilder.Tests
{
    /// <summary>
    /// The jobs "read and write deck and unlocks files" and "pack a folder into a WAD", and the
    /// steps of preprocessing. FileUtil joins paths with a backslash, as on Windows; the expected
    /// paths here are built the same way, so the tests hold on both.
    /// </summary>
    public class FileUtilTests : IDisposable
    {
        private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void DeckAndUnlocksRoundTrip()
        {
            var deckFile = Path.Combine(dir, "deck.xml");
            // The deck has nested statistics and two cards, so the round trip checks child
            // elements and arrays, not only attributes.
            FileUtil.WriteToXmlFile(deckFile, new XmlDeck
            {
                Uid = 7,
                NameTag = "DECK_NAME",
                DeckStatistics = new XmlDeckStatistics { Size = "60", Speed = "4" },
                Cards = new[] { new XmlDeckCard { Name = "Storm Warden", DeckOrderId = 1 }, new XmlDeckCard { Name = "Iron Idol", DeckOrderId = 2 } }
            });
            var unlocksFile = Path.Combine(dir, "unlocks.xml");
            FileUtil.WriteToXmlFile(unlocksFile, new XmlUnlocks
            {
                DeckUid = 7,
                Cards = new[] { new XmlUnlocksCard { Name = "Elf Chief", UnlocksOrderId = 3, Quantity = 2 } }
            });

            var text = File.ReadAllText(deckFile);
            // Starting with "<DECK " means no XML declaration comes before the root element. The
            // next line rules out any namespace declarations.
            Assert.StartsWith("<DECK ", text);
            Assert.DoesNotContain("xmlns", text);
            var deck = FileUtil.LoadFromXmlFile<XmlDeck>(deckFile);
            Assert.Equal(7, deck.Uid);
            Assert.Equal("DECK_NAME", deck.NameTag);
            Assert.Equal("60", deck.DeckStatistics.Size);
            Assert.Equal(new[] { "Storm Warden", "Iron Idol" }, deck.Cards.Select(d => d.Name));
            // The second card keeps its own order id, which shows that the array comes back in the
            // order it was written.
            Assert.Equal(2, deck.Cards[1].DeckOrderId);

            var unlocks = FileUtil.LoadFromXmlFile<XmlUnlocks>(unlocksFile);
            Assert.StartsWith("<UNLOCKS ", File.ReadAllText(unlocksFile));
            Assert.Equal(7, unlocks.DeckUid);
            Assert.Equal("Elf Chief", unlocks.Cards.Single().Name);
            Assert.Equal(2, unlocks.Cards.Single().Quantity);
        }

        [Fact]
        public void WriteToFileReplacesContent()
        {
            var file = Path.Combine(dir, "deck.txt");
            FileUtil.WriteToFile(file, "a longer first text");
            // The second text is shorter than the first. Reading back exactly "second" shows that
            // the file is truncated rather than overwritten in place, so no tail of the first text
            // is left.
            FileUtil.WriteToFile(file, "second");

            Assert.Equal("second", File.ReadAllText(file));
        }

        [Fact]
        public void PackThenUnpackGivesBackTheFiles()
        {
            // Parent.Parent goes up from CARDS to the "in" folder, which becomes the root that is
            // packed.
            var folder = Directory.CreateDirectory(Path.Combine(dir, "in", "DATA_ALL_PLATFORMS", "CARDS")).Parent.Parent.FullName;
            File.WriteAllText(Path.Combine(folder, "DATA_ALL_PLATFORMS", "CARDS", "STORM_WARDEN.XML"), "<CARD_V2 />");
            // A file at the top level and one two folders deep check that both levels of the
            // relative path survive the round trip.
            File.WriteAllText(Path.Combine(folder, "top.txt"), "top");
            var wad = Path.Combine(dir, "DATA.WAD");
            var unpacked = Path.Combine(dir, "out");

            FileUtil.PackWad(wad, folder);
            FileUtil.UnpackWad(wad, unpacked);

            Assert.Equal("<CARD_V2 />", File.ReadAllText(Path.Combine(unpacked, "DATA_ALL_PLATFORMS", "CARDS", "STORM_WARDEN.XML")));
            Assert.Equal("top", File.ReadAllText(Path.Combine(unpacked, "top.txt")));
            // Exactly two files after unpacking means the round trip adds no file of its own.
            Assert.Equal(2, Directory.GetFiles(unpacked, "*", SearchOption.AllDirectories).Length);
        }

        [Fact]
        public void MoveFilesLeavesAFileWhoseNameIsTaken()
        {
            var src = Directory.CreateDirectory(Path.Combine(dir, "src"));
            File.WriteAllText(Path.Combine(src.FullName, "a.xml"), "new a");
            File.WriteAllText(Path.Combine(src.FullName, "b.xml"), "new b");
            var dest = Directory.CreateDirectory(Path.Combine(dir, "Cards")).FullName;
            // The destination already holds b.xml, so the move meets a name that is taken.
            File.WriteAllText(string.Format("{0}\\{1}", dest, "b.xml"), "old b");

            // After the call, a.xml has moved. b.xml stays in the source with its new text, and
            // the old destination file is not overwritten. No exception is expected.
            FileUtil.MoveFiles(src.GetFiles(), dest);

            Assert.Equal("new a", File.ReadAllText(string.Format("{0}\\{1}", dest, "a.xml")));
            Assert.Equal("old b", File.ReadAllText(string.Format("{0}\\{1}", dest, "b.xml")));
            Assert.Equal(new[] { "b.xml" }, src.GetFiles().Select(d => d.Name));
        }

        [Fact]
        public void ConvertTdxLeavesThePngInTheDestination()
        {
            var src = Directory.CreateDirectory(Path.Combine(dir, "Temp")).FullName;
            var dst = Directory.CreateDirectory(Path.Combine(dir, "Illustrations")).FullName;
            var png = string.Format(@"{0}\{1}.png", dst, "A123");

            // With no TDX in the source folder, the call must not throw and must not create a PNG.
            FileUtil.ConvertTdx("A123", src, dst);
            Assert.False(File.Exists(png));

            File.WriteAllText(string.Format(@"{0}\{1}.TDX", src, "A123"), "texture");
            FileUtil.ConvertTdx("A123", src, dst);
            Assert.True(File.Exists(png));
            // The PNG must end up only in the destination folder, with no copy left beside the
            // TDX.
            Assert.False(File.Exists(string.Format(@"{0}\{1}.png", src, "A123")));
        }
    }
}
