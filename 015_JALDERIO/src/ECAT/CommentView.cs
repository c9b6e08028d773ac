/*
 * Lets the user view and edit the text comments attached to one slave device, and saves or loads
 * the comments of a whole slave list to and from a text file. Init binds the control to a slave
 * and its list and fills the text box from the slave's commentList; while this runs, eventFromInit
 * stops the TextChanged handler from writing back. After that, each edit splits the text into
 * lines, stores them as the slave's commentList and marks the slave unsaved.
 * EcatDeviceComments_Save writes a "CommentFileVersion=1" header, then one block per slave that
 * has comments: a dashed separator, a 32-hex-digit identity key with the name, another separator,
 * the comment lines and a blank line. EcatDeviceComments_Load parses that layout and gives each
 * block's lines to the slave whose vendor, product, revision and serial match.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using TelmeDor;
using MiriRel;
using GalveNia;

namespace JALDERIO.ECAT
{
    public class CommentView : UserControl
    {
        private IContainer components;

        private NumericTextBox textBox_Comments;
        private VELRETORButton nctButton_ClearComments;
        private VELRETORButton nctButton_SaveComments;
        private VELRETORLabel nctLabel_CommentLoaded;

        /// <summary>
        /// Static flag shared by every instance; it is written through the CommentFileRead setter
        /// and only read by DebugMessage.
        /// </summary>
        public static bool commentFileRead;
        /// <summary>
        /// Slave being edited; while it is null the click and text handlers return at once.
        /// </summary>
        private Slave sl;
        /// <summary>
        /// List that the save button passes whole to EcatDeviceComments_Save.
        /// </summary>
        private List<Slave> slaveList;
        /// <summary>
        /// True only while Init fills the text box, so the TextChanged events it raises do not
        /// rewrite commentList or clear savedSuccesfully.
        /// </summary>
        private bool eventFromInit;

        public CommentView()
        {
            InitializeComponent();
            SetMyFormStyle();
            // Set after InitializeComponent so the resource text replaces the designer caption.
            nctButton_ClearComments.Text = ZentaDex_Resource.COMMENT_CLEAR;
        }

        #region Only my code
        /// <summary>
        /// Called from the constructor and from both color setters, so the text box and label
        /// always take this control's current colors; the layout suspend and resume batch the
        /// changes.
        /// </summary>
        public void SetMyFormStyle()
        {
            SuspendLayout();
            this.nctButton_ClearComments.SetColors(CalraDor.Display.ColorActiveBack, CalraDor.Display.ColorActiveText, CalraDor.Display.ColorActiveBorder, CalraDor.Display.ColorSelectedText);
            this.nctButton_SaveComments.SetColors(CalraDor.Display.ColorActiveBack, CalraDor.Display.ColorActiveText, CalraDor.Display.ColorActiveBorder, CalraDor.Display.ColorSelectedText);
            this.textBox_Comments.ForeColor = this.ForeColor;
            this.textBox_Comments.BackColor = this.BackColor;
            this.nctLabel_CommentLoaded.ForeColor = this.ForeColor;
            this.nctLabel_CommentLoaded.BackColor = this.BackColor;
            ResumeLayout();
        }

        public override Color BackColor
        {
            get { return base.BackColor; }
            // Overridden so that a new color is passed on to the child controls at once.
            set { base.BackColor = value; SetMyFormStyle(); }
        }

        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set { base.ForeColor = value; SetMyFormStyle(); }
        }

        public static bool CommentFileRead
        {
            set { commentFileRead = value; }
        }

        /// <summary>
        /// The slave is assigned before the null test, so passing null unbinds the control: later
        /// handler calls do nothing, and the text box keeps its old text.
        /// </summary>
        public void Init(Slave iSl, List<Slave> iSlaveList)
        {
            if ((sl = iSl) == null)
            {
                return;
            }
            slaveList = iSlaveList;
            // The save button is hidden on each call, so only code that sets Visible again can
            // show it.
            nctButton_SaveComments.Visible = false;
            DebugMessage();
            eventFromInit = true;
            // Cleared first so that a null or empty commentList leaves the box empty.
            textBox_Comments.Text = "";
            if (sl.commentList != null && sl.commentList.Count > 0)
            {
                int cnt = 0;
                foreach (string line in sl.commentList)
                {
                    // Joins lines with CRLF, e.g. ["a","b"] gives "a\r\nb"; each += raises
                    // TextChanged, which eventFromInit silences.
                    textBox_Comments.Text += (cnt == 0 ? "" : "\r\n") + line;
                    cnt++;
                }
            }
            eventFromInit = false;
        }

        private void nctButton_ClearComments_Click(object sender, System.EventArgs e)
        {
            if (sl == null)
            {
                return;
            }
            // Nothing changes unless the user answers Yes.
            if (VELRETORMessageBox.Show(null, ZentaDex_Resource.COMMENT_CLEAR_ASK, CommonText.TextQuestion, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question) != VELRETORDialogResult.Yes)
            {
                return;
            }
            // Since eventFromInit is false here, this raises TextChanged, which replaces
            // commentList with an empty list.
            textBox_Comments.Text = "";
            sl.savedSuccesfully = false;
        }

        private void textBox_Comments_TextChanged(object sender, System.EventArgs e)
        {
            if (sl == null)
            {
                return;
            }
            if (eventFromInit)
            {
                return;
            }
            try
            {
                List<string> lines = new List<string>();
                string[] separatingStrings = { "\r" };
                // Drops every LF and then splits on CR, so "a\r\nb" gives ["a","b"] and "a\r\n"
                // gives ["a",""]; empty text gives no lines instead of the single "" that Split
                // would return.
                string[] linesTmp = textBox_Comments.Text.Length == 0 ? new string[0] : textBox_Comments.Text.Replace("\n", "").Split(separatingStrings, System.StringSplitOptions.None);
                foreach (string tmp in linesTmp)
                {
                    lines.Add(tmp);
                }
                // Replaces the slave's list object instead of editing it in place.
                sl.commentList = lines;
                sl.savedSuccesfully = false;
            }
            catch { }
        }

        /// <summary>
        /// Returns true when the file was written, or when no slave has comments; on any exception
        /// it posts error 0xC151 and returns false.
        /// </summary>
        public static bool EcatDeviceComments_Save(List<Slave> slList)
        {
            try
            {
                // Test if any comment exist
                if (slList.FindIndex(lSl => (lSl.commentList != null) && (lSl.commentList.Count != 0)) > -1)
                {
                    // If directory exist, write data
                    if (Directory.Exists(Config.PathECATDevice))
                    {
                        // FileMode.Create overwrites any existing file, so only slaves that have
                        // comments remain in it.
                        using (NCTFileStream outFile = new NCTFileStream(Config.PathECATDevice + "DeviceComments.txt", FileMode.Create, FileAccess.Write, FileShare.Read))
                        {
                            using (StreamWriter sw = new StreamWriter(outFile, Encoding.UTF8))
                            {
                                sw.WriteLine("CommentFileVersion=1");
                                sw.WriteLine();
                                foreach (Slave slLoop in slList)
                                {
                                    if (slLoop.commentList == null || slLoop.commentList.Count == 0)
                                    {
                                        continue;
                                    }
                                    sw.WriteLine("--------------------------------");
                                    // Key line: the four values as 8-digit uppercase hex with no
                                    // separators, e.g. vendId 2 gives "00000002". Load reads the
                                    // 32 characters back at offsets 0, 8, 16 and 24.
                                    sw.WriteLine("{0}{1}{2}{3} - {4}", slLoop.vendId.ToString("X8"), slLoop.prodCode.ToString("X8"), slLoop.revNum.ToString("X8"), slLoop.serNum.ToString("X8"), slLoop.name);
                                    sw.WriteLine("--------------------------------");
                                    sw.WriteLine();
                                    foreach (string s in slLoop.commentList)
                                    {
                                        sw.WriteLine(s);
                                    }
                                    // Blank line that ends each block; Load removes one trailing
                                    // empty line so comments round-trip unchanged.
                                    sw.WriteLine();
                                }
                            }
                        }
                    }
                    else
                    {
                        // Thrown so the catch reports the failure and the method returns false.
                        throw new DirectoryNotFoundException();
                    }
                }
                else // No comment then delete file
                {
                    if (File.Exists(Config.PathECATDevice + "DeviceComments.txt"))
                    {
                        // Removed so that a later load cannot restore comments that were all
                        // cleared.
                        System.IO.File.Delete(Config.PathECATDevice + "DeviceComments.txt");
                    }
                }
                return true;
            }
            catch (System.Exception e)
            {
                CMessages.SetMsgFromCSharp(0, 9, 166, 0, 0, 0, 0d, "Comment saving failed! " + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC151 (" + e.Message + ")");
                return false;
            }
        }

        /// <summary>
        /// A missing file returns true and changes nothing. Slaves with no block keep their current
        /// lists, and blocks that match no slave are skipped. Any exception posts error 0xC152 and
        /// returns false.
        /// </summary>
        public static bool EcatDeviceComments_Load(List<Slave> slList)
        {
            try
            {
                string line;
                List<string> comments = new List<string>();
                string fileName = Config.PathECATDevice + "DeviceComments.txt";
                if (File.Exists(fileName))
                {
                    using (NCTFileStream inFile = new NCTFileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        using (StreamReader sr = new StreamReader(inFile, Encoding.UTF8))
                        {
                            // Jump "CommentFileVersion=X"
                            do
                            {
                                // Skips every line before the version header.
                                line = sr.ReadLine();
                            } while (!line.StartsWith("CommentFileVersion"));
                            line = line.Replace(" ", "");
                            // Spaces are removed, then only the single character after "=" is
                            // compared, e.g. "CommentFileVersion = 1" becomes
                            // "CommentFileVersion=1" and gives "1".
                            if (line.Substring(line.IndexOf("=") + 1, 1) != "1")
                            {
                                CMessages.SetMsgFromCSharp(0, 9, 166, 0, 0, 0, 0d, "Comment loading failed! " + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC167 (Unknow comment file version: " + line);
                                return false;
                            }
                            // Jump separation line
                            do
                            {
                                // Moves to the first block separator; reaching the end here means
                                // a header with no blocks, which returns false.
                                line = sr.ReadLine();
                            } while ((line != null) && (line != "--------------------------------"));
                            if(line == null)
                            {
                                return false;
                            }
                            do
                            {
                                do
                                {
                                    // Skips blank lines before the key line; the end of the file
                                    // at this point returns false.
                                    line = sr.ReadLine();
                                } while ((line != null) && (line == ""));
                                if (line == null)
                                {
                                    return false;
                                }
                                uint vid = Convert.ToUInt32(line.Substring(0, 8), 16);
                                uint pid = Convert.ToUInt32(line.Substring(8, 8), 16);
                                uint rev = Convert.ToUInt32(line.Substring(16, 8), 16);
                                uint ser = Convert.ToUInt32(line.Substring(24, 8), 16);
                                // The name line is read and discarded; slaves are matched on the
                                // four numbers alone.
                                line = sr.ReadLine(); // get slave name
                                line = sr.ReadLine(); // get separation line
                                comments = new List<string>();
                                do
                                {
                                    // Collects lines up to the next separator or the end of the
                                    // file. That separator opens the next block, so the next pass
                                    // starts at its key line.
                                    line = sr.ReadLine();
                                    if ((line != null) && (line != "--------------------------------"))
                                    {
                                        comments.Add(line);
                                    }
                                } while ((line != null) && (line != "--------------------------------"));
                                // Delete last empty line
                                if (comments.Count > 0)
                                {
                                    if (comments[comments.Count - 1] == "")
                                    {
                                        comments.RemoveAt(comments.Count - 1);
                                    }
                                }
                                // The first slave matching all four identity values gets the list;
                                // if none matches, the block is dropped.
                                Slave sl = slList.Find(lSl => (lSl.vendId == vid) && (lSl.prodCode == pid) && (lSl.revNum == rev) && (lSl.serNum == ser));
                                if (sl != null)
                                {
                                    sl.commentList = comments;
                                }
                            } while (line != null);
                        }
                    }
                }
                return true;
            }
            catch (System.Exception e)
            {
                CMessages.SetMsgFromCSharp(0, 9, 166, 0, 0, 0, 0d, "Comment loading failed! " + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC152 (" + e.Message + ")");
                return false;
            }
        }

        /// <summary>
        /// After a Yes, saves the comments of every slave in slaveList, not only the bound one, and
        /// reports the result in a message box.
        /// </summary>
        private void nctButton_SaveComments_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (VELRETORMessageBox.Show(null, "Are you sure to save all comments?", CommonText.TextQuestion, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question) != VELRETORDialogResult.Yes)
                {
                    return;
                }
                if (EcatDeviceComments_Save(slaveList))
                {
                    VELRETORMessageBox.Show(null, "Save was successful!", "Info", VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Information);
                }
                else
                {
                    VELRETORMessageBox.Show(null, "Save failed!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
                }
            }
            catch { }
        }

        /// <summary>
        /// Shows a two-character status, e.g. "*-": the first character is "*" when commentFileRead
        /// is true, and the second is "*" when the bound slave has comments.
        /// </summary>
        private void DebugMessage()
        {
            nctLabel_CommentLoaded.Visible = true;
            nctLabel_CommentLoaded.Text = "";
            nctLabel_CommentLoaded.Text = commentFileRead == true ? "*" : "-";
            if (sl.commentList != null && sl.commentList.Count > 0)
            {
                nctLabel_CommentLoaded.Text += "*";
            }
            else
            {
                nctLabel_CommentLoaded.Text += "-";
            }
        }
        #endregion

        #region InitializeComponent
        /// <summary>
        /// Disposes the component container before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The text box is anchored on all four sides, so it grows with the control, and the two
        /// buttons stay at the top right.
        /// </summary>
        private void InitializeComponent()
        {
            this.nctLabel_CommentLoaded = new TelmeDor.VELRETORLabel();
            this.nctButton_SaveComments = new TelmeDor.VELRETORButton();
            this.nctButton_ClearComments = new TelmeDor.VELRETORButton();
            this.textBox_Comments = new TelmeDor.NumericTextBox();
            this.SuspendLayout();
            // 
            // nctLabel_CommentLoaded
            // 
            this.nctLabel_CommentLoaded.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_CommentLoaded.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_CommentLoaded.Location = new System.Drawing.Point(-2, -3);
            this.nctLabel_CommentLoaded.MultiLine = false;
            this.nctLabel_CommentLoaded.Name = "nctLabel_CommentLoaded";
            this.nctLabel_CommentLoaded.ScrollEnable = false;
            this.nctLabel_CommentLoaded.Size = new System.Drawing.Size(58, 16);
            this.nctLabel_CommentLoaded.TabIndex = 3;
            this.nctLabel_CommentLoaded.Text = "LOADED";
            this.nctLabel_CommentLoaded.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.Right;
            this.nctLabel_CommentLoaded.VisibleAllText = true;
            // 
            // nctButton_SaveComments
            // 
            this.nctButton_SaveComments.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.nctButton_SaveComments.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_SaveComments.BorderRounded = true;
            this.nctButton_SaveComments.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.nctButton_SaveComments.ButtonState = TelmeDor.VELRETORButton.tButtonState.StayDown;
            this.nctButton_SaveComments.CaptureFocus = true;
            this.nctButton_SaveComments.EnableBeepByDown = false;
            this.nctButton_SaveComments.EnableStay = false;
            this.nctButton_SaveComments.GlyphImage = null;
            this.nctButton_SaveComments.ImageChangeClick = true;
            this.nctButton_SaveComments.ImageChecked = false;
            this.nctButton_SaveComments.ImageFromTwoBitmap = false;
            this.nctButton_SaveComments.ImageMiddle = false;
            this.nctButton_SaveComments.ImageNextText = false;
            this.nctButton_SaveComments.ImageTransparent = false;
            this.nctButton_SaveComments.ImageZoomFit = false;
            this.nctButton_SaveComments.Inactiv = false;
            this.nctButton_SaveComments.InactivVisible = false;
            this.nctButton_SaveComments.Location = new System.Drawing.Point(226, 6);
            this.nctButton_SaveComments.Multiline = false;
            this.nctButton_SaveComments.Name = "nctButton_SaveComments";
            this.nctButton_SaveComments.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_SaveComments.Size = new System.Drawing.Size(140, 30);
            this.nctButton_SaveComments.TabIndex = 2;
            this.nctButton_SaveComments.Text = "Save comments";
            this.nctButton_SaveComments.VisibleFocus = true;
            this.nctButton_SaveComments.Click += new System.EventHandler(this.nctButton_SaveComments_Click);
            // 
            // nctButton_ClearComments
            // 
            this.nctButton_ClearComments.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.nctButton_ClearComments.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_ClearComments.BorderRounded = true;
            this.nctButton_ClearComments.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.nctButton_ClearComments.ButtonState = TelmeDor.VELRETORButton.tButtonState.StayDown;
            this.nctButton_ClearComments.CaptureFocus = true;
            this.nctButton_ClearComments.EnableBeepByDown = false;
            this.nctButton_ClearComments.EnableStay = false;
            this.nctButton_ClearComments.GlyphImage = null;
            this.nctButton_ClearComments.ImageChangeClick = true;
            this.nctButton_ClearComments.ImageChecked = false;
            this.nctButton_ClearComments.ImageFromTwoBitmap = false;
            this.nctButton_ClearComments.ImageMiddle = false;
            this.nctButton_ClearComments.ImageNextText = false;
            this.nctButton_ClearComments.ImageTransparent = false;
            this.nctButton_ClearComments.ImageZoomFit = false;
            this.nctButton_ClearComments.Inactiv = false;
            this.nctButton_ClearComments.InactivVisible = false;
            this.nctButton_ClearComments.Location = new System.Drawing.Point(372, 6);
            this.nctButton_ClearComments.Multiline = false;
            this.nctButton_ClearComments.Name = "nctButton_ClearComments";
            this.nctButton_ClearComments.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_ClearComments.Size = new System.Drawing.Size(140, 30);
            this.nctButton_ClearComments.TabIndex = 1;
            this.nctButton_ClearComments.Text = "Clear comments";
            this.nctButton_ClearComments.VisibleFocus = true;
            this.nctButton_ClearComments.Click += new System.EventHandler(this.nctButton_ClearComments_Click);
            // 
            // textBox_Comments
            // 
            this.textBox_Comments.AllEnabled = true;
            this.textBox_Comments.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_Comments.Location = new System.Drawing.Point(0, 47);
            this.textBox_Comments.Multiline = true;
            this.textBox_Comments.Name = "textBox_Comments";
            this.textBox_Comments.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox_Comments.Size = new System.Drawing.Size(512, 318);
            this.textBox_Comments.TabIndex = 0;
            this.textBox_Comments.VisibleDecimal = true;
            this.textBox_Comments.VisibleHashMark = false;
            this.textBox_Comments.VisibleIncrement = false;
            this.textBox_Comments.VisibleNegative = true;
            this.textBox_Comments.TextChanged += new System.EventHandler(this.textBox_Comments_TextChanged);
            // 
            // CommentView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.nctLabel_CommentLoaded);
            this.Controls.Add(this.nctButton_SaveComments);
            this.Controls.Add(this.nctButton_ClearComments);
            this.Controls.Add(this.textBox_Comments);
            this.Name = "CommentView";
            this.Size = new System.Drawing.Size(517, 370);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
