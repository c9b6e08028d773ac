/*
 * Parses a small subset of HTML from a string into a tree of HtmlElement nodes and writes it back
 * out. The parsing constructors take the text by ref and cut away what they consume. Each element
 * removes its own opening tag, inner text, children and closing tag, and leaves the rest for its
 * next sibling in an HtmlElementCollection. Text before a tag is kept as that element's pre text,
 * and trailing text with no further tag as its post text, so writing the tree puts both back in
 * place. Lookups by tag, id or name walk the tree depth-first in document order.
 */
using System;
using System.Collections.Generic;

namespace ZentaDex
{
    /// <summary>
    /// One name and value pair. WriteAttribute emits it with a leading space and the value in
    /// double quotes exactly as stored, so an attribute parsed without a value is written as
    /// name="".
    /// </summary>
    class Attribute
    {
        public string Name;
        public string Value;

        public string WriteAttribute()
        {
            return " " + Name + "=\"" + Value + "\"";
        }
    }

    public class HtmlElement
    {
        /// <summary>
        /// Kept in parse order. Duplicates from the source are all stored, and lookups return the
        /// first one.
        /// </summary>
        List<Attribute> theAttributes = new List<Attribute>();
        HtmlElementCollection fChildren;
        string fTagName;
        string fOuterTextPre;
        string fInnerText;
        string fOuterTextPost;
        /// <summary>
        /// Static, so one list is shared by every element; while it is empty, Unary falls back to
        /// br, input and img.
        /// </summary>
        static List<string> fUnaryTagList = new List<string>();

        public HtmlElementCollection Children
        {
            get { return fChildren; }
        }

        public HtmlElement FirstChild
        {
            get
            {
                if (fChildren == null)
                {
                    return null;
                }
                return fChildren[0];
            }
        }

        /// <summary>
        /// Replaces the value of the first attribute with this name; otherwise appends a new
        /// attribute at the end, so it is written last.
        /// </summary>
        public void SetAttribute(string attributeName, string value)
        {
            for (int i = 0; i < theAttributes.Count; i++)
            {
                if (theAttributes[i].Name == attributeName)
                {
                    theAttributes[i].Value = value;
                    return;
                }
            }

            Attribute XXX = new Attribute();
            XXX.Name = attributeName;
            XXX.Value = value;
            theAttributes.Add(XXX);
        }

        /// <summary>
        /// Returns the first match. On a miss the out value is string.Empty and the result false,
        /// which tells a missing attribute apart from one with an empty value.
        /// </summary>
        public bool GetAttribute(out string attributeValue, string attributeName)
        {
            foreach (Attribute theAttribute in theAttributes)
            {
                if (theAttribute.Name == attributeName)
                {
                    attributeValue = theAttribute.Value;
                    return true;
                }
            }
            attributeValue = string.Empty;
            return false;
        }

        public string TagName
        {
            get { return fTagName; }
        }

        /// <summary>
        /// Consumes exactly one expected character from the front of text; an empty text or any
        /// other first character throws ApplicationException naming the expected character.
        /// </summary>
        private void Character(ref string text, char ch)
        {
            if (text.Length > 0)
            {
                if (text[0] == ch)
                {
                    text = text.Remove(0, 1);
                    return;
                }
            }
            throw new ApplicationException(ch + " exptected.\r\n");
        }

        /// <summary>
        /// Removes lit from the front of text; if text is shorter than lit, Substring throws
        /// ArgumentOutOfRangeException before any comparison.
        /// </summary>
        public static void Literal(ref string text, string lit)
        {
            if (text.Substring(0, lit.Length) == lit)
            {
                text = text.Remove(0, lit.Length);
                return;
            }
            throw new ApplicationException("Literal: " + lit + "\r\n");
        }

        /// <summary>
        /// Returns everything before the first occurrence of limiter, trimmed, and leaves limiter
        /// itself at the front of text so the caller can match it next. Used for script bodies,
        /// whose &lt; characters must not be parsed as tags.
        /// </summary>
        public static string LiteralScript(ref string text, string limiter)
        {
            int index = text.IndexOf(limiter);
            if (index == -1)
            {
                string s = "Expected: ";
                foreach (char c in limiter)
                {
                    s += c;
                }
                throw new ApplicationException(s);
            }
            string result = text.Substring(0, index);
            text = text.Remove(0, index);
            return result.Trim();
        }

