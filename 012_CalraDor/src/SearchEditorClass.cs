/*
 * Runs find/replace and line renumbering on an EditorWnd, touching the editor only through
 * fEditor.Invoke with its delegates. A caller sets options through the write-only properties and
 * SetSelectPos, may put a text snapshot into str, and then calls DoWork. DoWork dispatches either
 * to Renumbering or to a loop of SearchReplace, which uses SearchNextPrev to select each match.
 * WorkRun is true while DoWork is busy, and WorkBreak sets a flag that the loops poll between
 * editor calls so a running job can stop. A job that ends without a break invokes SearchReady.
 */
using System;
using System.Windows.Forms;
using System.Text;
using TelmeDor;

namespace CalraDor
{
  //==========================================================================
  public class SearchEditorClass
  {
    private EditorWnd fEditor;
    private string searchText = "";
    private string searchTextRep = "";
    private bool bAll;
    public bool SearchAll
    {
      set { bAll = value; }
    }
    private bool fBreak = false;
    private bool fRun = false;

    private bool searchPrev = false;
    public bool SearchPrev
    {
      set { searchPrev = value; }
    }

    private bool bNumber = false;
    public bool NumberSearch
    {
      set { bNumber = value; }
    }

    private int iStart = 0;
    public int NumberStart
    {
      set { iStart = value; }
    }

    private int iStep = 0;
    public int NumberStep
    {
      set { iStep = value; }
    }

    /// <summary>
    /// Selection start, selection length and total text length from SetSelectPos; Renumbering uses
    /// them to pick its range and to put the caret back.
    /// </summary>
    private int selStart;
    private int selLength;
    private int fullLength;
    public void SetSelectPos(int start, int length, int full)
    {
      selStart = start;
      selLength = length;
      fullLength = full;
    }
    /// <summary>
    /// Optional snapshot of the editor text; when set, Renumbering builds the whole result in
    /// memory, replaces the text in one edit and clears this field.
    /// </summary>
    public string str = null;

    //==========================================================================
    public SearchEditorClass(EditorWnd editor, string strText, string strText2)
    {
      fEditor = editor;
      searchText = strText;
      searchTextRep = strText2;
    }

    //==========================================================================
    public bool WorkBreak
    {
      set { fBreak = value; }
    }

    public bool WorkRun
    {
      get { return fRun; }
    }

    //==========================================================================
    public void DoWork()
    {
      fRun = true;
      if (bNumber)
      {
        Renumbering();
      }
      else
      {
        int numr = 0;
        // Only the exact two-character inputs \r and \n become control characters, and only the
        // exact four-character replacement \r\n, in any letter case, becomes CR LF; longer strings
        // keep their backslashes.
        if (searchText.Length == 2 && searchText == @"\r")
        {
          searchText = searchText.Replace(@"\r", "\r");
        }
        if (searchText.Length == 2 && searchText == @"\n")
        {
          searchText = searchText.Replace(@"\n", "\n");
        }
        if (searchTextRep.Length == 4 && searchTextRep.ToLower() == @"\r\n")
        {
          searchTextRep = "\r\n";
        }

        if (bAll == true)
        { // Replace All
          // Each call replaces the current match and selects the next; the count goes to ReplaceNr
          // after every step, and the loop ends when no further match is selected or a break is
          // requested.
          while (SearchReplace(searchText, searchTextRep, ref numr))
          {
            fEditor.ReplaceNr = numr;
            if (fBreak)
            {
              if (numr > 0)
              {
                fEditor.Invoke(fEditor.SetMessage, new string[] { ResourceMain.EditorChangeBreak + "\r\n" + string.Format(ResourceMain.EditorChangeHappened, numr) });
              }
              else
              {
                fEditor.Invoke(fEditor.SetMessage, new string[] { ResourceMain.EditorChangeBreak });
              }
              break;
            }
          }
          // Without a break the final count is reported, zero included.
          if (!fBreak)
          {
            fEditor.Invoke(fEditor.SetMessage, new string[] { string.Format(ResourceMain.EditorChangeHappened, numr) });
          }
        }
        else
        { // Replace only first one
          // SearchReplace returns whether a next match was selected after replacing, so this
          // message also appears when the one replacement was made but no further occurrence
          // follows.
          if (!SearchReplace(searchText, searchTextRep, ref numr))
          {
            fEditor.Invoke(fEditor.SetMessage, new string[] { ResourceMain.EditorTextNotFound });
          }
        }
      }
      // SearchReady is invoked on every path that was not broken off, including early returns from
      // Renumbering.
      if (!fBreak)
      {
        fEditor.Invoke(fEditor.SearchReady);
      }
      fRun = false;
    }


