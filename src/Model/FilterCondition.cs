namespace DeckBuilder.Model
{
    /// <summary>
    /// What the Filter control hands to FilterUtil. Empty Text, Type or Subtype means no filter
    /// on that field; TextMode is "1" (title), "2" (ability) or "3" (both).
    /// </summary>
    public class FilterCondition
    {
        public string Text { get; set; }

        public string TextMode { get; set; }

        public string Type { get; set; }

        public string Subtype { get; set; }

        /// <summary>
        /// The colour letters W, U, B, R and G of the checked mana toggles.
        /// </summary>
        public string[] SelectedColors { get; set; }

        public bool IncludeColorless { get; set; }

        public bool MatchColorsExactly { get; set; }

        public bool ExcludeUnselectedColors { get; set; }
    }
}
