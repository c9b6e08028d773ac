/*
 * Holds multilingual text and the diagnostic data built from it. tNameType keeps parallel lists of
 * LCIDs and strings and picks one string by language. tEnumInfoType maps integer ids to a text and
 * a comment, each stored as a tNameType. The remaining classes are plain field holders for
 * diagnostic messages made of these types.
 */
using System;
using System.Collections.Generic;

namespace JALDERIO
{
	public class tEnumInfoType
	{
		/// <summary>
		/// Both lists share the same keys, and every Add inserts into both. SortedList.Add throws
		/// on a key already present, so for a duplicate id the first insert throws and the comment
		/// list is left untouched.
		/// </summary>
		private SortedList<int, tNameType> enumElement;
		private SortedList<int, tNameType> enumComment;

		public tEnumInfoType()
		{
			enumElement = new SortedList<int, tNameType>();
			enumComment = new SortedList<int, tNameType>();
		}

		public void Add(int eId, string eText, string eComment)
		{
			tNameType tmpNameType = new tNameType();
			// Plain strings are stored under LCID -1, and Text() returns a lone entry whatever its
			// LCID.
			tmpNameType.Add(-1, eText);
			enumElement.Add(eId, tmpNameType);

			tmpNameType = new tNameType();
			tmpNameType.Add(-1, eComment);
			enumComment.Add(eId, tmpNameType);
		}


		public void Add(int eId, tNameType eText)
		{
			enumElement.Add(eId, eText);
			enumComment.Add(eId, null);
		}


		public void Add(int eId, tNameType eText, tNameType eComment)
		{
			enumElement.Add(eId, eText);
			enumComment.Add(eId, eComment);
		}


		public tNameType Get(int eId)
		{

			if (enumElement.ContainsKey(eId))
			{
				return enumElement[eId];
			}
			else
			{
				return null;
			}
		}


		/// <summary>
		/// Returns null for both text and comment when the id is unknown. A null comment entry,
		/// stored by the two-argument Add, gives a null comment.
		/// </summary>
		public string Get(int eId, out string eComment)
		{
			if (enumElement.ContainsKey(eId))
			{
				if (enumComment[eId] != null)
				{
					eComment = enumComment[eId].Text();
				}
				else
				{
					eComment = null;
				}

				if (enumElement[eId] != null)
					return enumElement[eId].Text();
				else
					return null;
			}
			else
			{
				eComment = null;
				return null;
			}
		}


		public List<tNameType> getEnumTexts
		{
			// Copies the values into a new list in ascending id order; the tNameType objects
			// themselves are shared with this instance.
			get { return new List<tNameType>(enumElement.Values); }
		}


		public List<tNameType> getCommentTexts
		{
			get { return new List<tNameType>(enumComment.Values); }
		}


		/// <summary>
		/// Lets callers check an id before Add, which would otherwise throw on a duplicate.
		/// </summary>
		public bool EnumIsUnique(int eId)
		{
			if (enumElement == null)
				return true;

			return !(enumElement.ContainsKey(eId));
		}
	}

	public class tNameType
	{
		/// <summary>
		/// LcId[i] is the language of Name[i], and every Add appends to both so the indexes stay
		/// aligned.
		/// </summary>
		private List<int> LcId;
		private List<string> Name;

		public tNameType()
		{
			LcId = new List<int>();
			Name = new List<string>();
		}

		public tNameType Clone()
		{
			tNameType tmpNC;

			tmpNC = new tNameType();
			foreach (int tmpInt in this.LcId)
			{
				tmpNC.LcId.Add(tmpInt);
			}

			foreach (string tmpStr in this.Name)
			{
				tmpNC.Name.Add(tmpStr);
			}

			return tmpNC;
		}

		/// <summary>
		/// Builds a new object from the array without touching this one. Entries whose LcId does
		/// not parse as a base-10 integer are skipped, and because LcId is added before Name, a
		/// skipped entry leaves both lists unchanged.
		/// </summary>
		public tNameType Converter(NameType[] iNameTypeArray)
		{
			tNameType retType = new tNameType();
			foreach (NameType iName in iNameTypeArray)
			{
				try
				{
					retType.LcId.Add(Convert.ToInt32(iName.LcId, 10));
					retType.Name.Add(iName.Value);
				}
				catch
				{
				}
			}
			return retType;
		}
		public void Add(string s)
		{
			LcId.Add(-1);
			Name.Add(s);
		}

