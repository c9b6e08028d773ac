/*
 * Shows how a channel's part time is split across its tools, using two tree views and a part-time
 * label. The data comes from AlnoTo.Channel.TimersCounters. GetTimerValue rebuilds the tool list
 * and the per-tool time tree for actChannel. GetActToolInfo replaces the time tree with totals for
 * the selected tool, or for all tools. Rebuilds are triggered by the timer-count event, a combo
 * channel change, ChannelIndex changes and once in OnLoad, and bLoad blocks every rebuild until
 * OnLoad. OnClosed removes both event subscriptions made in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CalraDor;
using TelmeDor;
using AlnoTo;


namespace SoldeRen
{
    public partial class FTTimer : TouchForm
    {
        /// <summary>
        /// Stays false until OnLoad, so GetTimerValue does nothing while the constructor runs and
        /// the controls may not exist yet.
        /// </summary>
        bool bLoad = false;
        private int iCombo;
        /// <summary>
        /// Index into the Params.Channel and TimersCounters arrays, not the combo position; it is
        /// -1 when the combo selection matches no used channel.
        /// </summary>
        private int actChannel = 0;

        public FTTimer()
        {
            // Runs before InitializeComponent, so the setter's GetTimerValue call must return
            // early on bLoad before it touches any tree view.
            this.ChannelIndex = -1;

            InitializeComponent();
            SetMultiChannel = false;
            MultiChannel = false;
            AutoDrawCaption = false;
            AutoScroll = false;
            captionBar.MoveBtnVisible = true;

            FormClass = FormClassEnum.FTTimers;
            SetLanguageModified();
            comboChannel.DropDownStyle = ComboBoxStyle.DropDownList;

            // The channel combo is kept only when more than one channel is in use; otherwise it is
            // removed and actChannel stays 0.
            if (AlnoTo.Parameters.Params.NumbOfUsedChannels > 1)
            {
                iCombo = comboChannel.Height + 2;
                for (Int32 i = 0; i < TelmeDor.Config.NumberOfChannels; ++i)
                {
                    if (AlnoTo.Parameters.Params.Channel[i].Used)
                    {
                        comboChannel.Items.Add(AlnoTo.Parameters.Params.Channel[i].Name);
                    }
                }
                // Setting SelectedIndex raises comboChannel_SelectedIndexChanged at once, which
                // maps it to actChannel; its GetTimerValue call still returns early on bLoad.
                comboChannel.SelectedIndex = 0;
            }
            else
            {
                panel1.Controls.Remove(comboChannel);
            }

            AlnoTo.Channel.TimersCounters.EventToolTimerCount += 
                new AlnoTo.Channel.TimersCounters.EventToolTimerCountDelegate(RtInterface_EventToolTimerCount);

            SetMyFormStyle();
            AlnoTo.Parameters.Params.EventParModified += 
                new AlnoTo.Parameters.Params.EventParModifiedDelegate(VELRETOREventClass_EventParModified);
        }

        private void VELRETOREventClass_EventParModified(Int32 listindex, Int32 valueindex)
        {
            // A list index below zero or equal to 3 refreshes the channel names. The j-th used
            // channel renames the j-th combo item in place, and items are neither added nor
            // removed.
            if (listindex < 0 || listindex == 3) // channel
            {
                if (AlnoTo.Parameters.Params.NumbOfUsedChannels > 1)
                {
                    Int32 j = 0;
                    for (Int32 i = 0; i < TelmeDor.Config.NumberOfChannels; ++i)
                    {
                        if (AlnoTo.Parameters.Params.Channel[i].Used)
                        {
                            if (comboChannel.Items.Count > j)
                            {
                                comboChannel.Items[j] = AlnoTo.Parameters.Params.Channel[i].Name;
                            }
                            j++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The channel argument is ignored: every timer-count event rebuilds both trees for
        /// actChannel.
        /// </summary>
        void RtInterface_EventToolTimerCount(Int32 chIndex, EventArgs e)
        {
            GetTimerValue();
        }


        public override void DoResizeControls()
        {
        }

        public override void StoreOriginalSizes()
        {
        }

        public override void SetFormStyle()
        {
            base.SetFormStyle();
            // The form colors are applied after the base style, so the controls pick up colors
            // that base.SetFormStyle may have changed.
            SetMyFormStyle();
        }

        private void SetMyFormStyle()
        {
            this.SuspendLayout();
            this.ClientPanel.BackColor = this.BackColor;

            splitter.BackColor = SystemColors.ActiveCaption;
            splitter.ForeColor = ForeColor;



            treeViewTime.BackColor = this.BackColor;
            treeViewTime.ForeColor = this.ForeColor;
            treeViewTool.BackColor = this.BackColor;
            treeViewTool.ForeColor = this.ForeColor;

		    comboChannel.BackColor = this.BackColor;
            comboChannel.ForeColor = this.ForeColor;

            labelTime.SetColors(this.BackColor, this.ForeColor, Display.ColorActiveBorder);

            this.ResumeLayout();
        }

        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                // A font equal to the current one in name, size and style is ignored. Any other
                // font keeps its name and style, but its size is replaced by the width-based size
                // below.
                if ((Font.Name == value.Name) &&
                    (Font.Size == value.Size) &&
                    (Font.Style == value.Style))
                {
                    return;
                }

                // font size based on size of form
                float thickness = ClientSize.Width / 25f * TelmeDor.Config.ScaleDPI;
                // Example: a client width of 428 with ScaleDPI 1 gives 428 / 25 = 17.12 points; a
                // very narrow form is held at 1 point.
                if (thickness < 1)
                {
                    thickness = 1;
                }

                value = new Font(value.Name, thickness, value.Style);

                {
                    base.Font = value;
                }

                // The null checks let this setter run before InitializeComponent has created the
                // controls.
                if (comboChannel != null)
                {
                    comboChannel.Font = value;
                }

                if (labelTime != null)
                {
                    labelTime.Font = value;
                    // The label height follows the font: 17.12 * 1.8 = 30.8, which rounds to 31
                    // pixels.
                    labelTime.Height = Convert.ToInt32(value.Size * 1.8);
                }
            }
        }

        public override Int32 ChannelIndex
        {
            get
            {
                return base.ChannelIndex;
            }
            set
            {
                // The tree is rebuilt only when the value actually changes. The rebuild reads
                // actChannel, not this index.
                if (base.ChannelIndex != value)
                {
                    base.ChannelIndex = value;
                    GetTimerValue();
                }
            }
        }

        protected override void SetLanguageModified()
        {
            this.Text = SoldeRen_Language.Main_subtimes;
            base.SetLanguageModified();
        }

        protected override void OnLoad(EventArgs e)
        {
            // font size based on size of form
            float thickness = ClientSize.Width / 25f * TelmeDor.Config.ScaleDPI;
            if (thickness < 1)
            {
                thickness = 1;
            }

            // This goes through the overridden Font setter, which works out the same width-based
            // size again and resizes the combo and the label.
            Font = new Font(FontFamily.GenericSansSerif, thickness, FontStyle.Regular);

            // bLoad must be true before GetTimerValue runs, or the call returns without filling
            // the trees.
            bLoad = true;
            GetTimerValue();

            base.OnLoad(e);
        }

        protected override void OnClosed(EventArgs e)
        {
            // Removing a new delegate instance works because delegate equality compares the target
            // and the method, so this undoes the constructor's subscription.
            AlnoTo.Channel.TimersCounters.EventToolTimerCount -= 
                new AlnoTo.Channel.TimersCounters.EventToolTimerCountDelegate(RtInterface_EventToolTimerCount);

            AlnoTo.Parameters.Params.EventParModified -=
                new AlnoTo.Parameters.Params.EventParModifiedDelegate(VELRETOREventClass_EventParModified);
            base.OnClosed(e);
        }




        private void treeViewTool_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Selecting a tool replaces the per-tool breakdown with a summary for that tool.
            GetActToolInfo();
        }

        private void treeViewTool_GotFocus(object sender, EventArgs e)
        {
            // The selected node gets the tree's normal colors back on focus; LostFocus gives it
            // inactive caption colors, so the selection stays visible while another control has
            // focus.
            if (treeViewTool.SelectedNode != null)
            {
                treeViewTool.SelectedNode.BackColor = treeViewTool.BackColor;
                treeViewTool.SelectedNode.ForeColor = treeViewTool.ForeColor;
            }
        }

        private void treeViewTool_LostFocus(object sender, EventArgs e)
        {
            if (treeViewTool.SelectedNode != null)
            {
                treeViewTool.SelectedNode.BackColor = VELRETORColors.InActiveCaptionColor;
                treeViewTool.SelectedNode.ForeColor = VELRETORColors.InActiveTextColor;
            }
        }

        private void comboChannel_SelectedIndexChanged(object sender, EventArgs e)
        {
            actChannel = -1;
            Int32 j = 0;
            // Only used channels are counted, in the same order the constructor filled the combo.
            // Example: channels 0 and 2 used, 1 unused, selection 1 gives actChannel 2. With no
            // match, actChannel stays -1 and GetTimerValue leaves both trees empty.
            for (Int32 i = 0; i < TelmeDor.Config.NumberOfChannels; ++i)
            {
                if (AlnoTo.Parameters.Params.Channel[i].Used)
                {
                    if (j == comboChannel.SelectedIndex)
                    {
                        actChannel = i;
                        break;
                    }
                    j++;
                }
            }
            GetTimerValue();
            treeViewTime.ExpandAll();
        }

        /// <summary>
        /// Builds a two-level summary: main time, and secondary time with its tool-change, dwell
        /// and sub parts. With no selected node (index -1) it sums all tools.
        /// </summary>
        void GetActToolInfo()
        {
            Int32 index = -1;
            if (treeViewTool.SelectedNode != null)
            {
                // Tool nodes are added in TimerList order by GetTimerValue, so the node index is
                // the list index.
                index = treeViewTool.SelectedNode.Index;
            }
            treeViewTime.Nodes.Clear();

            Int64 time = 0;
            Int64 allmainTime = 0;
            Int64 allsubTime = 0;

            Int64 allToolTime = 0;
            Int64 allDwellTime = 0;
            Int64 allsubtoolTime = 0;




            double percent = 0;
            double percent1 = 0;
            double percent2 = 0;

            // The last finished part time is used; while it is still 0, the running part time is
            // used instead.
            Int64 ct = AlnoTo.Channel.TimersCounters.ChTimersCounters[actChannel].LastPartTime;
            if (ct == 0)
            {
                ct = AlnoTo.Channel.TimersCounters.ChTimersCounters[actChannel].PartTime;
            }

            for (Int32 i = 0; i < AlnoTo.Channel.TimersCounters.TimerList[actChannel].Count; ++i)
            {
                if (index < 0 ||
                    index == i)
                {
                    AlnoTo.Direct.Channel.TimersCounters.sTimersMainSub tms = AlnoTo.Channel.TimersCounters.TimerList[actChannel][i];
                    Int64 ctt = tms.ToolTime + tms.DwellTime + tms.SubTime + tms.MainTime;

                    if (ct == 0)
                    {
                        percent = 0;
                    }
                    else
                    {
                        percent = (double)(100 * ctt / ct);
                    }
                    // Scaling by 10000 turns a stored value into DateTime ticks, so a stored 1 is
                    // shown as 1 ms.
                    time = tms.MainTime * 10000;
                    allmainTime += time;

                    if (ctt == 0)
                    {
                        percent = 0;
                    }
                    else
                    {
                        percent = (double)(100 * tms.MainTime / ctt);
                    }
                    percent1 = percent;

                    time = tms.SubTime * 10000;

                    if (ctt == 0)
                    {
                        percent = 0;
                    }
                    else
                    {
                        percent = (double)(100 * (ctt - tms.MainTime) / ctt);
                    }
                    percent2 = percent;

                    // Secondary time is everything except main time, that is tool-change plus
                    // dwell plus sub time.
                    allsubTime += (ctt - tms.MainTime) * 10000;

                    time = tms.ToolTime * 10000;
                    allToolTime += time;
                    time = tms.DwellTime * 10000;
                    allDwellTime += time;
                    time = tms.SubTime * 10000;
                    allsubtoolTime += time;
                }
            }
            Int64 allTime = allmainTime + allsubTime;
            if (allTime != 0)
            {
                // Integer division truncates before the cast: a main of 1 and a secondary of 2
                // give 33% and 66%. With a zero total, the percentages from the last loop pass are
                // kept.
                percent1 = (double)(100 * allmainTime / allTime);
                percent2 = (double)(100 * allsubTime / allTime);
            }
            // The DateTime format shows only a time of day, so totals of 24 hours or more are
            // shown modulo 24 hours.
            treeViewTime.Nodes.Add(SoldeRen_Language.Time_main + " " + new DateTime(allmainTime).ToString("HH : mm : ss . fff") + " (" + percent1 + "%)");
            treeViewTime.Nodes.Add(SoldeRen_Language.Time_secondary + " " + new DateTime(allsubTime).ToString("HH : mm : ss . fff") + " (" + percent2 + "%)");
            // Node 1 is the secondary-time node added just above, so it receives the three parts.
            treeViewTime.Nodes[1].Nodes.Add(SoldeRen_Language.Time_Toolch + " " + new DateTime(allToolTime).ToString("HH : mm : ss . fff"));
            treeViewTime.Nodes[1].Nodes.Add(SoldeRen_Language.Time_dwell + " " + new DateTime(allDwellTime).ToString("HH : mm : ss . fff"));
            treeViewTime.Nodes[1].Nodes.Add(SoldeRen_Language.Time_sub + " " + new DateTime(allsubtoolTime).ToString("HH : mm : ss . fff"));
        }

        private void GetTimerValue()
        {
            // Does nothing until OnLoad has set bLoad.
            if (!bLoad)
            {
                return;
            }
            treeViewTime.Nodes.Clear();
            treeViewTool.Nodes.Clear();
            // Both trees are already cleared here, so an out-of-range channel leaves an empty
            // view.
            if (actChannel < 0 ||
                actChannel >= AlnoTo.Channel.TimersCounters.ChTimersCounters.Length)
            {
                return;
            }
            Int64 time = 0;
            double percent = 0;
            Int64 ct = AlnoTo.Channel.TimersCounters.ChTimersCounters[actChannel].LastPartTime;
            if (ct == 0)
            {
                ct = AlnoTo.Channel.TimersCounters.ChTimersCounters[actChannel].PartTime;
            }
            Int32 j = 0;
            labelTime.Text = SoldeRen_Language.Part_time + " " + new DateTime(ct * 10000).ToString("HH : mm : ss . fff") + " (100%)";
            TimeSpan ts = new TimeSpan(ct * 10000);
            // This text replaces the one above. TimeSpan with truncated TotalHours lets hours pass
            // 24: a part time of 3723456 shows as 1 : 02:03.456.
            labelTime.Text = SoldeRen_Language.Part_time + " " + ((int)ts.TotalHours) + " : " + ts.ToString(@"mm\:ss\.fff") + " (100%)";
            if (AlnoTo.Channel.TimersCounters.TimerList[actChannel] != null)
            {
                for (Int32 i = 0; i < AlnoTo.Channel.TimersCounters.TimerList[actChannel].Count; ++i)
                {
                    j = i;
                    AlnoTo.Direct.Channel.TimersCounters.sTimersMainSub tms = AlnoTo.Channel.TimersCounters.TimerList[actChannel][i];
                    Int64 ctt = tms.ToolTime + tms.DwellTime + tms.SubTime + tms.MainTime;

                    if (ct == 0)
                    {
                        percent = 0;
                    }
                    else
                    {
                        // Each tool's share of the part time uses integer division: 1500 of 6000
                        // gives 25.
                        percent = (double)(100 * ctt / ct);
                    }

                    treeViewTime.Nodes.Add("T" + tms.ToolNumber + " " + SoldeRen_Language.Tool_number + " " + new DateTime(ctt * 10000).ToString("HH : mm : ss . fff") + " (" + percent + "%)");
                    // The tool list gets one node per entry in the same order, which keeps node
                    // indexes equal to TimerList indexes for GetActToolInfo.
                    treeViewTool.Nodes.Add("T" + tms.ToolNumber + " (" + percent + "%)");
                    time = tms.MainTime * 10000;

                    if (ctt == 0)
                    {
                        percent = 0;
                    }
                    else
                    {
                        percent = (double)(100 * tms.MainTime / ctt);
                    }
                    treeViewTime.Nodes[j].Nodes.Add(SoldeRen_Language.Time_main + " " + new DateTime(time).ToString("HH : mm : ss . fff") + " (" + percent + "%)");
                
                    time = tms.SubTime * 10000;
                    if (ctt == 0)
                    {
                        percent = 0;
                    }
                    else
                    {
                        percent = (double)(100 * (ctt - tms.MainTime) / ctt);
                    }

                    treeViewTime.Nodes[j].Nodes.Add(SoldeRen_Language.Time_secondary + " " + new DateTime((ctt - tms.MainTime) * 10000).ToString("HH : mm : ss . fff") + " (" + percent + "%)");
                    time = tms.ToolTime * 10000;
                    // Nodes[1] of each tool node is its secondary-time node; it gets the
                    // tool-change, dwell and sub parts.
                    treeViewTime.Nodes[j].Nodes[1].Nodes.Add(SoldeRen_Language.Time_Toolch + " " + new DateTime(time).ToString("HH : mm : ss . fff"));
                    time = tms.DwellTime * 10000;
                    treeViewTime.Nodes[j].Nodes[1].Nodes.Add(SoldeRen_Language.Time_dwell + " " + new DateTime(time).ToString("HH : mm : ss . fff"));
                    time = tms.SubTime * 10000;
                    treeViewTime.Nodes[j].Nodes[1].Nodes.Add(SoldeRen_Language.Time_sub + " " + new DateTime(time).ToString("HH : mm : ss . fff"));
                }
            }
        }
    }
}
