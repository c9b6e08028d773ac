/*
 * Sorting of the file list: the column to sort by (SortByClass.SortBy), and the comparers of
 * folders and files in that order, rising or (increase false) falling.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace TelmeDor
{
    public class SortByClass
    {
        /// <summary>The column of the file list that the list is sorted by.</summary>
        public enum SortBy
        {
            Name, Extension, Size, Date, Attributes,
        }
    }

    /// <summary>Orders folders by name, by date when sorted by date.</summary>
    public class DirectoryComparer : IComparer<DirectoryInfo>
    {
        private readonly SortByClass.SortBy sortBy;
        private readonly bool increase;

        public DirectoryComparer(SortByClass.SortBy sortBy, bool increase)
        {
            this.sortBy = sortBy;
            this.increase = increase;
        }

        public int Compare(DirectoryInfo x, DirectoryInfo y)
        {
            int result = sortBy == SortByClass.SortBy.Date
                ? x.LastWriteTime.CompareTo(y.LastWriteTime)
                : string.Compare(x.Name, y.Name, StringComparison.OrdinalIgnoreCase);
            return increase ? result : -result;
        }
    }

    /// <summary>Orders files by the column chosen; equal values by name.</summary>
    public class FileComparer : IComparer<FileInfo>
    {
        private readonly SortByClass.SortBy sortBy;
        private readonly bool increase;

        public FileComparer(SortByClass.SortBy sortBy, bool increase)
        {
            this.sortBy = sortBy;
            this.increase = increase;
        }

        public int Compare(FileInfo x, FileInfo y)
        {
            int result = 0;
            switch (sortBy)
            {
                case SortByClass.SortBy.Extension:
                    result = string.Compare(x.Extension, y.Extension, StringComparison.OrdinalIgnoreCase);
                    break;
                case SortByClass.SortBy.Size:
                    result = x.Length.CompareTo(y.Length);
                    break;
                case SortByClass.SortBy.Date:
                    result = x.LastWriteTime.CompareTo(y.LastWriteTime);
                    break;
                case SortByClass.SortBy.Attributes:
                    result = x.Attributes.CompareTo(y.Attributes);
                    break;
            }
            if (result == 0)
                result = string.Compare(x.Name, y.Name, StringComparison.OrdinalIgnoreCase);
            return increase ? result : -result;
        }
    }
}