        /// <summary>
        /// Like LiteralScript, but stops at the first of several characters. Example: text " ab
        /// &lt;x&gt;" with limiter "&lt;" returns "ab" and leaves "&lt;x&gt;". If no limiter
        /// character occurs, the exception lists the expected characters.
        /// </summary>
        public static string Literal2(ref string text, char[] limiter)
        {
            int index = text.IndexOfAny(limiter);
            if (index == -1)
            {
                string s = "Expected: ";
                foreach (char c in limiter)
                {
                    s += c;
                }
                throw new ApplicationException(s);
            }
            string result = text.Substring(0, index);
            text = text.Remove(0, index);
            return result.Trim();
        }

        /// <summary>
        /// Splits the text between tag name and &gt; into attributes. Example: id="a" checked /
        /// gives id with value a, then checked with an empty value, and stops at the lone / of a
        /// self-closing tag. A value must be enclosed in double quotes and cannot contain one; any
        /// parse error is rethrown with the attribute name appended.
        /// </summary>
        private void Attributes(string text)
        {
            while (text.Trim().Length > 0 && text.Trim() != "/")
            {
                text = text.TrimStart();
                Attribute XXX = new Attribute();
                try
                {
                    int end = text.IndexOfAny(" =/".ToCharArray());
                    if (end == -1)
                    {
                        end = text.Length;
                    }
                    XXX.Name = text.Substring(0, end);
                    text = text.Remove(0, end).TrimStart();
                    if (text.Length > 0 && text[0] == '=')
                    {
                        Character(ref text, '=');
                        Character(ref text, '"');
                        XXX.Value = Literal2(ref text, "\"".ToCharArray());
                        Character(ref text, '"');
                    }
                    else
                    {
                        XXX.Value = string.Empty;
                    }
                    theAttributes.Add(XXX);
                }
                catch (Exception e)
                {
                    throw new ApplicationException(e.Message + " Attribute: " + XXX.Name + "\r\n");
                }
            }
        }

        private string WriteAttributes()
        {
            string s = "";
            foreach (Attribute theAttribute in theAttributes)
            {
                s += theAttribute.WriteAttribute();
            }
            return s;
        }

        /// <summary>
        /// Write-only. Replacing the list changes Unary for every element, including ones already
        /// parsed, the next time they are written.
        /// </summary>
        public static List<string> UnaryTagList
        {
            set { fUnaryTagList = value; }
        }

