using System.Windows;
using System.Windows.Controls;

namespace DeckBuilder.UserControls
{
    /// <summary>
    /// Interaction logic for DeckUnlocksSwitch.xaml
    /// </summary>
    public partial class DeckUnlocksSwitch : UserControl
    {
        #region public int DeckCount

        /// <summary>
        /// DeckCount Dependency Property
        /// </summary>
        public static readonly DependencyProperty DeckCountProperty =
            DependencyProperty.Register("DeckCount", typeof(int), typeof(DeckUnlocksSwitch),
                new FrameworkPropertyMetadata(OnDeckCountChanged));

        /// <summary>
        /// Gets or sets the DeckCount property.  This dependency property 
        /// indicates number of Cards in the Deck.
        /// </summary>
        public int DeckCount
        {
            get { return (int)GetValue(DeckCountProperty); }
            set { SetValue(DeckCountProperty, value); }
        }

        /// <summary>
        /// Handles changes to the DeckCount property.
        /// </summary>
        private static void OnDeckCountChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DeckUnlocksSwitch target = (DeckUnlocksSwitch)d;
            int newDeckCount = (int)e.NewValue;
            // Runs only when the value actually changes, so the label stays empty until a count
            // other than the default 0 is set. For example, DeckCount 12 shows "Deck(12)".
            target.rdbDeck.Content = string.Format("Deck({0})", newDeckCount);
        }

        #endregion

        #region public int UnlocksCount

        /// <summary>
        /// UnlocksCount Dependency Property
        /// </summary>
        public static readonly DependencyProperty UnlocksCountProperty =
            DependencyProperty.Register("UnlocksCount", typeof(int), typeof(DeckUnlocksSwitch),
                new FrameworkPropertyMetadata(OnUnlocksCountChanged));

        /// <summary>
        /// Gets or sets the UnlocksCount property.  This dependency property 
        /// indicates number of Cards in Unlocks.
        /// </summary>
        public int UnlocksCount
        {
            get { return (int)GetValue(UnlocksCountProperty); }
            set { SetValue(UnlocksCountProperty, value); }
        }

        /// <summary>
        /// Handles changes to the UnlocksCount property.
        /// </summary>
        private static void OnUnlocksCountChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DeckUnlocksSwitch target = (DeckUnlocksSwitch)d;
            int newUnlocksCount = (int)e.NewValue;
            // Same rule as the deck label: UnlocksCount 5 shows "Unlocks(5)", and a count left at
            // 0 leaves the label empty.
            target.rdbUnlocks.Content = string.Format("Unlocks({0})", newUnlocksCount);
        }

        #endregion

        /// <summary>
        /// This is a plain property, not a dependency property, so it raises no change
        /// notification. It stays false until Deck is first checked, even while neither button is
        /// checked.
        /// </summary>
        public bool IsDeckChecked { get; set; }

        public event System.EventHandler DeckChecked;
        public event System.EventHandler UnlocksChecked;

        public DeckUnlocksSwitch()
        {
            InitializeComponent();
        }

        private void Deck_Checked(object sender, RoutedEventArgs e)
        {
            // Set before raising the event so that handlers read the new side.
            IsDeckChecked = true;

            // The sender passed on is the radio button, not this control.
            if (DeckChecked != null)
                DeckChecked(sender, e);
        }

        private void Unlocks_Checked(object sender, RoutedEventArgs e)
        {
            IsDeckChecked = false;

            if (UnlocksChecked != null)
                UnlocksChecked(sender, e);
        }
    }
}
