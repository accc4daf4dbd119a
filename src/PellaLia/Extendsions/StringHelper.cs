/*
 * Turns text into URL slugs. Alias strips punctuation, removes accents, joins words with hyphens
 * and lowercases the result.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace PellaLia.Extendsions
{
    public class StringHelper
    {
        public static string Alias(string str)
        {
            // Example: "Đà Nẵng - Tour!" becomes "Đà Nẵng   Tour", then "Da Nang   Tour", then
            // "da-nang-tour".
            return Regex.Replace(RemoveDiacritics(RemoveSpecial(str)), @"\s+", "-").ToLower();
        }

        public static string RemoveDiacritics(string s)
        {
            var regex = new Regex(@"\p{IsCombiningDiacriticalMarks}+");
            string temp = s.Normalize(NormalizationForm.FormD);
            // Đ and đ are separate letters, not combining marks, so FormD leaves them intact and
            // they are mapped by hand.
            return regex.Replace(temp, String.Empty).Replace('\u0111', 'd').Replace('\u0110', 'D');
        }

        public static string RemoveSpecial(string str)
        {
            var _str = str.Replace("-", " ").Trim();
            return Regex.Replace(_str, @"[^\w ]", string.Empty);
        }
    }
}