    //==========================================================================
    private void Renumbering()
    {
      // Prefix letter of the line labels: the first character of searchText, or N when searchText
      // is empty.
      char firstSymbol = 'N';
      if (searchText.Length > 0)
      {
        firstSymbol = searchText[0];
      }

      if (fullLength < 1)
      {
        return;
      }

      string strFirstSymbol = "";

      int selS = selStart;

      int i = selS;
      int beginIndex = i;
      int endIndex = beginIndex + selLength;

      // An empty selection renumbers the whole text.
      if (beginIndex == endIndex)
      {
        beginIndex = 0;
        endIndex = fullLength;
      }

      int number = 0;

      int strFirstSymbolIndex = -1;
      //==========================================================================
      if (str != null)
      {
        StringBuilder strBuild = new StringBuilder(fullLength);
        int prevPos = 0;
        int symbolPos = 0;
        int symbolLength = 0;
        int prevlLastIndexOf = -1;

        // The start moves to the beginning of its line; if no newline precedes it, numbering
        // starts on the second line and the first line is left untouched.
        if (beginIndex > 0)
        {
          strFirstSymbolIndex = str.LastIndexOf("\n", beginIndex);
        }
        if (strFirstSymbolIndex != -1)
        {
          beginIndex = strFirstSymbolIndex + 1;
        }
        else
        {
          beginIndex = 0;
          strFirstSymbolIndex = str.IndexOf("\n", beginIndex);
          if (strFirstSymbolIndex != -1)
          {
            beginIndex = strFirstSymbolIndex + 1;
          }
        }
        strFirstSymbolIndex = str.LastIndexOf("\n", fullLength);

        if (beginIndex > endIndex)
        {
          return;
        }
        do
        {
          // The prefix is searched again only after the line of the previous hit has been passed,
          // so a hit further down is kept and used once its line is reached.
          if (prevlLastIndexOf < beginIndex)
          {
            if (!VELRETOREditor.CaseSensitive) 
            {
              symbolPos = str.IndexOf(firstSymbol.ToString(), beginIndex, StringComparison.OrdinalIgnoreCase);
            }
            else
            {
              symbolPos = str.IndexOf(firstSymbol.ToString(), beginIndex);
            }
            if (symbolPos != -1)
            {
              prevlLastIndexOf = str.LastIndexOf("\n", symbolPos);
              if (prevlLastIndexOf != beginIndex)
              {
                i = symbolPos;
                char ch = ' ';
                // Counts the digits after the prefix: for N120 G1 the scan stops at the space,
                // giving symbolLength 4, so N120 is dropped later; a prefix with no digit gives 0
                // and stays.
                do
                {
                  i++;
                  if (i >= endIndex) break;
                  ch = str[i];
                } while (ch >= '0' && ch <= '9');

                symbolLength = 0;
                if ((i - symbolPos) > 1)
                {
                  symbolLength = i - symbolPos;
                }
              }
            }
            else
            {
              symbolLength = 0;
            }
          }

          // The label is prefix + (iStart + number * iStep) + searchTextRep; with N, start 10,
          // step 10 and a space, the third numbered line gets "N30 ". A step of 0 inserts nothing,
          // so old labels are only removed.
          if (iStep == 0)
          {
            strFirstSymbol = "";
          }
          else
          {
            strFirstSymbol = firstSymbol + (iStart + number * iStep).ToString() + searchTextRep;
          }
          bool skip = false;
          bool iFirstStep = true;
          char nextChar;
          i = beginIndex;
          bool scanning = true;
          bool slash = false;
          // Finds the insertion point: leading spaces and slashes are passed over, and after a
          // slash its digits too, so in /1 N5 the label goes right after /1; otherwise it goes at
          // the line start. A line starting with CR, LF, % or the end of text is skipped and not
          // counted.
          while (scanning)
          {
            if (i < str.Length)
            {
              nextChar = str[i];
            }
            else 
            {
              nextChar = (char)0;
            }
            if (slash)
            {
              if (nextChar < '0' || nextChar > '9')
              {
                scanning = false;
                beginIndex = i;
              }
            }
            else
            {
              slash = (nextChar == '/');
              if (iFirstStep)
              {
                iFirstStep = false;
                skip = (nextChar == '\r' || nextChar == '\n' || nextChar == '%' || nextChar == (char)0);
              }
              switch (nextChar)
              {
                case ' ':
                case '/':
                  break;
                default:
                  scanning = false;
                  break;
              }
            }
            i++;
          }

          // Copies the unchanged text up to the insertion point, then the label; selS grows when
          // the insertion lies before the caret.
          strBuild.Append(str.Substring(prevPos, beginIndex - prevPos));
          prevPos = beginIndex;

          if (!skip)
          {
            strBuild.Append(strFirstSymbol);
            if (beginIndex < selS)
            {
              selS += strFirstSymbol.Length;
            }
          }
          // If the found prefix lies on this line, the text between insertion point and prefix is
          // copied and prevPos jumps past the old label, which drops it; selS shrinks by its
          // length.
          strFirstSymbolIndex = str.IndexOf("\n", beginIndex);
          if (strFirstSymbolIndex != -1)
          {
            if (symbolPos > -1 && symbolPos < strFirstSymbolIndex)
            {
              if ((symbolPos - beginIndex) > 0)
              {
                strBuild.Append(str.Substring(beginIndex, symbolPos - beginIndex));
              }

              prevPos = symbolPos + symbolLength;
              if (beginIndex < selS)
              {
                selS -= symbolLength;
              }
            }
            beginIndex = strFirstSymbolIndex + 1;
          }
          else
          {
            // Last line: the same removal, then the rest of the text up to fullLength is copied.
            if (symbolPos > -1 && symbolPos < fullLength)
            {
              if ((symbolPos - beginIndex) > 0 && beginIndex > -1)
              {
                strBuild.Append(str.Substring(beginIndex, symbolPos - beginIndex));
              }
              prevPos = symbolPos + symbolLength;
              if (beginIndex < selS)
              {
                selS -= symbolLength;
              }
            }
            strBuild.Append(str.Substring(prevPos, fullLength - prevPos));
            prevPos = fullLength;
          }                
          if (!skip)
          {
            number++;
          }
        } while ((strFirstSymbolIndex != -1) && (strFirstSymbolIndex < endIndex));

        if (prevPos < fullLength)
        {
          strBuild.Append(str.Substring(prevPos, fullLength - prevPos));
        }

        // Only when at least one line was numbered, the whole text is selected, replaced by the
        // result in one edit, and the caret set to the adjusted selS.
        if (number > 0)
        {
          fEditor.Invoke(fEditor.SetSelectProp, new Object[] { 0, fullLength });
          fEditor.Invoke(fEditor.SetSelectedText, new Object[] { strBuild.ToString() });
          fEditor.Invoke(fEditor.SetSelectProp, new Object[] { selS, 0 });
        }
        // Cleared so the next run reads the editor directly unless a new snapshot is given.
        str = null;
        return;
      }

      //==========================================================================

      if (beginIndex > 0)
      {
        // Without a snapshot the same line walk runs on the live editor, with one Invoke per
        // lookup, character read and edit.
        strFirstSymbolIndex = (int)fEditor.Invoke(fEditor.GetLastIndexOf, new Object[] { "\n", beginIndex });
      }
      if (strFirstSymbolIndex != -1)
      {
        beginIndex = strFirstSymbolIndex + 1;
      }
      else
      {
        beginIndex = 0;
        strFirstSymbolIndex = (int)fEditor.Invoke(fEditor.GetIndexOfPrev, new Object[] { "\n", beginIndex });
        if (strFirstSymbolIndex != -1)
        {
          beginIndex = strFirstSymbolIndex + 1;
        }
      }
      // endIndex is capped at the last newline of the text.
      strFirstSymbolIndex = (int)fEditor.Invoke(fEditor.GetLastIndexOf, new Object[] { "\n", fullLength });
      if ((strFirstSymbolIndex != -1) && (endIndex > strFirstSymbolIndex))
      {
        endIndex = strFirstSymbolIndex;
      }

      if (beginIndex > endIndex)
      {
        return;
      }

      do
      {
        // A break request or disposed editor is checked before each line and again before editing.
        if (fBreak || fEditor.DisposedForm) break;

        i = (int)fEditor.Invoke(fEditor.GetIndexOfPrev, new Object[] { firstSymbol.ToString(), beginIndex });
        if (i != -1)
        {
          int symbolPos = i;

          char ch = ' ';
          do
          {
            i++;
            if (i >= endIndex) break;
            ch = (char)fEditor.Invoke(fEditor.GetChar, new Object[] { i });
          } while (ch >= '0' && ch <= '9');

          if (fBreak) break;

          // The next prefix with at least one digit, found from the line start, is selected and
          // deleted at once; endIndex and selS move back by its length so they keep pointing at
          // the same text.
          if ((i - symbolPos) > 1)
          {
            fEditor.Invoke(fEditor.SetSelectProp, new Object[] { symbolPos, i - symbolPos });
            fEditor.Invoke(fEditor.SetSelectedText, new Object[] { "" });
            endIndex -= (i - symbolPos);

            if (beginIndex < selS)
            {
              selS -= (i - symbolPos);
            }
          }
        }
        if (iStep == 0)
        {
          strFirstSymbol = "";
        }
        else
        {
          strFirstSymbol = firstSymbol + (iStart + number * iStep).ToString() + searchTextRep;
        }

        if (fBreak || fEditor.DisposedForm) break;
        // The caret is put at the line start and, after a slash with digits, moved past them;
        // SetSelectedText then inserts the label there.
        fEditor.Invoke(fEditor.SetSelectProp, new Object[] { beginIndex, 0 });

        bool skip = false;
        bool iFirstStep = true;

        char nextChar = ' ';
        i = beginIndex;
        bool scanning = true;
        bool slash = false;

        while (scanning)
        {
          nextChar = (char)fEditor.Invoke(fEditor.GetChar, new Object[] { i });
          if (slash)
          {
            if (nextChar < '0' || nextChar > '9')
            {
              scanning = false;
              if (beginIndex != i)
              {
                fEditor.Invoke(fEditor.SetSelectProp, new Object[] { i, 0 });
              }
              beginIndex = i;
            }
          }
          else
          {
            slash = (nextChar == '/');
            if (iFirstStep)
            {
              iFirstStep = false;
              // Unlike the snapshot path, the end of text is not in this skip test.
              skip = (nextChar == '\r' || nextChar == '\n' || nextChar == '%');
            }
            switch (nextChar)
            {
              case ' ':
              case '/':
                break;
              default:
                scanning = false;
                break;
            }
          }
          i++;
        }

        // An inserted label lengthens the range and, when it lies before the caret, shifts selS
        // forward.
        if (!skip)
        {
          fEditor.Invoke(fEditor.SetSelectedText, new Object[] { strFirstSymbol });
          endIndex += strFirstSymbol.Length;

          if (beginIndex < selS)
          {
            selS += strFirstSymbol.Length;
          }
        }
        // Moves to the start of the next line; the loop ends when no newline remains before
        // endIndex.
        strFirstSymbolIndex = (int)fEditor.Invoke(fEditor.GetIndexOfPrev, new Object[] { "\n", beginIndex });
        if (strFirstSymbolIndex != -1)
        {
          beginIndex = strFirstSymbolIndex + 1;
        }
        if (!skip)
        {
          number++;
        }
      } while ((strFirstSymbolIndex != -1) && (strFirstSymbolIndex < endIndex));
    }

