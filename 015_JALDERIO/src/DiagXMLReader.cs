/*
 * Parses a diagnostic-message XML document into a tDiagnosticMessages result and offers static
 * lookups over such a result. ReadXmlDiagnostic runs one loop over diagReaderState: each state
 * handles one step of one element (its start, dispatch of its children, one localized text leaf,
 * or appending a finished record) and then names the next state, while the XmlReader position
 * carries the rest of the progress. Partial records are built in instance fields that the
 * diagVarToDefault_* methods reset when their element starts. Finished DiagReset, DiagReaction,
 * DiagType and DiagMessage records go into four collections, which become the result when
 * </DiagMessages> is reached. Problems are reported as strings in an error list; some end the read
 * with false, others, such as duplicate enum numbers, are only noted while reading goes on.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using TelmeDor;

namespace JALDERIO
{
    /// <summary>
    /// Holds the parser state between loop iterations in instance fields, so one instance runs one
    /// read at a time; the static Find* helpers use none of these fields.
    /// </summary>
    class DiagXMLReader
    {
        /// <summary>
        /// States are grouped per XML element: an _Init state examines the start tag, a _Children
        /// state dispatches on the child element under the reader, leaf states read one child's
        /// text, and an _AddToList state stores the finished record and returns to the parent's
        /// _Children state.
        /// </summary>
        private enum diagReaderStates
        {
            DiagMessages_Idle = 0,
            DiagMessages_CheckNode,
            DiagMessages_Init,
            DiagMessages_Children,
            DiagReset_Init,
            DiagReset_Children,
            DiagReset_Text,
            DiagReset_Comment,
            DiagReset_AddToList,
            DiagReaction_Init,
            DiagReaction_Children,
            DiagReaction_Text,
            DiagReaction_Comment,
            DiagReaction_AddToList,
            DiagType_Init,
            DiagType_Children,
            DiagType_Text,
            DiagType_Comment,
            DiagType_AddToList,
            DiagMessage_Init,
            DiagMessage_Children,
            DiagMessage_TextId,
            DiagMessage_MessageText,
            DiagMessage_Description,
            DiagMessage_Flags_Init,
            DiagMessage_Flags_Children,
            DiagMessage_CauseRemedy_Init,
            DiagMessage_CauseRemedy_Children,
            DiagMessage_CauseRemedy_Cause,
            DiagMessage_CauseRemedy_Remedy,
            DiagMessage_CauseRemedy_AddToList,
            DiagMessage_Info,
            DiagMessage_Hint,
            DiagMessage_URL,
            DiagMessage_AddToList,
            DiagMessages_ReadComplete
        }

        /// <summary>
        /// Loop flag for ReadXmlDiagnostic; it is set to true on entry, and every place that clears
        /// it also returns at once.
        /// </summary>
        bool continuousRead;

        /**
        * from Config Xml
        * */
        tEnumInfoType diagDiagResetList;
        tEnumInfoType diagDiagReactionList;
        tEnumInfoType diagDiagTypeList;
        /// <summary>
        /// Together with the three tEnumInfoType fields above, this holds the results of the
        /// current read. Each stays null until its first record is added, so a section absent from
        /// the XML reaches the result as null rather than as an empty collection.
        /// </summary>
        List<tDiagMessage> diagDiagMessageList;

        /// <summary>
        /// Starts at DiagMessages_CheckNode, so the first loop iteration checks the root element;
        /// it is not set back to that value after a read completes.
        /// </summary>
        private diagReaderStates diagReaderState = diagReaderStates.DiagMessages_CheckNode;

        /// <summary>
        /// Scratch values shared by every localized-text leaf state: the LcId attribute (null when
        /// absent) and the element's text. Each leaf state clears them before reading.
        /// </summary>
        string diagNameTypeLcId;
        string diagNameTypeText;

        // struct <DiagReset>
        int diagResetEnum;
        /// <summary>
        /// Localized texts for the DiagReset record being built, keyed by LcId; created on the
        /// first &lt;Text&gt; child and handed to the result list on &lt;/DiagReset&gt;.
        /// </summary>
        tNameType diagResetTextList;
        tNameType diagResetCommentList;

        // struct <DiagReaction>
        int diagReactionEnum;
        tNameType diagReactionTextList;
        tNameType diagReactionCommentList;

        // struct <DiagType>
        int diagTypeEnum;
        tNameType diagTypeTextList;
        tNameType diagTypeCommentList;

        // struct <DiagMessage>
        uint diagTextId;
        /// <summary>
        /// Per-message collections that are null until their first child element is seen;
        /// diagVarToDefault_DiagMessage nulls them, so each message starts with fresh collections
        /// and a stored message keeps its own.
        /// </summary>
        tNameType diagMessageTextList;
        tNameType diagDescriptionList;
        // <Flags>
        string diagFlagDiagClass;
        /// <summary>
        /// Numeric flags default to -1 (see diagVarToDefault_DiagMessage), so -1 in a stored
        /// message means the element was not present.
        /// </summary>
        int diagFlagDiagReset;
        int diagFlagDiagReaction;
        int diagFlagDiagType;
        // </Flags>
        // <CauseRemedy>
        string diagCauseIdx;
        tNameType diagCauseList;
        tNameType diagRemedyList;
        /// <summary>
        /// All CauseRemedy groups of the current message, in document order; each group contributes
        /// one tCauseRemedy built from the three fields above.
        /// </summary>
        List<tCauseRemedy> diagCauseRemedyList;
        // </CauseRemedy>
        tNameType diagInfoList;
        /// <summary>
        /// Info, Hint and URL are localized like the other texts: several elements of the same kind
        /// collect into one tNameType keyed by LcId.
        /// </summary>
        tNameType diagHintList;
        tNameType diagURLList;

        /**************************************************************************************************
         * Function ECM Resource files Reader from XML
         * */

        // <<<< DiagMessages >>>>
        public bool ReadXmlDiagnostic(XmlReader diagReader, out List<string> oErrList, out tDiagnosticMessages oDiagMessages)
        {
            // Collects errors from the whole read. Non-fatal entries, such as duplicate enums, are
            // returned together with a true result, so callers need to check this list even on
            // success.
            List<string> errList = new List<string>();
            // Set on every call; the loop below only ends through one of the return statements
            // inside it.
            continuousRead = true;
            try
            {
                // Each iteration runs exactly one state. States that advance the reader and states
                // that only change diagReaderState alternate, so a state that neither reads nor
                // changes the state would repeat forever.
                while (continuousRead)
                {
                    switch (diagReaderState)
                    {
                        // <<<< DiagMessages_CheckNode >>>>
                        #region DiagMessages_CheckNode

                        case diagReaderStates.DiagMessages_CheckNode:
                            // Precondition: the caller has already positioned the reader on the
                            // root element, for example with MoveToContent. A reader still on the
                            // XML declaration or in its initial state takes the non-element branch
                            // and fails.
                            if (diagReader.NodeType == XmlNodeType.Element)
                            {
                                if (diagReader.Name == "DiagMessages")
                                {
                                    diagReaderState = diagReaderStates.DiagMessages_Init;
                                }
                                else
                                {
                                    // Wrong root element name. Two error lines are reported, the
                                    // message and an error code line, and no result is produced.
                                    errList.Add("Staring node name shall be <DiagMessages>!");
                                    errList.Add(ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC15B");

                                    continuousRead = false;
                                    oDiagMessages = null;
                                    oErrList = errList;
                                    return false;
                                }
                            }
                            else
                            {
                                // The reader is not on an element at all; reported with a
                                // different error code than a wrong element name.
                                errList.Add("Staring node name shall be <DiagMessages>!");
                                errList.Add(ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC15C");

                                continuousRead = false;
                                oDiagMessages = null;
                                oErrList = errList;
                                return false;
                            }
                            break;
                        #endregion DiagMessages_CheckNode

                        // <<<< DiagMessages_Init >>>>
                        #region DiagMessages_Init

                        case diagReaderStates.DiagMessages_Init:
                            // Initialize
                            diagVarToDefault_All();

                            // Check attributes
                            if (diagReader.AttributeCount > 0)
                            {
                                // The reader is already on the element, so MoveToContent leaves it
                                // there; no attribute of <DiagMessages> is read.
                                diagReader.MoveToContent();
                            }

                            // Check empty element
                            if (diagReader.IsEmptyElement)
                            {
                                // <DiagMessages/> has no children: step past it and finish, which
                                // returns true with all four result collections null.
                                diagReader.Read();
                                diagReader.MoveToContent();
                                diagReaderState = diagReaderStates.DiagMessages_ReadComplete;
                                break;
                            }
                            else
                            {
                                // Move to the first content node inside the element; MoveToContent
                                // skips whitespace and comments, so an element that holds only
                                // those is treated as empty below.
                                diagReader.Read();
                                diagReader.MoveToContent();

                                if (diagReader.NodeType == XmlNodeType.EndElement)
                                {
                                    diagReaderState = diagReaderStates.DiagMessages_ReadComplete;
                                    break;
                                }
                            }
                            // The reader now sits on the first real child node, which
                            // DiagMessages_Children examines without reading further first.
                            diagReaderState = diagReaderStates.DiagMessages_Children;
                            break;
                        #endregion DiagMessages_Init

                        // <<<< DiagMessages_Children >>>>
                        #region DiagMessages_Children

                        case diagReaderStates.DiagMessages_Children:
                            // Dispatch for children of the root. Matching element names only
                            // change the state; the matching _Init state then reads from the same
                            // start tag.
                            if (diagReader.NodeType == XmlNodeType.Element)
                            {
                                switch (diagReader.Name)
                                {
                                    case "DiagReset":
                                        diagReaderState = diagReaderStates.DiagReset_Init;
                                        break;

                                    case "DiagReaction":
                                        diagReaderState = diagReaderStates.DiagReaction_Init;
                                        break;

                                    case "DiagType":
                                        diagReaderState = diagReaderStates.DiagType_Init;
                                        break;

                                    case "DiagMessage":
                                        diagReaderState = diagReaderStates.DiagMessage_Init;
                                        break;

                                    default:
                                        // Skip consumes the whole unknown element, including its
                                        // subtree, and leaves the reader on the next node, so
                                        // unknown sections are ignored without error.
                                        diagReader.Skip();
                                        break;
                                }
                            }
                            else if (diagReader.NodeType == XmlNodeType.EndElement)
                            {
                                // The reader is left on </DiagMessages> itself; it is not consumed
                                // before returning, which leaves it there for the caller.
                                if (diagReader.Name == "DiagMessages")
                                {
                                    diagReaderState = diagReaderStates.DiagMessages_ReadComplete;
                                }
                                else
                                {
                                    // Typically the end tag of a record just stored, such as
                                    // </DiagReset>, since the record states return here while
                                    // still on that end tag; reading past it continues with the
                                    // next sibling.
                                    diagReader.Read();
                                    diagReader.MoveToContent();
                                }
                            }
                            else
                            {
                                // Text, CDATA or other content directly under the root is stepped
                                // over one node at a time.
                                diagReader.Read();
                                diagReader.MoveToContent();
                            }
                            break;
                        #endregion DiagMessages_Children

                        // <<<< DiagReset_Init >>>>
                        #region DiagReset_Init

                        case diagReaderStates.DiagReset_Init:
                            // Initialize
                            diagVarToDefault_DiagReset();

                            // Check attributes
                            if (diagReader.AttributeCount > 0)
                            {
                                diagReader.MoveToContent();
                            }

                            // Check empty element
                            if (diagReader.IsEmptyElement)
                            {
                                // An empty <DiagReset/> returns to the root without going through
                                // DiagReset_AddToList, so it adds no record and cannot trigger a
                                // duplicate enum error.
                                diagReader.Read();
                                diagReader.MoveToContent();
                                diagReaderState = diagReaderStates.DiagMessages_Children;
                                break;
                            }
                            else
                            {
                                diagReader.Read();
                                diagReader.MoveToContent();

                                // <DiagReset></DiagReset> with only whitespace inside is also
                                // dropped; the reader stays on its end tag, which
                                // DiagMessages_Children reads past.
                                if (diagReader.NodeType == XmlNodeType.EndElement)
                                {
                                    diagReaderState = diagReaderStates.DiagMessages_Children;
                                    break;
                                }
                            }
                            diagReaderState = diagReaderStates.DiagReset_Children;
                            break;
                        #endregion DiagReset_Init

                        // <<<< DiagReset_Children >>>>
                        #region DiagReset_Children

                        case diagReaderStates.DiagReset_Children:
                            // Children of one <DiagReset>; the Enum child is read inline, while
                            // Text and Comment go through their own states because they also carry
                            // an LcId attribute.
                            if (diagReader.NodeType == XmlNodeType.Element)
                            {
                                switch (diagReader.Name)
                                {
                                    case "Text":
                                        diagReaderState = diagReaderStates.DiagReset_Text;
                                        break;

                                    case "Enum":
                                        // Reads the integer content and moves past </Enum>.
                                        // Non-integer content throws, which ends the whole read
                                        // through the outer catch with a false result. A later
                                        // <Enum> in the same record overwrites the earlier one.
                                        diagResetEnum = diagReader.ReadElementContentAsInt();
                                        break;

                                    case "Comment":
                                        diagReaderState = diagReaderStates.DiagReset_Comment;
                                        break;

                                    default:
                                        diagReader.Skip();
                                        break;
                                }
                            }
                            else if (diagReader.NodeType == XmlNodeType.EndElement)
                            {
                                // Only the record's own end tag completes it; the reader stays on
                                // </DiagReset> while DiagReset_AddToList runs.
                                if (diagReader.Name == "DiagReset")
                                {
                                    diagReaderState = diagReaderStates.DiagReset_AddToList;
                                    break;
                                }
                                else
                                {
                                    // Some other end tag at this level is stepped over so the loop
                                    // keeps making progress.
                                    diagReader.Read();
                                    diagReader.MoveToContent();
                                }
                            }
                            else
                            {
                                diagReader.Read();
                                diagReader.MoveToContent();
                            }
                            break;
                        #endregion DiagReset_Children

                        // <<<< DiagReset_Text >>>>
                        #region DiagReset_Text

                        case diagReaderStates.DiagReset_Text:

                            // Initialize
                            diagVarToDefault_NameType();

                            // MoveToAttribute moves the reader onto the attribute node; when the
                            // attribute is missing, the reader stays on the element and
                            // diagNameTypeLcId stays null.
                            if (diagReader.AttributeCount > 0)
                            {
                                if (diagReader.MoveToAttribute("LcId"))
                                {
                                    diagNameTypeLcId = diagReader.Value;
                                }
                            }

                            // Needed after MoveToAttribute: on an attribute node MoveToContent
                            // returns to the owning element, which ReadElementContentAsString
                            // requires.
                            diagReader.MoveToContent();

                            // Returns the element's text and moves past its end tag, so
                            // DiagReset_Children next sees the following sibling. For <Text/> this
                            // is an empty string, which is still added.
                            diagNameTypeText = diagReader.ReadElementContentAsString();

                            // Created lazily, so a DiagReset without any <Text> stores null as its
                            // text list.
                            if (diagResetTextList == null)
                            {
                                diagResetTextList = new tNameType();
                            }

                            // A missing LcId is stored under key -1. A non-numeric LcId makes
                            // Convert.ToInt32 throw, and any exception from Add is also caught
                            // here; in both cases this one text is dropped without an error entry
                            // and parsing continues.
                            try
                            {
                                if (diagNameTypeLcId == null)
                                {
                                    diagResetTextList.Add(-1, diagNameTypeText);
                                }
                                else
                                {
                                    diagResetTextList.Add(Convert.ToInt32(diagNameTypeLcId), diagNameTypeText);
                                }
                            }
                            catch
                            {
                            }

                            // Back to the parent's child dispatch; the reader already sits after
                            // </Text>.
                            diagReaderState = diagReaderStates.DiagReset_Children;
                            break;
                        #endregion DiagReset_Text

                        // <<<< DiagReset_Comment >>>>
                        #region DiagReset_Comment

                        case diagReaderStates.DiagReset_Comment:
                            // Same steps as DiagReset_Text, but the text is stored in the comment
                            // list of the current DiagReset.
                            diagVarToDefault_NameType();

                            if (diagReader.AttributeCount > 0)
                            {
                                if (diagReader.MoveToAttribute("LcId"))
                                {
                                    diagNameTypeLcId = diagReader.Value;
                                }
                            }

                            diagReader.MoveToContent();

                            diagNameTypeText = diagReader.ReadElementContentAsString();

                            // Created lazily, so a DiagReset without a <Comment> child stores null
                            // here.
                            if (diagResetCommentList == null)
                            {
                                diagResetCommentList = new tNameType();
                            }

                            try
                            {
                                if (diagNameTypeLcId == null)
                                {
                                    diagResetCommentList.Add(-1, diagNameTypeText);
                                }
                                else
                                {
                                    diagResetCommentList.Add(Convert.ToInt32(diagNameTypeLcId), diagNameTypeText);
                                }
                            }
                            catch
                            {
                            }
                            diagReaderState = diagReaderStates.DiagReset_Children;
                            break;
                        #endregion DiagReset_Comment

                        // <<<< DiagReset_AddToList >>>>
                        #region DiagReset_AddToList

                        case diagReaderStates.DiagReset_AddToList:
                            // Add Diagnostic Reset to list
                            if (diagDiagResetList == null)
                            {
                                diagDiagResetList = new tEnumInfoType();
                            }
                            // Example: two DiagReset records without <Enum> both keep the default
                            // -1, so the second one fails this check and is reported instead of
                            // added.
                            if (diagDiagResetList.EnumIsUnique(diagResetEnum) == true)
                            {
                                diagDiagResetList.Add(diagResetEnum, diagResetTextList, diagResetCommentList);
                            }
                            else
                            {
                                // A duplicate is reported with its enum number, its text (or
                                // CommonText.TextUnknown when it has none) and an error code, but
                                // reading continues and the method can still return true.
                                errList.Add("DiagReset enum number shall be unique within one ENUM element: " + diagResetEnum.ToString());
                                errList.Add("DiagReset text: " + (diagResetTextList != null && diagResetTextList.TextCount > 0 ? diagResetTextList.Text() : CommonText.TextUnknown));
                                errList.Add(ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC15D");
                            }
                            // The reader is still on </DiagReset>; DiagMessages_Children steps
                            // past it.
                            diagReaderState = diagReaderStates.DiagMessages_Children;
                            break;
                        #endregion DiagReset_AddToList

                        // <<<< DiagReaction_Init >>>>
                        #region DiagReaction_Init

                        case diagReaderStates.DiagReaction_Init:
                            // Initialize
                            diagVarToDefault_DiagReaction();

                            // Check attributes
                            if (diagReader.AttributeCount > 0)
                            {
                                diagReader.MoveToContent();
                            }

                            // Check empty element
                            if (diagReader.IsEmptyElement)
                            {
                                diagReader.Read();
                                diagReader.MoveToContent();
                                diagReaderState = diagReaderStates.DiagMessages_Children;
                                break;
                            }
                            else
                            {
                                diagReader.Read();
                                diagReader.MoveToContent();

                                // As for DiagReset, an element holding only whitespace is not
                                // added and the reader stays on its end tag.
                                if (diagReader.NodeType == XmlNodeType.EndElement)
                                {
                                    diagReaderState = diagReaderStates.DiagMessages_Children;
                                    break;
                                }
                            }
                            diagReaderState = diagReaderStates.DiagReaction_Children;
                            break;
                        #endregion DiagReaction_Init

                        // <<<< DiagReaction_Children >>>>
                        #region DiagReaction_Children

                        case diagReaderStates.DiagReaction_Children:
                            if (diagReader.NodeType == XmlNodeType.Element)
                            {
                                switch (diagReader.Name)
                                {
                                    case "Text":
                                        diagReaderState = diagReaderStates.DiagReaction_Text;
                                        break;

                                    case "Enum":
                                        // Integer content; a malformed value aborts the whole read
                                        // through the outer catch.
                                        diagReactionEnum = diagReader.ReadElementContentAsInt();
                                        break;

                                    case "Comment":
                                        diagReaderState = diagReaderStates.DiagReaction_Comment;
                                        break;

                                    default:
                                        diagReader.Skip();
                                        break;
                                }
                            }
                            else if (diagReader.NodeType == XmlNodeType.EndElement)
                            {
                                if (diagReader.Name == "DiagReaction")
                                {
                                    // Reaching the record's own end tag hands over to
                                    // DiagReaction_AddToList with the reader still on that tag.
                                    diagReaderState = diagReaderStates.DiagReaction_AddToList;
                                    break;
                                }
                                else
                                {
                                    diagReader.Read();
                                    diagReader.MoveToContent();
                                }
                            }
                            else
                            {
                                diagReader.Read();
                                diagReader.MoveToContent();
                            }
                            break;
                        #endregion DiagReaction_Children

                        // <<<< DiagReaction_Text >>>>
                        #region DiagReaction_Text

                        case diagReaderStates.DiagReaction_Text:
                            // Initialize
                            diagVarToDefault_NameType();

                            if (diagReader.AttributeCount > 0)
                            {
                                if (diagReader.MoveToAttribute("LcId"))
                                {
                                    diagNameTypeLcId = diagReader.Value;
                                }
                            }

                            diagReader.MoveToContent();

                            diagNameTypeText = diagReader.ReadElementContentAsString();

                            // Text list of the current DiagReaction, created on first use; a
                            // missing LcId maps to key -1 as in the other text states.
                            if (diagReactionTextList == null)
                            {
                                diagReactionTextList = new tNameType();
                            }

                            try
                            {
                                if (diagNameTypeLcId == null)
                                {
                                    diagReactionTextList.Add(-1, diagNameTypeText);
                                }
                                else
                                {
                                    // A failed LcId conversion or Add is swallowed by the empty
                                    // catch below, dropping only this entry.
                                    diagReactionTextList.Add(Convert.ToInt32(diagNameTypeLcId), diagNameTypeText);
                                }
                            }
                            catch
                            {
                            }

                            diagReaderState = diagReaderStates.DiagReaction_Children;
                            break;
                        #endregion DiagReaction_Text

                        // <<<< DiagReaction_Comment >>>>
                        #region DiagReaction_Comment

                        case diagReaderStates.DiagReaction_Comment:
                            diagVarToDefault_NameType();

                            if (diagReader.AttributeCount > 0)
                            {
                                if (diagReader.MoveToAttribute("LcId"))
                                {
                                    diagNameTypeLcId = diagReader.Value;
                                }
                            }

                            diagReader.MoveToContent();

                            diagNameTypeText = diagReader.ReadElementContentAsString();

                            if (diagReactionCommentList == null)
                            {
                                diagReactionCommentList = new tNameType();
                            }

                            try
                            {
                                if (diagNameTypeLcId == null)
                                {
                                    diagReactionCommentList.Add(-1, diagNameTypeText);
                                }
                                else
                                {
                                    diagReactionCommentList.Add(Convert.ToInt32(diagNameTypeLcId), diagNameTypeText);
                                }
                            }
                            catch
                            {
                            }
                            diagReaderState = diagReaderStates.DiagReaction_Children;
                            break;
                        #endregion DiagReaction_Comment

                        // <<<< DiagReaction_AddToList >>>>
                        #region DiagReaction_AddToList

                        case diagReaderStates.DiagReaction_AddToList:
                            // Add Diagnostic Reaction to list
                            if (diagDiagReactionList == null)
                            {
                                diagDiagReactionList = new tEnumInfoType();
                            }
                            // Uniqueness is checked only within DiagReaction records; the same
                            // number may also appear among DiagReset or DiagType records.
                            if (diagDiagReactionList.EnumIsUnique(diagReactionEnum) == true)
                            {
                                diagDiagReactionList.Add(diagReactionEnum, diagReactionTextList, diagReactionCommentList);
                            }
                            else
                            {
                                // Non-fatal: the duplicate is skipped, the error lines are
                                // appended, and the same error code as for DiagReset duplicates is
                                // used.
                                errList.Add("DiagReaction enum number shall be unique within one ENUM element: " +
                                    diagReactionEnum.ToString());
                                errList.Add("DiagReaction text: " + (diagReactionTextList != null && diagReactionTextList.TextCount > 0 ? diagReactionTextList.Text() : CommonText.TextUnknown));
                                errList.Add(ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC15D");
                            }

                            // Returns to the root dispatch, which reads past </DiagReaction>.
                            diagReaderState = diagReaderStates.DiagMessages_Children;
                            break;
                        #endregion DiagReaction_AddToList

                        // <<<< DiagType_Init >>>>
                        #region DiagType_Init

                        case diagReaderStates.DiagType_Init:
                            // Initialize
                            diagVarToDefault_DiagType();

                            // Check attributes
                            if (diagReader.AttributeCount > 0)
                            {
                                diagReader.MoveToContent();
                            }

                            // Check empty element
                            if (diagReader.IsEmptyElement)
                            {
                                diagReader.Read();
                                diagReader.MoveToContent();
                                diagReaderState = diagReaderStates.DiagMessages_Children;
                                break;
                            }
                            else
                            {
                                diagReader.Read();
                                diagReader.MoveToContent();

                                if (diagReader.NodeType == XmlNodeType.EndElement)
                                {
                                    diagReaderState = diagReaderStates.DiagMessages_Children;
                                    break;
                                }
                            }
                            diagReaderState = diagReaderStates.DiagType_Children;
                            break;
                        #endregion DiagType_Init

                        // <<<< DiagType_Children >>>>
                        #region DiagType_Children

                        case diagReaderStates.DiagType_Children:
                            if (diagReader.NodeType == XmlNodeType.Element)
                            {
                                switch (diagReader.Name)
                                {
                                    case "Text":
                                        diagReaderState = diagReaderStates.DiagType_Text;
                                        break;

                                    case "Enum":
                                        // Enum of the current DiagType; stays -1 when the element
                                        // is missing.
                                        diagTypeEnum = diagReader.ReadElementContentAsInt();
                                        break;

                                    case "Comment":
                                        diagReaderState = diagReaderStates.DiagType_Comment;
                                        break;

                                    default:
                                        diagReader.Skip();
                                        break;
                                }
                            }
                            else if (diagReader.NodeType == XmlNodeType.EndElement)
                            {
                                if (diagReader.Name == "DiagType")
                                {
                                    // Completes the record only on its own end tag, as for the
                                    // other enum sections.
                                    diagReaderState = diagReaderStates.DiagType_AddToList;
                                    break;
                                }
                                else
                                {
                                    diagReader.Read();
                                    diagReader.MoveToContent();
                                }
                            }
                            else
                            {
                                diagReader.Read();
                                diagReader.MoveToContent();
                            }
                            break;
                        #endregion DiagType_Children

                        // <<<< DiagType_Text >>>>
                        #region DiagType_Text

                        case diagReaderStates.DiagType_Text:
                            // Initialize
                            diagVarToDefault_NameType();

                            if (diagReader.AttributeCount > 0)
                            {
                                if (diagReader.MoveToAttribute("LcId"))
                                {
                                    diagNameTypeLcId = diagReader.Value;
                                }
                            }

                            diagReader.MoveToContent();

                            diagNameTypeText = diagReader.ReadElementContentAsString();

                            if (diagTypeTextList == null)
                            {
                                diagTypeTextList = new tNameType();
                            }

                            try
                            {
                                if (diagNameTypeLcId == null)
                                {
                                    diagTypeTextList.Add(-1, diagNameTypeText);
                                }
                                else
                                {
                                    diagTypeTextList.Add(Convert.ToInt32(diagNameTypeLcId), diagNameTypeText);
                                }
                            }
                            catch
                            {
                            }

                            // The reader is past </Text>; control returns to the DiagType child
                            // dispatch.
                            diagReaderState = diagReaderStates.DiagType_Children;
                            break;
                        #endregion DiagType_Text

                        // <<<< DiagType_Comment >>>>
                        #region DiagType_Comment

                        case diagReaderStates.DiagType_Comment:
                            diagVarToDefault_NameType();

                            if (diagReader.AttributeCount > 0)
                            {
                                if (diagReader.MoveToAttribute("LcId"))
                                {
                                    diagNameTypeLcId = diagReader.Value;
                                }
                            }

                            diagReader.MoveToContent();

                            diagNameTypeText = diagReader.ReadElementContentAsString();

                            if (diagTypeCommentList == null)
                            {
                                diagTypeCommentList = new tNameType();
                            }

                            try
                            {
                                if (diagNameTypeLcId == null)
                                {
                                    diagTypeCommentList.Add(-1, diagNameTypeText);
                                }
                                else
                                {
                                    diagTypeCommentList.Add(Convert.ToInt32(diagNameTypeLcId), diagNameTypeText);
                                }
                            }
                            catch
                            {
                            }
                            diagReaderState = diagReaderStates.DiagType_Children;
                            break;
                        #endregion DiagType_Comment

                        // <<<< DiagType_AddToList >>>>
                        #region DiagType_AddToList

                        case diagReaderStates.DiagType_AddToList:
                            // Add Diagnostic Type to list
                            if (diagDiagTypeList == null)
                            {
                                diagDiagTypeList = new tEnumInfoType();
                            }
                            // The enum number is the key later used by FindDiagType, so it is kept
                            // unique within DiagType records.
                            if (diagDiagTypeList.EnumIsUnique(diagTypeEnum) == true)
                            {
                                diagDiagTypeList.Add(diagTypeEnum, diagTypeTextList, diagTypeCommentList);
                            }
                            else
                            {
                                errList.Add("DiagType enum number shall be unique within one ENUM element: " +
                                    diagTypeEnum.ToString());
                                // Uses the stored text list only when it has at least one text,
                                // otherwise the placeholder text.
                                errList.Add("DiagType text: " + (diagTypeTextList != null && diagTypeTextList.TextCount > 0 ? diagTypeTextList.Text() : CommonText.TextUnknown));
                                errList.Add(ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC15D");
                            }

                            diagReaderState = diagReaderStates.DiagMessages_Children;
                            break;
                        #endregion DiagType_AddToList

                        // <<<< DiagMessage_Init >>>>
                        #region DiagMessage_Init

                        case diagReaderStates.DiagMessage_Init:
                            // Initialize
                            diagVarToDefault_DiagMessage();

                            // Check attributes
                            if (diagReader.AttributeCount > 0)
                            {
                                diagReader.MoveToContent();
                            }

                            // Check empty element
                            if (diagReader.IsEmptyElement)
                            {
                                diagReader.Read();
                                diagReader.MoveToContent();
                                diagReaderState = diagReaderStates.DiagMessages_Children;
                                break;
                            }
                            else
                            {
                                diagReader.Read();
                                diagReader.MoveToContent();

                                if (diagReader.NodeType == XmlNodeType.EndElement)
                                {
                                    diagReaderState = diagReaderStates.DiagMessages_Children;
                                    break;
                                }
                            }
                            diagReaderState = diagReaderStates.DiagMessage_Children;
                            break;
                        #endregion DiagMessage_Init

                        // <<<< DiagMessage_Children >>>>
                        #region DiagMessage_Children

                        case diagReaderStates.DiagMessage_Children:
                            if (diagReader.NodeType == XmlNodeType.Element)
                            {
                                switch (diagReader.Name)
                                {
                                    case "TextId":
                                        // TextId is parsed inline as decimal or hexadecimal text;
                                        // an unparsable value throws out of HexDecValueToUint and
                                        // ends the whole read through the outer catch, not just
                                        // this message.
                                        diagTextId = HexDecValueToUint(
                                             diagReader.ReadElementContentAsString());
                                        break;

                                    case "MessageText":
                                        diagReaderState = diagReaderStates.DiagMessage_MessageText;
                                        break;

                                    case "Description":
                                        diagReaderState = diagReaderStates.DiagMessage_Description;
                                        break;

                                    // Flags and CauseRemedy are containers with children of their
                                    // own, so they get an _Init/_Children pair instead of a single
                                    // leaf state.
                                    case "Flags":
                                        diagReaderState = diagReaderStates.DiagMessage_Flags_Init;
                                        break;

                                    // Each <CauseRemedy> adds one group to the message; several of
                                    // them build up diagCauseRemedyList in order.
                                    case "CauseRemedy":
                                        diagReaderState = diagReaderStates.DiagMessage_CauseRemedy_Init;
                                        break;

                                    case "Info":
                                        diagReaderState = diagReaderStates.DiagMessage_Info;
                                        break;

                                    case "Hint":
                                        diagReaderState = diagReaderStates.DiagMessage_Hint;
                                        break;

                                    case "URL":
                                        diagReaderState = diagReaderStates.DiagMessage_URL;
                                        break;
                                    default:
                                        // Unknown children of <DiagMessage> are skipped with their
                                        // whole subtree.
                                        diagReader.Skip();
                                        break;
                                }
                            }
                            else if (diagReader.NodeType == XmlNodeType.EndElement)
                            {
                                // The message is stored only when its own end tag is reached, with
                                // the reader still on that tag.
                                if (diagReader.Name == "DiagMessage")
                                {
                                    diagReaderState = diagReaderStates.DiagMessage_AddToList;
                                    break;
                                }
                                else
                                {
                                    // Any other end tag reaching this level is stepped over.
                                    diagReader.Read();
                                    diagReader.MoveToContent();
                                }
                            }
                            else
                            {
                                diagReader.Read();
                                diagReader.MoveToContent();
                            }
                            break;
                        #endregion DiagMessage_Children

                        // <<<< DiagMessage_TextId >>>>
                        #region DiagMessage_TextId

                        case diagReaderStates.DiagMessage_TextId:
                            // Parses a TextId and recovers from a bad value by abandoning the
                            // current message instead of failing the whole read.
                            try
                            {
                                diagTextId = HexDecValueToUint(
                                     diagReader.ReadElementContentAsString());
                                diagReaderState = diagReaderStates.DiagMessage_Children;
                            }
                            catch
                            {
                                try
                                {
                                    // On failure the rest of the element is skipped and the reader
                                    // jumps to the next <DiagMessage> start tag, where the root
                                    // dispatch begins a new record without storing the current
                                    // one.
                                    diagReader.Skip();
                                    diagReader.ReadToFollowing("DiagMessage");
                                    diagReaderState = diagReaderStates.DiagMessages_Children;
                                }
                                catch (Exception mex)
                                {
                                    // If even that recovery throws, only the exception message is
                                    // shown, and the state is not changed.
                                    VELRETORMessageBox.Show(mex.Message);
                                }
                            }
                            break;

                        #endregion DiagMessage_TextId

                        // <<<< DiagMessage_MessageText >>>>
                        #region DiagMessage_MessageText

                        case diagReaderStates.DiagMessage_MessageText:
                            // Initialize
                            diagVarToDefault_NameType();

                            // Same LcId handling as the other text states: the attribute is
                            // optional and a missing one maps to key -1.
                            if (diagReader.AttributeCount > 0)
                            {
                                if (diagReader.MoveToAttribute("LcId"))
                                {
                                    diagNameTypeLcId = diagReader.Value;
                                }
                            }

                            diagReader.MoveToContent();

                            diagNameTypeText = diagReader.ReadElementContentAsString();

                            if (diagMessageTextList == null)
                            {
                                diagMessageTextList = new tNameType();
                            }

                            try
                            {
                                if (diagNameTypeLcId == null)
                                {
                                    diagMessageTextList.Add(-1, diagNameTypeText);
                                }
                                else
                                {
                                    // Several <MessageText> elements with different LcId values
                                    // build one localized list for this message.
                                    diagMessageTextList.Add(Convert.ToInt32(diagNameTypeLcId), diagNameTypeText);
                                }
                            }
                            catch
                            {
                            }

                            diagReaderState = diagReaderStates.DiagMessage_Children;
                            break;

                        #endregion DiagMessage_MessageText 

                        // <<<< DiagMessage_Description >>>>
                        #region DiagMessage_Description

                        case diagReaderStates.DiagMessage_Description:
                            // Initialize
                            diagVarToDefault_NameType();

                            if (diagReader.AttributeCount > 0)
                            {
                                if (diagReader.MoveToAttribute("LcId"))
                                {
                                    diagNameTypeLcId = diagReader.Value;
                                }
                            }

                            diagReader.MoveToContent();

                            diagNameTypeText = diagReader.ReadElementContentAsString();

                            if (diagDescriptionList == null)
                            {
                                diagDescriptionList = new tNameType();
                            }

                            try
                            {
                                if (diagNameTypeLcId == null)
                                {
                                    diagDescriptionList.Add(-1, diagNameTypeText);
                                }
                                else
                                {
                                    diagDescriptionList.Add(Convert.ToInt32(diagNameTypeLcId), diagNameTypeText);
                                }
                            }
                            catch
                            {
                            }

                            // Description text is stored in its own list, then control returns to
                            // the message's child dispatch.
                            diagReaderState = diagReaderStates.DiagMessage_Children;
                            break;

                        #endregion DiagMessage_Description

                        // <<<< DiagMessage_Flags_Init >>>>
                        #region DiagMessage_Flags_Init

                        case diagReaderStates.DiagMessage_Flags_Init:
                            // Check attributes
                            if (diagReader.AttributeCount > 0)
                            {
                                // The reader is already on <Flags>, so MoveToContent leaves it
                                // there; attributes of <Flags> are not used.
                                diagReader.MoveToContent();
                            }

                            // Check empty element
                            if (diagReader.IsEmptyElement)
                            {
                                // No reset happens here: flag values were set to their defaults at
                                // DiagMessage_Init, so an empty <Flags/> keeps them, and a second
                                // <Flags> element overwrites only the flags it contains.
                                diagReader.Read();
                                diagReader.MoveToContent();
                                diagReaderState = diagReaderStates.DiagMessage_Children;
                                break;
                            }
                            else
                            {
                                diagReader.Read();
                                diagReader.MoveToContent();

                                // Whitespace-only <Flags> returns straight to the message; the
                                // reader stays on </Flags>, which DiagMessage_Children steps past.
                                if (diagReader.NodeType == XmlNodeType.EndElement)
                                {
                                    diagReaderState = diagReaderStates.DiagMessage_Children;
                                    break;
                                }
                            }
                            diagReaderState = diagReaderStates.DiagMessage_Flags_Children;
                            break;
                        #endregion DiagMessage_Flags_Init

                        // <<<< DiagMessage_Flags_Children >>>>
                        #region DiagMessage_Flags_Children

                        case diagReaderStates.DiagMessage_Flags_Children:
                            if (diagReader.NodeType == XmlNodeType.Element)
                            {
                                switch (diagReader.Name)
                                {
                                    case "DiagClass":
                                        // DiagClass is kept as raw text; a missing element leaves
                                        // it null.
                                        diagFlagDiagClass = diagReader.ReadElementContentAsString();
                                        break;

                                    case "DiagReset":
                                        // Inside <Flags> the names DiagReset, DiagReaction and
                                        // DiagType are integer references, not new records,
                                        // because dispatch depends on the current state;
                                        // non-integer content aborts the read through the outer
                                        // catch.
                                        diagFlagDiagReset = diagReader.ReadElementContentAsInt();
                                        break;

                                    case "DiagReaction":
                                        diagFlagDiagReaction = diagReader.ReadElementContentAsInt();
                                        break;

                                    case "DiagType":
                                        diagFlagDiagType = diagReader.ReadElementContentAsInt();
                                        break;

                                    default:
                                        diagReader.Skip();
                                        break;
                                }
                            }
                            else if (diagReader.NodeType == XmlNodeType.EndElement)
                            {
                                // On </Flags> control returns to the message while the reader is
                                // still on that end tag, which DiagMessage_Children reads past.
                                if (diagReader.Name == "Flags")
                                {
                                    diagReaderState = diagReaderStates.DiagMessage_Children;
                                    break;
                                }
                                else
                                {
                                    diagReader.Read();
                                    diagReader.MoveToContent();
                                }
                            }
                            else
                            {
                                diagReader.Read();
                                diagReader.MoveToContent();
                            }
                            break;
                        #endregion DiagMessage_Flags_Children

                        // <<<< DiagMessage_CauseRemedy_Init >>>>
                        #region DiagMessage_CauseRemedy_Init

                        case diagReaderStates.DiagMessage_CauseRemedy_Init:
                            // Check attributes
                            diagVarToDefault_CauseRemedy();

                            // Reset happens first, so values from the previous CauseRemedy group
                            // never leak into this one.
                            if (diagReader.AttributeCount > 0)
                            {
                                // Idx is stored as the raw attribute string and is null when
                                // absent; no numeric conversion is done.
                                if (diagReader.MoveToAttribute("Idx"))
                                {
                                    diagCauseIdx = diagReader.Value;
                                }
                                // Explicitly returns from the attribute to the element so that
                                // IsEmptyElement and Read below act on <CauseRemedy>.
                                diagReader.MoveToElement();
                            }

                            // Check empty element
                            if (diagReader.IsEmptyElement)
                            {
                                // An empty <CauseRemedy/> is not stored as a group, because
                                // CauseRemedy_AddToList is bypassed.
                                diagReader.Read();
                                diagReader.MoveToContent();
                                diagReaderState = diagReaderStates.DiagMessage_Children;
                                break;
                            }
                            else
                            {
                                diagReader.Read();
                                diagReader.MoveToContent();

                                // Whitespace-only content is likewise dropped, with the reader
                                // left on </CauseRemedy>.
                                if (diagReader.NodeType == XmlNodeType.EndElement)
                                {
                                    diagReaderState = diagReaderStates.DiagMessage_Children;
                                    break;
                                }
                            }
                            // From here Cause and Remedy children are collected until
                            // </CauseRemedy>.
                            diagReaderState = diagReaderStates.DiagMessage_CauseRemedy_Children;
                            break;
                        #endregion DiagMessage_CauseRemedy_Init

                        // <<<< DiagMessage_CauseRemedy_Children >>>>
                        #region DiagMessage_CauseRemedy_Children

                        case diagReaderStates.DiagMessage_CauseRemedy_Children:
                            if (diagReader.NodeType == XmlNodeType.Element)
                            {
                                switch (diagReader.Name)
                                {
                                    // Several Cause or Remedy elements, for example one per LcId,
                                    // collect into the same two lists of this group.
                                    case "Cause":
                                        diagReaderState = diagReaderStates.DiagMessage_CauseRemedy_Cause;
                                        break;

                                    case "Remedy":
                                        diagReaderState = diagReaderStates.DiagMessage_CauseRemedy_Remedy;
                                        break;

                                    default:
                                        diagReader.Skip();
                                        break;
                                }
                            }
                            else if (diagReader.NodeType == XmlNodeType.EndElement)
                            {
                                // The group is stored when its own end tag is reached.
                                if (diagReader.Name == "CauseRemedy")
                                {
                                    diagReaderState = diagReaderStates.DiagMessage_CauseRemedy_AddToList;
                                    break;
                                }
                                else
                                {
                                    diagReader.Read();
                                    diagReader.MoveToContent();
                                }
                            }
                            else
                            {
                                diagReader.Read();
                                diagReader.MoveToContent();
                            }
                            break;
                        #endregion DiagMessage_CauseRemedy_Children

                        // <<<< DiagMessage_CauseRemedy_Cause >>>>
                        #region DiagMessage_CauseRemedy_Cause

                        case diagReaderStates.DiagMessage_CauseRemedy_Cause:
                            // Initialize
                            diagVarToDefault_NameType();

                            if (diagReader.AttributeCount > 0)
                            {
                                if (diagReader.MoveToAttribute("LcId"))
                                {
                                    diagNameTypeLcId = diagReader.Value;
                                }
                            }

                            diagReader.MoveToContent();

                            diagNameTypeText = diagReader.ReadElementContentAsString();

                            // The Cause list is created on the first <Cause>, so a group without
                            // causes stores null.
                            if (diagCauseList == null)
                            {
                                diagCauseList = new tNameType();
                            }

                            try
                            {
                                if (diagNameTypeLcId == null)
                                {
                                    diagCauseList.Add(-1, diagNameTypeText);
                                }
                                else
                                {
                                    // A bad LcId or a failing Add is swallowed, so this one cause
                                    // text is lost without an error entry.
                                    diagCauseList.Add(Convert.ToInt32(diagNameTypeLcId), diagNameTypeText);
                                }
                            }
                            catch
                            {
                            }

                            diagReaderState = diagReaderStates.DiagMessage_CauseRemedy_Children;
                            break;
                        #endregion DiagMessage_CauseRemedy_Cause

                        // <<<< DiagMessage_CauseRemedy_Remedy >>>>
                        #region DiagMessage_CauseRemedy_Remedy

                        case diagReaderStates.DiagMessage_CauseRemedy_Remedy:
                            // Initialize
                            diagVarToDefault_NameType();

                            if (diagReader.AttributeCount > 0)
                            {
                                if (diagReader.MoveToAttribute("LcId"))
                                {
                                    diagNameTypeLcId = diagReader.Value;
                                }
                            }

                            diagReader.MoveToContent();

                            diagNameTypeText = diagReader.ReadElementContentAsString();

                            if (diagRemedyList == null)
                            {
                                diagRemedyList = new tNameType();
                            }

                            try
                            {
                                if (diagNameTypeLcId == null)
                                {
                                    diagRemedyList.Add(-1, diagNameTypeText);
                                }
                                else
                                {
                                    diagRemedyList.Add(Convert.ToInt32(diagNameTypeLcId), diagNameTypeText);
                                }
                            }
                            catch
                            {
                            }

                            diagReaderState = diagReaderStates.DiagMessage_CauseRemedy_Children;
                            break;

                        #endregion DiagMessage_CauseRemedy_Remedy

                        // <<<< DiagMessage_CauseRemedy_AddToList >>>>
                        #region DiagMessage_CauseRemedy_AddToList

                        case diagReaderStates.DiagMessage_CauseRemedy_AddToList:
                            // Packs the three per-group fields into one record. The references are
                            // handed over, and the next reset sets the fields to null rather than
                            // clearing the lists, so each stored group keeps its own lists.
                            tCauseRemedy tcr = new tCauseRemedy();

                            tcr.causeIndex = diagCauseIdx;
                            tcr.Causes = diagCauseList;
                            tcr.Remendies = diagRemedyList;

                            // The group list exists only after a message's first non-empty
                            // CauseRemedy; a message without any keeps null.
                            if (diagCauseRemedyList == null)
                            {
                                diagCauseRemedyList = new List<tCauseRemedy>();
                            }
                            diagCauseRemedyList.Add(tcr);

                            // The reader is still on </CauseRemedy>; DiagMessage_Children reads
                            // past it.
                            diagReaderState = diagReaderStates.DiagMessage_Children;
                            break;
                        #endregion DiagMessage_CauseRemedy_AddToList

                        // <<<< DiagMessage_Info >>>>
                        #region DiagMessage_Info

                        case diagReaderStates.DiagMessage_Info:
                            // Initialize
                            diagVarToDefault_NameType();

                            if (diagReader.AttributeCount > 0)
                            {
                                if (diagReader.MoveToAttribute("LcId"))
                                {
                                    diagNameTypeLcId = diagReader.Value;
                                }
                            }

                            diagReader.MoveToContent();

                            // Reads the Info text and moves past its end tag before the entry is
                            // added to the message's Info list.
                            diagNameTypeText = diagReader.ReadElementContentAsString();

                            if (diagInfoList == null)
                            {
                                diagInfoList = new tNameType();
                            }

                            try
                            {
                                if (diagNameTypeLcId == null)
                                {
                                    diagInfoList.Add(-1, diagNameTypeText);
                                }
                                else
                                {
                                    diagInfoList.Add(Convert.ToInt32(diagNameTypeLcId), diagNameTypeText);
                                }
                            }
                            catch
                            {
                            }

                            diagReaderState = diagReaderStates.DiagMessage_Children;
                            break;

                        #endregion DiagMessage_Info

                        // <<<< DiagMessage_Hint >>>>
                        #region DiagMessage_Hint

                        case diagReaderStates.DiagMessage_Hint:
                            // Initialize
                            diagVarToDefault_NameType();

                            if (diagReader.AttributeCount > 0)
                            {
                                if (diagReader.MoveToAttribute("LcId"))
                                {
                                    diagNameTypeLcId = diagReader.Value;
                                }
                            }

                            diagReader.MoveToContent();

                            // Same LcId and text handling as Info, stored in the Hint list.
                            diagNameTypeText = diagReader.ReadElementContentAsString();

                            if (diagHintList == null)
                            {
                                diagHintList = new tNameType();
                            }

                            try
                            {
                                if (diagNameTypeLcId == null)
                                {
                                    diagHintList.Add(-1, diagNameTypeText);
                                }
                                else
                                {
                                    diagHintList.Add(Convert.ToInt32(diagNameTypeLcId), diagNameTypeText);
                                }
                            }
                            catch
                            {
                            }

                            diagReaderState = diagReaderStates.DiagMessage_Children;
                            break;

                        #endregion DiagMessage_Hint

                        // <<<< DiagMessage_URL >>>>
                        #region DiagMessage_URL

                        case diagReaderStates.DiagMessage_URL:
                            // Initialize
                            diagVarToDefault_NameType();

                            if (diagReader.AttributeCount > 0)
                            {
                                if (diagReader.MoveToAttribute("LcId"))
                                {
                                    diagNameTypeLcId = diagReader.Value;
                                }
                            }

                            diagReader.MoveToContent();

                            // The URL content is kept as plain text, with the same LcId handling
                            // as the other texts.
                            diagNameTypeText = diagReader.ReadElementContentAsString();

                            if (diagURLList == null)
                            {
                                diagURLList = new tNameType();
                            }

                            try
                            {
                                if (diagNameTypeLcId == null)
                                {
                                    diagURLList.Add(-1, diagNameTypeText);
                                }
                                else
                                {
                                    diagURLList.Add(Convert.ToInt32(diagNameTypeLcId), diagNameTypeText);
                                }
                            }
                            catch
                            {
                            }

                            diagReaderState = diagReaderStates.DiagMessage_Children;
                            break;
                        #endregion DiagMessage_URL

                        // <<<< DiagMessage_AddToList >>>>
                        #region DiagMessage_AddToList

                        case diagReaderStates.DiagMessage_AddToList:
                            // Builds the finished message from the per-message fields; any element
                            // that was never seen reaches the record as null, -1 or a TextId of 0.
                            tDiagMessage tdm = new tDiagMessage();

                            tdm.TextId = diagTextId;
                            // Collections are handed over by reference;
                            // diagVarToDefault_DiagMessage later replaces the fields with null, so
                            // this record keeps its own lists.
                            tdm.MessageText = diagMessageTextList;
                            tdm.Description = diagDescriptionList;
                            tdm.FlagDiagClass = diagFlagDiagClass;
                            tdm.FlagDiagReset = diagFlagDiagReset;
                            tdm.FlagDiagReaction = diagFlagDiagReaction;
                            tdm.FlagDiagType = diagFlagDiagType;
                            // Null when the message had no non-empty CauseRemedy group.
                            tdm.CauseRemedy = diagCauseRemedyList;
                            tdm.Info = diagInfoList;
                            tdm.Hint = diagHintList;
                            tdm.URL = diagURLList;

                            if (diagDiagMessageList == null)
                            {
                                diagDiagMessageList = new List<tDiagMessage>();
                            }
                            // Messages are stored in document order with no uniqueness check on
                            // TextId, so FindErrorMessage returns the first of any duplicates.
                            diagDiagMessageList.Add(tdm);
                            diagReaderState = diagReaderStates.DiagMessages_Children;
                            break;
                        #endregion DiagMessage_AddToList

                        // <<<< DiagMessages_ReadComplete >>>>
                        #region DiagMessages_ReadComplete

                        case diagReaderStates.DiagMessages_ReadComplete:
                            // Reached only from </DiagMessages> or from an empty root; it
                            // assembles the result from the four collections, any of which may be
                            // null.
                            tDiagnosticMessages diagMessages = new tDiagnosticMessages();

                            // Add enum list members to DiagMessages
                            diagMessages.diagResets = diagDiagResetList;
                            // The result takes the same collection instances the reader built.
                            diagMessages.diagReactions = diagDiagReactionList;
                            diagMessages.diagTypes = diagDiagTypeList;
                            diagMessages.diagMessages = diagDiagMessageList;

                            // Success also returns any non-fatal errors collected during the read,
                            // such as duplicate enums.
                            oDiagMessages = diagMessages;
                            oErrList = errList;
                            continuousRead = false;
                            // Returning here stops the loop, leaving the reader on
                            // </DiagMessages>, or on the node after an empty root.
                            return true;
                        #endregion DiagMessages_ReadComplete

                        // <<<< DiagMessages_Idle >>>>
                        #region DiagMessages_Idle

                        case diagReaderStates.DiagMessages_Idle:
                            break;
                        #endregion DiagMessages_Idle

                        default:
                            // Internal error - Shouldn't happen
                            diagReader.Skip();
                            break;
                    }
                }
            }
            catch (Exception mex)
            {
                // Any exception thrown while reading, whether malformed XML, a non-integer Enum or
                // flag, or an unparsable TextId, ends the read with no result and these three
                // error lines.
                errList.Add("Error occured during xml Diagnostic reading!");
                errList.Add("Exception: " + mex.Message);
                errList.Add(ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC15A");

                oDiagMessages = null;
                oErrList = errList;
                return false;
            }
            // The loop only stops through the returns above, because each place that clears
            // continuousRead returns at once; this keeps every path assigning both out parameters.
            oDiagMessages = null;
            oErrList = errList;
            return false;
        }

        /// <summary>
        /// Returns the first message whose TextId equals iErrCode, or null when the result, its
        /// message list or a match is missing.
        /// </summary>
        public static tDiagMessage FindErrorMessage(tDiagnosticMessages iDiagMessages, int iErrCode)
        {
            if (iDiagMessages != null && iDiagMessages.diagMessages != null)
            {
                // TextId is uint and iErrCode is int, so both are widened to long before
                // comparing; a negative code never matches, while 49500 matches a TextId read from
                // "49500".
                tDiagMessage tdmsg = iDiagMessages.diagMessages.Find(
                    tD => { return tD.TextId == iErrCode; });

                if (tdmsg != null)
                {
                    return tdmsg;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the text of the DiagType with enum number iDiagCode, or an empty string when the
        /// result, its type list or that entry is missing.
        /// </summary>
        public static string FindDiagType(tDiagnosticMessages iDiagMessages, int iDiagCode)
        {
            if (iDiagMessages != null)
            {
                if (iDiagMessages.diagTypes != null)
                {
                    // Get is called a second time to produce the text after the null check.
                    return iDiagMessages.diagTypes.Get(iDiagCode) != null ? iDiagMessages.diagTypes.Get(iDiagCode).Text() : "";
                }
                else
                {
                    return "";
                }
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Same lookup as FindDiagType, using the DiagReaction collection.
        /// </summary>
        public static string FindDiagReaction(tDiagnosticMessages iDiagMessages, int iDiagReaction)
        {
            if (iDiagMessages != null)
            {
                if (iDiagMessages.diagReactions != null)
                {
                    return iDiagMessages.diagReactions.Get(iDiagReaction) != null ? iDiagMessages.diagReactions.Get(iDiagReaction).Text() : "";
                }
                else
                {
                    return "";
                }
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// Same lookup as FindDiagType, using the DiagReset collection.
        /// </summary>
        public static string FindDiagReset(tDiagnosticMessages iDiagMessages, int iDiagReset)
        {
            if (iDiagMessages != null)
            {
                if (iDiagMessages.diagResets != null)
                {
                    return iDiagMessages.diagResets.Get(iDiagReset) != null ? iDiagMessages.diagResets.Get(iDiagReset).Text() : "";
                }
                else
                {
                    return "";
                }
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Converts TextId text to a number. Text with no '#' is parsed as decimal, so "42" gives
        /// 42. Text containing '#' anywhere loses its first two characters and the rest is parsed
        /// as base 16, so a value whose remainder is "1A" gives 26. A null argument, non-numeric
        /// text or a value out of the uint range throws.
        /// </summary>
        private uint HexDecValueToUint(string HexDecValueString)
        {
            // Only the presence of '#' is tested, not its position; the hexadecimal branch always
            // drops exactly two leading characters.
            if (HexDecValueString.IndexOf("#") < 0)
            {
                // Decimal value
                return Convert.ToUInt32(HexDecValueString);
            }
            else
            {
                // Hexadecimal value
                return Convert.ToUInt32(HexDecValueString.Substring(2), 16);
            }
        }

        /// <summary>
        /// Sets both outputs to null and reads nothing from iDiagMessages.
        /// </summary>
        private static void CollectAllMsgLcId(tDiagnosticMessages iDiagMessages, out List<string> lcidString, out List<int> lcidCodes)
        {
            lcidString = null;
            lcidCodes = null;
        }

        #region diagReaderLocalVariables
        /// <summary>
        /// Called at DiagMessages_Init so each read starts with no result collections; records from
        /// an earlier read are not reused.
        /// </summary>
        private void diagVarToDefault_All()
        {
            diagDiagResetList = null;
            diagDiagReactionList = null;
            diagDiagTypeList = null;
            diagDiagMessageList = null;
        }

        /// <summary>
        /// Cleared at the start of every text leaf state, so a missing LcId is seen as null (key
        /// -1) instead of repeating the previous element's LcId.
        /// </summary>
        private void diagVarToDefault_NameType()
        {
            diagNameTypeLcId = null;
            diagNameTypeText = null;
        }

        /// <summary>
        /// -1 marks "no &lt;Enum&gt; seen"; because of the uniqueness check only one record per
        /// section can keep that value.
        /// </summary>
        private void diagVarToDefault_DiagReset()
        {
            diagResetEnum = -1;
            diagResetTextList = null;
            diagResetCommentList = null;
        }

        private void diagVarToDefault_DiagReaction()
        {
            diagReactionEnum = -1;
            diagReactionTextList = null;
            diagReactionCommentList = null;
        }

        private void diagVarToDefault_DiagType()
        {
            diagTypeEnum = -1;
            diagTypeTextList = null;
            diagTypeCommentList = null;
        }

        /// <summary>
        /// Called at each &lt;DiagMessage&gt; start; the flags become -1 and TextId 0 when their
        /// elements are missing.
        /// </summary>
        private void diagVarToDefault_DiagMessage()
        {
            diagTextId = 0;
            diagMessageTextList = null;
            diagDescriptionList = null;
            diagFlagDiagClass = null;
            diagFlagDiagReset = -1;
            diagFlagDiagReaction = -1;
            diagFlagDiagType = -1;
            diagCauseRemedyList = null;
            diagInfoList = null;
            diagHintList = null;
            diagURLList = null;
        }

        /// <summary>
        /// Called at each &lt;CauseRemedy&gt; start, so every group begins with no index and no
        /// texts.
        /// </summary>
        private void diagVarToDefault_CauseRemedy()
        {
            diagCauseIdx = null;
            diagCauseList = null;
            diagRemedyList = null;
        }
        #endregion diagReaderLocalVariables
    }
}
