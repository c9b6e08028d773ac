/*
 * Lists files from the user directory for picking, saving or opening, and tracks the chosen path
 * in ResultFile. FileItem wraps one FileInfo for display, with change notification and an optional
 * thumbnail. FileItemBase.ShowNext rebuilds Selection from files that match an extension pattern.
 * List picks, typed text and a browse dialog all write ResultFile. SaveFileItem and OpenFileItem
 * connect this to a UserFileSelect UI and, on Validate, pass the resolved path to the data layer
 * as ElementAdditionData. ShowNext must run before Validate, because it fills Selection, Extension
 * and DefFileName.
 */
using GarviNia.ModelTree.DataHandling.EditorData;
using GarviNia.ModelTree.TreeViewModel;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;

namespace GarviNia.ModelTree.ItemManipulationWizard.MenuItems
{
    public class FileItem : ISelectable, INotifyPropertyChanged
    {
        public string Path { get; private set; } = "";

        public string Img
        {
            get => _img;
            private set
            {
                _img = value;
                OnPropertyChanged("Img");
            }
        }

        private string _img = "";

        public string Name
        {
            get => _name;
            private set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }
        private string _name = "";

        public string Date
        {
            get => _date;
            private set
            {
                _date = value;
                OnPropertyChanged("Date");
            }
        }

        private string _date = "";

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        private bool _isSelected = false;

        /// <summary>
        /// Visibility is fixed at Visible, and the setter ignores any value.
        /// </summary>
        public Visibility Visible { get => Visibility.Visible; set { } }

        public object Child { get; set; } = null;

        public FileItem(FileInfo iFi, object iChild = null)
        {
            // For a file that does not exist, every field stays empty and iChild is dropped. Img
            // is set only when a thumbnail file is found.
            if (iFi.Exists)
            {
                Name = iFi.Name;
                Path = iFi.FullName;
                // The date and time use the current culture's short formats.
                Date = iFi.LastWriteTime.ToShortDateString() + " " + iFi.LastWriteTime.ToShortTimeString();
                string iImg = ModelFile.GetXmlThumbnailImgPath(iFi.FullName);
                if (ModelFile.FileExists(iImg)) Img = iImg;
                Child = iChild;
            }
        }

