/*
 * Wraps a file-open dialog as a component that shows either the standard Windows OpenFileDialog or
 * a TouchOpenForm. Config.EnableWinOpen decides which one at each ShowDialog call. Filter, filter
 * index, file name and start folder are cached in fields and copied into whichever dialog is
 * shown. The touch form is created lazily by CreateForm, kept between calls and rebuilt once it
 * reports DisposedForm. After the dialog the results flow back into the fields, and when no own
 * start folder was set the shared Config.DialogDefInitDirectory is updated instead.
 */
using System.ComponentModel;
using System.Windows.Forms;
using TelmeDor;

namespace CalraDor
{
  /// <summary>
  /// Summary description for FileDialogOpenNew.
  /// </summary>
  public class FileDialogOpenNew : System.ComponentModel.Component
  {
    /// <summary>
    /// Owner for the touch form; when both owners are set, CreateForm uses this one.
    /// </summary>
    private VELRETORFormBase parentFormS;
    private VELRETORFormPanelBase parentPanelS;
    private string strFilter = "";
    private string strFileName = "";
    private int iFilterindex;
    /// <summary>
    /// Null means no own start folder: the dialog then starts at Config.DialogDefInitDirectory and,
    /// on OK, writes the chosen folder back there.
    /// </summary>
    private string strInitDir;
    /// <summary>
    /// Created on the first touch-mode ShowDialog and reused; once it exists, FileName reads from
    /// it rather than from strFileName.
    /// </summary>
    private TouchOpenForm openForm;

    public FileDialogOpenNew()
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
    }

    public FileDialogOpenNew(System.ComponentModel.IContainer container)
    {
      ///
      /// Required for Windows.Forms Class Composition Designer support
      ///
      container.Add(this);
      InitializeComponent();
    }

    public FileDialogOpenNew(VELRETORFormBase parentForm)
    {
      parentFormS = parentForm;
      parentPanelS = null;
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
    }

    public FileDialogOpenNew(VELRETORFormPanelBase parentPanel)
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
        if (openForm != null)
        {
          openForm.Dispose();
        }
        openForm = null;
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
    /// <summary>
    /// Only the panel is stored; an owner form set earlier still wins, because CreateForm checks
    /// parentFormS first.
    /// </summary>
    public void SetParentForm(VELRETORFormPanelBase parentForm)
    {
      parentPanelS = parentForm;
    }

    private void CreateForm(VELRETORFormPanelBase parentPanel)
    {
      parentPanelS = parentPanel;
      // A form that reports DisposedForm is disposed and replaced; otherwise the existing instance
      // is reused and only refreshed with the cached settings below.
      if (openForm == null || openForm.DisposedForm)
      {
        if (openForm != null)
        {
          openForm.Dispose();
          openForm = null;
        }
        openForm = new TouchOpenForm(parentPanel);
      }
      openForm.Filter = strFilter;
      openForm.FilterIndex = iFilterindex;
      // A null start folder falls back to the shared default kept in Config.
      if (strInitDir == null)
      {
        openForm.InitialDirectory = Config.DialogDefInitDirectory;
      }
      else
      {
        openForm.InitialDirectory = strInitDir;
      }
      openForm.FileName = strFileName;
    }

    private void CreateForm(VELRETORFormBase parentForm)
    {
      parentFormS = parentForm;
      if (openForm == null || openForm.DisposedForm)
      {
        if (openForm != null)
        {
          openForm.Dispose();
          openForm = null;
        }
        openForm = new TouchOpenForm(parentForm);
      }
      openForm.Filter = strFilter;
      openForm.FilterIndex = iFilterindex;
      if (strInitDir == null)
      {
        openForm.InitialDirectory = Config.DialogDefInitDirectory;
      }
      else
      {
        openForm.InitialDirectory = strInitDir;
      }
      openForm.FileName = strFileName;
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
    public string FileName
    {
      get
      {
        // Once the touch form exists it is the source of the name, so a name picked there is
        // returned even though strFileName is not updated from it.
        if (openForm != null)
        {
          return openForm.FileName;
        }
        else
        {
          return strFileName;
        }
      }
      set
      {
        if (openForm != null)
        {
          openForm.FileName = value;
        }
        strFileName = value;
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
        // An empty string is stored as null, so assigning "" restores the shared default folder;
        // the getter turns null back into "".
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

    //==========================================================================
    public DialogResult ShowDialog()
    {
      DialogResult ret;
      // Config.EnableWinOpen is read on every call, so the same instance can show either dialog.
      if (Config.EnableWinOpen)
      {
        OpenFileDialog openFileDialog1 = new OpenFileDialog();
        openFileDialog1.Filter = strFilter;
        openFileDialog1.FilterIndex = iFilterindex;
        openFileDialog1.InitialDirectory = InitialDirectory;
        openFileDialog1.FileName = strFileName;
        openFileDialog1.DereferenceLinks = false;
        // Unless Config.InhibitKeyboard is set, the show/hide event is fired with true before the
        // modal dialog and with false after it returns.
        if (!Config.InhibitKeyboard)
        {
          VELRETOREventClass.EventShowHideTextboxFire(null, true, false);
        }
        ret = openFileDialog1.ShowDialog();
        if (!Config.InhibitKeyboard)
        {
          VELRETOREventClass.EventShowHideTextboxFire(null, false, false);
        }
        // Copied back whatever the result, so a cancelled dialog still leaves its FileName here.
        strFileName = openFileDialog1.FileName;
        if (ret == DialogResult.OK)
        {
          iFilterindex = openFileDialog1.FilterIndex;
          // Without an own start folder, the folder of the picked file becomes the shared default;
          // picking C:\Data\a.txt sets it to C:\Data.
          if (strInitDir == null)
          {
            Config.DialogDefInitDirectory = System.IO.Path.GetDirectoryName(openFileDialog1.FileName);
          }
          else
          {
            strInitDir = openFileDialog1.InitialDirectory;
          }
        }       
      }
      else
      {
        // CreateForm pushes the cached settings into the touch form before it is shown.
        CreateForm();
        ret = openForm.ShowDialog();
        if (ret == DialogResult.OK)
        {
          iFilterindex = openForm.FilterIndex;
        }
        // The own start folder is read back from the form even on cancel, while the shared default
        // changes only on OK.
        if (strInitDir == null)
        {
          if (ret == DialogResult.OK)
          {
            Config.DialogDefInitDirectory = openForm.InitialDirectory;
          }
        }
        else
        {
          strInitDir = openForm.InitialDirectory;
        }
      }
      return ret;
    }
  }
}