    //==========================================================================
    private bool SearchReplace(string text, string newtext, ref int repNumber)
    {
      // iSelect tells whether a match is selected; isSelected whether it already was before any
      // search.
      bool iSelect = true;
      bool isSelected = true;
      // If the selection already equals the text it is replaced directly; otherwise the next match
      // in the current direction is searched and selected first.
      if ((string)fEditor.Invoke(fEditor.GetSelectedText) != text)
      { // Текст не выделен
        iSelect = SearchNextPrev(text, searchPrev);
        isSelected = false;
      }
      if (fBreak || fEditor.DisposedForm)
      {
        return false;
      }
      if (iSelect)
      {
        if (!isSelected)
        {
          // After a search the selection is checked again; a mismatch ends with false and nothing
          // replaced.
          if ((string)fEditor.Invoke(fEditor.GetSelectedText) != text)
          {
            return false;
          }
        }
        // Replaces, counts, then selects the next match; the return value is the result of that
        // search.
        fEditor.Invoke(fEditor.SetSelectedText, new Object[] { newtext });
        repNumber++;
        return SearchNextPrev(text, searchPrev);
      }
      return false;
    }

    //==========================================================================
    private bool SearchNextPrev(string text, bool directionBack)
    {
      if (fBreak || fEditor.DisposedForm)
      {
        return false;
      }
      // Stores the direction so later SearchReplace calls keep it.
      searchPrev = directionBack;
      int i = 0;
      if (directionBack)
      {
        // Backward uses GetLastIndexOf and forward GetIndexOfPrev, each with the fixed start
        // argument shown; the editor delegates decide where that search begins.
        i = (int)fEditor.Invoke(fEditor.GetLastIndexOf, new Object[] { text, -10 });
      }
      else
      {
        i = (int)fEditor.Invoke(fEditor.GetIndexOfPrev, new Object[] { text, -1 });
      }
      if (i != -1)
      {
        if (!fEditor.DisposedForm)
        {
          // A hit is selected over the length of the text, which SearchReplace then compares and
          // replaces; true is returned even if the editor was disposed meanwhile.
          fEditor.Invoke(fEditor.SetSelectProp, new Object[] { i, text.Length });
        }
        return true;
      }
      else
      {
        return false;
      }
    }
  }
}
