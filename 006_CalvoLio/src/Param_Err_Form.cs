/*
 * Shows a list of parameter-line errors in a grid and lets the user edit the offending line and
 * re-check it, or drop the entry. Init binds the caller's ArrayList of tError items and ParamClass
 * parser to the grid. Selecting a row copies that line into the edit box and highlights the error
 * position. Repair and Cancel both remove the current entry, re-sort by Num, rebind and keep the
 * selection in range. Init must run before either menu command, since both use errList and pClass.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Globalization;
using TelmeDor;
using GalveNia;
using CalraDor;

namespace CalvoLio
{
    public class Param_Err_Form : TouchForm
    {
        /// <summary>
        /// Holds the caller's own list, not a copy, so removals, additions and the Clear in
        /// DisposeAll all change the caller's list.
        /// </summary>
        private System.Collections.ArrayList errList;
        /// <summary>
        /// Parser used by Repair to re-check an edited line and report any remaining error.
        /// </summary>
        private ParamClass pClass;
        #region gruppi
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DataGrid errorGrid;
        private TelmeDor.NumericTextBox errorText;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private VelretorMenuItem menuRepair;
        private VelretorMenuItem menuCancel;
        #endregion

        public Param_Err_Form()
		{
			//
			// Required for Windows Form Designer support
			//
            ChannelIndex = -1;
			// The resource texts below are set after InitializeComponent, so they replace whatever
			// the designer resources applied.
			InitializeComponent();
            captionBar.MoveBtnVisible = true;
            SetMultiChannel = false;
            MultiChannel = false;
            AutoDrawCaption = false;
            label1.Text = CalvoLio_Resource.Error_label1;
            label2.Text = CalvoLio_Resource.Error_label2;
            this.Text = CalvoLio_Resource.Error_Text;
            this.menuCancel.Text = CalvoLio_Resource.Error_menuCancel;
            this.menuRepair.Text = CalvoLio_Resource.Error_menuRepair;
            SetMyFormStyle();
        }

        /// <summary>
        /// These overrides are left empty, so the base class's resize and size-storing steps are
        /// not run for this form.
        /// </summary>
        public override void DoResizeControls() { }
        public override void StoreOriginalSizes() { }
        public override void SetFormStyle()
        {
            // Local colours are applied after the base style so that the base call does not
            // overwrite them.
            base.SetFormStyle();
            SetMyFormStyle();
        }
        private void SetMyFormStyle()
        {
            SuspendLayout();
            errorGrid.BackColor = this.BackColor;
            errorGrid.ForeColor = this.ForeColor;

            errorText.BackColor = Display.ColorEditBack;
            errorText.ForeColor = Display.ColorEditText;

            label1.BackColor = this.BackColor;
            label1.ForeColor = this.ForeColor;
            label2.BackColor = this.BackColor;
            label2.ForeColor = this.ForeColor;

            ResumeLayout();
        }

        protected override void DisposeAll()
        {
            pClass = null;
            if (errList != null)
                errList.Clear();
            base.DisposeAll();
        }

        /// <summary>
        /// Both menu commands are enabled only when there is at least one error. The final call
        /// selects the current row and fills the edit box without waiting for the user to click.
        /// </summary>
        public void Init(ArrayList _errList, ParamClass _pClass)
        {
            errList = _errList;
            pClass = _pClass;
            errorGrid.DataSource = errList;
            if (errList.Count == 0)
            {
                menuRepair.Enabled = false;
                menuCancel.Enabled = false;
            }
            else
            {
                menuRepair.Enabled = true;
                menuCancel.Enabled = true;
            }
            createTableStyle();
            errorGrid_CurrentCellChanged(errorGrid, EventArgs.Empty); 
        }

        private void createTableStyle()
        {
            DataGridTableStyle ts1 = new DataGridTableStyle();
            // DataGrid matches a table style for an IList source by the list's type name, so
            // "ArrayList" applies this style to errList.
            ts1.MappingName = "ArrayList";
            DataGridTextBoxColumn cs = new DataGridTextBoxColumn();
            cs.MappingName = "Num";
            cs.HeaderText = "Id";
            cs.Width = 30;
            cs.FormatInfo = CultureInfo.InvariantCulture;
            cs.Format = "D";
            ts1.GridColumnStyles.Add(cs);
            cs = new DataGridTextBoxColumn();
            cs.MappingName = "LnNum";
            cs.HeaderText = "Line";
            cs.Width = 30;
            cs.FormatInfo = CultureInfo.InvariantCulture;
            cs.Format = "D";
            ts1.GridColumnStyles.Add(cs);
            cs = new DataGridTextBoxColumn();
            cs.MappingName = "ErrMsg";
            cs.HeaderText = "Error";
            cs.Width = 250;
            ts1.GridColumnStyles.Add(cs);
            // Clearing first stops the styles from piling up, since this runs again after every
            // Repair and Cancel.
            errorGrid.TableStyles.Clear();
            errorGrid.TableStyles.Add(ts1); 
        }

        /// <summary>
        /// Any exception is swallowed, for example a row index of -1 on an empty list; the edit box
        /// is then left unchanged.
        /// </summary>
        private void errorGrid_CurrentCellChanged(object sender, System.EventArgs e)
        {
            try
            {
                errorGrid.Select(errorGrid.CurrentRowIndex);
                tError tE = (tError)errList[errorGrid.CurrentRowIndex];
                errorText.Text = tE.ErrLine;
                // Selects one character at ChNum to mark the error position; the designer sets
                // HideSelection to false, so the mark stays visible without focus.
                errorText.Select(tE.ChNum, 1);
            }
            catch
            { }
        }
        private void menuRepair_Command()
        {
            try
            {
                tError tE = (tError)errList[errorGrid.CurrentRowIndex];
                // The old entry is removed before re-parsing. If ReadLine still finds an error,
                // the returned entry takes its place; null means the line now parses.
                errList.RemoveAt(errorGrid.CurrentRowIndex);
                tE = pClass.ReadLine(errorText.Text, tE.Num, tE.LnNum, CUser.CurrentUser.Permissions, this);
                if (tE != null)
                    errList.Add(tE);
                // Add appends at the end, so sorting by Num restores order. For example, with Nums
                // 3, 5, 8, repairing 5 gives 3, 8, 5, which sorts back to 3, 5, 8.
                errList.Sort(new myComparer());
                errorGrid.DataSource = errList;
                createTableStyle();
                errorGrid.Refresh();
                errorText.Text = "";
                if (errList.Count == 0)
                {
                    menuRepair.Enabled = false;
                    menuCancel.Enabled = false;
                }
                else if (errorGrid.CurrentRowIndex == errList.Count)
                    errorGrid.CurrentRowIndex--;
                errorGrid_CurrentCellChanged(errorGrid, EventArgs.Empty);
            }
            catch { }
        }
        /// <summary>
        /// Drops the current entry without re-parsing, so the line is left as it was.
        /// </summary>
        private void menuCancel_Command()
        {
            errList.RemoveAt(errorGrid.CurrentRowIndex);
            errList.Sort(new myComparer());
            errorGrid.DataSource = errList;
            createTableStyle();
            errorGrid.Refresh();
            errorText.Text = "";
            if (errList.Count == 0)
            {
                menuRepair.Enabled = false;
                menuCancel.Enabled = false;
            }
            else if (errorGrid.CurrentRowIndex == errList.Count)
                errorGrid.CurrentRowIndex--;
            errorGrid_CurrentCellChanged(errorGrid, EventArgs.Empty);
        }

        protected override void OnClosed(EventArgs e)
        {
            // Brings the parent window back when this form closes, unless the parent has already
            // been disposed.
            if (FatherForm != null)
                if (!FatherForm.DisposedForm)
                    FatherForm.ShowWindow();
            base.OnClosed(e);
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Param_Err_Form));
            this.errorGrid = new System.Windows.Forms.DataGrid();
            this.errorText = new TelmeDor.NumericTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.menuRepair = new TelmeDor.VelretorMenuItem();
            this.menuCancel = new TelmeDor.VelretorMenuItem();
            this.ClientPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // captionBar
            // 
            resources.ApplyResources(this.captionBar, "captionBar");
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.label2);
            this.ClientPanel.Controls.Add(this.label1);
            this.ClientPanel.Controls.Add(this.errorText);
            this.ClientPanel.Controls.Add(this.errorGrid);
            resources.ApplyResources(this.ClientPanel, "ClientPanel");
            // 
            // mainMenuVELRETOR
            // 
            this.mainMenuVELRETOR.MenuItems.Add(this.menuRepair);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuCancel);
            // 
            // errorGrid
            // 
            resources.ApplyResources(this.errorGrid, "errorGrid");
            this.errorGrid.BackgroundColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.errorGrid.Name = "errorGrid";
            this.errorGrid.RowHeadersVisible = false;
            this.errorGrid.CurrentCellChanged += new System.EventHandler(this.errorGrid_CurrentCellChanged);
            // 
            // errorText
            // 
            this.errorText.AllEnabled = true;
            resources.ApplyResources(this.errorText, "errorText");
            this.errorText.HideSelection = false;
            this.errorText.Name = "errorText";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // menuRepair
            // 
            this.menuRepair.MenuImage = null;
            resources.ApplyResources(this.menuRepair, "menuRepair");
            this.menuRepair.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            this.menuRepair.Command += new TelmeDor.VelretorMenuItem.tCommand(this.menuRepair_Command);
            // 
            // menuCancel
            // 
            this.menuCancel.MenuImage = null;
            resources.ApplyResources(this.menuCancel, "menuCancel");
            this.menuCancel.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            this.menuCancel.Command += new TelmeDor.VelretorMenuItem.tCommand(this.menuCancel_Command);
            // 
            // Param_Err_Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.ClientSizeMain = new System.Drawing.Size(360, 204);
            this.Name = "Param_Err_Form";
            this.ClientPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }

    /// <summary>
    /// Orders tError items by Num in ascending order. Every element is cast to tError, so the list
    /// must hold only that type.
    /// </summary>
    public class myComparer : IComparer
    {
        public int Compare (Object x, Object y)
        {
            if (((tError)x).Num == ((tError)y).Num)
                return 0;
            else if (((tError)x).Num > ((tError)y).Num)
                return 1;
            return -1;
        }
    }
}
