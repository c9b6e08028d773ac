using TelmeDor;
using SELRADOR.MachinePostProc;
using SELRADOR.MainCtrls;
using SELRADOR.SubOpData;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SELRADOR.Operations
{
	/// <summary>
	/// User-defined operation read from a folder under YourOperations. Its ID is YOURID followed by
	/// the folder name.
	/// </summary>
	internal class YourOperation : OperationBase
	{
		public class MakroContent
		{
			public string myID { get; set; }

			public string myName { get; set; }

			public string myIcon { get; set; }

			public string myRevIcon { get; set; }

            public MakroContent()
			{
			}
		}

		/// <summary>
		/// Empty until SetYourOpAddress assigns it.
		/// </summary>
		public override string InternalID => opId;

		public override string DefaultUserName => GetYourOPName();

		public static string YOURID => "YOUR";

        private string opId = "";

		public YourOperation(OperationsCtor iOpData)
			: base(iOpData)
		{
		}

		/// <summary>
		/// iOpID must start with YOURID. For example, "YOURabc" maps to the folder "abc". An ID
		/// shorter than YOURID makes the Remove call in LoadOPPanels throw. One panel is added per
		/// matching file, indexed in file order.
		/// </summary>
		public void SetYourOpAddress(string iOpID, AxesSpindles iMachineData)
		{
			opId = iOpID;
			LoadOPIDs();
			MyIcon = "cancel";
			List<string> list = LoadOPPanels();
			for (int i = 0; i < list.Count; i++)
			{
				SubOpData.YourPanelInputListItem.YourPanelInput yourPanelInput = new SubOpData.YourPanelInputListItem.YourPanelInput("lorleTo_LOGO", "", "", iMachineData, i);
				yourPanelInput.MyIcon = "cancel";
				AddInputPanel(yourPanelInput);
			}
		}

		public static string GetYourOpDirectoryPath()
		{
			return SELRADOR.MainCtrls.OperationBoxData.lorleToDir + "\\YourOperations";
		}

		private SortedList<string, string> LoadOPIDs()
		{
			SortedList<string, string> sortedList = new SortedList<string, string>();
			try
			{
				string folderName = opId.Remove(0, YOURID.Length);
				string opFolder = GetYourOpDirectoryPath() + "\\" + folderName;
				if (Directory.Exists(opFolder))
				{
					string[] files = Directory.GetFiles(opFolder);
					string item = opFolder + "\\Operation.json";
					if (files.Contains(item))
					{
						Array.IndexOf(files, item);
					}
				}
			}
			catch (Exception)
			{
			}
			return sortedList;
		}

		/// <summary>
		/// A missing folder yields an empty list, so no panels are added.
		/// </summary>
		private List<string> LoadOPPanels()
		{
			List<string> list = new List<string>();
			string folderName = opId.Remove(0, YOURID.Length);
			string opFolder = GetYourOpDirectoryPath() + "\\" + folderName;
			if (Directory.Exists(opFolder))
			{
				string[] files = Directory.GetFiles(opFolder);
				for (int i = 0; i < files.Length; i++)
				{
					string filePath = files[i];
					// Strips the folder path and the leading separator. For example,
					// "dir\abc\Panel1.json" under "dir\abc" becomes "Panel1.json". Files named
					// Panel* that contain "Inputs" are excluded.
					string fileName = filePath.Remove(0, opFolder.Length);
					fileName = fileName.TrimStart('\\');
					if (fileName.StartsWith("Panel") && !fileName.Contains("Inputs"))
					{
						list.Add(fileName);
					}
				}
			}
			return list;
		}

		private string GetGlId()
		{
			if (Directory.Exists(SELRADOR.MainCtrls.OperationBoxData.lorleToDir + "\\YourOperations"))
			{
			}
			return "GXXXX";
		}

		private string GetYourOPName()
		{
			return "YOUR";
		}
	}
}
