using System.Collections.Generic;

namespace TelmeDor
{
    /// <summary>One line of an NCTViewer: its text as read (with its line end), its length in characters
    /// (file position steps) and drawn width, and where its comment brackets open and close.</summary>
    public struct ViewerStruct
    {
        public string strLine;
        public int iCharNumber;
        public int iLineLength;
        /// <summary>The line holds a comment: BracketList gives its brackets; null: the whole line lies inside one.</summary>
        public bool IsBracket;
        public List<BracketList> BracketList;
    }

    /// <summary>A comment bracket of a viewer line: an opening one at iCharNumber, or a closing one that ends before iCharNumber.</summary>
    public struct BracketList
    {
        public int iCharNumber;
        public bool OpenBracket;
    }
}
