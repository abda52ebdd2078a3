namespace genkhord
{
    public partial class ScratchPad
    {
        private void InitializeComponentPart4()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScratchPad));
            // 
            // toolStripMenuItem70
            // 
            toolStripMenuItem70.Text = "A minor";
            toolStripMenuItem70.Click += multiItem_ModulateToKey_toolStripMenuItem_Click;
            // 
            // toolStripSeparator34
            // 
            toolStripSeparator34.Name = "toolStripSeparator34";
            toolStripSeparator34.Size = new System.Drawing.Size(310, 6);
            // 
            // toolStripMenuItem71
            // 
            toolStripMenuItem71.Name = "toolStripMenuItem71";
            toolStripMenuItem71.ShortcutKeyDisplayString = "♯";
            toolStripMenuItem71.Size = new System.Drawing.Size(313, 34);
            toolStripMenuItem71.Text = "E minor";
            toolStripMenuItem71.Click += multiItem_ModulateToKey_toolStripMenuItem_Click;
            // 
            // toolStripMenuItem72
            // 
            toolStripMenuItem72.Name = "toolStripMenuItem72";
            toolStripMenuItem72.ShortcutKeyDisplayString = "♯♯";
            toolStripMenuItem72.Size = new System.Drawing.Size(313, 34);
            toolStripMenuItem72.Text = "B minor";
            toolStripMenuItem72.Click += multiItem_ModulateToKey_toolStripMenuItem_Click;
            // 
            // toolStripMenuItem73
            // 
            toolStripMenuItem73.Name = "toolStripMenuItem73";
            toolStripMenuItem73.ShortcutKeyDisplayString = "♯♯♯";
            toolStripMenuItem73.Size = new System.Drawing.Size(313, 34);
            toolStripMenuItem73.Text = "F♯ minor";
            toolStripMenuItem73.Click += multiItem_ModulateToKey_toolStripMenuItem_Click;
            // 
            // toolStripMenuItem74
            // 
            toolStripMenuItem74.Name = "toolStripMenuItem74";
            toolStripMenuItem74.ShortcutKeyDisplayString = "♯♯♯♯";
            toolStripMenuItem74.Size = new System.Drawing.Size(313, 34);
            toolStripMenuItem74.Text = "C♯ minor";
            toolStripMenuItem74.Click += multiItem_ModulateToKey_toolStripMenuItem_Click;
            // 
            // toolStripMenuItem75
            // 
            toolStripMenuItem75.Name = "toolStripMenuItem75";
            toolStripMenuItem75.ShortcutKeyDisplayString = "♯♯♯♯♯";
            toolStripMenuItem75.Size = new System.Drawing.Size(313, 34);
            toolStripMenuItem75.Text = "G♯ minor";
            toolStripMenuItem75.Click += multiItem_ModulateToKey_toolStripMenuItem_Click;
            // 
            // toolStripSeparator35
            // 
            toolStripSeparator35.Name = "toolStripSeparator35";
            toolStripSeparator35.Size = new System.Drawing.Size(310, 6);
            // 
            // toolStripMenuItem76
            // 
            toolStripMenuItem76.Name = "toolStripMenuItem76";
            toolStripMenuItem76.ShortcutKeyDisplayString = "♭";
            toolStripMenuItem76.Size = new System.Drawing.Size(313, 34);
            toolStripMenuItem76.Text = "D minor";
            toolStripMenuItem76.Click += multiItem_ModulateToKey_toolStripMenuItem_Click;
            // 
            // toolStripMenuItem77
            // 
            toolStripMenuItem77.Name = "toolStripMenuItem77";
            toolStripMenuItem77.ShortcutKeyDisplayString = "♭♭";
            toolStripMenuItem77.Size = new System.Drawing.Size(313, 34);
            toolStripMenuItem77.Text = "G minor";
            toolStripMenuItem77.Click += multiItem_ModulateToKey_toolStripMenuItem_Click;
            // 
            // toolStripMenuItem78
            // 
            toolStripMenuItem78.Name = "toolStripMenuItem78";
            toolStripMenuItem78.ShortcutKeyDisplayString = "♭♭♭";
            toolStripMenuItem78.Size = new System.Drawing.Size(313, 34);
            toolStripMenuItem78.Text = "C minor";
            toolStripMenuItem78.Click += multiItem_ModulateToKey_toolStripMenuItem_Click;
            // 
            // toolStripMenuItem79
            // 
            toolStripMenuItem79.Name = "toolStripMenuItem79";
            toolStripMenuItem79.ShortcutKeyDisplayString = "♭♭♭♭";
            toolStripMenuItem79.Size = new System.Drawing.Size(313, 34);
            toolStripMenuItem79.Text = "F minor";
            toolStripMenuItem79.Click += multiItem_ModulateToKey_toolStripMenuItem_Click;
            // 
            // toolStripMenuItem80
            // 
            toolStripMenuItem80.Name = "toolStripMenuItem80";
            toolStripMenuItem80.ShortcutKeyDisplayString = "♭♭♭♭♭";
            toolStripMenuItem80.Size = new System.Drawing.Size(313, 34);
            toolStripMenuItem80.Text = "B♭ minor";
            toolStripMenuItem80.Click += multiItem_ModulateToKey_toolStripMenuItem_Click;
            // 
            // toolStripMenuItem81
            // 
            toolStripMenuItem81.Name = "toolStripMenuItem81";
            toolStripMenuItem81.ShortcutKeyDisplayString = "♭♭♭♭♭♭";
            toolStripMenuItem81.Size = new System.Drawing.Size(313, 34);
            toolStripMenuItem81.Text = "E♭ minor";
            toolStripMenuItem81.Click += multiItem_ModulateToKey_toolStripMenuItem_Click;
            // 
            // toolStripSeparator44
            // 
            toolStripSeparator44.Name = "toolStripSeparator44";
            toolStripSeparator44.Size = new System.Drawing.Size(310, 6);
            // 
            // ctrlKeepsChordNamesToolStripMenuItem2
            // 
            ctrlKeepsChordNamesToolStripMenuItem2.Enabled = false;
            ctrlKeepsChordNamesToolStripMenuItem2.Name = "ctrlKeepsChordNamesToolStripMenuItem2";
            ctrlKeepsChordNamesToolStripMenuItem2.Size = new System.Drawing.Size(313, 34);
            ctrlKeepsChordNamesToolStripMenuItem2.Text = "+Ctrl : Transpose";
            // 
            // toolStripSeparator23
            // 
            toolStripSeparator23.Name = "toolStripSeparator23";
            toolStripSeparator23.Size = new System.Drawing.Size(319, 6);
            // 
            // alignToolStripMenuItem1
            // 
            alignToolStripMenuItem1.Name = "alignToolStripMenuItem1";
            alignToolStripMenuItem1.Size = new System.Drawing.Size(322, 32);
            alignToolStripMenuItem1.Text = "Align";
            alignToolStripMenuItem1.Click += alignToolStripMenuItem_Click;
            // 
            // toolTip1
            // 
            toolTip1.BackColor = System.Drawing.SystemColors.Highlight;
            // 
            // keyItem_contextMenuStrip
            // 
            keyItem_contextMenuStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            keyItem_contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { toolStripMenuItem38, toolStripMenuItem51, toolStripSeparator31, deleteKeyItem_toolStripMenuItem, demodulateToolStripMenuItem });
            keyItem_contextMenuStrip.Name = "contextMenuStrip1";
            keyItem_contextMenuStrip.Size = new System.Drawing.Size(272, 138);
            // 
            // toolStripMenuItem38
            // 
            toolStripMenuItem38.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { modulateKeyItem_toolStripMenuItem, toolStripMenuItem40, toolStripMenuItem41, toolStripMenuItem42, toolStripMenuItem43, toolStripMenuItem44, toolStripSeparator28, toolStripMenuItem45, toolStripMenuItem46, toolStripMenuItem47, toolStripMenuItem48, toolStripMenuItem49, toolStripMenuItem50, toolStripSeparator27, toolStripMenuItem32 });
            toolStripMenuItem38.Name = "toolStripMenuItem38";
            toolStripMenuItem38.Size = new System.Drawing.Size(271, 32);
            toolStripMenuItem38.Text = "Modulate to Major Key ";
            // 
            // modulateKeyItem_toolStripMenuItem
            // 
            modulateKeyItem_toolStripMenuItem.Name = "modulateKeyItem_toolStripMenuItem";
            modulateKeyItem_toolStripMenuItem.Size = new System.Drawing.Size(315, 34);
            modulateKeyItem_toolStripMenuItem.Text = "C Major";
            modulateKeyItem_toolStripMenuItem.Click += modulateKeyItem_toolStripMenuItem_Click;
            // 
            // toolStripMenuItem40
            // 
            toolStripMenuItem40.Name = "toolStripMenuItem40";
            toolStripMenuItem40.ShortcutKeyDisplayString = "♯";
            toolStripMenuItem40.Size = new System.Drawing.Size(315, 34);
            toolStripMenuItem40.Text = "G Major";
            toolStripMenuItem40.Click += modulateKeyItem_toolStripMenuItem_Click;
            // 
            // toolStripMenuItem41
            // 
            toolStripMenuItem41.Name = "toolStripMenuItem41";
            toolStripMenuItem41.ShortcutKeyDisplayString = "♯♯";
            toolStripMenuItem41.Size = new System.Drawing.Size(315, 34);
            toolStripMenuItem41.Text = "D Major";
            toolStripMenuItem41.Click += modulateKeyItem_toolStripMenuItem_Click;
            // 
            // toolStripMenuItem42
            // 
            toolStripMenuItem42.Name = "toolStripMenuItem42";
            toolStripMenuItem42.ShortcutKeyDisplayString = "♯♯♯";
            toolStripMenuItem42.Size = new System.Drawing.Size(315, 34);
            toolStripMenuItem42.Text = "A Major";
            toolStripMenuItem42.Click += modulateKeyItem_toolStripMenuItem_Click;
            // 
            // toolStripMenuItem43
            // 
            toolStripMenuItem43.Name = "toolStripMenuItem43";
            toolStripMenuItem43.ShortcutKeyDisplayString = "♯♯♯♯";
            toolStripMenuItem43.Size = new System.Drawing.Size(315, 34);
            toolStripMenuItem43.Text = "E Major";
            toolStripMenuItem43.Click += modulateKeyItem_toolStripMenuItem_Click;
            // 
            // toolStripMenuItem44
            // 
            toolStripMenuItem44.Name = "toolStripMenuItem44";
            toolStripMenuItem44.ShortcutKeyDisplayString = "♯♯♯♯♯";
            toolStripMenuItem44.Size = new System.Drawing.Size(315, 34);
            toolStripMenuItem44.Text = "B Major";
            toolStripMenuItem44.Click += modulateKeyItem_toolStripMenuItem_Click;
            // 
            // toolStripSeparator28
            // 
            toolStripSeparator28.Name = "toolStripSeparator28";
            toolStripSeparator28.Size = new System.Drawing.Size(312, 6);
            // 
            // toolStripMenuItem45
            // 
            toolStripMenuItem45.Name = "toolStripMenuItem45";
            toolStripMenuItem45.ShortcutKeyDisplayString = "♭";
            toolStripMenuItem45.Size = new System.Drawing.Size(315, 34);
            toolStripMenuItem45.Text = "F Major";
            toolStripMenuItem45.Click += modulateKeyItem_toolStripMenuItem_Click;
            // 
            // toolStripMenuItem46
            // 
            toolStripMenuItem46.Name = "toolStripMenuItem46";
            toolStripMenuItem46.ShortcutKeyDisplayString = "♭♭";
            toolStripMenuItem46.Size = new System.Drawing.Size(315, 34);
            toolStripMenuItem46.Text = "B♭ Major";
            toolStripMenuItem46.Click += modulateKeyItem_toolStripMenuItem_Click;
            // 
            // toolStripMenuItem47
            // 
            toolStripMenuItem47.Name = "toolStripMenuItem47";
            toolStripMenuItem47.ShortcutKeyDisplayString = "♭♭♭";
            toolStripMenuItem47.Size = new System.Drawing.Size(315, 34);
            toolStripMenuItem47.Text = "E♭ Major";
            toolStripMenuItem47.Click += modulateKeyItem_toolStripMenuItem_Click;
            // 
            // toolStripMenuItem48
            // 
            toolStripMenuItem48.Name = "toolStripMenuItem48";
            toolStripMenuItem48.ShortcutKeyDisplayString = "♭♭♭♭";
            toolStripMenuItem48.Size = new System.Drawing.Size(315, 34);
            toolStripMenuItem48.Text = "A♭ Major";
            toolStripMenuItem48.Click += modulateKeyItem_toolStripMenuItem_Click;
            // 
            // toolStripMenuItem49
            // 
            toolStripMenuItem49.Name = "toolStripMenuItem49";
            toolStripMenuItem49.ShortcutKeyDisplayString = "♭♭♭♭♭";
            toolStripMenuItem49.Size = new System.Drawing.Size(315, 34);
            toolStripMenuItem49.Text = "D♭ Major";
            toolStripMenuItem49.Click += modulateKeyItem_toolStripMenuItem_Click;
            // 
            // toolStripMenuItem50
            // 
            toolStripMenuItem50.Name = "toolStripMenuItem50";
            toolStripMenuItem50.ShortcutKeyDisplayString = "♭♭♭♭♭♭";
            toolStripMenuItem50.Size = new System.Drawing.Size(315, 34);
            toolStripMenuItem50.Text = "G♭ Major";
            toolStripMenuItem50.Click += modulateKeyItem_toolStripMenuItem_Click;
            // 
            // toolStripSeparator27
            // 
            toolStripSeparator27.Name = "toolStripSeparator27";
            toolStripSeparator27.Size = new System.Drawing.Size(312, 6);
            // 
            // toolStripMenuItem32
            // 
            toolStripMenuItem32.Enabled = false;
            toolStripMenuItem32.Name = "toolStripMenuItem32";
            toolStripMenuItem32.Size = new System.Drawing.Size(315, 34);
            toolStripMenuItem32.Text = "+Ctrl : Transpose";
            // 
            // toolStripMenuItem51
            // 
            toolStripMenuItem51.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { toolStripMenuItem52, toolStripMenuItem53, toolStripMenuItem54, toolStripMenuItem55, toolStripMenuItem56, toolStripMenuItem57, toolStripSeparator30, toolStripMenuItem58, toolStripMenuItem59, toolStripMenuItem60, toolStripMenuItem61, toolStripMenuItem62, toolStripMenuItem63, toolStripSeparator1, toolStripMenuItem31 });
            toolStripMenuItem51.Name = "toolStripMenuItem51";
            toolStripMenuItem51.Size = new System.Drawing.Size(271, 32);
            toolStripMenuItem51.Text = "Modulate to Minor Key";
            // 
            // toolStripMenuItem52
            // 
            toolStripMenuItem52.Name = "toolStripMenuItem52";
            toolStripMenuItem52.Size = new System.Drawing.Size(313, 34);
            toolStripMenuItem52.Text = "A minor";
            toolStripMenuItem52.Click += modulateKeyItem_toolStripMenuItem_Click;
            // 
            // toolStripMenuItem53
            // 
            toolStripMenuItem53.Name = "toolStripMenuItem53";
            toolStripMenuItem53.ShortcutKeyDisplayString = "♯";
            toolStripMenuItem53.Size = new System.Drawing.Size(313, 34);
            toolStripMenuItem53.Text = "E minor";
            toolStripMenuItem53.Click += modulateKeyItem_toolStripMenuItem_Click;
            // 
            // toolStripMenuItem54
            // 
            toolStripMenuItem54.Name = "toolStripMenuItem54";
            toolStripMenuItem54.ShortcutKeyDisplayString = "♯♯";
            toolStripMenuItem54.Size = new System.Drawing.Size(313, 34);
            toolStripMenuItem54.Text = "B minor";
            toolStripMenuItem54.Click += modulateKeyItem_toolStripMenuItem_Click;
            // 
            // toolStripMenuItem55
            // 
            toolStripMenuItem55.Name = "toolStripMenuItem55";
            toolStripMenuItem55.ShortcutKeyDisplayString = "♯♯♯";
            toolStripMenuItem55.Size = new System.Drawing.Size(313, 34);
            toolStripMenuItem55.Text = "F♯ minor";
            toolStripMenuItem55.Click += modulateKeyItem_toolStripMenuItem_Click;
            // 
            // toolStripMenuItem56
            // 
            toolStripMenuItem56.Name = "toolStripMenuItem56";
            toolStripMenuItem56.ShortcutKeyDisplayString = "♯♯♯♯";
            toolStripMenuItem56.Size = new System.Drawing.Size(313, 34);
            toolStripMenuItem56.Text = "C♯ minor";
            toolStripMenuItem56.Click += modulateKeyItem_toolStripMenuItem_Click;
            // 
            // toolStripMenuItem57
            // 
            toolStripMenuItem57.Name = "toolStripMenuItem57";
            toolStripMenuItem57.ShortcutKeyDisplayString = "♯♯♯♯♯";
            toolStripMenuItem57.Size = new System.Drawing.Size(313, 34);
            toolStripMenuItem57.Text = "G♯ minor";
            toolStripMenuItem57.Click += modulateKeyItem_toolStripMenuItem_Click;
            // 
            // toolStripSeparator30
            // 
            toolStripSeparator30.Name = "toolStripSeparator30";
            toolStripSeparator30.Size = new System.Drawing.Size(310, 6);
            // 
            // toolStripMenuItem58
            // 
            toolStripMenuItem58.Name = "toolStripMenuItem58";
            toolStripMenuItem58.ShortcutKeyDisplayString = "♭";
            toolStripMenuItem58.Size = new System.Drawing.Size(313, 34);
            toolStripMenuItem58.Text = "D minor";
            toolStripMenuItem58.Click += modulateKeyItem_toolStripMenuItem_Click;
            // 
            // toolStripMenuItem59
            // 
            toolStripMenuItem59.Name = "toolStripMenuItem59";
            toolStripMenuItem59.ShortcutKeyDisplayString = "♭♭";
            toolStripMenuItem59.Size = new System.Drawing.Size(313, 34);
            toolStripMenuItem59.Text = "G minor";
            toolStripMenuItem59.Click += modulateKeyItem_toolStripMenuItem_Click;
            // 
            // toolStripMenuItem60
            // 
            toolStripMenuItem60.Name = "toolStripMenuItem60";
            toolStripMenuItem60.ShortcutKeyDisplayString = "♭♭♭";
            toolStripMenuItem60.Size = new System.Drawing.Size(313, 34);
            toolStripMenuItem60.Text = "C minor";
            toolStripMenuItem60.Click += modulateKeyItem_toolStripMenuItem_Click;
            // 
            // toolStripMenuItem61
            // 
            toolStripMenuItem61.Name = "toolStripMenuItem61";
            toolStripMenuItem61.ShortcutKeyDisplayString = "♭♭♭♭";
            toolStripMenuItem61.Size = new System.Drawing.Size(313, 34);
            toolStripMenuItem61.Text = "F minor";
            toolStripMenuItem61.Click += modulateKeyItem_toolStripMenuItem_Click;
            // 
            // toolStripMenuItem62
            // 
            toolStripMenuItem62.Name = "toolStripMenuItem62";
            toolStripMenuItem62.ShortcutKeyDisplayString = "♭♭♭♭♭";
            toolStripMenuItem62.Size = new System.Drawing.Size(313, 34);
            toolStripMenuItem62.Text = "B♭ minor";
            toolStripMenuItem62.Click += modulateKeyItem_toolStripMenuItem_Click;
            // 
            // toolStripMenuItem63
            // 
            toolStripMenuItem63.Name = "toolStripMenuItem63";
            toolStripMenuItem63.ShortcutKeyDisplayString = "♭♭♭♭♭♭";
            toolStripMenuItem63.Size = new System.Drawing.Size(313, 34);
            toolStripMenuItem63.Text = "E♭ minor";
            toolStripMenuItem63.Click += modulateKeyItem_toolStripMenuItem_Click;
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new System.Drawing.Size(310, 6);
            // 
            // toolStripMenuItem31
            // 
            toolStripMenuItem31.Enabled = false;
            toolStripMenuItem31.Name = "toolStripMenuItem31";
            toolStripMenuItem31.Size = new System.Drawing.Size(313, 34);
            toolStripMenuItem31.Text = "+Ctrl : Transpose";
            // 
            // toolStripSeparator31
            // 
            toolStripSeparator31.Name = "toolStripSeparator31";
            toolStripSeparator31.Size = new System.Drawing.Size(268, 6);
            // 
            // deleteKeyItem_toolStripMenuItem
            // 
            deleteKeyItem_toolStripMenuItem.Name = "deleteKeyItem_toolStripMenuItem";
            deleteKeyItem_toolStripMenuItem.ShortcutKeyDisplayString = "Del";
            deleteKeyItem_toolStripMenuItem.Size = new System.Drawing.Size(271, 32);
            deleteKeyItem_toolStripMenuItem.Text = "Delete";
            deleteKeyItem_toolStripMenuItem.Click += deleteKeyItem_toolStripMenuItem_Click;
            // 
            // demodulateToolStripMenuItem
            // 
            demodulateToolStripMenuItem.Name = "demodulateToolStripMenuItem";
            demodulateToolStripMenuItem.Size = new System.Drawing.Size(271, 32);
            demodulateToolStripMenuItem.Text = "Demodulate";
            demodulateToolStripMenuItem.Click += demodulateToolStripMenuItem_Click;
            // 
            // defaultKeyContextMenuStrip
            // 
            defaultKeyContextMenuStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            defaultKeyContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { defaultKeyCMajorMenuItem, toolStripMenuItem113, toolStripMenuItem114, toolStripMenuItem115, toolStripMenuItem116, toolStripMenuItem117, toolStripMenuItem118, toolStripMenuItem119, toolStripMenuItem120, toolStripMenuItem121, toolStripMenuItem122, toolStripMenuItem123, toolStripSeparator39, toolStripMenuItem124, toolStripMenuItem125, toolStripMenuItem126, toolStripMenuItem127, toolStripMenuItem128, toolStripMenuItem129, toolStripMenuItem130, toolStripMenuItem131, toolStripMenuItem132, toolStripMenuItem133, toolStripMenuItem134, toolStripMenuItem135, toolStripSeparator48, toolStripMenuItem6, ctrlKeepsChordNamesToolStripMenuItem });
            defaultKeyContextMenuStrip.Name = "contextMenuStrip1";
            defaultKeyContextMenuStrip.Size = new System.Drawing.Size(291, 848);
            defaultKeyContextMenuStrip.Opening += defaultKeyContextMenuStrip_Opening;
            // 
            // defaultKeyCMajorMenuItem
            // 
            defaultKeyCMajorMenuItem.Name = "defaultKeyCMajorMenuItem";
            defaultKeyCMajorMenuItem.Size = new System.Drawing.Size(290, 32);
            defaultKeyCMajorMenuItem.Text = "C Major";
            defaultKeyCMajorMenuItem.Click += defaultKeyMenuItem_Click;
            // 
            // toolStripMenuItem113
            // 
            toolStripMenuItem113.Name = "toolStripMenuItem113";
            toolStripMenuItem113.ShortcutKeyDisplayString = "♯";
            toolStripMenuItem113.Size = new System.Drawing.Size(290, 32);
            toolStripMenuItem113.Text = "G Major";
            toolStripMenuItem113.Click += defaultKeyMenuItem_Click;
            // 
            // toolStripMenuItem114
            // 
            toolStripMenuItem114.Name = "toolStripMenuItem114";
            toolStripMenuItem114.ShortcutKeyDisplayString = "♯♯";
            toolStripMenuItem114.Size = new System.Drawing.Size(290, 32);
            toolStripMenuItem114.Text = "D Major";
            toolStripMenuItem114.Click += defaultKeyMenuItem_Click;
            // 
            // toolStripMenuItem115
            // 
            toolStripMenuItem115.Name = "toolStripMenuItem115";
            toolStripMenuItem115.ShortcutKeyDisplayString = "♯♯♯";
            toolStripMenuItem115.Size = new System.Drawing.Size(290, 32);
            toolStripMenuItem115.Text = "A Major";
            toolStripMenuItem115.Click += defaultKeyMenuItem_Click;
            // 
            // toolStripMenuItem116
            // 
            toolStripMenuItem116.Name = "toolStripMenuItem116";
            toolStripMenuItem116.ShortcutKeyDisplayString = "♯♯♯♯";
            toolStripMenuItem116.Size = new System.Drawing.Size(290, 32);
            toolStripMenuItem116.Text = "E Major";
            toolStripMenuItem116.Click += defaultKeyMenuItem_Click;
            // 
            // toolStripMenuItem117
            // 
            toolStripMenuItem117.Name = "toolStripMenuItem117";
            toolStripMenuItem117.ShortcutKeyDisplayString = "♯♯♯♯♯";
            toolStripMenuItem117.Size = new System.Drawing.Size(290, 32);
            toolStripMenuItem117.Text = "B Major";
            toolStripMenuItem117.Click += defaultKeyMenuItem_Click;
            // 
            // toolStripMenuItem118
            // 
            toolStripMenuItem118.Name = "toolStripMenuItem118";
            toolStripMenuItem118.ShortcutKeyDisplayString = "♭";
            toolStripMenuItem118.Size = new System.Drawing.Size(290, 32);
            toolStripMenuItem118.Text = "F Major";
            toolStripMenuItem118.Click += defaultKeyMenuItem_Click;
            // 
            // toolStripMenuItem119
            // 
            toolStripMenuItem119.Name = "toolStripMenuItem119";
            toolStripMenuItem119.ShortcutKeyDisplayString = "♭♭";
            toolStripMenuItem119.Size = new System.Drawing.Size(290, 32);
            toolStripMenuItem119.Text = "B♭ Major";
            toolStripMenuItem119.Click += defaultKeyMenuItem_Click;
            // 
            // toolStripMenuItem120
            // 
            toolStripMenuItem120.Name = "toolStripMenuItem120";
            toolStripMenuItem120.ShortcutKeyDisplayString = "♭♭♭";
            toolStripMenuItem120.Size = new System.Drawing.Size(290, 32);
            toolStripMenuItem120.Text = "E♭ Major";
            toolStripMenuItem120.Click += defaultKeyMenuItem_Click;
            // 
            // toolStripMenuItem121
            // 
            toolStripMenuItem121.Name = "toolStripMenuItem121";
            toolStripMenuItem121.ShortcutKeyDisplayString = "♭♭♭♭";
            toolStripMenuItem121.Size = new System.Drawing.Size(290, 32);
            toolStripMenuItem121.Text = "A♭ Major";
            toolStripMenuItem121.Click += defaultKeyMenuItem_Click;
            // 
            // toolStripMenuItem122
            // 
            toolStripMenuItem122.Name = "toolStripMenuItem122";
            toolStripMenuItem122.ShortcutKeyDisplayString = "♭♭♭♭♭";
            toolStripMenuItem122.Size = new System.Drawing.Size(290, 32);
            toolStripMenuItem122.Text = "D♭ Major";
            toolStripMenuItem122.Click += defaultKeyMenuItem_Click;
            // 
            // toolStripMenuItem123
            // 
            toolStripMenuItem123.Name = "toolStripMenuItem123";
            toolStripMenuItem123.ShortcutKeyDisplayString = "♭♭♭♭♭♭";
            toolStripMenuItem123.Size = new System.Drawing.Size(290, 32);
            toolStripMenuItem123.Text = "G♭ Major";
            toolStripMenuItem123.Click += defaultKeyMenuItem_Click;
            // 
            // toolStripSeparator39
            // 
            toolStripSeparator39.Name = "toolStripSeparator39";
            toolStripSeparator39.Size = new System.Drawing.Size(287, 6);
            // 
            // toolStripMenuItem124
            // 
            toolStripMenuItem124.Name = "toolStripMenuItem124";
            toolStripMenuItem124.Size = new System.Drawing.Size(290, 32);
            toolStripMenuItem124.Text = "A minor";
            toolStripMenuItem124.Click += defaultKeyMenuItem_Click;
            // 
            // toolStripMenuItem125
            // 
            toolStripMenuItem125.Name = "toolStripMenuItem125";
            toolStripMenuItem125.ShortcutKeyDisplayString = "♯";
            toolStripMenuItem125.Size = new System.Drawing.Size(290, 32);
            toolStripMenuItem125.Text = "E minor";
            toolStripMenuItem125.Click += defaultKeyMenuItem_Click;
            // 
            // toolStripMenuItem126
            // 
            toolStripMenuItem126.Name = "toolStripMenuItem126";
            toolStripMenuItem126.ShortcutKeyDisplayString = "♯♯";
            toolStripMenuItem126.Size = new System.Drawing.Size(290, 32);
            toolStripMenuItem126.Text = "B minor";
            toolStripMenuItem126.Click += defaultKeyMenuItem_Click;
            // 
            // toolStripMenuItem127
            // 
            toolStripMenuItem127.Name = "toolStripMenuItem127";
            toolStripMenuItem127.ShortcutKeyDisplayString = "♯♯♯";
            toolStripMenuItem127.Size = new System.Drawing.Size(290, 32);
            toolStripMenuItem127.Text = "F♯ minor";
            toolStripMenuItem127.Click += defaultKeyMenuItem_Click;
            // 
            // toolStripMenuItem128
            // 
            toolStripMenuItem128.Name = "toolStripMenuItem128";
            toolStripMenuItem128.ShortcutKeyDisplayString = "♯♯♯♯";
            toolStripMenuItem128.Size = new System.Drawing.Size(290, 32);
            toolStripMenuItem128.Text = "C♯ minor";
            toolStripMenuItem128.Click += defaultKeyMenuItem_Click;
            // 
            // toolStripMenuItem129
            // 
            toolStripMenuItem129.Name = "toolStripMenuItem129";
            toolStripMenuItem129.ShortcutKeyDisplayString = "♯♯♯♯♯";
            toolStripMenuItem129.Size = new System.Drawing.Size(290, 32);
            toolStripMenuItem129.Text = "G♯ minor";
            toolStripMenuItem129.Click += defaultKeyMenuItem_Click;
            // 
            // toolStripMenuItem130
            // 
            toolStripMenuItem130.Name = "toolStripMenuItem130";
            toolStripMenuItem130.ShortcutKeyDisplayString = "♭";
            toolStripMenuItem130.Size = new System.Drawing.Size(290, 32);
            toolStripMenuItem130.Text = "D minor";
            toolStripMenuItem130.Click += defaultKeyMenuItem_Click;
            // 
            // toolStripMenuItem131
            // 
            toolStripMenuItem131.Name = "toolStripMenuItem131";
            toolStripMenuItem131.ShortcutKeyDisplayString = "♭♭";
            toolStripMenuItem131.Size = new System.Drawing.Size(290, 32);
            toolStripMenuItem131.Text = "G minor";
            toolStripMenuItem131.Click += defaultKeyMenuItem_Click;
            // 
            // toolStripMenuItem132
            // 
            toolStripMenuItem132.Name = "toolStripMenuItem132";
            toolStripMenuItem132.ShortcutKeyDisplayString = "♭♭♭";
            toolStripMenuItem132.Size = new System.Drawing.Size(290, 32);
            toolStripMenuItem132.Text = "C minor";
            toolStripMenuItem132.Click += defaultKeyMenuItem_Click;
            // 
            // toolStripMenuItem133
            // 
            toolStripMenuItem133.Name = "toolStripMenuItem133";
            toolStripMenuItem133.ShortcutKeyDisplayString = "♭♭♭♭";
            toolStripMenuItem133.Size = new System.Drawing.Size(290, 32);
            toolStripMenuItem133.Text = "F minor";
            toolStripMenuItem133.Click += defaultKeyMenuItem_Click;
            // 
            // toolStripMenuItem134
            // 
            toolStripMenuItem134.Name = "toolStripMenuItem134";
            toolStripMenuItem134.ShortcutKeyDisplayString = "♭♭♭♭♭";
            toolStripMenuItem134.Size = new System.Drawing.Size(290, 32);
            toolStripMenuItem134.Text = "B♭ minor";
            toolStripMenuItem134.Click += defaultKeyMenuItem_Click;
            // 
            // toolStripMenuItem135
            // 
            toolStripMenuItem135.Name = "toolStripMenuItem135";
            toolStripMenuItem135.ShortcutKeyDisplayString = "♭♭♭♭♭♭";
            toolStripMenuItem135.Size = new System.Drawing.Size(290, 32);
            toolStripMenuItem135.Text = "E♭ minor";
            toolStripMenuItem135.Click += defaultKeyMenuItem_Click;
            // 
            // toolStripSeparator48
            // 
            toolStripSeparator48.Name = "toolStripSeparator48";
            toolStripSeparator48.Size = new System.Drawing.Size(287, 6);
            // 
            // toolStripMenuItem6
            // 
            toolStripMenuItem6.Enabled = false;
            toolStripMenuItem6.Name = "toolStripMenuItem6";
            toolStripMenuItem6.Size = new System.Drawing.Size(290, 32);
            toolStripMenuItem6.Text = "+Ctrl : Transpose";
            // 
            // ctrlKeepsChordNamesToolStripMenuItem
            // 
            ctrlKeepsChordNamesToolStripMenuItem.Enabled = false;
            ctrlKeepsChordNamesToolStripMenuItem.Name = "ctrlKeepsChordNamesToolStripMenuItem";
            ctrlKeepsChordNamesToolStripMenuItem.Size = new System.Drawing.Size(290, 32);
            ctrlKeepsChordNamesToolStripMenuItem.Text = "+Shift : create a key frame";
            this.AllowDrop = true;
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            ClientSize = new System.Drawing.Size(1010, 340);
            Controls.Add(toolStripContainer1);
            DoubleBuffered = true;
            HelpButton = true;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            KeyPreview = true;
            MaximizeBox = false;
            MinimumSize = new System.Drawing.Size(500, 150);
            Name = "ScratchPad";
            ShowIcon = false;
            Activated += ScratchPad_Activated;
            Deactivate += ScratchPad_Deactivate;
            FormClosed += ScratchPad_FormClosed;
            Load += ScratchPad_Load;
            PreviewKeyDown += ScratchPad_PreviewKeyDown;
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            contextMenuStrip1.ResumeLayout(false);
            toolStripContainer1.ContentPanel.ResumeLayout(false);
            toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            toolStripContainer1.TopToolStripPanel.PerformLayout();
            toolStripContainer1.ResumeLayout(false);
            toolStripContainer1.PerformLayout();
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainer1).EndInit();
            splitContainer1.ResumeLayout(false);
            hscrollBar_panel.ResumeLayout(false);
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            chordItem_contextMenuStrip.ResumeLayout(false);
            multiItems_contextMenuStrip.ResumeLayout(false);
            keyItem_contextMenuStrip.ResumeLayout(false);
            defaultKeyContextMenuStrip.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
