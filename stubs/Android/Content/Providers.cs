// Stand-in for Android.Content providers and Android.Database cursors: a content resolver over in-memory tables of rows, one per content URI.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Database;
using Android.OS;

namespace Android.Content
{
    /// <summary>
    /// Keeps inserted rows in memory per URI string inside one shared ContentResolver, without
    /// calling any ContentProvider, and serves queries through MatrixCursor.
    /// </summary>
    public abstract class ContentProvider : Java.Lang.Object
    {
        public Context Context { get; set; }
        public abstract bool OnCreate();
        public virtual ParcelFileDescriptor OpenFile(Android.Net.Uri uri, string mode) => null;
        public abstract ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder);
        public abstract string GetType(Android.Net.Uri uri);
        public abstract Android.Net.Uri Insert(Android.Net.Uri uri, ContentValues values);
        public abstract int Delete(Android.Net.Uri uri, string selection, string[] selectionArgs);
        public abstract int Update(Android.Net.Uri uri, ContentValues values, string selection, string[] selectionArgs);
    }

    public class ContentValues : Java.Lang.Object
    {
        internal readonly Dictionary<string, string> Values = new Dictionary<string, string>();
        public void Put(string key, string value) => Values[key] = value;
        public void Put(string key, int value) => Values[key] = value.ToString();
        public void Put(string key, long value) => Values[key] = value.ToString();
        public string GetAsString(string key) => Values.TryGetValue(key, out var v) ? v : null;
    }

    /// <summary>Rows inserted under a content URI are returned by Query on that URI; a selection "column =? " filters on the first argument.</summary>
    public class ContentResolver : Java.Lang.Object
    {
        internal static readonly ContentResolver Instance = new ContentResolver();
        readonly Dictionary<string, List<ContentValues>> tables = new Dictionary<string, List<ContentValues>>();

        public Android.Net.Uri Insert(Android.Net.Uri uri, ContentValues values)
        {
            lock (tables)
            {
                if (!tables.TryGetValue(uri.ToString(), out var rows)) tables[uri.ToString()] = rows = new List<ContentValues>();
                rows.Add(values);
                return Android.Net.Uri.WithAppendedPath(uri, rows.Count.ToString());
            }
        }

        public ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            List<ContentValues> rows;
            lock (tables) if (!tables.TryGetValue(uri.ToString(), out rows)) return null;
            // Only the column before the first '=' is read and matched against the first argument;
            // sortOrder is ignored, so rows come in insertion order, whereas Android's resolver
            // passes both to the provider.
            var column = selection?.Split('=')[0].Trim();
            var selected = string.IsNullOrEmpty(column) ? rows : rows.Where(r => r.GetAsString(column) == selectionArgs?[0]).ToList();
            var columns = projection ?? selected.SelectMany(r => r.Values.Keys).Distinct().ToArray();
            var cursor = new MatrixCursor(columns);
            foreach (var row in selected) cursor.AddRow(columns.Select(c => (Java.Lang.Object)row.GetAsString(c)).ToArray());
            return cursor;
        }

    }
}

namespace Android.Database
{
    public interface ICursor : IDisposable
    {
        int Count { get; }
        bool MoveToFirst();
        bool MoveToNext();
        int GetColumnIndex(string columnName);
        int GetColumnIndexOrThrow(string columnName);
        string GetString(int columnIndex);
        int GetInt(int columnIndex);
        void Close();
    }

    public class MatrixCursor : Java.Lang.Object, ICursor
    {
        readonly string[] columns;
        readonly List<Java.Lang.Object[]> rows = new List<Java.Lang.Object[]>();
        int position = -1;
        public MatrixCursor(string[] columnNames) { columns = columnNames; }
        public void AddRow(Java.Lang.Object[] columnValues) => rows.Add(columnValues);
        public int Count => rows.Count;
        public bool MoveToFirst() { position = 0; return rows.Count > 0; }
        public bool MoveToNext() { position++; return position < rows.Count; }
        public int GetColumnIndex(string columnName) => Array.IndexOf(columns, columnName);
        public int GetColumnIndexOrThrow(string columnName)
        {
            var index = GetColumnIndex(columnName);
            if (index < 0) throw new Java.Lang.IllegalArgumentException("column '" + columnName + "' does not exist");
            return index;
        }
        public string GetString(int columnIndex) => rows[position][columnIndex]?.ToString();
        /// <summary>
        /// A null value throws here, whereas Android's MatrixCursor gives 0 for null.
        /// </summary>
        public int GetInt(int columnIndex) => int.Parse(GetString(columnIndex));
        public void Close() { }
    }
}
