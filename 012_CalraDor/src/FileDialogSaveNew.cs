/*
 * Wraps a file-save dialog as a component that shows either the standard Windows SaveFileDialog or
 * a TouchOpenForm, chosen by Config.EnableWinOpen at each ShowDialog call. Filter, filter index,
 * file name and start folder are cached in fields, pushed into the dialog before it is shown and
 * read back afterwards. The FileName setter splits a full path into start folder and bare name.
 * The getter joins them again when the name carries no folder of its own. When no own start folder
 * is set, the shared Config.DialogDefInitDirectory is used and, on OK, updated.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TelmeDor;

namespace CalraDor
{
  /// <summary>
  /// Summary description for FileDialogSaveNew.
  /// </summary>
  public class FileDialogSaveNew : System.ComponentModel.Component
  {
    private VELRETORFormBase parentFormS;
    private VELRETORFormPanelBase parentPanelS;
    private string strFilter = "";
    private string strFileName = "";
    private int iFilterindex;
    /// <summary>
    /// Null means use Config.DialogDefInitDirectory; the FileName setter also fills this from a
    /// full path.
    /// </summary>
    private string strInitDir;
    /// <summary>
    /// Same touch form type as for opening; CreateForm clears its WindowOpen flag on every use.
    /// </summary>
    private TouchOpenForm saveForm;

    public FileDialogSaveNew()
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
    }

    public FileDialogSaveNew(System.ComponentModel.IContainer container)
    {
      ///
      /// Required for Windows.Forms Class Composition Designer support
      ///
      container.Add(this);
      InitializeComponent();
    }

    public FileDialogSaveNew(VELRETORFormBase parentForm)
    {
      parentFormS = parentForm;
      parentPanelS = null;
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
    }

    public FileDialogSaveNew(VELRETORFormPanelBase parentPanel)
    {
      parentFormS = null;
      parentPanelS = parentPanel;
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
    }

    #region Component Designer generated code
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
    }
    #endregion

    /// <summary>
    /// Besides the designer container, disposes the cached touch form and clears the owners and
    /// cached strings before base.Dispose runs.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing && components != null)
      {
        components.Dispose();
      }
      if (disposing)
      {
        if (saveForm != null)
        {
          saveForm.Dispose();
        }
        saveForm = null;
        parentFormS = null;
        parentPanelS = null;
        strFilter = null;
        strInitDir = null;
        strFileName = null;
      }
      base.Dispose( disposing );
    }

    public void SetParentForm(VELRETORFormBase parentForm)
    {
      parentFormS = parentForm;
    }
    //==========================================================================
    public void SetParentForm(VELRETORFormPanelBase parentPanel)
    {
      parentPanelS = parentPanel;
    }

    private void CreateForm(VELRETORFormPanelBase parentPanel)
    {
      parentPanelS = parentPanel;
      if (saveForm == null || saveForm.DisposedForm)
      {
        if (saveForm != null)
        {
          saveForm.Dispose();
          saveForm = null;
        }
        saveForm = new TouchOpenForm(parentPanel);
      }
      // Set on every call, reused instance included, before the cached settings are copied in.
      saveForm.WindowOpen = false;
      saveForm.Filter = strFilter;
      saveForm.FilterIndex = iFilterindex;
      if (strInitDir == null)
      {
        saveForm.InitialDirectory = Config.DialogDefInitDirectory;
      }
      else
      {
        saveForm.InitialDirectory = strInitDir;
      }
      saveForm.FileName = strFileName;
    }

    private void CreateForm(VELRETORFormBase parentForm)
    {
      parentFormS = parentForm;
      if (saveForm == null || saveForm.DisposedForm)
      {
        if (saveForm != null)
        {
          saveForm.Dispose();
          saveForm = null;
        }
        saveForm = new TouchOpenForm(parentForm);
      }
      saveForm.WindowOpen = false;
      saveForm.Filter = strFilter;
      saveForm.FilterIndex = iFilterindex;
      if (strInitDir == null)
      {
        saveForm.InitialDirectory = Config.DialogDefInitDirectory;
      }
      else
      {
        saveForm.InitialDirectory = strInitDir;
      }
      saveForm.FileName = strFileName;
    }

    private void CreateForm()
    {
      if (parentFormS != null)
      {
        CreateForm(parentFormS);
      }
      else
      {
        CreateForm(parentPanelS);
      }
    }

    /// <summary>
    /// Название файла, выбранного пользователем
    /// </summary>
    //==========================================================================
    public string FileName
    {
      get
      {
        string slash;
        if (Config.EnableWinOpen)
        {
          // In Windows mode the name is returned as is when there is no start folder, no name, or
          // the name already contains a backslash; otherwise C:\Data plus a.txt gives
          // C:\Data\a.txt, with no extra backslash if the folder already ends in one.
          if (strInitDir == null || strInitDir.Length == 0 || strFileName == null || strFileName.IndexOf("\\") > -1)
          {
            return strFileName;
          }
          else
          {
            slash = "";
            if (strInitDir.Length > 0 && strInitDir[strInitDir.Length - 1] != '\\') slash = "\\";
            return strInitDir + slash + strFileName;
          }
        }
        else
        {
          if (saveForm != null)
          {
            try
            {
              // Names that contain a backslash, are rooted, or already start with the form's
              // folder (compared case-insensitively) are returned unchanged; any other name gets
              // the folder prepended.
              if (saveForm.FileName.IndexOf("\\") != -1 || System.IO.Path.IsPathRooted(saveForm.FileName))
              {
                return saveForm.FileName;
              }
              else if (saveForm.FileName.ToLower().IndexOf(saveForm.InitialDirectory.ToLower()) == 0)
              {
                return saveForm.FileName;
              }
              else
              {
                slash = "";
                if (saveForm.InitialDirectory.Length > 0 && saveForm.InitialDirectory[saveForm.InitialDirectory.Length - 1] != '\\') slash = "\\";
                return saveForm.InitialDirectory + slash + saveForm.FileName;
              }
            }
            catch
            {
              // Any exception while reading the form, such as a null FileName or InitialDirectory,
              // falls back to the cached name.
              return strFileName;
            }
          }
          else
          {
            // Before the touch form exists the cached values are joined the same way, skipping the
            // join when the name already starts with the folder.
            if (strInitDir == null || strInitDir.Length == 0)
            {
              return strFileName;
            }
            else
            {
              if (strFileName.ToLower().IndexOf(strInitDir.ToLower()) == 0)
              {
                return strFileName;
              }
              else
              {
                slash = "";
                if (strInitDir.Length > 0 && strInitDir[strInitDir.Length - 1] != '\\') slash = "\\";
                return strInitDir + slash + strFileName;
              }
            }
          }
        }
      }
      //========================================================================
      set
      {
        // Null is stored as an empty name.
        if (value == null)
        {
          strFileName = "";
        }
        else
        {
          // A bare name only replaces the name; a value with a backslash is split by FileInfo, so
          // C:\Data\a.txt sets the start folder to C:\Data and the name to a.txt, which also stops
          // ShowDialog from writing the shared default folder.
          if (value.IndexOf("\\") == -1)
          {
            strFileName = value;
          }
          else
          {
            try
            {
              System.IO.FileInfo fi = new System.IO.FileInfo(value);
              strInitDir = fi.DirectoryName;
              strFileName = fi.Name;
            }
            catch (Exception exception)
            {
              // If FileInfo rejects the path, the whole value is kept as the name and the start
              // folder is left unchanged.
              string str = exception.Message;
              strFileName = value;
            }
          }
        }
        // An existing touch form is updated at once; its folder only when one is known.
        if (saveForm != null)
        {
          saveForm.FileName = strFileName;
          if (strInitDir != null)
            saveForm.InitialDirectory = strInitDir;
        }
      }
    }

    /// <summary>
    /// Начальная директория диалога
    /// </summary>
    public string InitialDirectory
    {
      get
      {
        if (strInitDir != null)
        {
          return strInitDir;
        }
        else
        {
          return "";
        }
      }
      set
      {
        strInitDir = value;
        if (value != null && value.Length == 0) strInitDir = null;
      }
    }

    /// <summary>
    /// Фильтр файлов
    /// </summary>
    public string Filter
    {
      get { return strFilter; }
      set { strFilter = value; }
    }

    /// <summary>
    /// Фильтр файлов, выбранный пользователем
    /// </summary>
    public int FilterIndex
    {
      get { return iFilterindex; }
      set { iFilterindex = value; }
    }

    /// <summary>
    /// Показ диалога сохранения файла
    /// </summary>
    public DialogResult ShowDialog()
    {
      DialogResult ret;
      if (Config.EnableWinOpen)
      {
        SaveFileDialog saveFileDialog1 = new SaveFileDialog();
        saveFileDialog1.Filter = strFilter;
        saveFileDialog1.FilterIndex = iFilterindex;
        saveFileDialog1.InitialDirectory = InitialDirectory;
        saveFileDialog1.DereferenceLinks = false;
        saveFileDialog1.FileName = strFileName;
        // Unless Config.InhibitKeyboard is set, the show/hide event is fired with true before the
        // modal dialog and with false after it returns.
        if (!Config.InhibitKeyboard)
        {
          VELRETOREventClass.EventShowHideTextboxFire(null, true, false);
        }
        ret = saveFileDialog1.ShowDialog();
        if (!Config.InhibitKeyboard)
        {
          VELRETOREventClass.EventShowHideTextboxFire(null, false, false);
        }
        // Stored whatever the result; after OK the standard dialog's FileName is a full path,
        // which the getter then passes through because it contains a backslash.
        strFileName = saveFileDialog1.FileName;
        if (ret == DialogResult.OK)
        {
          iFilterindex = saveFileDialog1.FilterIndex;
          // Without an own start folder, the folder of the chosen file becomes the shared default.
          if (strInitDir == null)
          {
            Config.DialogDefInitDirectory = System.IO.Path.GetDirectoryName(saveFileDialog1.FileName);
          }
          else
          {
            strInitDir = saveFileDialog1.InitialDirectory;
          }
        }       
      }
      else
      {
        CreateForm();
        ret = saveForm.ShowDialog();
        if (ret == DialogResult.OK)
        {
          iFilterindex = saveForm.FilterIndex;
        }
        // The own start folder is read back even on cancel; the shared default changes only on OK.
        if (strInitDir == null)
        {
          if (ret == DialogResult.OK)
          {
            Config.DialogDefInitDirectory = saveForm.InitialDirectory;
          }
        }
        else
        {
          strInitDir = saveForm.InitialDirectory;
        }
      }
      return ret;
    }
  }
}