		public void Add(int lcid, string s)
		{
			LcId.Add(lcid);
			Name.Add(s);
		}

		public void Add(string lcid, string s)
		{
			try
			{
				LcId.Add(Convert.ToInt32(lcid));
				Name.Add(s);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Returns null when the lcid is missing instead of falling back to another language as
		/// Text(int) does.
		/// </summary>
		public string TextLcId(int lcid)
		{
			try
			{
				if (LcId.FindIndex(lLcId => lLcId == lcid) >= 0)
				{
					return Name[LcId.FindIndex(lLcId => lLcId == lcid)];
				}
				else
				{
					return null;
				}
			}
			catch
			{
				return null;
			}
		}


		/// <summary>
		/// Choice order: no entries gives "", and a single entry is returned whatever its LCID.
		/// Otherwise it tries the LCID from TelmeDor.Language.Culture, then LCID 1033, then the
		/// first entry. Example: LcId [1031, 1033] with Name [A, B] and culture LCID 1036 returns
		/// B.
		/// </summary>
		public string Text()
		{
			try
			{
				if (Name.Count == 0)
				{
					return "";
				}
				else if (Name.Count == 1)
				{
					return Name[0];
				}
				else if (LcId.FindIndex(lLcId => lLcId == TelmeDor.Language.Culture.LCID) >= 0)
				{
					return Name[LcId.FindIndex(lLcId => lLcId == TelmeDor.Language.Culture.LCID)];
				}
				else if (LcId.FindIndex(lLcId => lLcId == 1033) >= 0)
				{
					return Name[LcId.FindIndex(lLcId => lLcId == 1033)];
				}
				else
				{
					return Name[0];
				}
			}
			catch
			{
				return "";
			}
		}

		/// <summary>
		/// Same order as Text(), with the requested lcid tried first; a single entry is still
		/// returned even if its LCID differs from the requested one.
		/// </summary>
		public string Text(int lcid)
		{
			try
			{
				if (Name.Count == 0)
				{
					return "";
				}
				else if (Name.Count == 1)
				{
					return Name[0];
				}
				else if (LcId.FindIndex(lLcId => lLcId == lcid) >= 0)
				{
					return Name[LcId.FindIndex(lLcId => lLcId == lcid)];
				}
				else if (LcId.FindIndex(lLcId => lLcId == TelmeDor.Language.Culture.LCID) >= 0)
				{
					return Name[LcId.FindIndex(lLcId => lLcId == TelmeDor.Language.Culture.LCID)];
				}
				else if (LcId.FindIndex(lLcId => lLcId == 1033) >= 0)
				{
					return Name[LcId.FindIndex(lLcId => lLcId == 1033)];
				}
				else
				{
					return Name[0];
				}
			}
			catch
			{
				return "";
			}
		}

		public bool CheckLcId(int lcid)
		{
			return (LcId.FindIndex(lLcId => lLcId == lcid) >= 0);
		}

		/// <summary>
		/// Returns the internal list itself, so a caller that changes it also changes this object's
		/// languages and breaks their alignment with Name.
		/// </summary>
		public List<int> getLcIdList
		{
			get
			{
				return LcId;
			}
		}

		public int TextCount
		{
			get { return Name.Count; }
		}
	}

	/// <summary>
	/// Plain field holders with no constructor, so every reference field stays null until a caller
	/// assigns it.
	/// </summary>
	public class tDiagnosticMessages
	{
		public tEnumInfoType diagResets;
		public tEnumInfoType diagReactions;
		public tEnumInfoType diagTypes;
		public List<tDiagMessage> diagMessages;
	}

	public class tDiagMessage
	{
		public uint TextId;
		public tNameType MessageText;
		public tNameType Description;
		public string FlagDiagClass;
		public int FlagDiagReset;
		public int FlagDiagReaction;
		public int FlagDiagType;
		public List<tCauseRemedy> CauseRemedy;
		public tNameType Info;
		public tNameType Hint;
		public tNameType URL;
	}

	public class tCauseRemedy
	{
		public string causeIndex;
		public tNameType Causes;
		public tNameType Remendies;
	}
}