        /// <summary>
        /// Wraps Path as string-format data in a new DataObject on each read.
        /// </summary>
        public DataObject Data => new DataObject(typeof(string), Path);

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    class FileItemBase : BranchingItemBase
    {
        protected string Extension { get; set; } = "";
        public string CustomExtension { get; set; } = "";
        protected string DefFileName { get; set; } = "";

        protected FileItem SelectedFile
        {
            get => _selectedFile;
            set
            {
                _selectedFile = value;
                // Setting null leaves ResultFile unchanged, so clearing the list selection keeps
                // the last typed or picked path.
                if (_selectedFile != null) ResultFile = _selectedFile.Path;
            }
        }

        private FileItem _selectedFile = null;

        protected string ResultFile { get; set; } = "";

        protected string ResultText
        {
            get
            {
                if(ResultFile != "")
                {
                    FileInfo iFile = new FileInfo(ResultFile);
                    if (iFile != null)
                        return iFile.Name;
                }
                return "";
            }
        }

        protected override ISelectable SelectedBtn
        {
            get => SelectedFile;
            set
            {
                // Any value that is neither a FileItem nor null is ignored, and the current
                // selection stays.
                if (value is FileItem) SelectedFile = (FileItem)value;
                else if (value == null) SelectedFile = null;
            }
        }

        public override void ShowNext()
        {
            // Selection is rebuilt on every call, so FileItem objects from an earlier visit are no
            // longer in it.
            Selection.Clear();

            // CustomExtension wins. Only when it is empty does the pattern come from the selected
            // node's AdditionData. For example, CustomExtension "" and FPattern "*.stl" list only
            // .stl files.
            Extension = CustomExtension;
            DefFileName = "";

            NodeView iSelected = FColl.Ask.pGetVirtualSelected();
            string iDir = FColl.Ask.pGetUserDirectory();
            // Without a user directory, the list stays empty and DefFileName stays "".
            if (iDir != null && iDir != "")
            {
                if (iSelected != null)
                {
                    if(iSelected.ED.AdditionData != null)
                    {
                        if (Extension == "")
                            Extension = iSelected.ED.AdditionData.FPattern;
                        if (iSelected.ED.AdditionData.DefaultName != "")
                             DefFileName = iDir + "\\" + iSelected.ED.AdditionData.DefaultName;
                    }

                }
                DirectoryInfo iDInfo = new DirectoryInfo(iDir);
                // Only files directly in the user directory are listed; subfolders are not
                // searched.
                FileInfo[] files = iDInfo.GetFiles(Extension, SearchOption.TopDirectoryOnly);
                for (int i = 0; i < files.Length; i++)
                {
                    Selection.Add(new FileItem(files[i]));
                }
            }
        }

        public override bool CheckValidity()
        {
            return ResultFile != null && ResultFile != "";
        }

        protected override void OnOpRequestUI(eOperation iRequestedOp, object iData = null)
        {
            // ChangeEnabled reports the current validity to the UI and is not passed to the base
            // class. Every other operation goes to the base first, and only then does the switch
            // below update ResultFile.
            if (iRequestedOp == eOperation.ChangeEnabled)
                OnOperationRequest(UI, new OpEventArgs(ID, CheckValidity(),true));
            else
                base.OnOpRequestUI(iRequestedOp, iData);

            switch (iRequestedOp)
            {
                case eOperation.ItemSelected:
                    if (iData is FileItem)
                    {
                        ResultFile = ((FileItem)iData).Path;
                    }
                    break;
                case eOperation.InputChanged:
                    if (iData is string)
                    {
                        // Typed text replaces ResultFile and deselects the list entry, so the list
                        // and the text box do not show different files.
                        ResultFile = (string)iData;
                        if (SelectedFile != null)
                        {
                            SelectedFile.IsSelected = false;
                            SelectedFile = null;
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        protected bool IsFileExisting()
        {
            foreach (FileItem s in Selection)
            {
                // An exact, case-sensitive string match against the listed full paths.
                if (s.Path == ResultFile)
                    return true;
            }
            return false;
        }

        protected void ShowOpenFileDialog()
        {
            // A temporary OpenFileExt with id -1. Afterwards ResultFile takes its
            // SelectedFileName, which is "" unless its dialog succeeded.
            OpenFileExt iItem = new OpenFileExt();
            iItem.Init(-1, ItemName, FColl);
            iItem.ShowNext();
            ResultFile = iItem.SelectedFileName;
        }

        /// <summary>
        /// Returns true when the file is already in the user directory, has been copied there, or
        /// the user keeps an existing copy. Returns false when the source is missing, the user
        /// directory is empty, the user cancels, or a copy already exists and UI is not a
        /// UserFileSelect.
        /// </summary>
        protected bool CopyToUserDir(string iFilePath)
        {
            FileInfo iFile = new FileInfo(iFilePath);
            if (iFile != null && iFile.Exists)
            {
                string iUserDir = FColl.Ask.pGetUserDirectory();
                if (iUserDir == "") return false;
                // An exact string comparison of directory paths, so two spellings of the same
                // folder count as different.
                if (iFile.DirectoryName == iUserDir) return true;
                string iFinalDest = iUserDir + "\\" + iFile.Name;
                FileInfo iExisting = new FileInfo(iFinalDest);
                if (iExisting != null && iExisting.Exists)
                {
                    if(UI is UserFileSelect)
                    {
                        switch (((UserFileSelect)UI).ShowCopyOverwriteDialog())
                        {
                            case MessageBoxResult.Yes:
                                {
                                    File.Copy(iFilePath, iFinalDest, true);
                                    return true;
                                }
                            case MessageBoxResult.No:
                                // "No" keeps the file already in the user directory and still
                                // reports success; the caller keeps using its own source path.
                                return true;
                            case MessageBoxResult.Cancel:
                            default:
                                return false;
                        }
                    }
                    return false;
                }
                
                // No overwrite flag is needed here, because the target was checked just above and
                // did not exist.
                File.Copy(iFilePath, iFinalDest);
                return true;
            }
            else return false;
        }

        public virtual string GetResult()
        {
            return ResultFile;
        }
    }

    class SaveFileItem : FileItemBase
    {
        public SaveFileItem() : base()
        {
            UI = new UserFileSelect();
            ((UserFileSelect)UI).Init(false);
            Subscribe();
        }

        public override void ShowNext()
        {
            base.ShowNext();
            // Each visit starts again from the default name (possibly ""), discarding the earlier
            // choice, unlike OpenFileItem.
            ResultFile = DefFileName;
            ((UserFileSelect)UI).ExistingFiles = Selection;
            ((UserFileSelect)UI).FileName = ResultText;
            // Updates the UI's enabled state for the default name just set.
            OnOpRequestUI(eOperation.ChangeEnabled);
        }

        public override bool Validate()
        {
            // Needs a non-empty ResultFile and user directory, and an accepted overwrite prompt.
            // Every failure, including a declined overwrite, reports the same message.
            if (CheckValidity())
            {
                string iUserDir = FColl.Ask.pGetUserDirectory();
                if (iUserDir != "")
                {
                    ResultFile = GetResult();
                    if (CheckForExisting())
                    {
                        FColl.Ask.pSetAdditionData(new ElementAdditionData(ResultFile));
                        return FColl.Do.pAddComplexElement((object)null) > -1;
                    }
                }
            }
            Msg = "Provide name to save file!";
            return false;
        }

        protected override void OnOpRequestUI(eOperation iRequestedOp, object iData = null)
        {
            base.OnOpRequestUI(iRequestedOp, iData);
            if (iRequestedOp == eOperation.ItemSelected && iData is FileItem)
            {
                ((UserFileSelect)UI).FileName = ((FileItem)iData).Name;
                ((UserFileSelect)UI).ImgThumbnail = ModelFile.GetImgFromPath(((FileItem)iData).Img);
            }
        }

        /// <summary>
        /// Adds the extension from Extension when the name has none, then roots relative names in
        /// the user directory. For example, "part" with "*.stl" becomes "part.stl" and then
        /// "&lt;userdir&gt;\part.stl". "C:\x\a.STL" stays as it is.
        /// </summary>
        public override string GetResult()
        {
            string iRet = ResultFile;
            if (iRet.ToLower().EndsWith(".stl") || iRet.ToLower().EndsWith(".xml"))
            { }
            else if (Extension.Contains(".stl")) iRet += ".stl";
            else if (Extension.Contains(".xml")) iRet += ".xml";
            FileInfo iTestInfo = new FileInfo(iRet);
            // A relative name that already exists relative to the current directory is left
            // unrooted.
            if (!iTestInfo.Exists && !System.IO.Path.IsPathRooted(iRet))
            {
                string iUserDir = FColl.Ask.pGetUserDirectory();
                if(iUserDir != null && iUserDir != "")
                    iRet = iUserDir + "\\" + iRet;
            } 
            return iRet;
        }

        public bool CheckForExisting()
        {
            // Asks before overwriting when a list entry is selected or the path matches a listed
            // file. Only an explicit "No" stops the save.
            if (SelectedFile != null || IsFileExisting())
            {
                MessageBoxResult iRes = ((UserFileSelect)UI).ShowOverwriteDialog();
                if (iRes == MessageBoxResult.No) return false;
            }
            return true;
        }
    }

    class OpenFileItem : FileItemBase
    {
        public OpenFileItem() : base()
        {
            UI = new UserFileSelect();
            ((UserFileSelect)UI).Init(true);
            Subscribe();
        }

        public override void ShowNext()
        {
            base.ShowNext();
            // The browse button is hidden for XML patterns, so such files can only be picked from
            // the list or typed.
            EnableBrowse(!Extension.Contains("xml"));
            // Unlike saving, an earlier ResultFile survives another ShowNext, and the default is
            // used only when it is empty.
            if (ResultFile == "") ResultFile = DefFileName;
            ((UserFileSelect)UI).ExistingFiles = Selection;
            ((UserFileSelect)UI).FileName = ResultText;
            if (SelectedFile != null) ((UserFileSelect)UI).ImgThumbnail = ModelFile.GetImgFromPath(SelectedFile.Img);
            OnOpRequestUI(eOperation.ChangeEnabled);
        }

        public override bool Validate()
        {
            if (CheckValidity())
            {
                // A file outside the user directory is first copied in. If that fails, Validate
                // returns false without setting Msg. The addition data still names the original
                // ResultFile path.
                bool iCopy = CopyToUserDir(ResultFile);
                if (!iCopy) return false;
                FColl.Ask.pSetAdditionData(new ElementAdditionData(ResultFile));
                return FColl.Do.pAddComplexElement((object)null) > -1;
            }
            else
            {
                Msg = "No item is selected to open!";
                return false;
            }
        }

        protected override void OnOpRequestUI(eOperation iRequestedOp, object iData = null)
        {
            base.OnOpRequestUI(iRequestedOp, iData);
            if (iRequestedOp == eOperation.Specific)
            {
                // After a cancelled dialog, ResultFile is "", so the name box clears and the
                // enabled state below turns off.
                ShowOpenFileDialog();
                // Drops the list selection when the browsed path differs from it, so the thumbnail
                // shown below matches the chosen file.
                if (SelectedFile != null && SelectedFile.Path != ResultFile)
                {
                    SelectedFile.IsSelected = false;
                    SelectedFile = null;
                }
                ((UserFileSelect)UI).FileName = ResultText;
                if (SelectedFile != null)
                    ((UserFileSelect)UI).ImgThumbnail = ModelFile.GetImgFromPath(SelectedFile.Img);
                else
                    ((UserFileSelect)UI).ImgThumbnail = null;
                // Calls FileItemBase's handler directly, which reports CheckValidity to the UI.
                base.OnOpRequestUI(eOperation.ChangeEnabled);
            }
            else if(iRequestedOp == eOperation.ItemSelected && iData is FileItem)
            {
                ((UserFileSelect)UI).FileName = ((FileItem)iData).Name;
                ((UserFileSelect)UI).ImgThumbnail = ModelFile.GetImgFromPath(((FileItem)iData).Img);
                
            }
        }

        private void EnableBrowse(bool iEnable)
        {
            // Does nothing when UI is not a UserFileSelect.
            if (UI is UserFileSelect)
                ((UserFileSelect)UI).BrowseVis = iEnable ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
