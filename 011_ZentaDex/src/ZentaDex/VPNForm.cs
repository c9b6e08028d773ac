/*
 * Dials the RAS entry named in the form with the typed user and password, keeps the connection
 * handle in hRasConn and shows the outcome in a status label. Disconnect hangs up and clears the
 * handle, and the VNC command raises StartVNCEvent only while a handle is held.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CalraDor;
using TelmeDor;
using VPNConnect;

namespace ZentaDex
{
    /// <summary>
    /// Remote control (Form1, menu "Remote Ctrl"): dials the VPN entry of the RAS phonebook and, while
    /// the connection stands, asks the host to start VNC (StartVNCEvent; launching it is the host's job).
    /// </summary>
    public class VPNForm : TouchRealForm
    {
        public delegate void StartVNCDelegate();
        public event StartVNCDelegate StartVNCEvent;

        /// <summary>
        /// IntPtr.Zero stands for no connection; every command tests this field before it acts.
        /// </summary>
        private IntPtr hRasConn = IntPtr.Zero;
        private VelretorMenuItem mConnect;
        private VelretorMenuItem mDisconnect;
        private VelretorMenuItem mVNC;
        private TextBox tbEntry;
        private TextBox tbUser;
        private TextBox tbPassword;
        private Label lStatus;

        public VPNForm()
        {
            InitializeComponent();
        }

        /// <summary>The handle of the dialed connection (IntPtr.Zero: none).</summary>
        public IntPtr Connection
        {
            get { return hRasConn; }
        }

        private void mConnect_Command()
        {
            // Dialing again while a handle is held is ignored, so there is only one connection at
            // a time.
            if (hRasConn != IntPtr.Zero)
                return;
            RASAPI.RASDIALPARAMSW dialParams = new RASAPI.RASDIALPARAMSW();
            // dwSize must carry the structure's size before RasDial reads the parameters.
            dialParams.dwSize = (uint)Marshal.SizeOf(typeof(RASAPI.RASDIALPARAMSW));
            dialParams.szEntryName = tbEntry.Text;
            dialParams.szUserName = tbUser.Text;
            dialParams.szPassword = tbPassword.Text;
            // No notifier is passed, so RasDial returns only once dialing has ended, with its
            // result in res.
            uint res = RASAPI.RasDial(IntPtr.Zero, null, ref dialParams, 0, IntPtr.Zero, ref hRasConn);
            if (res != 0)
            {
                // A failed dial can still leave a handle behind; hanging it up frees it before the
                // field is reset.
                if (hRasConn != IntPtr.Zero)
                    RASAPI.RasHangUp(hRasConn);
                hRasConn = IntPtr.Zero;
                // The error is shown by its RasError.codes name; a value that has no name prints
                // as its number.
                lStatus.Text = ((RasError.codes)res).ToString();
                return;
            }
            RASAPI.RASPPPIPW ip = new RASAPI.RASPPPIPW();
            // The IP address is added only when the PPP IP projection can be read.
            if (RASAPI.RasGetProjectionInfo(hRasConn, ref ip, RASAPI.RASPROJECTION.RASP_PppIp) == RasError.codes.SUCCESS)
                lStatus.Text = "Connected: " + ip.szIpAddress;
            else
                lStatus.Text = "Connected";
        }

        private void mDisconnect_Command()
        {
            if (hRasConn != IntPtr.Zero)
            {
                RASAPI.RasHangUp(hRasConn);
                hRasConn = IntPtr.Zero;
            }
            lStatus.Text = "Disconnected";
        }

        private void mVNC_Command()
        {
            // The null test skips raising the event when no handler is attached.
            if (hRasConn != IntPtr.Zero && StartVNCEvent != null)
            {
                StartVNCEvent();
            }
        }

        private void InitializeComponent()
        {
            this.mConnect = new TelmeDor.VelretorMenuItem();
            this.mDisconnect = new TelmeDor.VelretorMenuItem();
            this.mVNC = new TelmeDor.VelretorMenuItem();
            this.tbEntry = new TextBox();
            this.tbUser = new TextBox();
            this.tbPassword = new TextBox();
            this.lStatus = new Label();
            this.SuspendLayout();

            this.mainMenuVELRETOR.MenuItems.Add(mConnect);
            this.mainMenuVELRETOR.MenuItems.Add(mDisconnect);
            this.mainMenuVELRETOR.MenuItems.Add(mVNC);
            this.mConnect.Text = "Connect";
            this.mConnect.Command += new VelretorMenuItem.tCommand(this.mConnect_Command);
            this.mDisconnect.Text = "Disconnect";
            this.mDisconnect.Command += new VelretorMenuItem.tCommand(this.mDisconnect_Command);
            this.mVNC.Text = "VNC";
            this.mVNC.Command += new VelretorMenuItem.tCommand(this.mVNC_Command);

            this.tbEntry.Location = new Point(10, 10);
            this.tbEntry.Size = new Size(200, 24);
            this.tbUser.Location = new Point(10, 40);
            this.tbUser.Size = new Size(200, 24);
            this.tbPassword.Location = new Point(10, 70);
            this.tbPassword.Size = new Size(200, 24);
            this.tbPassword.PasswordChar = '*';
            this.lStatus.Location = new Point(10, 100);
            this.lStatus.Size = new Size(300, 24);

            this.ClientPanel.Controls.Add(this.tbEntry);
            this.ClientPanel.Controls.Add(this.tbUser);
            this.ClientPanel.Controls.Add(this.tbPassword);
            this.ClientPanel.Controls.Add(this.lStatus);
            this.ClientSize = new Size(320, 140);
            this.Name = "VPNForm";
            this.Text = "Remote Ctrl";
            this.ResumeLayout(false);
        }
    }
}
