using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace Common.Utilities
{
    public static class StringExtensions
    {
        /// <summary>
        /// Drops the Vietnamese marks; đ and Đ, which Unicode does not decompose, become d and D.
        /// </summary>
        public static string RemoveDiacritics(this string text)
        {
            var result = new StringBuilder();
            foreach (var c in text.Replace('đ', 'd').Replace('Đ', 'D').Normalize(NormalizationForm.FormD))
            {
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                {
                    result.Append(c);
                }
            }
            return result.ToString().Normalize(NormalizationForm.FormC);
        }

        /// <summary>
        /// The lower-case text without marks, each run of other characters than letters and digits
        /// turned into one '-'.
        /// </summary>
        public static string ToSlug(this string text)
        {
            return Regex.Replace(text.RemoveDiacritics().ToLowerInvariant(), "[^a-z0-9]+", "-");
        }
    }
}