        /// <summary>
        /// Decides whether an element has neither content nor a closing tag: declarations starting
        /// with ! always do, otherwise the custom list decides, or the three default tags when that
        /// list is empty. Matching is case-sensitive, so BR is not unary by default.
        /// </summary>
        bool Unary
        {
            get
            {
                if (fTagName.StartsWith("!"))
                {
                    return true;
                }
                if (fUnaryTagList.Count == 0)
                {
                    if (fTagName == "br" || fTagName == "input" || fTagName == "img")
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                foreach (string tag in fUnaryTagList)
                {
                    if (fTagName == tag)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public string InnerText
        {
            get { return fInnerText; }
        }

        /// <summary>
        /// Joins only the text around the tag, without inner text or children.
        /// </summary>
        public string OuterText
        {
            get { return fOuterTextPre + fOuterTextPost; }
        }

        /// <summary>
        /// Rebuilds the markup: pre text, opening tag with attributes, inner text, children and
        /// closing tag unless unary, then post text. Text that appeared between two children is
        /// written as the later child's pre text.
        /// </summary>
        public string WriteHtmlElement()
        {
            string s;
            s = fOuterTextPre + "<" + fTagName + WriteAttributes() + ">" + fInnerText;
            if (!Unary)
            {
                if (fChildren != null)
                {
                    s += fChildren.WriteHtmlElementCollection();
                }
                s += "</" + this.TagName + ">";
            }
            if (fOuterTextPost != null)
            {
                s += fOuterTextPost;
            }
            return s;
        }

        /// <summary>
        /// Parses one element from the front of text and leaves whatever follows it for the caller;
        /// throws ApplicationException when text contains no &lt; at all.
        /// </summary>
        public HtmlElement(ref string text)
        {
            //Get Tag
            fOuterTextPre = Literal2(ref text, "<".ToCharArray());

            Character(ref text, '<');
            fTagName = Literal2(ref text, " >".ToCharArray());
            // A declaration such as <!DOCTYPE html> has no name="value" pairs: its text stays as it is.
            string attributes = Literal2(ref text, ">".ToCharArray());
            if (fTagName.StartsWith("!"))
            {
                // Example: <!DOCTYPE html> yields the tag name "!DOCTYPE html" and no attributes.
                fTagName = (fTagName + " " + attributes).Trim();
            }
            else
            {
                Attributes(attributes);
            }
            // Errors up to this point are not tagged with the element name, because the try block
            // only starts after the opening tag.
            Character(ref text, '>');
            try
            {
                if (!Unary)
                {
                    //Get Innertext and Children
                    if (fTagName == "script")
                    {
                        // Script bodies are taken raw up to </script>, and script elements never
                        // get children.
                        fInnerText = LiteralScript(ref text, "</script>");
                        fChildren = null;
                    }
                    else
                    {
                        fInnerText = Literal2(ref text, "<".ToCharArray());
                        // The index must point at this element's closing tag, because text is cut
                        // there and the close tag is then checked literally.
                        int indx = TelmeDor.HtmlElement.FindCloseTag(text, fTagName);
                        if (indx == -1)
                        {
                            throw new ApplicationException("</" + this.TagName + "> is not found. \r\n");
                        }
                        // If the next tag after the inner text is not a closing tag, the span up
                        // to the close tag is parsed as child elements; otherwise fChildren stays
                        // null.
                        if (text[1] != '/')
                        {
                            fChildren = new HtmlElementCollection(text.Substring(0, indx));
                        }
                        text = text.Remove(0, indx);
                    }


                    //Check close tag
                    Character(ref text, '<');
                    Character(ref text, '/');
                    // Case-sensitive, so the closing tag must spell the name exactly as the
                    // opening tag does.
                    Literal(ref text, fTagName);
                    Character(ref text, '>');
                }


                //Get trailing text
                if (text.Length > 0 && text.IndexOf('<') == -1)
                {
                    // Trailing text is taken only when no further tag follows; otherwise it stays
                    // in text and becomes the next sibling's pre text.
                    fOuterTextPost += text.Trim();
                    text = string.Empty;
                }
            }
            catch (Exception e)
            {
                // Each nesting level appends its own tag name, so an error deep in the tree
                // reports the chain from the inner tag outward.
                throw new ApplicationException(e.Message + " Tag: " + this.TagName + "\r\n");
            }
        }

        /// <summary>
        /// Pre-order depth-first: the element itself is added before its descendants, appended to
        /// the caller's list.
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
        /// Checks this element first, then its children in order, and returns the first depth-first
        /// match, or null.
        /// </summary>
        public HtmlElement GetElementById(string id)
        {
            string x;
            if (GetAttribute(out x, "id"))
            {
                if (x == id)
                {
                    return this;
                }
            }
            if (fChildren == null)
            {
                return null;
            }
            return fChildren.GetElementById(id);
        }

        /// <summary>
        /// Same search as GetElementById, on the name attribute.
        /// </summary>
        public HtmlElement GetElementByName(string name)
        {
            string x;
            if (GetAttribute(out x, "name"))
            {
                if (x == name)
                {
                    return this;
                }
            }
            if (fChildren == null)
            {
                return null;
            }
            return fChildren.GetElementByName(name);
        }
    }

    //=================================================
    public class HtmlDocument
    {
        HtmlElement element;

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
            return element.WriteHtmlElement();
        }

        public List<HtmlElement> GetAllElement(string tag)
        {
            List<HtmlElement> ret = new List<HtmlElement>();
            element.GetAllElement(tag, ret);
            return ret;
        }

        /// <summary>
        /// Parses only the first element of text as the root. Whatever remains in the local copy
        /// afterwards is dropped, except trailing text with no tag, which becomes the root's post
        /// text.
        /// </summary>
        public HtmlDocument(string text)
        {
            element = new HtmlElement(ref text);
        }

    }
}
