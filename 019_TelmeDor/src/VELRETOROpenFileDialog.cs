using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace TelmeDor
{
	public partial class VELRETOROpenFileDialog : Component
	{
        private System.Windows.Forms.OpenFileDialog openForm;

        /// <summary>
        /// constructor for VELRETOROpenFileDialog class.
        /// </summary>
		public VELRETOROpenFileDialog()
		{
			this.CreateForm(null);
			InitializeComponent();
		}

        /// <summary>
        /// constructor for VELRETOROpenFileDialog class, receives container component as parameter.
        /// </summary>
        /// <param name="container">The container component of the VELRETOROpenFileDialog, IContainer interface is expected.</param>
		public VELRETOROpenFileDialog( System.ComponentModel.IContainer container )
		{
            container.Add(this);
			this.CreateForm(null);
			InitializeComponent();
		}

        /// <summary>
        /// constructor for VELRETOROpenFileDialog  class, receives parent form as parameter.
        /// </summary>
        /// <param name="parentForm">The <see cref="Form">Form</see> object that has to be the parent of the control.</param>
		public VELRETOROpenFileDialog( VELRETORFormBase parentForm )
		{
			this.CreateForm(parentForm);
		}

        /// <summary>
        /// overloaded the dispose method and clear all resource.
        /// </summary>
		protected override void Dispose( bool disposing )
		{
            if( disposing && components != null )
			{
				components.Dispose();
			}
            if (disposing)
            {
                if(openForm != null)
                    openForm.Dispose();
                openForm = null;
            }
            base.Dispose( disposing );
		}

        public void SetParentForm(VELRETORFormBase parentForm)
        {
        }

        private void CreateForm(VELRETORFormBase parentForm )
        {
            openForm = new System.Windows.Forms.OpenFileDialog();
        }


        /// <returns><see cref="DialogResult"/></returns>
        public DialogResult ShowDialog()
        {
            return openForm.ShowDialog();
        }

        /// <returns><see cref="String"/>File name of the file.</returns>
        public string FileName
        { 
            get
            {
                return openForm.FileName;
            }
            set
            {
                openForm.FileName = value;
            }
        }

        /// <summary>
        /// The InitialDirectory property sets the initial file directory displaye by the dialog box,
        /// if the property is skipped then the running application's directory will be selected.
        /// </summary>
        /// <returns>string</returns>
        public string InitialDirectory
        {
            get
            {
                return openForm.InitialDirectory;
            }
            set
            {
                openForm.InitialDirectory = value;
            }
        }


        /// <summary>
        /// The Filter property sets the filtering mask for displayed folder content.
        /// The string format of the Filter property is a pipe-separated pair of entry pairs, like Description|Filter|Desc2|Filt2
        /// where the "description" is a human readable extension description,
        /// and "Filter" is the mask for filtering the files in the selected folder.
        /// </summary>
        /// <returns>string</returns>
        public string Filter
        {
            get
            {
                return openForm.Filter;
            }
            set
            {
                openForm.Filter = value;
            }
        }

        /// <summary>
        /// The index of the selected filter description, if there are more filter strings.
        /// The first filter description has 1 index.
        /// </summary>
        /// <returns>number</returns>
        public int FilterIndex
        {
            get
            {
                return openForm.FilterIndex;
            }
            set
            {
                openForm.FilterIndex = value;
            }
        }
    }
}
