// Stand-in for Android.Database (Mono.Android): the cursor that ContentResolver.Query returns.
using System;

namespace Android.Database
{
    public interface ICursor : IDisposable
    {
        bool MoveToFirst();

        int GetColumnIndexOrThrow(string columnName);

        string GetString(int columnIndex);

        void Close();
    }
}
