/*
 * Provides a card search panel. When its data context is set to a list of cards, it keeps that
 * list and builds a map to hand to the type combo box. The map goes from "All" and from each type
 * or supertype to the sorted subtypes found under it. The text-mode radio buttons and mana toggle
 * buttons update the textMode and selectedColors fields through their Tag values. GetFilteredCards
 * reads the controls and those fields into a FilterCondition and passes it, with the stored list,
 * to FilterUtil.Filter, so the data context must be set before it is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DeckBuilder.Model;
using DeckBuilder.Utils;

namespace DeckBuilder.UserControls
{
    /// <summary>
    /// Interaction logic for Filter.xaml
    /// </summary>
    public partial class Filter : UserControl
    {
        /// <summary>
        /// Set only when the data context changes; it stays null until then.
        /// </summary>
        private List<Card> library;
        /// <summary>
        /// Tag of the checked text-mode radio button, "1" until one is checked; FilterUtil reads
        /// "1", "2" and "3" as which card text to search.
        /// </summary>
        private string textMode = "1";
        /// <summary>
        /// Tags of the checked mana toggle buttons, in the order they were checked; Mana_Checked
        /// adds one entry and Mana_Unchecked removes one.
        /// </summary>
        private List<string> selectedColors = new List<string>();

        public Filter()
        {
            InitializeComponent();

            #region Setup mana images...
            // Each toggle button shows a mana image whose path comes from Const.ManaPng with the
            // colour's name filled in.
            this.tgbManaW.Content = new System.Windows.Controls.Image() { Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(string.Format(Const.ManaPng, "MANA_W"), UriKind.RelativeOrAbsolute)) };
            this.tgbManaU.Content = new System.Windows.Controls.Image() { Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(string.Format(Const.ManaPng, "MANA_U"), UriKind.RelativeOrAbsolute)) };
            this.tgbManaB.Content = new System.Windows.Controls.Image() { Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(string.Format(Const.ManaPng, "MANA_B"), UriKind.RelativeOrAbsolute)) };
            this.tgbManaR.Content = new System.Windows.Controls.Image() { Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(string.Format(Const.ManaPng, "MANA_R"), UriKind.RelativeOrAbsolute)) };
            this.tgbManaG.Content = new System.Windows.Controls.Image() { Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(string.Format(Const.ManaPng, "MANA_G"), UriKind.RelativeOrAbsolute)) }; 
            #endregion
        }

        public List<Card> GetFilteredCards()
        {
            var type = this.cbxType.SelectedValue.ToString();
            var subtype = this.cbxSubtype.SelectedValue.ToString();

            // The combo boxes' "All" and "None" choices become empty strings, which FilterUtil
            // treats as no type or subtype limit.
            var condition = new FilterCondition()
            {
                Text = this.txtText.Text.Trim(),
                TextMode = this.textMode,
                Type = type.Equals("All") ? string.Empty : type,
                Subtype = subtype.Equals("None") ? string.Empty : subtype,
                SelectedColors = this.selectedColors.ToArray(),
                IncludeColorless = (bool)this.cbxIncludeColorless.IsChecked,
                MatchColorsExactly = (bool)this.cbxMatchColorsExactly.IsChecked,
                ExcludeUnselectedColors = (bool)this.cbxExcludeUnselectedColors.IsChecked
            };

            return FilterUtil.Filter(this.library, condition);
        }

        private void Filter_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var typeDict = new Dictionary<string, List<string>>();
            this.library = e.NewValue as List<Card>;

            // The "All" key lists every subtype in the whole library.
            this.AddToTypeDictionary(typeDict, "All", this.library);

            // Null or empty supertypes are dropped, and Union removes a name that is both a
            // supertype and a type, so each key reaches the dictionary once.
            IEnumerable<string> supertypes = this.library.GroupBy(d => d.SuperType).Select(d => d.Key).Where(d => !string.IsNullOrEmpty(d));
            IEnumerable<string> types = this.library.SelectMany(d => d.Types).Distinct();
            var orderedTypes = supertypes.Union(types).OrderBy(d => d);
            
            foreach (var type in orderedTypes)
            {
                // A card counts under a key if the key is its supertype or one of its types; for
                // example, key "Creature" collects every card whose Types holds "Creature".
                var cardsOfType = from d in this.library where d.SuperType.Equals(type) || d.Types.Contains(type) select d;
                
                this.AddToTypeDictionary(typeDict, type, cardsOfType);
            }

            this.cbxType.DataContext = typeDict;
        }

        private void TextMode_Checked(object sender, RoutedEventArgs e)
        {
            this.textMode = ((RadioButton)sender).Tag.ToString();
        }

        private void Type_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // In each list built by AddToTypeDictionary, index 0 is "None", so changing the type
            // clears the subtype choice.
            this.cbxSubtype.SelectedIndex = 0;
        }

        private void Mana_Checked(object sender, RoutedEventArgs e)
        {
            this.selectedColors.Add(((System.Windows.Controls.Primitives.ToggleButton)sender).Tag.ToString());
        }

        private void Mana_Unchecked(object sender, RoutedEventArgs e)
        {
            this.selectedColors.Remove(((System.Windows.Controls.Primitives.ToggleButton)sender).Tag.ToString());
        }

        private void AddToTypeDictionary(Dictionary<string, List<string>> typeDict, string typeKey, IEnumerable<Card> subtypesSrc)
        {
            // Subtypes are deduplicated, empty ones dropped, then sorted with "None" put first;
            // for example, cards with subtypes Elf, Warrior, Elf and an empty one give None, Elf,
            // Warrior.
            IEnumerable<string> subtypes = subtypesSrc.SelectMany(d => d.Subtypes).Distinct().Except(new string[]{string.Empty});
            
            var subtypesList = subtypes.OrderBy(d => d).ToList();
            subtypesList.Insert(0, "None");
            // Dictionary.Add throws if the key is already present.
            typeDict.Add(typeKey, subtypesList);
        }
    }
}
