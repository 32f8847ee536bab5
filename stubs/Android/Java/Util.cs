// Stand-in for Java.Util and Java.Text: locales and date format patterns over .NET cultures.
using System;
using System.Globalization;

namespace Java.Util
{
    public sealed class Locale : Java.Lang.Object, Java.IO.ISerializable
    {
        public static readonly Locale Uk = new Locale("en", "GB");
        public static readonly Locale Us = new Locale("en", "US");
        public static readonly Locale English = new Locale("en", "");
        public static readonly Locale German = new Locale("de", "");
        static readonly Locale[] known = { Uk, Us, English, German };

        public Locale(string language) : this(language, "") { }
        public Locale(string language, string country) { Language = language; Country = country; }
        public string Language { get; }
        public string Country { get; }

        /// <summary>The locale of the current culture; the same instance as a constant when it names one.</summary>
        public static Locale Default
        {
            get
            {
                var culture = CultureInfo.CurrentCulture;
                var country = culture.Name.Contains("-") ? culture.Name.Substring(culture.Name.IndexOf('-') + 1) : "";
                return Array.Find(known, l => l.Language == culture.TwoLetterISOLanguageName && l.Country == country) ?? new Locale(culture.TwoLetterISOLanguageName, country);
            }
        }
        public override string ToString() => Country.Length == 0 ? Language : Language + "_" + Country;
    }
}

namespace Java.Text
{
    /// <summary>
    /// Unlike java.text.DateFormat, neither this class nor SimpleDateFormat can format or parse a
    /// date; SimpleDateFormat here only keeps and returns its pattern.
    /// </summary>
    public abstract class DateFormat : Java.Lang.Object { }

    public class SimpleDateFormat : DateFormat
    {
        readonly string pattern;
        public SimpleDateFormat(string pattern) { this.pattern = pattern; }
        public string ToLocalizedPattern() => pattern;
    }
}
