namespace MiriRel
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using TelmeDor;
    using AlnoTo;
    using CalraDor;
    using Language = TelmeDor.Language;
    using Common = AlnoTo.Common;
    using Parameters = AlnoTo.Parameters;
    using Channel = AlnoTo.Channel;
    using Direct = AlnoTo.Direct;

    public partial class LogViewerControl : UserControl
    {
        public void FileExport(string nameFile)
        {
            try
            {
                bool flag = new FileInfo(nameFile).Exists;
                if (flag && Common.State.NCAccessProtect[0])
                {
                    VELRETORMessageBox.Show(
                        GetParentRect(),
                        AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc00_DIR
                    );
                }
                else
                {
                    using (
                        StreamWriter streamWriter = new StreamWriter(
                            nameFile,
                            false,
                            System.Text.Encoding.Unicode,
                            512
                        )
                    )
                    {
                        string str1 = "(";
                        string str2 =
                            "CH" + (object)Parameters.Params.NumbOfUsedChannels + " ";
                        int num1 = 9;
                        for (int index = 0; index <= num1; ++index)
                        {
                            switch (index)
                            {
                                case 0:
                                    str1 = str1 + btn0.Text + ":";
                                    break;
                                case 1:
                                    str1 = str1 + btn1.Text + ":";
                                    break;
                                case 2:
                                    str1 = str1 + btn2.Text + ":";
                                    break;
                                case 3:
                                    str1 = str1 + btn3.Text + ":";
                                    break;
                                case 4:
                                    str1 = str1 + btn4.Text + ":";
                                    break;
                                case 5:
                                    str1 = str1 + btn5.Text + ":";
                                    break;
                                case 6:
                                    str1 = str1 + btn6.Text + ":";
                                    break;
                                case 7:
                                    str1 = str1 + btn7.Text + ":";
                                    break;
                                case 8:
                                    str1 = str1 + btn8.Text + ":";
                                    break;
                                case 9:
                                    str1 = str1 + btn9.Text + ":";
                                    break;
                            }
                            if (bitsBut[index])
                            {
                                str1 += "1";
                            }
                            else
                            {
                                str1 += "0";
                            }
                            if (index != 9)
                            {
                                str1 += "; ";
                            }
                        }
                        string str3 = str1 + ")";
                        streamWriter.WriteLine(
                            str2
                                + MiriRel_Language.Text_Log
                                + " "
                                + (object)TickFrom.Year
                                + "."
                                + TickFrom.Month.ToString().PadLeft(2, '0')
                                + "."
                                + TickFrom.Day.ToString().PadLeft(2, '0')
                                + "->"
                                + (object)TickTo.Year
                                + "."
                                + TickTo.Month.ToString().PadLeft(2, '0')
                                + "."
                                + TickTo.Day.ToString().PadLeft(2, '0')
                                + " "
                                + str3
                        );
                        string str4 = "";
                        if (bDateOrder)
                        {
                            CMessages.ExportWindwosNCRunTimeToFile(streamWriter);
                        }
                        NCTProgressBarBox.Show(
                            (VELRETORFormBase)GetParentForm,
                            MiriRel_Language.Text_Log + " " + MiriRel_Language.ErrExp
                        );
                        for (int index = 0; index < velretorViewer1.Lines.Count; ++index)
                        {
                            if (
                                NCTProgressBarBox.SetValue(
                                    100 * (index + 1) / velretorViewer1.Lines.Count
                                )
                            )
                            {
                                streamWriter.WriteLine(CommonText.TextAborted);
                                break;
                            }
                            str4 = velretorViewer1.Lines[index].strLine;
                            str4 = str4.Replace('\n', ' ');
                            str4 = str4.Replace('\r', ' ');
                            streamWriter.WriteLine(str4);
                        }
                        if (!bDateOrder)
                        {
                            CMessages.ExportWindwosNCRunTimeToFile(streamWriter);
                        }
                        streamWriter.Close();
                        VELRETOREventClass.EventFileModifiedFire(nameFile, flag);
                        if (!PCVersion)
                        {
                            CMessages.SetMsgFromCSharp(
                                0,
                                9,
                                13,
                                0,
                                0,
                                0,
                                0.0,
                                " -> '" + nameFile + "'"
                            );
                        }
                    }
                    if (timeLogDiagram != null)
                    {
                        if (((Control)timeLogDiagram).Visible)
                        {
                            timeLogDiagram.SaveData(nameFile);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string memoryException = Config.GetMemoryException(ex);
                VELRETORMessageBox.Show(GetParentRect(), memoryException);
            }
        }

        public void FileImport(string nameFile, bool bAgain)
        {
            bool flag1 = false;
            try
            {
                string str = "";
                bool flag2 = false;
                bool flag3 = false;
                using (StreamReader streamReader = new StreamReader(nameFile, Config.EncodingDefault, true, 512))
                {
                    str = streamReader.ReadLine();
                }
                flag1 = true;
                DateTime TickFromSave = TickFrom;
                DateTime TickToSave = TickTo;
                if (PCVersion && !bAgain)
                {
                    TickFrom = new DateTime(0L);
                    TickFromSave = TickFrom;
                }
                int num1 = -1;
                flag3 = false;
                int num2 = str.IndexOf("PLC:");
                if (num2 != -1)
                {
                    num2 = str.IndexOf("MEAS:", num2 + 1);
                    if (num2 != -1)
                    {
                        flag3 = true;
                    }
                    try
                    {
                        if (flag3 && num2 > 3)
                        {
                            string str2 = "";
                            if (str.Substring(0, 2) == "CH")
                            {
                                str2 = str[2].ToString();
                                if (str[3] >= '0' && str[3] <= '9')
                                {
                                    str2 += str[3].ToString();
                                }
                            }
                            if (str2.Length > 0)
                            {
                                num1 = Convert.ToInt32(str2);
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                if (!flag3)
                {
                    int num3 = str.IndexOf(".");
                    if (num3 == 4)
                    {
                        int num4 = str.IndexOf(".", num3 + 1);
                        if (num4 == 7 && str.Length > 9)
                        {
                            try
                            {
                                string[] strArray = str.Substring(0, 10).Split('.');
                                TickFromSave = new DateTime(
                                    Convert.ToInt32(strArray[0]),
                                    Convert.ToInt32(strArray[1]),
                                    Convert.ToInt32(strArray[2])
                                );
                                flag3 = true;
                            }
                            catch
                            {
                                flag3 = false;
                            }
                        }
                        else
                        {
                            flag3 = false;
                        }
                    }
                    else
                    {
                        flag3 = false;
                    }
                }
                if (!flag3)
                {
                    VELRETORMessageBox.Show(GetParentRect(), CommonText.TextInvalidFile);
                }
                else
                {
                    if (PCVersion)
                    {
                        timeLogDiagram.SetChannelNrMax(-1);
                        if (num1 > -1)
                        {
                            timeLogDiagram.SetChannelNrMax(num1);
                        }
                    }
                    bool flag4 = strLogFile == nameFile & bAgain;
                    strLogFile = nameFile;
                    SetDateViewClear();
                    velretorViewer1.Lines.Clear();
                    NCTProgressBarBox.Show(
                        GetParentRect(),
                        MiriRel_Language.All_logs_read
                    );
                    Graphics graphics = ((Control)velretorViewer1).CreateGraphics();
                    ReadLogFile(nameFile, graphics, flag4, ref flag2);
                    graphics.Dispose();
                    NCTProgressBarBox.SetValue(100);
                    if (flag3)
                    {
                        try
                        {
                            if (velretorViewer1 != null && velretorViewer1.Lines.Count > 0)
                            {
                                for (int index = 0; index < 6 && velretorViewer1.Lines.Count - 1 - index >= 1; ++index)
                                {
                                    str = velretorViewer1.Lines[velretorViewer1.Lines.Count - 1 - index].strLine;
                                    if (str.Length > 0 && str[0] >= '0' && str[0] <= '9')
                                    {
                                        string[] strArray = str.Substring(0, 10).Split('.');
                                        TickToSave = new DateTime(
                                            Convert.ToInt32(strArray[0]),
                                            Convert.ToInt32(strArray[1]),
                                            Convert.ToInt32(strArray[2])
                                        );
                                        break;
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }

                        if (errorDayNr > 0)
                        {
                            VELRETORMessageBox.Show(
                                GetParentRect(),
                                string.Format(
                                    MiriRel_Language.SettingDate,
                                    (object)errorDayNr,
                                    (object)strErrDay
                                )
                            );
                        }
                        if (!PCVersion || !bAgain)
                        {
                            if (TickFromSave > TickToSave)
                            {
                                TickFrom = TickToSave;
                                TickTo = TickFromSave;
                                if (TickTo.Hour != 23 || TickTo.Minute != 59)
                                {
                                    TickTo = new DateTime(
                                        TickTo.Year,
                                        TickTo.Month,
                                        TickTo.Day,
                                        23,
                                        59,
                                        59,
                                        999
                                    );
                                }
                            }
                            else
                            {
                                TickFrom = TickFromSave;
                                TickTo = TickToSave;
                                if (TickTo.Hour != 23 || TickTo.Minute != 59)
                                {
                                    TickTo = new DateTime(
                                        TickTo.Year,
                                        TickTo.Month,
                                        TickTo.Day,
                                        23,
                                        59,
                                        59,
                                        999
                                    );
                                }
                            }
                        }
                        ((Control)LDateFrom).Text = TickFrom.ToString(Language.GetDateFormat);
                        ((Control)LDateTo).Text = TickTo.ToString(Language.GetDateFormat);
                        ((Control)velretorViewer1).Visible = true;
                        velretorViewer1.SetScrollBar();
                        SetDateViewFinish();
                    }
                }
            }
            catch (Exception ex)
            {
                string Message = ex.Message;
                if (!flag1)
                {
                    VELRETORMessageBox.Show(GetParentRect(), Message);
                }
            }
        }

        private bool ReadLogFile(
          string FullName,
          Graphics g,
          bool bCheckDate,
          ref bool bNeedProgress
        )
        {
            bool flag1 = false;
            blogNCside = false;
            readVerNr = new Version();
            bitStartSave.IntNumber = 0;
            lastActualDate = new DateTime(0L);
            StreamReader streamReader = new StreamReader(FullName, Config.EncodingDefault, true, 512);
            bNeedProgress = streamReader.BaseStream.Length > 150000L;
            long num1 = streamReader.BaseStream.Length / 50L;
            int num2 = 0;
            bool flag2 = false;
            errorDayNr = 0;
            strErrDay = "";
            int index = -1;
            while (!streamReader.EndOfStream)
            {
                VS = new ViewerStruct();
                VS.strLine = streamReader.ReadLine();
                if (CheckFiltering(VS.strLine, bCheckDate))
                {
                    VS.iLineLength = Convert.ToInt32(
                        g.MeasureString(VS.strLine, ((Control)velretorViewer1).Font).Width
                    );
                    index = velretorViewer1.Lines.Count;
                    if (bDateOrder)
                    {
                        index = 0;
                    }
                    velretorViewer1.SetHmax(VS.iLineLength, index);
                    if (bDateOrder)
                    {
                        velretorViewer1.Lines.Insert(0, VS);
                    }
                    else
                    {
                        velretorViewer1.Lines.Add(VS);
                    }
                }
                if (bNeedProgress && streamReader.BaseStream.Position > (long)num1 * (long)num2)
                {
                    ++num2;
                    if (flag2)
                    {
                        flag1 = true;
                        VS = new ViewerStruct();
                        VS.strLine = CommonText.TextAborted;
                        VS.iLineLength = Convert.ToInt32(
                            g.MeasureString(VS.strLine, ((Control)velretorViewer1).Font).Width
                        );
                        if (bDateOrder)
                        {
                            velretorViewer1.Lines.Insert(0, VS);
                            break;
                        }
                        velretorViewer1.Lines.Add(VS);
                        break;
                    }
                }
            }
            streamReader.Close();
            ReadDataForDiagram(null, null);
            return flag1;
        }

        public void GetStateFromTo()
        {
            iLastMode = 1;
            strLogFile = null;
            SetViewBasicControl(false);
            ((Control)LDateTo).Text = TickTo.ToString(Language.GetDateFormat);
            if (TickFrom <= TickTo)
            {
                LogFromFile(false);
            }
        }

        public void GetStateCurrentBin()
        {
            iLastMode = 3;
            strLogFile = null;
            DateTime startRunningTime = NCTSoftKeyForm.StartRunningTime;
            if (startRunningTime.Date != DateTime.Now.Date)
            {
                TickFrom = startRunningTime;
            }
            else
            {
                TickFrom = new DateTime(
                    startRunningTime.Year,
                    startRunningTime.Month,
                    startRunningTime.Day,
                    0,
                    0,
                    0,
                    0
                );
            }
            TickTo = DateTime.Now;
            ((Control)LDateFrom).Text = TickFrom.ToString(Language.GetDateFormat);
            ((Control)LDateTo).Text = TickTo.ToString(Language.GetDateFormat);
            SetDateViewClear();
            velretorViewer1.ClearAllItems(false);
            velretorViewer1.SetHmax(-1, -1);
            Graphics graphics = ((Control)velretorViewer1).CreateGraphics();
            string fname = "";
            errorDayNr = 0;
            strErrDay = "";
            Direct.Common.Messages.GetCurrentLogFile(ref fname);
            DateTime dateStart = DateTime.Now;
            DateTime dateEnd = DateTime.Now;
            if (GetBinLogFile(fname, graphics, ref dateStart, ref dateEnd))
            {
                SetActStateBinForDiagram(graphics);
            }
            graphics.Dispose();
            if (velretorViewer1.Lines.Count > 0)
            {
                SetViewBasicControl(true);
                velretorViewer1.SetScrollBar();
                if (velretorViewer1.GetLine() > velretorViewer1.Lines.Count - 1)
                {
                    velretorViewer1.SetLine(velretorViewer1.Lines.Count - 1, true, -1L, -1, 0);
                }
            }
            else
            {
                velretorViewer1.SetScrollBar();
                VELRETORMessageBox.Show(GetParentRect(), MiriRel_Language.No_Logs);
            }
            SetDateViewFinish();
        }

        public void SetLanguageModified()
        {
            MiriRel_Language.Culture = Language.Culture;
            ((Control)LViewer).Text = MiriRel_Language.Lviewer;
            ((Control)btn0).Text = MiriRel_Language.GroupPLC;
            ((Control)btn1).Text = MiriRel_Language.GroupMeas;
            ((Control)btn2).Text = MiriRel_Language.GroupCH + "NC";
            ((Control)btn3).Text = MiriRel_Language.GroupCH;
            ((Control)btn4).Text = "#3000";
            ((Control)btn5).Text = "#3006";
            ((Control)btn6).Text = "-";
            ((Control)btn7).Text = MiriRel_Language.GroupBTN;
            ((Control)btn8).Text = MiriRel_Language.GroupSYS + "NC";
            ((Control)btn9).Text = MiriRel_Language.GroupSYS;
            ((Control)btnRefresh).Text = CommonText.MenuRefresh;
            Text = MiriRel_Language.Text_Log;
            if (velretorViewer1 != null)
            {
                if (((Control)velretorViewer1).IsHandleCreated)
                {
                    velretorViewer1.RefreshStatusControl();
                }
            }
            if (timeLogDiagram != null)
            {
                if (((Control)timeLogDiagram).IsHandleCreated)
                {
                    timeLogDiagram.InvalidateAll();
                }
            }
        }

        public void FileImportBinLog(string fname)
        {
            strLogFile = fname;
            SetDateViewClear();
            velretorViewer1.ClearAllItems(false);
            velretorViewer1.SetHmax(-1, -1);
            Graphics graphics = ((Control)velretorViewer1).CreateGraphics();
            DateTime dateStart = DateTime.Now;
            DateTime dateEnd = DateTime.Now;
            GetBinLogFile(fname, graphics, ref dateStart, ref dateEnd);
            if (dateStart < dateEnd)
            {
                TickFrom = dateStart;
                TickTo = dateEnd;
            }
            else
            {
                TickFrom = dateEnd;
                TickTo = dateStart;
            }
            ((Control)LDateFrom).Text = TickFrom.ToString(Language.GetDateFormat);
            ((Control)LDateTo).Text = TickTo.ToString(Language.GetDateFormat);
            if (velretorViewer1.Lines.Count > 0)
            {
                SetViewBasicControl(true);
                velretorViewer1.SetScrollBar();
                if (velretorViewer1.GetLine() > velretorViewer1.Lines.Count - 1)
                {
                    velretorViewer1.SetLine(velretorViewer1.Lines.Count - 1, true, -1L, -1, 0);
                }
            }
            else
            {
                velretorViewer1.SetScrollBar();
                VELRETORMessageBox.Show(GetParentRect(), MiriRel_Language.No_Logs);
            }
            SetDateViewFinish();
        }

        private bool GetBinLogFile(
          string fname,
          Graphics g,
          ref DateTime dateStart,
          ref DateTime dateEnd
        )
        {
            bool flag = false;
            try
            {
                bool bFirst = true;
                using (
                    BinaryReader binaryReader = new BinaryReader(
                        new FileStream(
                            fname,
                            System.IO.FileMode.Open,
                            System.IO.FileAccess.Read,
                            System.IO.FileShare.ReadWrite
                        ),
                        System.Text.Encoding.Unicode
                    )
                )
                {
                    try
                    {
                        Direct.Common.Messages.tMessage Msg = new Direct.Common.Messages.tMessage();
                        while (binaryReader.BaseStream.Position < binaryReader.BaseStream.Length)
                        {
                            Msg.Year = binaryReader.ReadUInt16();
                            Msg.Month = binaryReader.ReadByte();
                            Msg.Day = binaryReader.ReadByte();
                            Msg.Hour = binaryReader.ReadByte();
                            Msg.Min = binaryReader.ReadByte();
                            Msg.Sec = binaryReader.ReadByte();
                            Msg.Ms = binaryReader.ReadUInt16();
                            DateTimeKind kind = DateTimeKind.Unspecified;
                            if (Direct.Config.NCT300Mode)
                            {
                                kind = DateTimeKind.Utc;
                            }

                            DateTime d = new DateTime(
                                Msg.Year,
                                Msg.Month,
                                Msg.Day,
                                Msg.Hour,
                                Msg.Min,
                                Msg.Sec,
                                Msg.Ms,
                                kind
                            );
                            if (Direct.Config.NCT300Mode)
                            {
                                d = d.ToLocalTime();
                            }
                            dateEnd = d;
                            if (bFirst)
                            {
                                dateStart = d;
                            }
                            bFirst = false;
                            Msg.T = (Direct.Common.Messages.tMsgT)binaryReader.ReadByte();
                            if ((Direct.Common.Messages.tMsgT)5 == Msg.T)
                            {
                                binaryReader.ReadInt32();
                            }
                            else if ((Direct.Common.Messages.tMsgT)6 == Msg.T)
                            {
                                binaryReader.ReadUInt32();
                            }
                            else
                            {
                                Msg.Prior = binaryReader.ReadByte();
                                int val = binaryReader.ReadInt32();
                                Msg.Ch = val / 1000000;
                                Msg.Gr = val / 100000 % 10;
                                Msg.Nr = val / 100 % 1000;
                                Msg.Ind = val % 100;
                                Msg.P = binaryReader.ReadInt32();
                                Msg.Pd = binaryReader.ReadDouble();
                                if (0 != binaryReader.ReadByte())
                                {
                                    Msg.Ps = binaryReader.ReadString();
                                }
                                else
                                {
                                    Msg.Ps = "";
                                }
                                if (0 != binaryReader.ReadByte())
                                {
                                    binaryReader.ReadString();
                                }
                            }
                            VS = new ViewerStruct();
                            bool flag2 = false;
                            ReadBinDataForDiagram(Msg, d);
                            if ((Direct.Common.Messages.tMsgT)5 == Msg.T)
                            {
                                VS = new ViewerStruct();
                                VS.strLine =
                                    d.ToString("yyyy.MM.dd HH:mm:ss.ffff")
                                    + " -----------------LOG START----------------";
                                flag2 = true;
                            }
                            else if ((Direct.Common.Messages.tMsgT)6 == Msg.T)
                            {
                                VS = new ViewerStruct();
                                VS.strLine =
                                    d.ToString("yyyy.MM.dd HH:mm:ss.ffff")
                                    + " ------------------LOG END-----------------";
                                flag2 = true;
                            }
                            else if (bitsBut[Msg.Gr])
                            {
                                VS = new ViewerStruct();
                                int num = 0;
                                string text = CMessages.MessageToString(Msg, ref num);
                                if (Msg.Prior == 0)
                                {
                                    Msg.Prior = (byte)num;
                                }
                                string str =
                                    (Direct.Common.Messages.tMsgT)3 == Msg.T
                                        ? "A"
                                        : Msg.T != (Direct.Common.Messages.tMsgT)0
                                            ? ""
                                            : "W";
                                VS.strLine =
                                    d.ToString("yyyy.MM.dd HH:mm:ss.ffff")
                                    + " "
                                    + Msg.Prior.ToString()
                                    + " "
                                    + (Msg.Ch * 1000000
                                        + Msg.Gr * 100000
                                        + Msg.Nr * 100
                                        + Msg.Ind
                                    ).ToString()
                                    .PadLeft(8, '0')
                                    + " "
                                    + str
                                    + ": "
                                    + text;
                                flag2 = true;
                            }
                            if (flag2)
                            {
                                int index = -1;
                                string[] strArray1 = VS.strLine.Split('\n');
                                if (strArray1.Length > 1 && strArray1[1].Length > 0)
                                {
                                    int num = 0;
                                    if (strArray1[strArray1.Length - 1].Length == 0)
                                    {
                                        num = 1;
                                    }
                                    int index1;
                                    for (index1 = 0;
                                         index1 < strArray1.Length - 1 - num;
                                         ++index1)
                                    {
                                        VS.strLine = strArray1[index1];
                                        VS.iLineLength = Convert.ToInt32(
                                            g.MeasureString(
                                                    VS.strLine,
                                                    ((Control)velretorViewer1).Font
                                                )
                                                .Width
                                        );
                                        index = velretorViewer1.Lines.Count;
                                        if (bDateOrder)
                                        {
                                            index = 0;
                                        }
                                        velretorViewer1.SetHmax(VS.iLineLength, index);
                                        if (bDateOrder)
                                        {
                                            velretorViewer1.Lines.Insert(0, VS);
                                        }
                                        else
                                        {
                                            velretorViewer1.Lines.Add(VS);
                                        }
                                    }
                                    VS.strLine = strArray1[index1];
                                }
                                index = velretorViewer1.Lines.Count;
                                if (bDateOrder)
                                {
                                    index = 0;
                                }
                                VS.iLineLength = Convert.ToInt32(
                                    g.MeasureString(VS.strLine, ((Control)velretorViewer1).Font).Width
                                );
                                velretorViewer1.SetHmax(VS.iLineLength, index);
                                if (bDateOrder)
                                {
                                    velretorViewer1.Lines.Insert(0, VS);
                                }
                                else
                                {
                                    velretorViewer1.Lines.Add(VS);
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                flag = true;
            }
            catch
            {
            }
            return flag;
        }

        private void SetActStateBinForDiagram(Graphics g)
        {
            int num = -1;
            for (int index = 0; index < Config.NumberOfChannels; ++index)
            {
                if (Parameters.Params.ArrayChannelsUsed[index])
                {
                    VS = new ViewerStruct();
                    int number = 9;
                    string str1 = "";
                    string str2 = "W";

                    if (Channel.State.ChMemState[index].Jog == 1U)
                    {
                        str1 += "JOG ";
                    }

                    if (Channel.State.ChMemState[index].Incr == 1U)
                    {
                        str1 += "INCR ";
                    }

                    if (Channel.State.ChMemState[index].Hndl == 1U)
                    {
                        str1 += "HNDL ";
                    }

                    if (Channel.State.ChMemState[index].Ref == 1U)
                    {
                        str1 += "REF ";
                    }

                    if (Channel.State.ChMemState[index].Edit == 1)
                    {
                        str1 += "EDIT ";
                    }

                    if (Channel.State.ChMemState[index].Aut == 1U)
                    {
                        str1 += "AUTM ";
                    }

                    if (Channel.State.ChMemState[index].Mdi == 1U)
                    {
                        str1 += "MDI ";
                    }

                    if (Channel.State.ChMemState[index].Sbex == 1)
                    {
                        str1 = str1 + "SBLOCK(" + Channel.Programs.ActiveSingleBlock[index] + ") ";
                    }

                    if (Channel.State.ChMemState[index].TEST == 1)
                    {
                        str1 += "TEST ";
                    }

                    if (Channel.State.ChMemState[index].MLOCK == 1)
                    {
                        str1 += "M.LOCK ";
                    }

                    if (Channel.State.ChMemState[index].FLOCK == 1)
                    {
                        str1 += "F.LOCK ";
                    }

                    if (Channel.State.ChMemState[index].DRYRUN == 1)
                    {
                        str1 += "DRY RUN ";
                    }

                    if (Channel.State.ChMemState[index].INTD == 1)
                    {
                        str1 += "INTD ";
                    }

                    VS.strLine =
                        DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss.ffff")
                        + " "
                        + number
                        + " "
                        + (index + 1).ToString().PadLeft(2, '0')
                        + "990101 "
                        + str2
                        + ": "
                        + str1;
                    VS.iLineLength = Convert.ToInt32(
                        g.MeasureString(VS.strLine, ((Control)velretorViewer1).Font).Width
                    );
                    num = velretorViewer1.Lines.Count;
                    if (bDateOrder)
                    {
                        num = 0;
                    }
                    velretorViewer1.SetHmax(VS.iLineLength, num);
                    if (bDateOrder)
                    {
                        velretorViewer1.Lines.Insert(0, VS);
                    }
                    else
                    {
                        velretorViewer1.Lines.Add(VS);
                    }
                }
            }
            Direct.Common.Messages.tMessage Msg = new Direct.Common.Messages.tMessage();
            Msg.Ch = 99;
            Msg.Gr = 9;
            Msg.Nr = 999;
            Msg.Ind = 99;
            ReadBinDataForDiagram(Msg, DateTime.Now);
        }

        private void SetDateViewFinish()
        {
            timeLogDiagram.ScrollBarOptions(true);
        }

        private void SetDateViewClear()
        {
            timeLogDiagram.ToolClear();
            ((List<TimeLogDiagram.TimeLogItem>)timeLogDiagram.Items).Clear();
            for (int index = 0; index < lastState.Length; ++index)
            {
                lastState[index] = (TimeLogDiagram.TimeLogState)0;
            }
            timeValLast = new DateTime();
            timeActstart = timeValLast;
            timeActfirst = timeValLast;
            for (int index = 0; index < timeAct.Length; ++index)
            {
                timeAct[index] = timeValLast;
            }
            timeLogDiagram.PowerClear();
        }

        public void SetNewCurrentLine(string NewLine)
        {
            if (CheckFiltering(NewLine, false))
            {
                Graphics graphics = ((Control)velretorViewer1).CreateGraphics();
                VS = new ViewerStruct();
                VS.strLine = NewLine;
                VS.iLineLength = Convert.ToInt32(
                    graphics.MeasureString(VS.strLine, ((Control)velretorViewer1).Font).Width
                );
                int num = velretorViewer1.Lines.Count;
                if (bDateOrder)
                {
                    num = 0;
                }
                velretorViewer1.SetHmax(VS.iLineLength, num);
                if (bDateOrder)
                {
                    velretorViewer1.Lines.Insert(0, VS);
                }
                else
                {
                    velretorViewer1.Lines.Add(VS);
                }
                velretorViewer1.SetScrollBar();
                graphics.Dispose();
            }
        }

        public void GetStateAll()
        {
            if (bAllRead)
            {
                return;
            }
            iLastMode = 2;
            strLogFile = null;
            bAllRead = true;
            TickFrom = new DateTime(0L);
            TickTo = DateTime.Now;
            ((Control)LDateFrom).Text = TickFrom.ToString(Language.GetDateFormat);
            ((Control)LDateTo).Text = TickTo.ToString(Language.GetDateFormat);
            Refresh();
            LogFromFile(true);
            bAllRead = false;
        }
    }
}
