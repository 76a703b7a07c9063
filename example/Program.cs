using System;
using System.IO;
using System.Linq;
using DeckBuilder.Model;
using DeckBuilder.Model.XmlEntity;
using DeckBuilder.Utils;

namespace DeckBuilder.Example
{
    /// <summary>
    /// Reads every card file in a folder (the Cards folder that PreprocessWindow fills), filters
    /// the cards as the Filter control does, and prints each card found on one line.
    /// Usage: dotnet run --project example -- &lt;folder&gt; [text] [colours]
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            var library = Directory.GetFiles(args[0]).Select(d => Card.Parse(FileUtil.LoadFromXmlFile<XmlCard>(d))).ToList();

            // The text is looked for in title or ability; colours such as "RG" select those mana.
            var condition = new FilterCondition()
            {
                Text = args.Length > 1 ? args[1] : string.Empty,
                TextMode = "3",
                Type = string.Empty,
                Subtype = string.Empty,
                SelectedColors = (args.Length > 2 ? args[2] : string.Empty).Select(d => d.ToString()).ToArray()
            };

            foreach (var card in FilterUtil.Filter(library, condition))
                Console.WriteLine("{0} | {1} | {2} | {3}", card.Title, card.CastingCost, card.DisplayType, card.Subtype);
        }
    }
}
