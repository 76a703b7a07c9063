/*
 * Shows one card: BindingData makes the card the control's data context, then shows either the
 * full or the normal illustration and hides the ability and flavour text blocks when their text is
 * null or empty.
 */
using System.Windows;
using System.Windows.Controls;
using DeckBuilder.Model;

namespace DeckBuilder.UserControls
{
    /// <summary>
    /// Interaction logic for MagicCard.xaml
    /// </summary>
    public partial class MagicCard : UserControl
    {
        public MagicCard()
        {
            InitializeComponent();
        }

        public void BindingData(Card card)
        {
            this.DataContext = card;

            this.imgNormal.Visibility = card.IsIllustrationFull ? Visibility.Collapsed : Visibility.Visible;
            this.imgFull.Visibility = card.IsIllustrationFull ? Visibility.Visible : Visibility.Collapsed;

            this.txtAbility.Visibility = string.IsNullOrEmpty(card.Ability) ? Visibility.Collapsed : Visibility.Visible;
            this.txtFlavour.Visibility = string.IsNullOrEmpty(card.FlavourText) ? Visibility.Collapsed : Visibility.Visible;

            // The flavour text is pushed 5 units down only when an ability block sits above it.
            this.txtFlavour.Margin = string.IsNullOrEmpty(card.Ability) ? new Thickness(0, 0, 0, 0) : new Thickness(0, 5, 0, 0);
        }
    }
}
