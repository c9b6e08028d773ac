/*
 * Parses an HTML string into a tree of HtmlElement objects and can write the tree back out as
 * text. Each HtmlElement constructor consumes its own markup from the front of a ref string. It
 * takes the text before the tag, then the tag and its attributes, then the inner text up to the
 * first child. It hands the markup up to the matching close tag to an HtmlElementCollection for
 * the children, and finally consumes the close tag. Static helpers such as Literal2 and
 * FindCloseTag do the cutting. HtmlDocument wraps the top-level collection and forwards id, name
 * and tag searches, and the static unary tag list is shared by every element.
 */
using System;
using System.Collections.Generic;

namespace TelmeDor
{
    // https://stackoverflow.com/questions/24512401/c-sharp-replacement-for-getelementbyid-elementbytagname-and-so-on

    public class HtmlElement
    {
        /// <summary>
        /// Null for unary and script elements, and when the close tag follows the inner text
        /// directly; every method here that walks the tree checks for null first.
        /// </summary>
        private HtmlElementCollection fChildren;
        /// <summary>
        /// fOuterTextPre holds the trimmed text that came before this element's '&lt;'.
        /// fOuterTextPost is set only on the last element of a run, when no further '&lt;' follows
        /// it.
        /// </summary>
        private string fTagName, fInnerText, fOuterTextPre, fOuterTextPost;

        public HtmlElementCollection Children => fChildren;
        public HtmlElement FirstChild
        {
            get
            {
                // Returns null when there are no children; otherwise the collection's indexer
                // supplies the first element.
                return fChildren == null ? null : fChildren[0];
            }
        }

        /// <summary>
        /// Names match exactly and case-sensitively. The first attribute with the name gets the new
        /// value, and only an unknown name appends a new attribute at the end, so the write order
        /// keeps the parse order.
        /// </summary>
        public void SetAttribute(string attributeName, string value)
        {
            for (int a = 0; a < theAttributes.Count; a++)
            {
                if (theAttributes[a].Name == attributeName)
                {
                    theAttributes[a].Value = value;
                    return;
                }
            }
            Attribute aa = new Attribute();
            aa.Name = attributeName;
            aa.Value = value;
            theAttributes.Add(aa);
        }

        /// <summary>
        /// Returns the value of the first attribute with the exact name. On a miss the out value is
        /// an empty string and the result is false, so callers must check the result to tell a
        /// missing attribute from one parsed without a value.
        /// </summary>
        public bool GetAttribute(out string attributeValue, string attributeName)
        {
            foreach (Attribute aa in theAttributes)
            {
                if (aa.Name == attributeName)
                {
                    attributeValue = aa.Value;
                    return true;
                }
            }

            attributeValue = "";
            return false;
        }

        public string TagName => fTagName;

        //1 if text[0]==ch then delete text[0] else exception

        private void Character(ref string text, char ch)
        {
            // Checking the length first makes an exhausted input raise the same
            // ApplicationException instead of an IndexOutOfRangeException.
            if (text.Length > 0 && text[0] == ch)
            {
                text = text.Remove(0, 1);
                return;
            }

            throw new ApplicationException(ch.ToString() + " exptected.\r\n");
        }

        // delte lit in text or exception
        public static void Literal(ref string text, string lit)
        {
            // A text shorter than lit makes Substring throw ArgumentOutOfRangeException here
            // instead of the ApplicationException below. The constructor's catch still wraps that
            // exception with the tag name.
            if (text.Substring(0, lit.Length) == lit)
            {
                text = text.Remove(0, lit.Length);
                return;
            }
            else
            {
                throw new ApplicationException("Literal: " + lit + "\r\n");
            }
        }

        public static string LiteralScript(ref string text, string limiter)
        {
            // Searches for the whole limiter string, not for single characters, so a '<' inside a
            // script body does not end it. The limiter itself stays at the front of text for the
            // caller to consume.
            int indexOfScript = text.IndexOf(limiter);
            if (indexOfScript == -1)
            {
                string str = "Expected: ";
                foreach (char ch in limiter)
                    str += ch.ToString();

                throw new ApplicationException(str);
            }
            else
            {
                // The returned part is trimmed, but text loses it untrimmed. For example, text "
                // x=1; </script>" returns "x=1;" and leaves "</script>".
                string literal = text.Substring(0, indexOfScript);
                text = text.Remove(0, indexOfScript);
                return (literal.Trim());
            }
        }

        public static string Literal2(ref string text, char[] limiter)
        {
            // Cuts at the first of any limiter character and leaves that character in text, so
            // each call is followed by a Character call or another Literal2. For example, text "
            // abc <b>" with '<' returns "abc" and leaves "<b>"; a text with no limiter at all
            // throws.
            int index = text.IndexOfAny(limiter);
            if (index == -1)
            {
                string str = "Expected: ";
                foreach (char ch in limiter)
                    str += ch.ToString();

                throw new ApplicationException(str);
            }
            else
            {
                string literal = text.Substring(0, index);
                text = text.Remove(0, index);
                return (literal.Trim());
            }
        }

