/*
 * Exception carrying a native error code and a text naming where the error occurred.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;


namespace AlnoTo
{
    public class UnixNativeException : Exception
    {
        int fUnixErrCode;
        string fExceptionLocation = "";

        /// <summary>
        /// The base message is left at its default; callers read UnixErrCode and ExceptionLocation
        /// instead.
        /// </summary>
        public UnixNativeException(int iCode, string iLocation)
        {
            fUnixErrCode = iCode;
            fExceptionLocation = iLocation;
        }

        public int UnixErrCode
        {
            get { return fUnixErrCode; }
        }
        public string ExceptionLocation
        {
            get { return fExceptionLocation; }
        }

    }
}
