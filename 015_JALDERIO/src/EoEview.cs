/*
 * A Windows Forms control that shows and edits the EoE (Ethernet over EtherCAT) settings of one
 * Slave and lists its EoE error messages. Init binds the slave, copies its address fields and IP
 * flag into the boxes, and loads the matching errors already logged. Edits go back through
 * eoeData.SetIP when Enter is pressed. The IP checkbox writes eoeData.IPpar directly. While the
 * control is visible, a 100 ms timer polls the slave about once a second for new EoE messages and
 * appends them to the list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TelmeDor;
using System.ComponentModel;
using System.Net;
using JALDERIO;

namespace JALDERIO
{
    public class EoEview : UserControl
    {
        /// <summary>
        /// Bound by Init. fillText shows dashes while it is null; the other handlers use it
        /// directly.
        /// </summary>
        private Slave sl;
        /// <summary>
        /// Set by nctB_ErrClr_Click and reset on the next timer tick.
        /// </summary>
        private bool errClear;
        /// <summary>
        /// Counts timer ticks; it is reset each time it reaches 1000 / Interval, so error polling
        /// runs at a fixed cadence.
        /// </summary>
        private int errTimer;
        private Timer TimerData;//to redraw tries panel in listBox
        private IContainer components = null;

        private VELRETORLabel nctLabel_VirtualMac;
        private VELRETORLabel nctLabel_IPaddr;
        private VELRETORLabel nctLabel_SubMask;
        private VELRETORLabel nctLabel_DNS;
        private VELRETORLabel nctLabel_Gateway;
        private ListBox listB_Err;
        private GroupBox groupBox_EoEDetails;
        private VELRETORLabel nctLabel_DebugInfo;
        private TextBox textB_MacId;
        private TextBox textB_SubMask;
        private TextBox textB_IPAddr;
        private VELRETORLabel nctLabel_DNSName;
        private TextBox textB_DNSName;
        private TextBox textB_DNS;
        private TextBox textB_Gateway;
        private GroupBox groupB_IP;
        private CheckBox checkB_IP;

        public EoEview()
        {
            InitializeComponent();
            SetMyFormStyle();

            // The timer starts disabled; EoEview_VisibleChanged turns it on and off. The 100 ms
            // interval sets the tick count used in TimerData_Tick.
            TimerData = new Timer();
            TimerData.Enabled = false;
            TimerData.Interval = 100;
            TimerData.Tick += TimerData_Tick;
        }

        /// <summary>
        /// The timer is not in the components container, so Dispose(bool) would not release it; it
        /// is stopped and disposed here instead.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (TimerData != null)
            {
                TimerData.Enabled = false;
                TimerData.Dispose();
            }
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// Only the control's top-level children are walked. Of those, nctLabel_DebugInfo is the
        /// only VELRETORLabel; labels inside the group boxes keep their own colours.
        /// </summary>
        private void SetMyFormStyle()
        {
            //set the same color for all VELRETORLabel controls
            foreach (Control c in this.Controls)
            {
                if (c is VELRETORLabel)
                {
                    (c as VELRETORLabel).BackColor = this.BackColor;
                    (c as VELRETORLabel).ForeColor = this.ForeColor;
                }
            }
        }

        public override System.Drawing.Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }

        public override System.Drawing.Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
            }
        }
        
        /// <summary>
        /// Call this before the edit handlers run, because they dereference sl.
        /// </summary>
        public void Init(Slave _sl)
        {
            sl = _sl;

            fillText();//fill in situation how it was last opened
            errListBoxFill();//shows existing err list
        }

        /// <summary>
        /// GetIP indexes 0 to 4 map to MAC, IP address, subnet mask, gateway and DNS name. The DNS
        /// server box gets fixed text.
        /// </summary>
        private void fillText()
        {
            if (sl != null)
            {
                //global parameters
                textB_MacId.Text = sl.eoeData.GetIP(0);
                textB_IPAddr.Text = sl.eoeData.GetIP(1);
                textB_SubMask.Text = sl.eoeData.GetIP(2);
                textB_Gateway.Text = sl.eoeData.GetIP(3);
                textB_DNS.Text = " 0 . 0 . 0 . 0";
                textB_DNSName.Text = sl.eoeData.GetIP(4);

                // The handler is detached so that setting Checked here does not fire
                // checkB_IP_CheckedChanged and overwrite IPpar. It is reattached afterwards.
                checkB_IP.CheckedChanged -= checkB_IP_CheckedChanged;
                // Any IPpar above 1 counts as enabled. The two values the checkbox writes, 0x3F
                // and 0x01, map back to checked and unchecked.
                if (sl.eoeData.IPpar > 1)
                {
                    checkB_IP.Checked = true;
                    groupB_IP.Enabled = true;
                }
                else
                {
                    checkB_IP.Checked = false;
                    groupB_IP.Enabled = false;
                }
                checkB_IP.CheckedChanged += checkB_IP_CheckedChanged;
            }
            else
            {
                //global parameters
                textB_MacId.Text = "-";
                textB_IPAddr.Text = "-";
                textB_SubMask.Text = "-";
                textB_Gateway.Text = "-";
                textB_DNS.Text = "-";
                textB_DNSName.Text = "-";

            }
            // Assigning Text above fires the TextChanged handlers, which turn the boxes red or
            // pink. The normal background is restored so freshly loaded values do not look like
            // pending edits.
            textB_IPAddr.BackColor = this.BackColor;
            textB_SubMask.BackColor = this.BackColor;
            textB_Gateway.BackColor = this.BackColor;
            textB_DNSName.BackColor = this.BackColor;
        }

        public void ToDo()
        {
        }

        private void TimerData_Tick(object sender, EventArgs e)
        {
            // With Interval 100, the target is 10. After each fire the counter restarts at 0 and
            // is incremented to 1, so the next fire comes 10 ticks (about 1 s) later.
            if (errTimer == 1000 / TimerData.Interval)
            { errTimer = 0; errTextShow(); }

            errTimer++;

            if (errClear)
            {
                errClear = false;
            }
        }

        private void nctB_ErrClr_Click(object sender, EventArgs e)
        {
            errClear = true;//just to let know TimerData_Tick to erase err field
        }

        /// <summary>
        /// Fetches only messages tagged with the EoE mailbox type name, appends them and scrolls to
        /// the last row. Any exception, including one from an unbound sl, is swallowed.
        /// </summary>
        private void errTextShow()
        {
            try
            {
                List<String> errMsgList = sl.GetNewErrMsgList(AlnoTo.Direct.EtherCAT.MailBox.MailTypes.ECT_MBXPROT_EOE.ToString());

                if (errMsgList != null)
                {
                    foreach (var row in errMsgList)
                        listB_Err.Items.Add(row);

                    listB_Err.TopIndex = listB_Err.Items.Count - 1;
                }
            }
            catch 
            {
                
            }
        }

        /*Fill err list with existing errors; meaningful only at frezzing GUI*/
        public void errListBoxFill()
        {
            try
            {
                // The list is rebuilt from the slave's full error log. A row is kept when its text
                // contains the EoE mailbox type name.
                listB_Err.Items.Clear();

                List<String> errMsgList = sl.GetErrorList();
                if (errMsgList != null)
                {
                    foreach (var row in errMsgList)
                        if (row.Contains(AlnoTo.Direct.EtherCAT.MailBox.MailTypes.ECT_MBXPROT_EOE.ToString()))
                            listB_Err.Items.Add(row);

                    listB_Err.TopIndex = listB_Err.Items.Count - 1;
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Backspace removes the selected row and Delete empties the list. Both act only on the
        /// displayed items, not on the slave's log.
        /// </summary>
        private void listB_Err_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Back)
                {
                    if ((listB_Err.Items.Count > 0) && (listB_Err.SelectedIndex >= 0))
                        listB_Err.Items.RemoveAt(listB_Err.SelectedIndex);
                }

                if (e.KeyCode == Keys.Delete)
                    if (listB_Err.Items.Count > 0)
                        listB_Err.Items.Clear();
            }
            catch
            {
            }
        }

        private void EoEview_VisibleChanged(object sender, EventArgs e)
        {
            // Polling runs only while the control is visible.
            if (this.Visible)  //recall always since fields can be reinitialized
                TimerData.Enabled = true;
            else
                TimerData.Enabled = false;
        }

        /// <summary>
        /// Shared by the IP, subnet and gateway boxes. Red marks text IPAddress.TryParse rejects;
        /// pink marks parseable text not yet committed with Enter.
        /// </summary>
        private void textB_IP_TextChanged(object sender, EventArgs e)
        {
            try
            {
                IPAddress ipAddr;
                if (!IPAddress.TryParse(((TextBox)sender).Text, out ipAddr))
                    ((TextBox)sender).BackColor = Color.Red;
                else
                    ((TextBox)sender).BackColor = Color.Pink;

            }
            catch
            {
            }
        }

        private void textB_IP_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                bool res = false;
                // The sender is matched by Name to pick the GetIP/SetIP index (1 IP, 2 mask, 3
                // gateway).
                if (((TextBox)sender).Name == textB_IPAddr.Name)
                    res = sl.eoeData.SetIP(((TextBox)sender).Text, 1);

                if (((TextBox)sender).Name == textB_SubMask.Name)
                    res = sl.eoeData.SetIP(((TextBox)sender).Text, 2);

                if (((TextBox)sender).Name == textB_Gateway.Name)
                    res = sl.eoeData.SetIP(((TextBox)sender).Text, 3);

                // The background is cleared only when SetIP reports success, so a rejected entry
                // stays red or pink.
                if (res)
                    ((TextBox)sender).BackColor = this.BackColor;
            }
        }

        private void textB_DNSName_TextChanged(object sender, EventArgs e)
        {
            textB_DNSName.BackColor = Color.Pink;
        }

        private void textB_DNSName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // The DNS name uses index 4. Its background is cleared whatever SetIP returns.
                sl.eoeData.SetIP(((TextBox)sender).Text, 4);
                textB_DNSName.BackColor = this.BackColor;
            }
        }


        private void checkB_IP_CheckedChanged(object sender, EventArgs e)
        {
            if (checkB_IP.Checked)
            {
                groupB_IP.Enabled = true;
                // 0x3F and 0x01 are the two values fillText tests with IPpar > 1.
                sl.eoeData.IPpar = 0x3F;
            }
            else
            {
                groupB_IP.Enabled = false;
                sl.eoeData.IPpar = 0x01;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The MAC and DNS server boxes are disabled, so they only display
        /// values. Only the IP, mask and gateway boxes share the textB_IP handlers; the DNS name
        /// box has its own.
        /// </summary>
        private void InitializeComponent()
        {
            this.nctLabel_VirtualMac = new VELRETORLabel();
            this.nctLabel_IPaddr = new VELRETORLabel();
            this.nctLabel_SubMask = new VELRETORLabel();
            this.nctLabel_DNS = new VELRETORLabel();
            this.nctLabel_Gateway = new VELRETORLabel();
            this.listB_Err = new ListBox();
            this.groupBox_EoEDetails = new GroupBox();
            this.checkB_IP = new CheckBox();
            this.groupB_IP = new GroupBox();
            this.textB_SubMask = new TextBox();
            this.nctLabel_DNSName = new VELRETORLabel();
            this.textB_DNSName = new TextBox();
            this.textB_DNS = new TextBox();
            this.textB_Gateway = new TextBox();
            this.textB_IPAddr = new TextBox();
            this.textB_MacId = new TextBox();
            this.nctLabel_DebugInfo = new VELRETORLabel();
            this.groupBox_EoEDetails.SuspendLayout();
            this.groupB_IP.SuspendLayout();
            this.SuspendLayout();
            // 
            // nctLabel_VirtualMac
            // 
            this.nctLabel_VirtualMac.AutoEllipsis = VELRETORLabel.EllipsisFormat.None;
            this.nctLabel_VirtualMac.BorderColor = SystemColors.ControlDarkDark;
            this.nctLabel_VirtualMac.BorderStyle = VELRETORLabel.tBorderStyle.None;
            this.nctLabel_VirtualMac.EnableWrapText = false;
            this.nctLabel_VirtualMac.Location = new Point(12, 20);
            this.nctLabel_VirtualMac.MultiLine = false;
            this.nctLabel_VirtualMac.Name = "nctLabel_VirtualMac";
            this.nctLabel_VirtualMac.ScrollEnable = false;
            this.nctLabel_VirtualMac.Size = new Size(85, 22);
            this.nctLabel_VirtualMac.TabIndex = 0;
            this.nctLabel_VirtualMac.Text = "Virtual MAC Id";
            this.nctLabel_VirtualMac.TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_VirtualMac.TextImage = null;
            this.nctLabel_VirtualMac.TextMarquee = false;
            this.nctLabel_VirtualMac.VisibleAllText = true;
            // 
            // nctLabel_IPaddr
            // 
            this.nctLabel_IPaddr.AutoEllipsis = VELRETORLabel.EllipsisFormat.None;
            this.nctLabel_IPaddr.BorderColor = SystemColors.ControlDarkDark;
            this.nctLabel_IPaddr.BorderStyle = VELRETORLabel.tBorderStyle.None;
            this.nctLabel_IPaddr.EnableWrapText = false;
            this.nctLabel_IPaddr.Location = new Point(21, 25);
            this.nctLabel_IPaddr.MultiLine = false;
            this.nctLabel_IPaddr.Name = "nctLabel_IPaddr";
            this.nctLabel_IPaddr.ScrollEnable = false;
            this.nctLabel_IPaddr.Size = new Size(85, 22);
            this.nctLabel_IPaddr.TabIndex = 6;
            this.nctLabel_IPaddr.Text = "IP address";
            this.nctLabel_IPaddr.TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_IPaddr.TextImage = null;
            this.nctLabel_IPaddr.TextMarquee = false;
            this.nctLabel_IPaddr.VisibleAllText = true;
            // 
            // nctLabel_SubMask
            // 
            this.nctLabel_SubMask.AutoEllipsis = VELRETORLabel.EllipsisFormat.None;
            this.nctLabel_SubMask.BorderColor = SystemColors.ControlDarkDark;
            this.nctLabel_SubMask.BorderStyle = VELRETORLabel.tBorderStyle.None;
            this.nctLabel_SubMask.EnableWrapText = false;
            this.nctLabel_SubMask.Location = new Point(21, 51);
            this.nctLabel_SubMask.MultiLine = false;
            this.nctLabel_SubMask.Name = "nctLabel_SubMask";
            this.nctLabel_SubMask.ScrollEnable = false;
            this.nctLabel_SubMask.Size = new Size(85, 22);
            this.nctLabel_SubMask.TabIndex = 7;
            this.nctLabel_SubMask.Text = "Subnet Mask";
            this.nctLabel_SubMask.TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_SubMask.TextImage = null;
            this.nctLabel_SubMask.TextMarquee = false;
            this.nctLabel_SubMask.VisibleAllText = true;
            // 
            // nctLabel_DNS
            // 
            this.nctLabel_DNS.AutoEllipsis = VELRETORLabel.EllipsisFormat.None;
            this.nctLabel_DNS.BorderColor = SystemColors.ControlDarkDark;
            this.nctLabel_DNS.BorderStyle = VELRETORLabel.tBorderStyle.None;
            this.nctLabel_DNS.EnableWrapText = false;
            this.nctLabel_DNS.Location = new Point(21, 103);
            this.nctLabel_DNS.MultiLine = false;
            this.nctLabel_DNS.Name = "nctLabel_DNS";
            this.nctLabel_DNS.ScrollEnable = false;
            this.nctLabel_DNS.Size = new Size(85, 22);
            this.nctLabel_DNS.TabIndex = 10;
            this.nctLabel_DNS.Text = "DNS server";
            this.nctLabel_DNS.TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_DNS.TextImage = null;
            this.nctLabel_DNS.TextMarquee = false;
            this.nctLabel_DNS.VisibleAllText = true;
            // 
            // nctLabel_Gateway
            // 
            this.nctLabel_Gateway.AutoEllipsis = VELRETORLabel.EllipsisFormat.None;
            this.nctLabel_Gateway.BorderColor = SystemColors.ControlDarkDark;
            this.nctLabel_Gateway.BorderStyle = VELRETORLabel.tBorderStyle.None;
            this.nctLabel_Gateway.EnableWrapText = false;
            this.nctLabel_Gateway.Location = new Point(21, 77);
            this.nctLabel_Gateway.MultiLine = false;
            this.nctLabel_Gateway.Name = "nctLabel_Gateway";
            this.nctLabel_Gateway.ScrollEnable = false;
            this.nctLabel_Gateway.Size = new Size(73, 22);
            this.nctLabel_Gateway.TabIndex = 15;
            this.nctLabel_Gateway.Text = "Gateway";
            this.nctLabel_Gateway.TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_Gateway.TextImage = null;
            this.nctLabel_Gateway.TextMarquee = false;
            this.nctLabel_Gateway.VisibleAllText = true;
            // 
            // listB_Err
            // 
            this.listB_Err.FormattingEnabled = true;
            this.listB_Err.HorizontalScrollbar = true;
            this.listB_Err.Location = new Point(8, 298);
            this.listB_Err.Name = "listB_Err";
            this.listB_Err.Size = new Size(437, 95);
            this.listB_Err.TabIndex = 17;
            this.listB_Err.KeyUp += new KeyEventHandler(this.listB_Err_KeyUp);
            // 
            // groupBox_EoEDetails
            // 
            this.groupBox_EoEDetails.Controls.Add(this.checkB_IP);
            this.groupBox_EoEDetails.Controls.Add(this.groupB_IP);
            this.groupBox_EoEDetails.Controls.Add(this.textB_MacId);
            this.groupBox_EoEDetails.Controls.Add(this.nctLabel_VirtualMac);
            this.groupBox_EoEDetails.Location = new Point(8, 2);
            this.groupBox_EoEDetails.Name = "groupBox_EoEDetails";
            this.groupBox_EoEDetails.Size = new Size(437, 272);
            this.groupBox_EoEDetails.TabIndex = 23;
            this.groupBox_EoEDetails.TabStop = false;
            this.groupBox_EoEDetails.Text = "Virtual Ethernet port";
            // 
            // checkB_IP
            // 
            this.checkB_IP.AutoSize = true;
            this.checkB_IP.Location = new Point(27, 48);
            this.checkB_IP.Name = "checkB_IP";
            this.checkB_IP.Size = new Size(70, 17);
            this.checkB_IP.TabIndex = 23;
            this.checkB_IP.Text = "IP setting";
            this.checkB_IP.UseVisualStyleBackColor = true;
            this.checkB_IP.CheckedChanged += new EventHandler(this.checkB_IP_CheckedChanged);
            // 
            // groupB_IP
            // 
            this.groupB_IP.Controls.Add(this.textB_SubMask);
            this.groupB_IP.Controls.Add(this.nctLabel_DNSName);
            this.groupB_IP.Controls.Add(this.nctLabel_SubMask);
            this.groupB_IP.Controls.Add(this.textB_DNSName);
            this.groupB_IP.Controls.Add(this.nctLabel_IPaddr);
            this.groupB_IP.Controls.Add(this.textB_DNS);
            this.groupB_IP.Controls.Add(this.nctLabel_Gateway);
            this.groupB_IP.Controls.Add(this.textB_Gateway);
            this.groupB_IP.Controls.Add(this.nctLabel_DNS);
            this.groupB_IP.Controls.Add(this.textB_IPAddr);
            this.groupB_IP.Location = new Point(53, 71);
            this.groupB_IP.Name = "groupB_IP";
            this.groupB_IP.Size = new Size(254, 172);
            this.groupB_IP.TabIndex = 22;
            this.groupB_IP.TabStop = false;
            this.groupB_IP.Text = "IP setting";
            // 
            // textB_SubMask
            // 
            this.textB_SubMask.Location = new Point(112, 53);
            this.textB_SubMask.MaxLength = 15;
            this.textB_SubMask.Name = "textB_SubMask";
            this.textB_SubMask.Size = new Size(112, 20);
            this.textB_SubMask.TabIndex = 17;
            this.textB_SubMask.Text = "-";
            this.textB_SubMask.TextChanged += new EventHandler(this.textB_IP_TextChanged);
            this.textB_SubMask.KeyDown += new KeyEventHandler(this.textB_IP_KeyDown);
            // 
            // nctLabel_DNSName
            // 
            this.nctLabel_DNSName.AutoEllipsis = VELRETORLabel.EllipsisFormat.None;
            this.nctLabel_DNSName.BorderColor = SystemColors.ControlDarkDark;
            this.nctLabel_DNSName.BorderStyle = VELRETORLabel.tBorderStyle.None;
            this.nctLabel_DNSName.EnableWrapText = false;
            this.nctLabel_DNSName.Location = new Point(21, 129);
            this.nctLabel_DNSName.MultiLine = false;
            this.nctLabel_DNSName.Name = "nctLabel_DNSName";
            this.nctLabel_DNSName.ScrollEnable = false;
            this.nctLabel_DNSName.Size = new Size(85, 22);
            this.nctLabel_DNSName.TabIndex = 21;
            this.nctLabel_DNSName.Text = "DNS name";
            this.nctLabel_DNSName.TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_DNSName.TextImage = null;
            this.nctLabel_DNSName.TextMarquee = false;
            this.nctLabel_DNSName.VisibleAllText = true;
            // 
            // textB_DNSName
            // 
            this.textB_DNSName.Location = new Point(112, 131);
            this.textB_DNSName.MaxLength = 32;
            this.textB_DNSName.Name = "textB_DNSName";
            this.textB_DNSName.Size = new Size(112, 20);
            this.textB_DNSName.TabIndex = 20;
            this.textB_DNSName.Text = "-";
            this.textB_DNSName.TextChanged += new EventHandler(this.textB_DNSName_TextChanged);
            this.textB_DNSName.KeyDown += new KeyEventHandler(this.textB_DNSName_KeyDown);
            // 
            // textB_DNS
            // 
            this.textB_DNS.Enabled = false;
            this.textB_DNS.Location = new Point(112, 105);
            this.textB_DNS.MaxLength = 15;
            this.textB_DNS.Name = "textB_DNS";
            this.textB_DNS.Size = new Size(112, 20);
            this.textB_DNS.TabIndex = 19;
            this.textB_DNS.Text = "-";
            // 
            // textB_Gateway
            // 
            this.textB_Gateway.Location = new Point(112, 79);
            this.textB_Gateway.MaxLength = 15;
            this.textB_Gateway.Name = "textB_Gateway";
            this.textB_Gateway.Size = new Size(112, 20);
            this.textB_Gateway.TabIndex = 18;
            this.textB_Gateway.Text = "-";
            this.textB_Gateway.TextChanged += new EventHandler(this.textB_IP_TextChanged);
            this.textB_Gateway.KeyDown += new KeyEventHandler(this.textB_IP_KeyDown);
            // 
            // textB_IPAddr
            // 
            this.textB_IPAddr.Location = new Point(112, 25);
            this.textB_IPAddr.MaxLength = 15;
            this.textB_IPAddr.Name = "textB_IPAddr";
            this.textB_IPAddr.ShortcutsEnabled = false;
            this.textB_IPAddr.Size = new Size(112, 20);
            this.textB_IPAddr.TabIndex = 16;
            this.textB_IPAddr.Text = "-";
            this.textB_IPAddr.WordWrap = false;
            this.textB_IPAddr.TextChanged += new EventHandler(this.textB_IP_TextChanged);
            this.textB_IPAddr.KeyDown += new KeyEventHandler(this.textB_IP_KeyDown);
            // 
            // textB_MacId
            // 
            this.textB_MacId.Enabled = false;
            this.textB_MacId.Location = new Point(103, 22);
            this.textB_MacId.MaxLength = 17;
            this.textB_MacId.Name = "textB_MacId";
            this.textB_MacId.Size = new Size(97, 20);
            this.textB_MacId.TabIndex = 1;
            this.textB_MacId.Text = "00 00 00 00 00 00";
            // 
            // nctLabel_DebugInfo
            // 
            this.nctLabel_DebugInfo.AutoEllipsis = VELRETORLabel.EllipsisFormat.None;
            this.nctLabel_DebugInfo.BorderColor = SystemColors.ControlDarkDark;
            this.nctLabel_DebugInfo.BorderStyle = VELRETORLabel.tBorderStyle.None;
            this.nctLabel_DebugInfo.EnableWrapText = false;
            this.nctLabel_DebugInfo.Location = new Point(9, 281);
            this.nctLabel_DebugInfo.MultiLine = false;
            this.nctLabel_DebugInfo.Name = "nctLabel_DebugInfo";
            this.nctLabel_DebugInfo.ScrollEnable = false;
            this.nctLabel_DebugInfo.Size = new Size(73, 15);
            this.nctLabel_DebugInfo.TabIndex = 17;
            this.nctLabel_DebugInfo.Text = "Info";
            this.nctLabel_DebugInfo.TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_DebugInfo.TextImage = null;
            this.nctLabel_DebugInfo.TextMarquee = false;
            this.nctLabel_DebugInfo.VisibleAllText = true;
            // 
            // EoEview
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = SystemColors.Window;
            this.Controls.Add(this.nctLabel_DebugInfo);
            this.Controls.Add(this.groupBox_EoEDetails);
            this.Controls.Add(this.listB_Err);
            this.Name = "EoEview";
            this.Size = new Size(458, 417);
            this.VisibleChanged += new EventHandler(this.EoEview_VisibleChanged);
            this.groupBox_EoEDetails.ResumeLayout(false);
            this.groupBox_EoEDetails.PerformLayout();
            this.groupB_IP.ResumeLayout(false);
            this.groupB_IP.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
