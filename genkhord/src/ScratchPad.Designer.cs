using Newtonsoft.Json;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;
using Bitmap = System.Drawing.Bitmap;
using genkhord.Controls;
using Newtonsoft.Json.Linq;
using System.Dynamic;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.TrackBar;
using System.Windows.Forms.VisualStyles;
using System.Drawing.Drawing2D;
using Orientation = System.Windows.Forms.Orientation;
using Microsoft.Web.WebView2.WinForms;

namespace genkhord
{
    public partial class ScratchPad : System.Windows.Forms.Form
    {
        #region WindowsFormControl生成コード

        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// デザイナー サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディターで変更しないでください。
		/// </summary>
		private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.add1_toolStripMenuItem36 = new System.Windows.Forms.ToolStripMenuItem();
            this.add2_toolStripMenuItem35 = new System.Windows.Forms.ToolStripMenuItem();
            this.add3_toolStripMenuItem34 = new System.Windows.Forms.ToolStripMenuItem();
            this.add4_toolStripMenuItem33 = new System.Windows.Forms.ToolStripMenuItem();
            this.add5_toolStripMenuItem29 = new System.Windows.Forms.ToolStripMenuItem();
            this.add6_toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.add7_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addrest_toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AddKeyStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.gMajorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dMajorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aMajorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.eMajorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bMajorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.fMajorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bMajorToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.eMajorToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.aMajorToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.dToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gMajorToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.addMinorKeyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aMinorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.eMinorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bMinorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fMinorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cMinorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gMinorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.dMinorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gMinorToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.cMinorToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.fMinorToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.bMinorToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.eMinorToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.undo_toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.redo_ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectAllToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.backgroundColorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.backgroundImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetBackgroundToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator50 = new System.Windows.Forms.ToolStripSeparator();
            this.howAboutThisPrrogressionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.hscrollBar_panel = new System.Windows.Forms.Panel();
            this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
            this.seqControl1 = new genkhord.Controls.SeqControl();
            this.originalChord_toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newScratchpadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openRecentFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dummyToolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator26 = new System.Windows.Forms.ToolStripSeparator();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.revertToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator24 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem25 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator46 = new System.Windows.Forms.ToolStripSeparator();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator41 = new System.Windows.Forms.ToolStripSeparator();
            this.renameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.retitleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem23 = new System.Windows.Forms.ToolStripMenuItem();
            this.title_toolStripTextBox = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripMenuItem24 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator45 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem26 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem27 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem28 = new System.Windows.Forms.ToolStripMenuItem();
            this.discardAllToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.undo_toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.redo_toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem12 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem13 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator19 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem14 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem15 = new System.Windows.Forms.ToolStripMenuItem();
            this.diceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator20 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem16 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem17 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem18 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem20 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem19 = new System.Windows.Forms.ToolStripMenuItem();
            this.repeatToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator21 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem21 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator22 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem22 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem29 = new System.Windows.Forms.ToolStripMenuItem();
            this.dummy_toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.copilotToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyPromptToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.chatGptPreviewTextBox = new System.Windows.Forms.ToolStripTextBox();
            this.geminiAPISettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator47 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem82 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem83 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem84 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator36 = new System.Windows.Forms.ToolStripSeparator();
            this.onBackgroundToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator42 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem85 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem86 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem87 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.playAndPause_toolStripButton = new System.Windows.Forms.ToolStripButton();
            this.AutoPlay_toolStripButton = new System.Windows.Forms.ToolStripButton();
            this.rythm_toolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.tempo_toolStripTextBox = new System.Windows.Forms.ToolStripTextBox();
            this.randomGenerate_toolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.clear_toolStripButton = new System.Windows.Forms.ToolStripButton();
            this.undo_toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.redo_toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.flat_toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.sharp_toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.defaultKey_toolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem30 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator38 = new System.Windows.Forms.ToolStripSeparator();
            this.cMajorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gMajorToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.dMajorToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.aMajorToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.eMajorToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.bMajorToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.fMajorToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.bMajorToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.eMajorToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.aMajorToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.dMajorToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.gMajorToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator37 = new System.Windows.Forms.ToolStripSeparator();
            this.aMinorToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.eMinorToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.bMinorToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.fMinorToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.cMinorToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.gMinorToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.dMinorToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.gMinorToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.cMinorToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.fMinorToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.bMinorToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.eMinorToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator40 = new System.Windows.Forms.ToolStripSeparator();
            this.ctrlKeepsChordNameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.churchMode_toolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ionianToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dorianToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.phrygianToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lydianToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mixolydianToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aeolianToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.locrianToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quickText_toolStripComboBox1 = new System.Windows.Forms.ToolStripComboBox();
            this.preset_toolStripButton = new System.Windows.Forms.ToolStripButton();
            this.copilot_toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.ShowSeqToolStripMenuItem = new System.Windows.Forms.ToolStripButton();
            this.chordOrDegree_toolStripButton = new System.Windows.Forms.ToolStripButton();
            this.pedalToolStripMenuItem = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.chordItem_contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.setStartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator43 = new System.Windows.Forms.ToolStripSeparator();
            this.divideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.divideAndRandomize_toolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rehamonizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tritoneSubstitutionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.secondaryDominantsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tritoneSustituteSecondaryDominantToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.negativeHarmonyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.eXPERIMENTALToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.replaceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dummyToolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.replaceToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.dummyToolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.noChordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addARandomProgressionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.rootToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dummyToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.typeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dummyToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.tensionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dummyToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.bassToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dummyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem69 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem89 = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.duplicateToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.repeatToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator49 = new System.Windows.Forms.ToolStripSeparator();
            this.askAIForNextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.askAIForAlternativeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.multiItems_contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.duplicateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.repeatToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.divideToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.tritoneSubstituteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.negativeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.noChordToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.createMajorFrame_toolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.miModulateToMajorKey_toolStripMenuItem29 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator32 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem33 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem34 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem35 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem36 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem37 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator33 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem39 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem64 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem65 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem66 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem67 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem68 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator29 = new System.Windows.Forms.ToolStripSeparator();
            this.ctrlKeepsChordNamesToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.createMinorFrame_toolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem70 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator34 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem71 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem72 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem73 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem74 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem75 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator35 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem76 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem77 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem78 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem79 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem80 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem81 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator44 = new System.Windows.Forms.ToolStripSeparator();
            this.ctrlKeepsChordNamesToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator23 = new System.Windows.Forms.ToolStripSeparator();
            this.alignToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.keyItem_contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem38 = new System.Windows.Forms.ToolStripMenuItem();
            this.modulateKeyItem_toolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem40 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem41 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem42 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem43 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem44 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator28 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem45 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem46 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem47 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem48 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem49 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem50 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator27 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem32 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem51 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem52 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem53 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem54 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem55 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem56 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem57 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator30 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem58 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem59 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem60 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem61 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem62 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem63 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem31 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator31 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteKeyItem_toolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.demodulateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.defaultKeyContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.defaultKeyCMajorMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem113 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem114 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem115 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem116 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem117 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem118 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem119 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem120 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem121 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem122 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem123 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator39 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem124 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem125 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem126 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem127 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem128 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem129 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem130 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem131 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem132 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem133 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem134 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem135 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator48 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.ctrlKeepsChordNamesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.hscrollBar_panel.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.chordItem_contextMenuStrip.SuspendLayout();
            this.multiItems_contextMenuStrip.SuspendLayout();
            this.keyItem_contextMenuStrip.SuspendLayout();
            this.defaultKeyContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.OliveDrab;
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(1010, canvasHeight);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.SizeChanged += new System.EventHandler(this.pictureBox1_SizeChanged);
            this.pictureBox1.DragDrop += new System.Windows.Forms.DragEventHandler(this.pictureBox1_DragDrop);
            this.pictureBox1.DragEnter += new System.Windows.Forms.DragEventHandler(this.pictureBox1_DragEnter);
            this.pictureBox1.DragOver += new System.Windows.Forms.DragEventHandler(this.pictureBox1_DragOver);
            this.pictureBox1.DragLeave += new System.EventHandler(this.pictureBox1_DragLeave);
            this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.add1_toolStripMenuItem36,
            this.add2_toolStripMenuItem35,
            this.add3_toolStripMenuItem34,
            this.add4_toolStripMenuItem33,
            this.add5_toolStripMenuItem29,
            this.add6_toolStripMenuItem6,
            this.add7_ToolStripMenuItem,
            this.addrest_toolStripMenuItem9,
            this.toolStripSeparator7,
            this.addToolStripMenuItem,
            this.addMinorKeyToolStripMenuItem,
            this.toolStripSeparator6,
            this.undo_toolStripMenuItem2,
            this.redo_ToolStripMenuItem1,
            this.toolStripSeparator5,
            this.pasteToolStripMenuItem,
            this.selectAllToolStripMenuItem1,
            this.toolStripSeparator15,
            this.backgroundColorToolStripMenuItem,
            this.backgroundImageToolStripMenuItem,
            this.resetBackgroundToolStripMenuItem,
            this.toolStripSeparator50,
            this.howAboutThisPrrogressionToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(323, 610);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // add1_toolStripMenuItem36
            // 
            this.add1_toolStripMenuItem36.Name = "add1_toolStripMenuItem36";
            this.add1_toolStripMenuItem36.Size = new System.Drawing.Size(322, 32);
            this.add1_toolStripMenuItem36.Text = "Add I(1)";
            this.add1_toolStripMenuItem36.Click += new System.EventHandler(this.add1_toolStripMenuItem36_Click);
            // 
            // add2_toolStripMenuItem35
            // 
            this.add2_toolStripMenuItem35.Name = "add2_toolStripMenuItem35";
            this.add2_toolStripMenuItem35.Size = new System.Drawing.Size(322, 32);
            this.add2_toolStripMenuItem35.Text = "Add II(2)";
            this.add2_toolStripMenuItem35.Click += new System.EventHandler(this.add2_toolStripMenuItem35_Click);
            // 
            // add3_toolStripMenuItem34
            // 
            this.add3_toolStripMenuItem34.Name = "add3_toolStripMenuItem34";
            this.add3_toolStripMenuItem34.Size = new System.Drawing.Size(322, 32);
            this.add3_toolStripMenuItem34.Text = "Add III(3)";
            this.add3_toolStripMenuItem34.Click += new System.EventHandler(this.add3_toolStripMenuItem34_Click);
            // 
            // add4_toolStripMenuItem33
            // 
            this.add4_toolStripMenuItem33.Name = "add4_toolStripMenuItem33";
            this.add4_toolStripMenuItem33.Size = new System.Drawing.Size(322, 32);
            this.add4_toolStripMenuItem33.Text = "Add IV(4)";
            this.add4_toolStripMenuItem33.Click += new System.EventHandler(this.add4_toolStripMenuItem33_Click);
            // 
            // add5_toolStripMenuItem29
            // 
            this.add5_toolStripMenuItem29.Name = "add5_toolStripMenuItem29";
            this.add5_toolStripMenuItem29.Size = new System.Drawing.Size(322, 32);
            this.add5_toolStripMenuItem29.Text = "Add V(5)";
            this.add5_toolStripMenuItem29.Click += new System.EventHandler(this.add5_toolStripMenuItem29_Click);
            // 
            // add6_toolStripMenuItem6
            // 
            this.add6_toolStripMenuItem6.Name = "add6_toolStripMenuItem6";
            this.add6_toolStripMenuItem6.Size = new System.Drawing.Size(322, 32);
            this.add6_toolStripMenuItem6.Text = "Add VI(6)";
            this.add6_toolStripMenuItem6.Click += new System.EventHandler(this.add6_toolStripMenuItem6_Click);
            // 
            // add7_ToolStripMenuItem
            // 
            this.add7_ToolStripMenuItem.Name = "add7_ToolStripMenuItem";
            this.add7_ToolStripMenuItem.Size = new System.Drawing.Size(322, 32);
            this.add7_ToolStripMenuItem.Text = "Add VII(7)";
            this.add7_ToolStripMenuItem.Click += new System.EventHandler(this.add7_toolStripMenuItem_Click);
            // 
            // addrest_toolStripMenuItem9
            // 
            this.addrest_toolStripMenuItem9.Name = "addrest_toolStripMenuItem9";
            this.addrest_toolStripMenuItem9.Size = new System.Drawing.Size(322, 32);
            this.addrest_toolStripMenuItem9.Text = "Add No Chord";
            this.addrest_toolStripMenuItem9.Click += new System.EventHandler(this.addnochord_toolStripMenuItem_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(319, 6);
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddKeyStripMenuItem,
            this.toolStripSeparator16,
            this.gMajorToolStripMenuItem,
            this.dMajorToolStripMenuItem,
            this.aMajorToolStripMenuItem,
            this.eMajorToolStripMenuItem,
            this.bMajorToolStripMenuItem,
            this.toolStripSeparator12,
            this.fMajorToolStripMenuItem,
            this.bMajorToolStripMenuItem1,
            this.eMajorToolStripMenuItem1,
            this.aMajorToolStripMenuItem1,
            this.dToolStripMenuItem,
            this.gMajorToolStripMenuItem1});
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.Size = new System.Drawing.Size(322, 32);
            this.addToolStripMenuItem.Text = "Add Major Key Frame";
            // 
            // AddKeyStripMenuItem
            // 
            this.AddKeyStripMenuItem.Name = "AddKeyStripMenuItem";
            this.AddKeyStripMenuItem.Size = new System.Drawing.Size(315, 34);
            this.AddKeyStripMenuItem.Text = "C Major";
            this.AddKeyStripMenuItem.Click += new System.EventHandler(this.AddKeyStripMenuItem_Click);
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            this.toolStripSeparator16.Size = new System.Drawing.Size(312, 6);
            // 
            // gMajorToolStripMenuItem
            // 
            this.gMajorToolStripMenuItem.Name = "gMajorToolStripMenuItem";
            this.gMajorToolStripMenuItem.ShortcutKeyDisplayString = "♯";
            this.gMajorToolStripMenuItem.Size = new System.Drawing.Size(315, 34);
            this.gMajorToolStripMenuItem.Text = "G Major";
            this.gMajorToolStripMenuItem.Click += new System.EventHandler(this.AddKeyStripMenuItem_Click);
            // 
            // dMajorToolStripMenuItem
            // 
            this.dMajorToolStripMenuItem.Name = "dMajorToolStripMenuItem";
            this.dMajorToolStripMenuItem.ShortcutKeyDisplayString = "♯♯";
            this.dMajorToolStripMenuItem.Size = new System.Drawing.Size(315, 34);
            this.dMajorToolStripMenuItem.Text = "D Major";
            this.dMajorToolStripMenuItem.Click += new System.EventHandler(this.AddKeyStripMenuItem_Click);
            // 
            // aMajorToolStripMenuItem
            // 
            this.aMajorToolStripMenuItem.Name = "aMajorToolStripMenuItem";
            this.aMajorToolStripMenuItem.ShortcutKeyDisplayString = "♯♯♯";
            this.aMajorToolStripMenuItem.Size = new System.Drawing.Size(315, 34);
            this.aMajorToolStripMenuItem.Text = "A Major";
            this.aMajorToolStripMenuItem.Click += new System.EventHandler(this.AddKeyStripMenuItem_Click);
            // 
            // eMajorToolStripMenuItem
            // 
            this.eMajorToolStripMenuItem.Name = "eMajorToolStripMenuItem";
            this.eMajorToolStripMenuItem.ShortcutKeyDisplayString = "♯♯♯♯";
            this.eMajorToolStripMenuItem.Size = new System.Drawing.Size(315, 34);
            this.eMajorToolStripMenuItem.Text = "E Major";
            this.eMajorToolStripMenuItem.Click += new System.EventHandler(this.AddKeyStripMenuItem_Click);
            // 
            // bMajorToolStripMenuItem
            // 
            this.bMajorToolStripMenuItem.Name = "bMajorToolStripMenuItem";
            this.bMajorToolStripMenuItem.ShortcutKeyDisplayString = "♯♯♯♯♯";
            this.bMajorToolStripMenuItem.Size = new System.Drawing.Size(315, 34);
            this.bMajorToolStripMenuItem.Text = "B Major";
            this.bMajorToolStripMenuItem.Click += new System.EventHandler(this.AddKeyStripMenuItem_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(312, 6);
            // 
            // fMajorToolStripMenuItem
            // 
            this.fMajorToolStripMenuItem.Name = "fMajorToolStripMenuItem";
            this.fMajorToolStripMenuItem.ShortcutKeyDisplayString = "♭";
            this.fMajorToolStripMenuItem.Size = new System.Drawing.Size(315, 34);
            this.fMajorToolStripMenuItem.Text = "F Major";
            this.fMajorToolStripMenuItem.Click += new System.EventHandler(this.AddKeyStripMenuItem_Click);
            // 
            // bMajorToolStripMenuItem1
            // 
            this.bMajorToolStripMenuItem1.Name = "bMajorToolStripMenuItem1";
            this.bMajorToolStripMenuItem1.ShortcutKeyDisplayString = "♭♭";
            this.bMajorToolStripMenuItem1.Size = new System.Drawing.Size(315, 34);
            this.bMajorToolStripMenuItem1.Text = "B♭ Major";
            this.bMajorToolStripMenuItem1.Click += new System.EventHandler(this.AddKeyStripMenuItem_Click);
            // 
            // eMajorToolStripMenuItem1
            // 
            this.eMajorToolStripMenuItem1.Name = "eMajorToolStripMenuItem1";
            this.eMajorToolStripMenuItem1.ShortcutKeyDisplayString = "♭♭♭";
            this.eMajorToolStripMenuItem1.Size = new System.Drawing.Size(315, 34);
            this.eMajorToolStripMenuItem1.Text = "E♭ Major";
            this.eMajorToolStripMenuItem1.Click += new System.EventHandler(this.AddKeyStripMenuItem_Click);
            // 
            // aMajorToolStripMenuItem1
            // 
            this.aMajorToolStripMenuItem1.Name = "aMajorToolStripMenuItem1";
            this.aMajorToolStripMenuItem1.ShortcutKeyDisplayString = "♭♭♭♭";
            this.aMajorToolStripMenuItem1.Size = new System.Drawing.Size(315, 34);
            this.aMajorToolStripMenuItem1.Text = "A♭ Major";
            this.aMajorToolStripMenuItem1.Click += new System.EventHandler(this.AddKeyStripMenuItem_Click);
            // 
            // dToolStripMenuItem
            // 
            this.dToolStripMenuItem.Name = "dToolStripMenuItem";
            this.dToolStripMenuItem.ShortcutKeyDisplayString = "♭♭♭♭♭";
            this.dToolStripMenuItem.Size = new System.Drawing.Size(315, 34);
            this.dToolStripMenuItem.Text = "D♭ Major";
            this.dToolStripMenuItem.Click += new System.EventHandler(this.AddKeyStripMenuItem_Click);
            // 
            // gMajorToolStripMenuItem1
            // 
            this.gMajorToolStripMenuItem1.Name = "gMajorToolStripMenuItem1";
            this.gMajorToolStripMenuItem1.ShortcutKeyDisplayString = "♭♭♭♭♭♭";
            this.gMajorToolStripMenuItem1.Size = new System.Drawing.Size(315, 34);
            this.gMajorToolStripMenuItem1.Text = "G♭ Major";
            this.gMajorToolStripMenuItem1.Click += new System.EventHandler(this.AddKeyStripMenuItem_Click);
            // 
            // addMinorKeyToolStripMenuItem
            // 
            this.addMinorKeyToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aMinorToolStripMenuItem,
            this.toolStripSeparator13,
            this.eMinorToolStripMenuItem,
            this.bMinorToolStripMenuItem,
            this.fMinorToolStripMenuItem,
            this.cMinorToolStripMenuItem,
            this.gMinorToolStripMenuItem,
            this.toolStripSeparator11,
            this.dMinorToolStripMenuItem,
            this.gMinorToolStripMenuItem1,
            this.cMinorToolStripMenuItem1,
            this.fMinorToolStripMenuItem1,
            this.bMinorToolStripMenuItem1,
            this.eMinorToolStripMenuItem1});
            this.addMinorKeyToolStripMenuItem.Name = "addMinorKeyToolStripMenuItem";
            this.addMinorKeyToolStripMenuItem.Size = new System.Drawing.Size(322, 32);
            this.addMinorKeyToolStripMenuItem.Text = "Add Minor Key Frame";
            // 
            // aMinorToolStripMenuItem
            // 
            this.aMinorToolStripMenuItem.Name = "aMinorToolStripMenuItem";
            this.aMinorToolStripMenuItem.Size = new System.Drawing.Size(313, 34);
            this.aMinorToolStripMenuItem.Text = "A minor";
            this.aMinorToolStripMenuItem.Click += new System.EventHandler(this.AddKeyStripMenuItem_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(310, 6);
            // 
            // eMinorToolStripMenuItem
            // 
            this.eMinorToolStripMenuItem.Name = "eMinorToolStripMenuItem";
            this.eMinorToolStripMenuItem.ShortcutKeyDisplayString = "♯";
            this.eMinorToolStripMenuItem.Size = new System.Drawing.Size(313, 34);
            this.eMinorToolStripMenuItem.Text = "E minor";
            this.eMinorToolStripMenuItem.Click += new System.EventHandler(this.AddKeyStripMenuItem_Click);
            // 
            // bMinorToolStripMenuItem
            // 
            this.bMinorToolStripMenuItem.Name = "bMinorToolStripMenuItem";
            this.bMinorToolStripMenuItem.ShortcutKeyDisplayString = "♯♯";
            this.bMinorToolStripMenuItem.Size = new System.Drawing.Size(313, 34);
            this.bMinorToolStripMenuItem.Text = "B minor";
            this.bMinorToolStripMenuItem.Click += new System.EventHandler(this.AddKeyStripMenuItem_Click);
            // 
            // fMinorToolStripMenuItem
            // 
            this.fMinorToolStripMenuItem.Name = "fMinorToolStripMenuItem";
            this.fMinorToolStripMenuItem.ShortcutKeyDisplayString = "♯♯♯";
            this.fMinorToolStripMenuItem.Size = new System.Drawing.Size(313, 34);
            this.fMinorToolStripMenuItem.Text = "F♯ minor";
            this.fMinorToolStripMenuItem.Click += new System.EventHandler(this.AddKeyStripMenuItem_Click);
            // 
            // cMinorToolStripMenuItem
            // 
            this.cMinorToolStripMenuItem.Name = "cMinorToolStripMenuItem";
            this.cMinorToolStripMenuItem.ShortcutKeyDisplayString = "♯♯♯♯";
            this.cMinorToolStripMenuItem.Size = new System.Drawing.Size(313, 34);
            this.cMinorToolStripMenuItem.Text = "C♯ minor";
            this.cMinorToolStripMenuItem.Click += new System.EventHandler(this.AddKeyStripMenuItem_Click);
            // 
            // gMinorToolStripMenuItem
            // 
            this.gMinorToolStripMenuItem.Name = "gMinorToolStripMenuItem";
            this.gMinorToolStripMenuItem.ShortcutKeyDisplayString = "♯♯♯♯♯";
            this.gMinorToolStripMenuItem.Size = new System.Drawing.Size(313, 34);
            this.gMinorToolStripMenuItem.Text = "G♯ minor";
            this.gMinorToolStripMenuItem.Click += new System.EventHandler(this.AddKeyStripMenuItem_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(310, 6);
            // 
            // dMinorToolStripMenuItem
            // 
            this.dMinorToolStripMenuItem.Name = "dMinorToolStripMenuItem";
            this.dMinorToolStripMenuItem.ShortcutKeyDisplayString = "♭";
            this.dMinorToolStripMenuItem.Size = new System.Drawing.Size(313, 34);
            this.dMinorToolStripMenuItem.Text = "D minor";
            this.dMinorToolStripMenuItem.Click += new System.EventHandler(this.AddKeyStripMenuItem_Click);
            // 
            // gMinorToolStripMenuItem1
            // 
            this.gMinorToolStripMenuItem1.Name = "gMinorToolStripMenuItem1";
            this.gMinorToolStripMenuItem1.ShortcutKeyDisplayString = "♭♭";
            this.gMinorToolStripMenuItem1.Size = new System.Drawing.Size(313, 34);
            this.gMinorToolStripMenuItem1.Text = "G minor";
            this.gMinorToolStripMenuItem1.Click += new System.EventHandler(this.AddKeyStripMenuItem_Click);
            // 
            // cMinorToolStripMenuItem1
            // 
            this.cMinorToolStripMenuItem1.Name = "cMinorToolStripMenuItem1";
            this.cMinorToolStripMenuItem1.ShortcutKeyDisplayString = "♭♭♭";
            this.cMinorToolStripMenuItem1.Size = new System.Drawing.Size(313, 34);
            this.cMinorToolStripMenuItem1.Text = "C minor";
            this.cMinorToolStripMenuItem1.Click += new System.EventHandler(this.AddKeyStripMenuItem_Click);
            // 
            // fMinorToolStripMenuItem1
            // 
            this.fMinorToolStripMenuItem1.Name = "fMinorToolStripMenuItem1";
            this.fMinorToolStripMenuItem1.ShortcutKeyDisplayString = "♭♭♭♭";
            this.fMinorToolStripMenuItem1.Size = new System.Drawing.Size(313, 34);
            this.fMinorToolStripMenuItem1.Text = "F minor";
            this.fMinorToolStripMenuItem1.Click += new System.EventHandler(this.AddKeyStripMenuItem_Click);
            // 
            // bMinorToolStripMenuItem1
            // 
            this.bMinorToolStripMenuItem1.Name = "bMinorToolStripMenuItem1";
            this.bMinorToolStripMenuItem1.ShortcutKeyDisplayString = "♭♭♭♭♭";
            this.bMinorToolStripMenuItem1.Size = new System.Drawing.Size(313, 34);
            this.bMinorToolStripMenuItem1.Text = "B♭ minor";
            this.bMinorToolStripMenuItem1.Click += new System.EventHandler(this.AddKeyStripMenuItem_Click);
            // 
            // eMinorToolStripMenuItem1
            // 
            this.eMinorToolStripMenuItem1.Name = "eMinorToolStripMenuItem1";
            this.eMinorToolStripMenuItem1.ShortcutKeyDisplayString = "♭♭♭♭♭♭";
            this.eMinorToolStripMenuItem1.Size = new System.Drawing.Size(313, 34);
            this.eMinorToolStripMenuItem1.Text = "E♭ minor";
            this.eMinorToolStripMenuItem1.Click += new System.EventHandler(this.AddKeyStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(319, 6);
            // 
            // undo_toolStripMenuItem2
            // 
            this.undo_toolStripMenuItem2.Name = "undo_toolStripMenuItem2";
            this.undo_toolStripMenuItem2.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
            this.undo_toolStripMenuItem2.Size = new System.Drawing.Size(322, 32);
            this.undo_toolStripMenuItem2.Text = "Undo";
            this.undo_toolStripMenuItem2.Click += new System.EventHandler(this.undoToolStripMenuItem_Click);
            // 
            // redo_ToolStripMenuItem1
            // 
            this.redo_ToolStripMenuItem1.Name = "redo_ToolStripMenuItem1";
            this.redo_ToolStripMenuItem1.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y)));
            this.redo_ToolStripMenuItem1.Size = new System.Drawing.Size(322, 32);
            this.redo_ToolStripMenuItem1.Text = "Redo";
            this.redo_ToolStripMenuItem1.Click += new System.EventHandler(this.redoToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(319, 6);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(322, 32);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click_1);
            // 
            // selectAllToolStripMenuItem1
            // 
            this.selectAllToolStripMenuItem1.Name = "selectAllToolStripMenuItem1";
            this.selectAllToolStripMenuItem1.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.selectAllToolStripMenuItem1.Size = new System.Drawing.Size(322, 32);
            this.selectAllToolStripMenuItem1.Text = "Select All";
            this.selectAllToolStripMenuItem1.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            this.toolStripSeparator15.Size = new System.Drawing.Size(319, 6);
            // 
            // backgroundColorToolStripMenuItem
            // 
            this.backgroundColorToolStripMenuItem.Name = "backgroundColorToolStripMenuItem";
            this.backgroundColorToolStripMenuItem.Size = new System.Drawing.Size(322, 32);
            this.backgroundColorToolStripMenuItem.Text = "Background Color...";
            this.backgroundColorToolStripMenuItem.Click += new System.EventHandler(this.backgroundColorToolStripMenuItem_Click);
            // 
            // backgroundImageToolStripMenuItem
            // 
            this.backgroundImageToolStripMenuItem.Name = "backgroundImageToolStripMenuItem";
            this.backgroundImageToolStripMenuItem.Size = new System.Drawing.Size(322, 32);
            this.backgroundImageToolStripMenuItem.Text = "Background Image...";
            this.backgroundImageToolStripMenuItem.Click += new System.EventHandler(this.backgroundImageToolStripMenuItem_Click);
            // 
            // resetBackgroundToolStripMenuItem
            // 
            this.resetBackgroundToolStripMenuItem.Name = "resetBackgroundToolStripMenuItem";
            this.resetBackgroundToolStripMenuItem.Size = new System.Drawing.Size(322, 32);
            this.resetBackgroundToolStripMenuItem.Text = "Reset Background...";
            this.resetBackgroundToolStripMenuItem.Click += new System.EventHandler(this.resetBackgroundToolStripMenuItem_Click);
            // 
            // toolStripSeparator50
            // 
            this.toolStripSeparator50.Name = "toolStripSeparator50";
            this.toolStripSeparator50.Size = new System.Drawing.Size(319, 6);
            // 
            // howAboutThisPrrogressionToolStripMenuItem
            // 
            this.howAboutThisPrrogressionToolStripMenuItem.Image = global::genkhord.Properties.Resources.chat_small;
            this.howAboutThisPrrogressionToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.howAboutThisPrrogressionToolStripMenuItem.Name = "howAboutThisPrrogressionToolStripMenuItem";
            this.howAboutThisPrrogressionToolStripMenuItem.Size = new System.Drawing.Size(322, 32);
            this.howAboutThisPrrogressionToolStripMenuItem.Text = "How about this prrogression?";
            this.howAboutThisPrrogressionToolStripMenuItem.Click += new System.EventHandler(this.howAboutThisPrrogressionToolStripMenuItem_Click);
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.AllowDrop = true;
            // 
            // toolStripContainer1.BottomToolStripPanel
            // 
            this.toolStripContainer1.BottomToolStripPanel.BackColor = System.Drawing.Color.Silver;
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.AllowDrop = true;
            this.toolStripContainer1.ContentPanel.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.toolStripContainer1.ContentPanel.Controls.Add(this.splitContainer1);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(1010, 301);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(1010, 340);
            this.toolStripContainer1.TabIndex = 1;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.originalChord_toolStrip2);
            this.toolTip1.SetToolTip(this.toolStripContainer1.TopToolStripPanel, "Tempo");
            // 
            // splitContainer1
            // 
            this.splitContainer1.AllowDrop = true;
            this.splitContainer1.BackColor = System.Drawing.Color.Black;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.pictureBox1);
            this.splitContainer1.Panel1.Controls.Add(this.hscrollBar_panel);
            InitializeComponentPart2();
            InitializeComponentPart3();
            InitializeComponentPart4();
        }

        #endregion

        private System.Windows.Forms.ToolStripMenuItem AddKeyStripMenuItem;
        private System.Windows.Forms.ToolStripButton AutoPlay_toolStripButton;
        private System.Windows.Forms.ToolStripButton ShowSeqToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aMajorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aMajorToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem aMajorToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem aMajorToolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem aMinorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aMinorToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem add1_toolStripMenuItem36;
        private System.Windows.Forms.ToolStripMenuItem add2_toolStripMenuItem35;
        private System.Windows.Forms.ToolStripMenuItem add3_toolStripMenuItem34;
        private System.Windows.Forms.ToolStripMenuItem add4_toolStripMenuItem33;
        private System.Windows.Forms.ToolStripMenuItem add5_toolStripMenuItem29;
        private System.Windows.Forms.ToolStripMenuItem add6_toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem add7_ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addARandomProgressionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addMinorKeyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addrest_toolStripMenuItem9;
        private System.Windows.Forms.ToolStripMenuItem aeolianToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem alignToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem askAIForAlternativeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem askAIForNextToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bMajorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bMajorToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem bMajorToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem bMajorToolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem bMinorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bMinorToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem bMinorToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem bMinorToolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem backgroundColorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem backgroundImageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bassToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cMajorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cMinorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cMinorToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem cMinorToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem cMinorToolStripMenuItem3;
        private System.Windows.Forms.ToolStripTextBox chatGptPreviewTextBox;
        private System.Windows.Forms.ContextMenuStrip chordItem_contextMenuStrip;
        private System.Windows.Forms.ToolStripButton chordOrDegree_toolStripButton;
        private System.Windows.Forms.ToolStripMenuItem churchMode_toolStripMenuItem;
        private System.Windows.Forms.ToolStripButton clear_toolStripButton;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem copilotToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton copilot_toolStripButton1;
        private System.Windows.Forms.ToolStripMenuItem copyPromptToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem createMajorFrame_toolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem createMinorFrame_toolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ctrlKeepsChordNameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ctrlKeepsChordNamesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ctrlKeepsChordNamesToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem ctrlKeepsChordNamesToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem dMajorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dMajorToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem dMajorToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem dMinorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dMinorToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem dToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem defaultKeyCMajorMenuItem;
        private System.Windows.Forms.ContextMenuStrip defaultKeyContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem defaultKey_toolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteKeyItem_toolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem demodulateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem diceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem discardAllToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem divideAndRandomize_toolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem divideToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem divideToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem dorianToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dummyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dummyToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem dummyToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem dummyToolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem dummyToolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem dummyToolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem dummyToolStripMenuItem6;
        private System.Windows.Forms.ToolStripSeparator dummy_toolStripSeparator;
        private System.Windows.Forms.ToolStripMenuItem duplicateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem duplicateToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem eMajorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem eMajorToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem eMajorToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem eMajorToolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem eMinorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem eMinorToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem eMinorToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem eMinorToolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem eXPERIMENTALToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fMajorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fMajorToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem fMinorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fMinorToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem fMinorToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem fMinorToolStripMenuItem3;
        private System.Windows.Forms.ToolStripButton flat_toolStripButton2;
        private System.Windows.Forms.ToolStripMenuItem gMajorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gMajorToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem gMajorToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem gMajorToolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem gMinorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gMinorToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem gMinorToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem gMinorToolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem geminiAPISettingsToolStripMenuItem;
        private System.Windows.Forms.HScrollBar hScrollBar1;
        private System.Windows.Forms.ToolStripMenuItem howAboutThisPrrogressionToolStripMenuItem;
        private System.Windows.Forms.Panel hscrollBar_panel;
        private System.Windows.Forms.ToolStripMenuItem ionianToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip keyItem_contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem locrianToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lydianToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem miModulateToMajorKey_toolStripMenuItem29;
        private System.Windows.Forms.ToolStripMenuItem mixolydianToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem modulateKeyItem_toolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip multiItems_contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem negativeHarmonyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem negativeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newScratchpadToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newWindowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem noChordToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem noChordToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem onBackgroundToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openRecentFilesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStrip originalChord_toolStrip2;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton pedalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem phrygianToolStripMenuItem;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ToolStripButton playAndPause_toolStripButton;
        private System.Windows.Forms.ToolStripButton preset_toolStripButton;
        private System.Windows.Forms.ToolStripComboBox quickText_toolStripComboBox1;
        private System.Windows.Forms.ToolStripButton randomGenerate_toolStripButton;
        private System.Windows.Forms.ToolStripMenuItem redo_ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripButton redo_toolStripButton2;
        private System.Windows.Forms.ToolStripMenuItem redo_toolStripMenuItem9;
        private System.Windows.Forms.ToolStripMenuItem rehamonizeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem renameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem repeatToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem repeatToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem repeatToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem replaceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem replaceToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem resetBackgroundToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem retitleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem revertToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rootToolStripMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton rythm_toolStripDropDownButton;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem secondaryDominantsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem1;
        private genkhord.Controls.SeqControl seqControl1;
        private System.Windows.Forms.ToolStripMenuItem setStartToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton sharp_toolStripButton1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ToolStripTextBox tempo_toolStripTextBox;
        private System.Windows.Forms.ToolStripMenuItem tensionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripTextBox title_toolStripTextBox;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem10;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem11;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem113;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem114;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem115;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem116;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem117;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem118;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem119;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem12;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem120;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem121;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem122;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem123;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem124;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem125;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem126;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem127;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem128;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem129;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem13;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem130;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem131;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem132;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem133;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem134;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem135;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem14;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem15;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem16;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem17;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem18;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem19;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem20;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem21;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem22;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem23;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem24;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem25;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem26;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem27;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem28;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem29;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem30;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem31;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem32;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem33;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem34;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem35;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem36;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem37;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem38;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem39;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem40;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem41;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem42;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem43;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem44;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem45;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem46;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem47;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem48;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem49;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem50;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem51;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem52;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem53;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem54;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem55;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem56;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem57;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem58;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem59;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem60;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem61;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem62;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem63;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem64;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem65;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem66;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem67;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem68;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem69;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem70;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem71;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem72;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem73;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem74;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem75;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem76;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem77;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem78;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem79;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem80;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem81;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem82;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem83;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem84;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem85;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem86;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem87;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem89;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator16;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator17;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator18;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator19;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator20;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator21;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator22;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator23;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator24;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator26;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator27;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator28;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator29;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator30;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator31;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator32;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator33;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator34;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator35;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator36;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator37;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator38;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator39;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator40;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator41;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator42;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator43;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator44;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator45;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator46;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator47;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator48;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator49;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator50;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolStripMenuItem tritoneSubstituteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tritoneSubstitutionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tritoneSustituteSecondaryDominantToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem typeToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton undo_toolStripButton3;
        private System.Windows.Forms.ToolStripMenuItem undo_toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem undo_toolStripMenuItem8;
    }
}
