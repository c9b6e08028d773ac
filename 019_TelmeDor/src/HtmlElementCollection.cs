using System.Collections.Generic;

namespace TelmeDor
{
    class Attribute
    {
        public string Name;
        public string Value;

        public string WriteAttribute()
        {
            return " " + Name + "=\"" + Value + "\"";
        }
    }

    public class HtmlElementCollection
    {
        List<HtmlElement> theCollection = new List<HtmlElement>();

        public HtmlElementCollection(string text)
        {
            while (text.Length > 0)
            {
                if (text == "\r\n")
                {
                    return;
                }
                theCollection.Add(new HtmlElement(ref text));
            }
        }

        public string WriteHtmlElementCollection()
        {
            string s = "";
            foreach (HtmlElement element in theCollection)
            {
                s += element.WriteHtmlElement();
            }
            return s;
        }

        public HtmlElement this[int i]
        {
            get { return theCollection[i]; }
            set { theCollection[i] = value; }
        }

        public void GetAllElement(string tag, List<HtmlElement> ret)
        {
            foreach (HtmlElement element in theCollection)
            {
                element.GetAllElement(tag, ret);
            }
        }

        public HtmlElement GetElementById(string id)
        {
            foreach (HtmlElement element in theCollection)
            {
                HtmlElement x = element.GetElementById(id);
                if (x != null)
                {
                    return x;
                }
            }
            return null;
        }

        public HtmlElement GetElementByName(string name)
        {
            foreach (HtmlElement element in theCollection)
            {
                HtmlElement x = element.GetElementByName(name);
                if (x != null)
                {
                    return x;
                }
            }
            return null;
        }

    }
}
