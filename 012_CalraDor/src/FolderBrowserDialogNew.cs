/*
 * Wraps folder selection as a component that always uses a TouchOpenForm limited to directories,
 * with a create-folder button controlled by ShowNewFolderButton. The selected path and start
 * folder are cached in fields. CreateForm builds or reuses the form, restores a remembered
 * selection into a new instance and copies the settings in before ShowDialog shows it. Afterwards
 * the start folder is written back to the field, or, when none was set, to the shared
 * Config.DialogDefInitDirectory on OK.
 */
using System.ComponentModel;
using System.Windows.Forms;
using TelmeDor;

namespace CalraDor
{
  /// <summary>
  /// Summary description for FolderBrowserDialogNew.
  /// </summary>
  public class FolderBrowserDialogNew : System.ComponentModel.Component
  {
    private VELRETORFormBase parentFormS;
    private VELRETORFormPanelBase parentPanelS;
    /// <summary>
    /// Remembered selection, carried into a newly created form and refreshed from the form when
    /// SetParentForm(panel) drops it.
    /// </summary>
    private string strDirName = "";
    private string strInitDir;
    private TouchOpenForm openForm;
    /// <summary>
    /// Copied into the form's WindowCreateBtn on every CreateForm call, so a change applies to the
    /// next ShowDialog.
    /// </summary>
    private bool bNeedCreateBtn = true;

    public FolderBrowserDialogNew()
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
    }

    public FolderBrowserDialogNew(System.ComponentModel.IContainer container)
    {
      ///
      /// Required for Windows.Forms Class Composition Designer support
      ///
      container.Add(this);
      InitializeComponent();
    }

    public FolderBrowserDialogNew(VELRETORFormBase parentForm)
    {
      parentFormS = parentForm;
      parentPanelS = null;
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
    }

    public FolderBrowserDialogNew(VELRETORFormPanelBase parentPanel)
    {
      parentFormS = null;
      parentPanelS = parentPanel;
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
    }

    public bool ShowNewFolderButton
    {
      get { return bNeedCreateBtn; }
      set { bNeedCreateBtn = value;  }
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
        strInitDir = null;
        strDirName = null;
      }
      base.Dispose( disposing );
    }


    public void SetParentForm(VELRETORFormBase parentForm)
    {
      parentFormS = parentForm;
    }
    //==========================================================================
    public void SetParentForm(VELRETORFormPanelBase parentForm)
    {
      // Switching to a panel owner clears the form owner and disposes the current touch form after
      // saving its selection, so the next CreateForm builds a new one under the panel; the
      // form-owner overload only stores the reference.
      parentFormS = null;
      parentPanelS = parentForm;
      if (openForm != null)
      {
        strDirName = openForm.SelectedName;
        openForm.Dispose();
        openForm = null;
      }
    }

    private void CreateForm(VELRETORFormPanelBase parentPanel)
    {
      parentPanelS = parentPanel;
      if (openForm == null || openForm.DisposedForm)
      {
        if (openForm != null)
        {
          openForm.Dispose();
          openForm = null;
        }
        openForm = new TouchOpenForm(parentPanel);
        // Only a fresh instance gets the remembered selection; a reused one keeps its own.
        if (!string.IsNullOrEmpty(strDirName)) openForm.SelectedName = strDirName;
      }
      // Filters are cleared and the form limited to directories on every call, including reuse.
      openForm.Filter = null;
      openForm.FilterIndex = -1;
      openForm.WindowOnlyDir = true;
      openForm.WindowCreateBtn = bNeedCreateBtn;
      if (strInitDir == null)
      {
        openForm.InitialDirectory = Config.DialogDefInitDirectory;
      }
      else
      {
        openForm.InitialDirectory = strInitDir;
      }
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
        if (!string.IsNullOrEmpty(strDirName)) openForm.SelectedName = strDirName;
      }
      openForm.Filter = null;
      openForm.FilterIndex = -1;
      openForm.WindowOnlyDir = true;
      openForm.WindowCreateBtn = bNeedCreateBtn;
      if (strInitDir == null)
      {
        openForm.InitialDirectory = Config.DialogDefInitDirectory;
      }
      else
      {
        openForm.InitialDirectory = strInitDir;
      }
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
    /// Путь, выбранный пользователем
    /// </summary>
    public string SelectedPath
    {
      get
      {
        // Reads the live form once it exists; the setter writes both the form and the cache.
        if (openForm != null)
        {
          return openForm.SelectedName;
        }
        else
        {
          return strDirName;
        }
      }
      set
      {
        if (openForm != null)
        {
          openForm.SelectedName = value;
        }
        strDirName = value;
      }
    }

    /// <summary>
    /// Начальный путь
    /// </summary>
    public string InitFolder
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
        // Empty is stored as null, meaning use the shared default folder.
        if (value != null && value.Length == 0) strInitDir = null;
      }
    }

    //==========================================================================
    public DialogResult ShowDialog()
    {
      // There is no standard Windows dialog here; the touch form is used regardless of
      // Config.EnableWinOpen.
      CreateForm();
      DialogResult ret = openForm.ShowDialog();
      // The shared default changes only on OK; an own start folder is read back even on cancel.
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
      return ret;
    }
  }
}