        /// <summary>
        /// Index of the close tag that belongs to an open tag of this name, passing over nested
        /// elements of the same name; -1 if there is none.
        /// </summary>
        public static int FindCloseTag(string text, string tagName)
        {
            string open = "<" + tagName;
            string close = "</" + tagName + ">";
            int depth = 0;
            int pos = 0;
            // Each round compares the next close tag with the next real open tag. An open tag
            // first adds a nesting level; a close tag first ends a level or, at depth zero, is the
            // answer. Example with tag b and text "<b>y</b></b>z": the open tag at 0 raises depth
            // to 1, the close tag at 4 lowers it to 0, and the close tag at 8 is returned.
            while (true)
            {
                int c = text.IndexOf(close, pos);
                if (c == -1)
                    return -1;
                int o = text.IndexOf(open, pos);
                // An open tag only counts when its name is followed by a space or '>', so for tag
                // "b" the tags "<br>" and "<body>" are passed over instead of being counted as
                // nesting.
                while (o != -1 && o < c && !(o + open.Length < text.Length && (text[o + open.Length] == ' ' || text[o + open.Length] == '>')))
                    o = text.IndexOf(open, o + 1);
                if (o != -1 && o < c)
                {
                    depth++;
                    // The search resumes just past the counted open tag, or past the counted close
                    // tag below, so no tag is counted twice.
                    pos = o + open.Length;
                }
                else if (depth == 0)
                    return c;
                else
                {
                    depth--;
                    pos = c + close.Length;
                }
            }
        }

        /// <summary>
        /// Filled by Attributes during construction and changed by SetAttribute; WriteAttributes
        /// writes the attributes back in this list's order.
        /// </summary>
        private List<Attribute> theAttributes = new List<Attribute>();

        /// <summary>
        /// Parses the text between the tag name and '&gt;' as a run of name or name="value" items,
        /// and a trailing "/" ends the loop. A name ends at a space, '=' or '/'. A value must be in
        /// double quotes, or Character throws and the error is rethrown with the attribute name.
        /// Example: ` id="a" checked` yields id with value a and checked with an empty value.
        /// </summary>
        private void Attributes(string text)
        {
            while (text.Trim().Length > 0 && text.Trim() != "/")
            {
                text = text.TrimStart();
                Attribute attr = new Attribute();

                try
                {
                    int end = text.IndexOfAny(new char[] { ' ', '=', '/' });
                    if (end == -1)
                        end = text.Length;
                    attr.Name = text.Substring(0, end);
                    text = text.Remove(0, end).TrimStart();
                    if (text.Length > 0 && text[0] == '=')
                    {
                        Character(ref text, '=');
                        Character(ref text, '"');
                        attr.Value = Literal2(ref text, new char[] { '"' });
                        Character(ref text, '"');
                    }
                    else
                        attr.Value = string.Empty;

                    theAttributes.Add(attr);
                }
                catch (Exception e)
                {
                    throw new ApplicationException(e.Message + " Attribute: " + attr.Name + "\r\n");
                }
            }
        }

        private string WriteAttributes()
        {
            string result = "";

            foreach (Attribute attr in theAttributes)
                result += attr.WriteAttribute();

            return result;
        }

        /// <summary>
        /// Static, so a list set through UnaryTagList applies to every element parsed afterwards;
        /// the property has no getter.
        /// </summary>
        private static List<string> fUnaryTagList = new List<string>();
        public static List<string> UnaryTagList
        {
            set => fUnaryTagList = value;
        }

        private bool Unary
        {
            // Names beginning with '!', such as DOCTYPE, never have a close tag. With no list set,
            // br, input and img are unary. Once a list is set, only its exact, case-sensitive
            // names count, and those three defaults apply only if they are listed.
            get
            {
                if (fTagName.StartsWith("!"))
                    return true;
                if (fUnaryTagList.Count == 0)
                {
                    if (fTagName == "br" || fTagName == "input" || fTagName == "img")
                        return true;
                    else
                        return false;
                }
                else
                {
                    foreach (string str in fUnaryTagList)
                    {
                        if (fTagName == str)
                            return true;
                    }

                    return false;
                }
            }
        }
        public string InnerText => fInnerText;
        public string OuterText => WriteHtmlElement();
        //2 pre+"<"+TagName+Attributes+">”+InnerText+Children+"</"+TagName+">"

        public string WriteHtmlElement()
        {
            // Rebuilds the markup from the parsed parts, so whitespace trimmed during parsing is
            // not restored. For a declaration, the stored tag name already holds its whole text,
            // so it comes out between '<' and '>' as written.
            string result = fOuterTextPre + "<" + fTagName + WriteAttributes() + ">" + fInnerText;

            // Unary elements get neither children nor a close tag. A script element writes its
            // body from fInnerText, because its fChildren is null.
            if (!Unary)
            {
                if (fChildren != null)
                    result += fChildren.WriteHtmlElementCollection();
                result += "</" + TagName + ">";
            }

            if (fOuterTextPost != null)
                result += fOuterTextPost;

            return result;
        }

