/*
 * Builds a SpannableString with adjusted letter spacing by putting a non-breaking space between
 * letters and scaling each space horizontally.
 */
using System.Text;
using Android.Text;
using Android.Graphics;

namespace Leviathan.Droid
{
    public static class Kerning
    { 

        public static SpannableString Apply(string originalText, float letterSpacing)
        {
            // add a non breaking space between each letter
            var sb = new StringBuilder();
            for (var i = 0; i < originalText.Length; i++)
            {
                sb.Append(originalText[i]);

                if (i + 1 < originalText.Length)
                {
                    sb.Append("\u00A0");
                }
            }

            var finalText = new SpannableString(sb.ToString());

            // The applied scale is spanSize/10 on each odd index, which holds a space. For
            // example, letterSpacing 2 gives 0.3, and -1 gives 0.01. For "AB" the text becomes A,
            // space, B, and index 1 is scaled.
            var spanSize = letterSpacing == -1 ? 0.1f : letterSpacing + 1.0f;

            // add span between each letter to move them apart
            if (sb.ToString().Length > 1)
            {
                for (var j = 1; j < sb.ToString().Length; j += 2)
                {
					finalText.SetSpan(new Android.Text.Style.ScaleXSpan(spanSize / 10), j, j + 1, SpanTypes.ExclusiveExclusive);
                }
            }

            return finalText;
        }
    }
}
