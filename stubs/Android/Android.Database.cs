// Stand-in for Android.Database (Mono.Android): the cursor that ContentResolver.Query returns,
// with an in-memory MatrixCursor.
using System;
using System.Collections.Generic;

namespace Android.Database
{
    public interface ICursor : IDisposable
    {
        bool MoveToFirst();

        int GetColumnIndexOrThrow(string columnName);

        string GetString(int columnIndex);

        void Close();
    }

    public class MatrixCursor : Java.Lang.Object, ICursor
    {
        readonly string[] columnNames;
        readonly List<object[]> rows = new List<object[]>();
        int position = -1;

        public MatrixCursor(string[] columnNames)
        {
            this.columnNames = columnNames;
        }

        public void AddRow(object[] columnValues)
        {
            rows.Add(columnValues);
        }

        public bool MoveToFirst()
        {
            position = 0;
            return rows.Count > 0;
        }

        public int GetColumnIndexOrThrow(string columnName)
        {
            int index = Array.IndexOf(columnNames, columnName);
            if (index < 0)
            {
                throw new ArgumentException("column '" + columnName + "' does not exist");
            }
            return index;
        }

        public string GetString(int columnIndex)
        {
            return rows[position][columnIndex]?.ToString();
        }

        public void Close()
        {
            rows.Clear();
        }
    }
}
