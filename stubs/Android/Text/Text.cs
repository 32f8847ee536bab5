// Stand-in for Android.Text (+Format, +Method, +Style) and Org.Xml.Sax: text with spans, HTML read to plain text, input types, filters, change events.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Android.Runtime;
using Java.Lang;

namespace Android.Text
{
    [Flags] public enum InputTypes { ClassText = 1, ClassNumber = 2, ClassPhone = 3, TextFlagCapCharacters = 4096, TextVariationWebEmailAddress = 208 }
    public enum SpanTypes { ExclusiveExclusive = 33 }

    public interface ISpanned : ICharSequence
    {
        Java.Lang.Object[] GetSpans(int start, int end, Java.Lang.Class type);
    }
    public interface ISpannable : ISpanned { void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags); }
    public interface IEditable : ISpannable { IEditable Append(string text); }

    /// <summary>Text with the spans set on it, each with its range.</summary>
    public class SpannableString : Java.Lang.Object, ISpannable
    {
        protected string text;
        protected readonly List<(Java.Lang.Object What, int Start, int End)> spans = new List<(Java.Lang.Object, int, int)>();
        public SpannableString(string source) { text = source ?? ""; }
        public SpannableString(ICharSequence source) : this(source?.ToString())
        {
            if (source is SpannableString s) spans.AddRange(s.spans);
        }
        public int Length() => text.Length;
        public char CharAt(int index) => text[index];
        public IEnumerator<char> GetEnumerator() => text.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
            // Throws IndexOutOfRangeException here, where the real class throws
            // IndexOutOfBoundsException; the flags are dropped rather than kept with the span.
            if (start < 0 || end > text.Length || start > end) throw new IndexOutOfRangeException($"span {start}..{end} of length {text.Length}");
            spans.Add((what, start, end));
        }
        public Java.Lang.Object[] GetSpans(int start, int end, Java.Lang.Class type) =>
            spans.Where(s => s.Start <= end && s.End >= start && (type == null || type.Type.IsInstanceOfType(s.What))).Select(s => s.What).ToArray();
        public override string ToString() => text;
    }

    public class SpannedString : SpannableString
    {
        SpannedString(string source) : base(source) { }
        public static SpannedString ValueOf(string source) => new SpannedString(source);
    }

    public class SpannableStringBuilder : SpannableString, IEditable
    {
        public SpannableStringBuilder() : base("") { }
        public SpannableStringBuilder(string text) : base(text) { }
        public IEditable Append(string value) { text += value; return this; }
    }

    public static class Html
    {
        public interface IImageGetter : IJavaObject { }
        public interface ITagHandler : IJavaObject { void HandleTag(bool opening, string tag, IEditable output, Org.Xml.Sax.IXMLReader xmlReader); }

        public static ISpanned FromHtml(string source) => FromHtml(source, null, null);
        /// <summary>The text of the HTML: line and paragraph breaks kept, known inline tags dropped, other tags handed to the tag handler.</summary>
        public static ISpanned FromHtml(string source, IImageGetter imageGetter, ITagHandler tagHandler)
        {
            // No style, link or image spans are made and the image getter is unused, unlike the
            // real Html, which marks bold, italic and links with spans.
            var output = new SpannableStringBuilder();
            foreach (Match m in Regex.Matches(source ?? "", @"<(/?)\s*([A-Za-z0-9]+)[^>]*?(/?)>|[^<]+|<"))
            {
                if (!m.Groups[2].Success) { output.Append(WebUtility.HtmlDecode(Regex.Replace(m.Value, @"\s+", " "))); continue; }
                var tag = m.Groups[2].Value.ToLowerInvariant();
                var opening = m.Groups[1].Value == "";
                switch (tag)
                {
                    case "br": output.Append("\n"); break;
                    case "p": case "div": case "h1": case "h2": case "h3": case "h4": case "h5": case "h6":
                        if (output.Length() > 0 && !output.ToString().EndsWith("\n\n")) output.Append(output.ToString().EndsWith("\n") ? "\n" : "\n\n");
                        break;
                    case "b": case "strong": case "i": case "em": case "u": case "font": case "span": case "a": case "big": case "small": case "sub": case "sup": case "tt": case "html": case "body": case "head": case "img": break;
                    // The handler gets a null reader here, whereas the real one receives the
                    // parser's XMLReader.
                    default: tagHandler?.HandleTag(opening, tag, output, null); break;
                }
            }
            return output;
        }
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int beforeCount, int afterCount) { Text = text; Start = start; BeforeCount = beforeCount; AfterCount = afterCount; }
        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable) { Editable = editable; }
        public IEditable Editable { get; }
    }

    public interface IInputFilter : IJavaObject
    {
        ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend);
    }

    public class InputFilterLengthFilter : Java.Lang.Object, IInputFilter
    {
        public InputFilterLengthFilter(int max) { Max = max; }
        public int Max { get; }
        public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
        {
            // The real filter does not cut a surrogate pair in two; this one can, as Substring
            // takes keep chars from start, e.g. Max 5, dest length 4, nothing replaced gives keep
            // 1.
            var keep = Max - (dest.Length() - (dend - dstart));
            if (keep >= end - start) return null;
            return new Java.Lang.String(keep <= 0 ? "" : source.ToString().Substring(start, keep));
        }
    }

    public class InputFilterAllCaps : Java.Lang.Object, IInputFilter
    {
        public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
        {
            var part = source.ToString().Substring(start, end - start);
            return part == part.ToUpperInvariant() ? null : new Java.Lang.String(part.ToUpperInvariant());
        }
    }
}

namespace Android.Text.Format
{
    public static class DateFormat
    {
        /// <summary>The short date pattern of the current culture.</summary>
        public static Java.Text.DateFormat GetDateFormat(Android.Content.Context context) => new Java.Text.SimpleDateFormat(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern);
    }
}

namespace Android.Text.Method
{
    public interface IMovementMethod : IJavaObject { }
    public interface ITransformationMethod : IJavaObject { }

    /// <summary>Marks a text view whose clickable spans the user can tap.</summary>
    public class LinkMovementMethod : Java.Lang.Object, IMovementMethod
    {
        /// <summary>
        /// Has no touch handling here, so tapping a ClickableSpan never calls OnClick, unlike the
        /// real method.
        /// </summary>
        public static LinkMovementMethod Instance { get; } = new LinkMovementMethod();
    }

    /// <summary>Marks a text view that shows its text as dots.</summary>
    public class PasswordTransformationMethod : Java.Lang.Object, ITransformationMethod { }
}

namespace Android.Text.Style
{
    public abstract class CharacterStyle : Java.Lang.Object { }

    public abstract class ClickableSpan : CharacterStyle
    {
        public abstract void OnClick(Android.Views.View widget);
    }

    public class ForegroundColorSpan : CharacterStyle
    {
        public ForegroundColorSpan(Android.Graphics.Color color) { ForegroundColor = color; }
        public Android.Graphics.Color ForegroundColor { get; }
    }

    public class ScaleXSpan : CharacterStyle
    {
        public ScaleXSpan(float proportion) { ScaleX = proportion; }
        public float ScaleX { get; }
    }
}

namespace Org.Xml.Sax
{
    public interface IXMLReader : IJavaObject { }
}
