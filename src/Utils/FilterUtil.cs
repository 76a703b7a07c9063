/*
 * Narrows a card list in three passes: text, then type and subtype, then colours. Each pass builds
 * a LINQ expression tree over Card properties, runs it through AsQueryable().Where and copies the
 * matches into a new list for the next pass. Because the passes run in sequence, a card is
 * returned only if it satisfies every one. The list passed in is never modified, since the type
 * pass always builds a fresh list even when the text, type and subtype are all empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DeckBuilder.Model;

namespace DeckBuilder.Utils
{
    public class FilterUtil
    {
        public static List<Card> Filter(List<Card> library, FilterCondition condition)
        {
            List<Card> tempLibrary = library;

            FilterText(ref tempLibrary, condition.Text, condition.TextMode);
            FilterMisc(ref tempLibrary, condition.Type, condition.Subtype);
            FilterColors(ref tempLibrary, condition.SelectedColors, condition.IncludeColorless, condition.MatchColorsExactly, condition.ExcludeUnselectedColors);

            return tempLibrary;
        }

        private static void FilterText(ref List<Card> cards, string text, string textMode)
        {
            if (string.IsNullOrEmpty(text))
                return;

            // The condition starts as false and each chosen field is ORed in, so mode "1" searches
            // Title, "2" Ability and "3" either; any other mode matches no card.
            Expression combinedCondition = Expression.Constant(false);
            ParameterExpression parameter = Expression.Parameter(typeof(Card), "d");
            // A hit is IndexOf with CurrentCultureIgnoreCase returning 0 or more; for example,
            // text "dragon" is found in Title "Shivan Dragon" at index 7.
            var indexOfMethodInfo = typeof(string).GetMethod("IndexOf", new Type[] { typeof(string), typeof(StringComparison) });

            if (textMode.Equals("1") || textMode.Equals("3"))
            {
                var titleProperty = Expression.Property(parameter, typeof(Card).GetProperty("Title"));
                var indexOfTitle = Expression.Call(titleProperty, indexOfMethodInfo,
                    Expression.Constant(text), Expression.Constant(StringComparison.CurrentCultureIgnoreCase));
                combinedCondition = Expression.OrElse(combinedCondition, Expression.GreaterThanOrEqual(indexOfTitle, Expression.Constant(0)));
            }

            if (textMode.Equals("2") || textMode.Equals("3"))
            {
                var abilityProperty = Expression.Property(parameter, typeof(Card).GetProperty("Ability"));
                var indexOfAbility = Expression.Call(abilityProperty, indexOfMethodInfo,
                    Expression.Constant(text), Expression.Constant(StringComparison.CurrentCultureIgnoreCase));
                combinedCondition = Expression.OrElse(combinedCondition, Expression.GreaterThanOrEqual(indexOfAbility, Expression.Constant(0)));
            }

            Expression<Func<Card, bool>> lambda = Expression.Lambda<Func<Card, bool>>(combinedCondition, new ParameterExpression[] { parameter });

            cards = cards.AsQueryable().Where(lambda).ToList();
        }

        private static void FilterMisc(ref List<Card> cards, string type, string subtype)
        {
            // Starts as true and ANDs in each non-empty filter, so with both type and subtype
            // empty every card passes.
            Expression combinedCondition = Expression.Constant(true);
            ParameterExpression parameter = Expression.Parameter(typeof(Card), "d");

            if (!string.IsNullOrEmpty(type))
            {
                var displayTypeProperty = Expression.Property(parameter, typeof(Card).GetProperty("DisplayType"));
                // string.Contains(string) is ordinal and case-sensitive and matches any substring
                // of DisplayType, not only whole words.
                var containsTypeMethodInfo = typeof(string).GetMethod("Contains", new Type[] { typeof(string) });
                var containsType = Expression.Call(displayTypeProperty, containsTypeMethodInfo, Expression.Constant(type));
                combinedCondition = Expression.AndAlso(combinedCondition, containsType);
            }

            if (!string.IsNullOrEmpty(subtype))
            {
                // The subtype is searched in the string property Subtype, not in the Subtypes list
                // the filter panel builds its choices from.
                var subtypeProperty = Expression.Property(parameter, typeof(Card).GetProperty("Subtype"));
                var containsSubtypeMethodInfo = typeof(string).GetMethod("Contains", new Type[] { typeof(string) });
                var containsSubtype = Expression.Call(subtypeProperty, containsSubtypeMethodInfo, Expression.Constant(subtype));
                combinedCondition = Expression.AndAlso(combinedCondition, containsSubtype);
            }

            Expression<Func<Card, bool>> lambda = Expression.Lambda<Func<Card, bool>>(combinedCondition, new ParameterExpression[] { parameter });

            cards = cards.AsQueryable().Where(lambda).ToList();
        }

        /// <summary>
        /// The colour letters searched for in CastingCost; a card's colours are whichever of these
        /// letters its cost string contains.
        /// </summary>
        private static string[] allColors = new string[] { "W", "U", "B", "R", "G" };

        private static void FilterColors(ref List<Card> cards, string[] selectedColors, bool includeColorless, bool matchColorsExactly, bool excludeUnselectedColors)
        {
            ParameterExpression parameter = Expression.Parameter(typeof(Card), "d");
            var costProperty = Expression.Property(parameter, typeof(Card).GetProperty("CastingCost"));
            var containsMethodInfo = typeof(string).GetMethod("Contains", new Type[] { typeof(string) });

            Expression containsColor, mustExist, colorlessExpression;
            Expression exceptMustExistIntersect = Expression.Constant(true);

            #region Basic
            // isColorless is true when CastingCost contains none of the five letters, as with a
            // cost of "3".
            Expression isColorless = Expression.Constant(true);

            foreach (var color in allColors)
            {
                containsColor = Expression.Call(costProperty, containsMethodInfo, Expression.Constant(color));
                isColorless = Expression.AndAlso(isColorless, Expression.Not(containsColor));
            } 
            #endregion

            #region MustExist
            Expression mustExistIntersect = Expression.Constant(true);
            // With no colours selected this part stays true. Otherwise it is seeded with true when
            // every selected colour must appear, joined by AND, or with false when any one is
            // enough, joined by OR.
            if (selectedColors.Count() > 0)
            {
                mustExistIntersect = Expression.Constant(matchColorsExactly);
                foreach (var color in selectedColors)
                {
                    containsColor = Expression.Call(costProperty, containsMethodInfo, Expression.Constant(color));
                    mustExistIntersect = matchColorsExactly ? Expression.AndAlso(mustExistIntersect, containsColor) : Expression.OrElse(mustExistIntersect, containsColor);
                }
            }
            #endregion

            #region Except
            // This part requires every unselected colour to be absent, and it is built only when
            // something is selected.
            if (selectedColors.Count() > 0)
            {
                var exceptColors = allColors.Except(selectedColors).ToArray();
                foreach (var color in exceptColors)
                {
                    containsColor = Expression.Call(costProperty, containsMethodInfo, Expression.Constant(color));
                    exceptMustExistIntersect = Expression.AndAlso(exceptMustExistIntersect, Expression.Not(containsColor));
                }
            }
            #endregion

            // Example with W and U selected, matching not exact and unselected colours excluded:
            // cost "1WU" passes, "2WR" fails because unselected R appears, and "3" fails unless
            // includeColorless ORs in the isColorless branch.
            mustExist = excludeUnselectedColors ? Expression.AndAlso(mustExistIntersect, exceptMustExistIntersect) : mustExistIntersect;
            // With no colours selected mustExist is true, so every card passes whatever
            // includeColorless is.
            colorlessExpression = includeColorless ? Expression.OrElse(isColorless, mustExist) : mustExist;

            Expression<Func<Card, bool>> lambda = Expression.Lambda<Func<Card, bool>>(colorlessExpression, new ParameterExpression[] { parameter });

            cards = cards.AsQueryable().Where(lambda).ToList();
        }
    }
}