        public HtmlElement(ref string text)
        {
            // Consumes one element from the front of text, including its close tag and, when it is
            // the last element, the trailing text; text is left at whatever follows. Example: "<p
            // id="a">hi<b>x</b></p> end" gives tag p, attribute id=a, inner text hi, a child
            // collection built from "<b>x</b>" and post text end, and leaves text empty.
            fOuterTextPre = Literal2(ref text, new char[] { '<' });
            Character(ref text, '<');

            // The tag name ends at a space or '>'; everything from there up to '>' is taken as
            // attribute text.
            fTagName = Literal2(ref text, new char[] { ' ', '>' });
            // A declaration such as <!DOCTYPE html> has no name="value" pairs: its text stays as it is.
            string attributes = Literal2(ref text, new char[] { '>' });
            if (fTagName.StartsWith("!"))
                fTagName = (fTagName + " " + attributes).Trim();
            else
                Attributes(attributes);
            Character(ref text, '>');

            // Errors from here on are rethrown with this tag's name appended, so a failure deep in
            // the tree reports the chain of enclosing tags, innermost first. Errors in the opening
            // tag above propagate without the tag name.
            try
            {
                if (!Unary)
                {
                    if (fTagName == "script")
                    {
                        fInnerText = LiteralScript(ref text, "</script>");
                        fChildren = null;
                    }
                    else
                    {
                        // Inner text is only what precedes the first child tag; text between or
                        // after the children becomes the children's pre and post text.
                        fInnerText = Literal2(ref text, new char[] { '<' });
                        int indexOfCloseTag = FindCloseTag(text, TagName);

                        if (indexOfCloseTag == -1)
                            throw new ApplicationException("</" + TagName + "> is not found. \r\n");

                        // text starts with '<' here. A '/' at index 1 means the close tag follows
                        // the inner text directly, so no child collection is built and fChildren
                        // stays null.
                        if (text[1] != '/')
                            fChildren = new HtmlElementCollection(text.Substring(0, indexOfCloseTag));

                        // Drops the children's markup and leaves the close tag at the front. The
                        // checks below require that tag to be spelled exactly like the open tag
                        // name.
                        text = text.Remove(0, indexOfCloseTag);
                    }

                    Character(ref text, '<');
                    Character(ref text, '/');
                    Literal(ref text, fTagName);
                    Character(ref text, '>');
                }

                // Only text with no further '<' is taken as trailing text. Otherwise the caller
                // keeps the rest, and the next element takes it as its pre text.
                if (text.Length > 0 && text.IndexOf('<') == -1)
                {
                    fOuterTextPost += text.Trim();
                    text = "";
                }
            }
            catch (Exception e)
            {
                throw new ApplicationException(e.Message + " Tag: " + TagName + "\r\n");
            }
        }

        /// <summary>
        /// Pre-order: this element is added before any descendant. ret is appended to and never
        /// cleared.
        /// </summary>
        public void GetAllElement(string tag, List<HtmlElement> ret)
        {
            if (fTagName == tag)
            {
                ret.Add(this);
            }
            if (fChildren != null)
            {
                fChildren.GetAllElement(tag, ret);
            }
        }

        /// <summary>
        /// Checks this element before its children and returns the first match, or null when
        /// neither matches; ids are compared exactly.
        /// </summary>
        public HtmlElement GetElementById(string id)
        {
            string get_id;
            if (GetAttribute(out get_id, "id") && get_id == id)
            {
                return this;
            }
            else
            {
                if (fChildren != null)
                    return fChildren.GetElementById(id);
                else
                    return null;
            }
        }

        /// <summary>
        /// Uses the same search order as GetElementById but matches the name attribute.
        /// </summary>
        public HtmlElement GetElementByName(string name)
        {
            string get_name;
            if (GetAttribute(out get_name, "name") && get_name == name)
            {
                return this;
            }
            else
            {
                if (fChildren != null)
                    return fChildren.GetElementByName(name);
                else
                    return null;
            }
        }
    }

    public class HtmlDocument
    {
        /// <summary>
        /// Built once by the constructor from the whole text; every query below delegates to it.
        /// </summary>
        private HtmlElementCollection element;

        //2 id(タグ属性)の検索　select  id=iv-input-for-cmn-mtxt でSELECTするエリアを指定したりする
        public HtmlElement GetElementById(string id)
        {
            return element.GetElementById(id);
        }

        public HtmlElement GetElementByName(string name)
        {
            return element.GetElementByName(name);
        }

        public string WriteHtmlDocument()
        {
            return element.WriteHtmlElementCollection();
        }

        /// <summary>
        /// Returns a new list on each call, filled by the collection's search.
        /// </summary>
        public List<HtmlElement> GetAllElement(string tag)
        {
            List<HtmlElement> ret = new List<HtmlElement>();
            element.GetAllElement(tag, ret);
            return ret;
        }

        public HtmlDocument(string text)
        {
            // All parsing happens here, so the whole text is parsed before any query can run.
            element = new HtmlElementCollection(text);
        }
    }

}
