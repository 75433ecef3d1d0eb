using System;
using System.Drawing;
using System.Windows.Forms;

namespace BralaNex.Comm {
    public partial class CommControl : System.Windows.Forms.UserControl {

        void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommControl));
            System.Windows.Forms.TreeNode treeNode113 = new System.Windows.Forms.TreeNode("Waiting");
            System.Windows.Forms.TreeNode treeNode114 = new System.Windows.Forms.TreeNode("Waiting");
            System.Windows.Forms.TreeNode treeNode115 = new System.Windows.Forms.TreeNode("Waiting");
            System.Windows.Forms.TreeNode treeNode116 = new System.Windows.Forms.TreeNode("Waiting");
            System.Windows.Forms.TreeNode treeNode117 = new System.Windows.Forms.TreeNode("Waiting");
            System.Windows.Forms.TreeNode treeNode118 = new System.Windows.Forms.TreeNode("Waiting");
            System.Windows.Forms.TreeNode treeNode119 = new System.Windows.Forms.TreeNode("Waiting");
            System.Windows.Forms.TreeNode treeNode120 = new System.Windows.Forms.TreeNode("Waiting");
            System.Windows.Forms.TreeNode treeNode177 = new System.Windows.Forms.TreeNode("0");
            System.Windows.Forms.TreeNode treeNode178 = new System.Windows.Forms.TreeNode("1");
            System.Windows.Forms.TreeNode treeNode179 = new System.Windows.Forms.TreeNode("2");
            System.Windows.Forms.TreeNode treeNode180 = new System.Windows.Forms.TreeNode("3");
            System.Windows.Forms.TreeNode treeNode181 = new System.Windows.Forms.TreeNode("4");
            System.Windows.Forms.TreeNode treeNode182 = new System.Windows.Forms.TreeNode("5");
            System.Windows.Forms.TreeNode treeNode183 = new System.Windows.Forms.TreeNode("6");
            System.Windows.Forms.TreeNode treeNode184 = new System.Windows.Forms.TreeNode("7");
            System.Windows.Forms.TreeNode treeNode185 = new System.Windows.Forms.TreeNode("0~7", 8, 8, new System.Windows.Forms.TreeNode[] {
                treeNode177,
                treeNode178,
                treeNode179,
                treeNode180,
                treeNode181,
                treeNode182,
                treeNode183,
                treeNode184});
            System.Windows.Forms.TreeNode treeNode186 = new System.Windows.Forms.TreeNode("8");
            System.Windows.Forms.TreeNode treeNode187 = new System.Windows.Forms.TreeNode("9");
            System.Windows.Forms.TreeNode treeNode188 = new System.Windows.Forms.TreeNode("10");
            System.Windows.Forms.TreeNode treeNode189 = new System.Windows.Forms.TreeNode("11");
            System.Windows.Forms.TreeNode treeNode190 = new System.Windows.Forms.TreeNode("12");
            System.Windows.Forms.TreeNode treeNode191 = new System.Windows.Forms.TreeNode("13");
            System.Windows.Forms.TreeNode treeNode192 = new System.Windows.Forms.TreeNode("14");
            System.Windows.Forms.TreeNode treeNode193 = new System.Windows.Forms.TreeNode("15");
            System.Windows.Forms.TreeNode treeNode194 = new System.Windows.Forms.TreeNode("8~15", 8, 8, new System.Windows.Forms.TreeNode[] {
                treeNode186,
                treeNode187,
                treeNode188,
                treeNode189,
                treeNode190,
                treeNode191,
                treeNode192,
                treeNode193});
            System.Windows.Forms.TreeNode treeNode195 = new System.Windows.Forms.TreeNode("16");
            System.Windows.Forms.TreeNode treeNode196 = new System.Windows.Forms.TreeNode("17");
            System.Windows.Forms.TreeNode treeNode197 = new System.Windows.Forms.TreeNode("18");
            System.Windows.Forms.TreeNode treeNode198 = new System.Windows.Forms.TreeNode("19");
            System.Windows.Forms.TreeNode treeNode199 = new System.Windows.Forms.TreeNode("20");
            System.Windows.Forms.TreeNode treeNode200 = new System.Windows.Forms.TreeNode("21");
            System.Windows.Forms.TreeNode treeNode201 = new System.Windows.Forms.TreeNode("22");
            System.Windows.Forms.TreeNode treeNode202 = new System.Windows.Forms.TreeNode("23");
            System.Windows.Forms.TreeNode treeNode203 = new System.Windows.Forms.TreeNode("16~23", 8, 8, new System.Windows.Forms.TreeNode[] {
                treeNode195,
                treeNode196,
                treeNode197,
                treeNode198,
                treeNode199,
                treeNode200,
                treeNode201,
                treeNode202});
            System.Windows.Forms.TreeNode treeNode204 = new System.Windows.Forms.TreeNode("24");
            System.Windows.Forms.TreeNode treeNode205 = new System.Windows.Forms.TreeNode("25");
            System.Windows.Forms.TreeNode treeNode206 = new System.Windows.Forms.TreeNode("26");
            System.Windows.Forms.TreeNode treeNode207 = new System.Windows.Forms.TreeNode("27");
            System.Windows.Forms.TreeNode treeNode208 = new System.Windows.Forms.TreeNode("28");
            System.Windows.Forms.TreeNode treeNode209 = new System.Windows.Forms.TreeNode("29");
            System.Windows.Forms.TreeNode treeNode210 = new System.Windows.Forms.TreeNode("30");
            System.Windows.Forms.TreeNode treeNode211 = new System.Windows.Forms.TreeNode("31");
            System.Windows.Forms.TreeNode treeNode212 = new System.Windows.Forms.TreeNode("24~31", 8, 8, new System.Windows.Forms.TreeNode[] {
                treeNode204,
                treeNode205,
                treeNode206,
                treeNode207,
                treeNode208,
                treeNode209,
                treeNode210,
                treeNode211});
            System.Windows.Forms.TreeNode treeNode213 = new System.Windows.Forms.TreeNode("32");
            System.Windows.Forms.TreeNode treeNode214 = new System.Windows.Forms.TreeNode("33");
            System.Windows.Forms.TreeNode treeNode215 = new System.Windows.Forms.TreeNode("34");
            System.Windows.Forms.TreeNode treeNode216 = new System.Windows.Forms.TreeNode("35");
            System.Windows.Forms.TreeNode treeNode217 = new System.Windows.Forms.TreeNode("36");
            System.Windows.Forms.TreeNode treeNode218 = new System.Windows.Forms.TreeNode("37");
            System.Windows.Forms.TreeNode treeNode219 = new System.Windows.Forms.TreeNode("38");
            System.Windows.Forms.TreeNode treeNode220 = new System.Windows.Forms.TreeNode("39");
            System.Windows.Forms.TreeNode treeNode221 = new System.Windows.Forms.TreeNode("32~39", new System.Windows.Forms.TreeNode[] {
                treeNode213,
                treeNode214,
                treeNode215,
                treeNode216,
                treeNode217,
                treeNode218,
                treeNode219,
                treeNode220});
            System.Windows.Forms.TreeNode treeNode222 = new System.Windows.Forms.TreeNode("40");
            System.Windows.Forms.TreeNode treeNode223 = new System.Windows.Forms.TreeNode("41");
            System.Windows.Forms.TreeNode treeNode224 = new System.Windows.Forms.TreeNode("42");
            System.Windows.Forms.TreeNode treeNode225 = new System.Windows.Forms.TreeNode("43");
            System.Windows.Forms.TreeNode treeNode226 = new System.Windows.Forms.TreeNode("44");
            System.Windows.Forms.TreeNode treeNode227 = new System.Windows.Forms.TreeNode("45");
            System.Windows.Forms.TreeNode treeNode228 = new System.Windows.Forms.TreeNode("46");
            System.Windows.Forms.TreeNode treeNode229 = new System.Windows.Forms.TreeNode("47");
            System.Windows.Forms.TreeNode treeNode230 = new System.Windows.Forms.TreeNode("40~47", new System.Windows.Forms.TreeNode[] {
                treeNode222,
                treeNode223,
                treeNode224,
                treeNode225,
                treeNode226,
                treeNode227,
                treeNode228,
                treeNode229});
            System.Windows.Forms.TreeNode treeNode231 = new System.Windows.Forms.TreeNode("48");
            System.Windows.Forms.TreeNode treeNode232 = new System.Windows.Forms.TreeNode("49");
            System.Windows.Forms.TreeNode treeNode233 = new System.Windows.Forms.TreeNode("50");
            System.Windows.Forms.TreeNode treeNode234 = new System.Windows.Forms.TreeNode("51");
            System.Windows.Forms.TreeNode treeNode235 = new System.Windows.Forms.TreeNode("52");
            System.Windows.Forms.TreeNode treeNode236 = new System.Windows.Forms.TreeNode("53");
            System.Windows.Forms.TreeNode treeNode237 = new System.Windows.Forms.TreeNode("54");
            System.Windows.Forms.TreeNode treeNode238 = new System.Windows.Forms.TreeNode("55");
            System.Windows.Forms.TreeNode treeNode239 = new System.Windows.Forms.TreeNode("48~55", new System.Windows.Forms.TreeNode[] {
                treeNode231,
                treeNode232,
                treeNode233,
                treeNode234,
                treeNode235,
                treeNode236,
                treeNode237,
                treeNode238});
            System.Windows.Forms.TreeNode treeNode240 = new System.Windows.Forms.TreeNode("56");
            System.Windows.Forms.TreeNode treeNode241 = new System.Windows.Forms.TreeNode("57");
            System.Windows.Forms.TreeNode treeNode242 = new System.Windows.Forms.TreeNode("58");
            System.Windows.Forms.TreeNode treeNode243 = new System.Windows.Forms.TreeNode("59");
            System.Windows.Forms.TreeNode treeNode244 = new System.Windows.Forms.TreeNode("60");
            System.Windows.Forms.TreeNode treeNode245 = new System.Windows.Forms.TreeNode("61");
            System.Windows.Forms.TreeNode treeNode246 = new System.Windows.Forms.TreeNode("62");
            System.Windows.Forms.TreeNode treeNode247 = new System.Windows.Forms.TreeNode("63");
            System.Windows.Forms.TreeNode treeNode248 = new System.Windows.Forms.TreeNode("56~63", new System.Windows.Forms.TreeNode[] {
                treeNode240,
                treeNode241,
                treeNode242,
                treeNode243,
                treeNode244,
                treeNode245,
                treeNode246,
                treeNode247});
            System.Windows.Forms.TreeNode treeNode249 = new System.Windows.Forms.TreeNode("0");
            System.Windows.Forms.TreeNode treeNode250 = new System.Windows.Forms.TreeNode("1");
            System.Windows.Forms.TreeNode treeNode251 = new System.Windows.Forms.TreeNode("2");
            System.Windows.Forms.TreeNode treeNode252 = new System.Windows.Forms.TreeNode("3");
            System.Windows.Forms.TreeNode treeNode253 = new System.Windows.Forms.TreeNode("4");
            System.Windows.Forms.TreeNode treeNode254 = new System.Windows.Forms.TreeNode("5");
            System.Windows.Forms.TreeNode treeNode255 = new System.Windows.Forms.TreeNode("6");
            System.Windows.Forms.TreeNode treeNode256 = new System.Windows.Forms.TreeNode("7");
            System.Windows.Forms.TreeNode treeNode257 = new System.Windows.Forms.TreeNode("0~7", 9, 9, new System.Windows.Forms.TreeNode[] {
                treeNode249,
                treeNode250,
                treeNode251,
                treeNode252,
                treeNode253,
                treeNode254,
                treeNode255,
                treeNode256});
            System.Windows.Forms.TreeNode treeNode258 = new System.Windows.Forms.TreeNode("8");
            System.Windows.Forms.TreeNode treeNode259 = new System.Windows.Forms.TreeNode("9");
            System.Windows.Forms.TreeNode treeNode260 = new System.Windows.Forms.TreeNode("10");
            System.Windows.Forms.TreeNode treeNode261 = new System.Windows.Forms.TreeNode("11");
            System.Windows.Forms.TreeNode treeNode262 = new System.Windows.Forms.TreeNode("12");
            System.Windows.Forms.TreeNode treeNode263 = new System.Windows.Forms.TreeNode("13");
            System.Windows.Forms.TreeNode treeNode264 = new System.Windows.Forms.TreeNode("14");
            System.Windows.Forms.TreeNode treeNode265 = new System.Windows.Forms.TreeNode("15");
            System.Windows.Forms.TreeNode treeNode266 = new System.Windows.Forms.TreeNode("8~15", 9, 9, new System.Windows.Forms.TreeNode[] {
                treeNode258,
                treeNode259,
                treeNode260,
                treeNode261,
                treeNode262,
                treeNode263,
                treeNode264,
                treeNode265});
            System.Windows.Forms.TreeNode treeNode267 = new System.Windows.Forms.TreeNode("16");
            System.Windows.Forms.TreeNode treeNode268 = new System.Windows.Forms.TreeNode("17");
            System.Windows.Forms.TreeNode treeNode269 = new System.Windows.Forms.TreeNode("18");
            System.Windows.Forms.TreeNode treeNode270 = new System.Windows.Forms.TreeNode("19");
            System.Windows.Forms.TreeNode treeNode271 = new System.Windows.Forms.TreeNode("20");
            System.Windows.Forms.TreeNode treeNode272 = new System.Windows.Forms.TreeNode("21");
            System.Windows.Forms.TreeNode treeNode273 = new System.Windows.Forms.TreeNode("22");
            System.Windows.Forms.TreeNode treeNode274 = new System.Windows.Forms.TreeNode("23");
            System.Windows.Forms.TreeNode treeNode275 = new System.Windows.Forms.TreeNode("16~23", 9, 9, new System.Windows.Forms.TreeNode[] {
                treeNode267,
                treeNode268,
                treeNode269,
                treeNode270,
                treeNode271,
                treeNode272,
                treeNode273,
                treeNode274});
            System.Windows.Forms.TreeNode treeNode276 = new System.Windows.Forms.TreeNode("24");
            System.Windows.Forms.TreeNode treeNode277 = new System.Windows.Forms.TreeNode("25");
            System.Windows.Forms.TreeNode treeNode278 = new System.Windows.Forms.TreeNode("26");
            System.Windows.Forms.TreeNode treeNode279 = new System.Windows.Forms.TreeNode("27");
            System.Windows.Forms.TreeNode treeNode280 = new System.Windows.Forms.TreeNode("28");
            System.Windows.Forms.TreeNode treeNode281 = new System.Windows.Forms.TreeNode("29");
            System.Windows.Forms.TreeNode treeNode282 = new System.Windows.Forms.TreeNode("30");
            System.Windows.Forms.TreeNode treeNode283 = new System.Windows.Forms.TreeNode("31");
            System.Windows.Forms.TreeNode treeNode284 = new System.Windows.Forms.TreeNode("24~31", 9, 9, new System.Windows.Forms.TreeNode[] {
                treeNode276,
                treeNode277,
                treeNode278,
                treeNode279,
                treeNode280,
                treeNode281,
                treeNode282,
                treeNode283});
            System.Windows.Forms.TreeNode treeNode285 = new System.Windows.Forms.TreeNode("32");
            System.Windows.Forms.TreeNode treeNode286 = new System.Windows.Forms.TreeNode("33");
            System.Windows.Forms.TreeNode treeNode287 = new System.Windows.Forms.TreeNode("34");
            System.Windows.Forms.TreeNode treeNode288 = new System.Windows.Forms.TreeNode("35");
            System.Windows.Forms.TreeNode treeNode289 = new System.Windows.Forms.TreeNode("36");
            System.Windows.Forms.TreeNode treeNode290 = new System.Windows.Forms.TreeNode("37");
            System.Windows.Forms.TreeNode treeNode291 = new System.Windows.Forms.TreeNode("38");
            System.Windows.Forms.TreeNode treeNode292 = new System.Windows.Forms.TreeNode("39");
            System.Windows.Forms.TreeNode treeNode293 = new System.Windows.Forms.TreeNode("32~39", new System.Windows.Forms.TreeNode[] {
                treeNode285,
                treeNode286,
                treeNode287,
                treeNode288,
                treeNode289,
                treeNode290,
                treeNode291,
                treeNode292});
            System.Windows.Forms.TreeNode treeNode294 = new System.Windows.Forms.TreeNode("40");
            System.Windows.Forms.TreeNode treeNode295 = new System.Windows.Forms.TreeNode("41");
            System.Windows.Forms.TreeNode treeNode296 = new System.Windows.Forms.TreeNode("42");
            System.Windows.Forms.TreeNode treeNode297 = new System.Windows.Forms.TreeNode("43");
            System.Windows.Forms.TreeNode treeNode298 = new System.Windows.Forms.TreeNode("44");
            System.Windows.Forms.TreeNode treeNode299 = new System.Windows.Forms.TreeNode("45");
            System.Windows.Forms.TreeNode treeNode300 = new System.Windows.Forms.TreeNode("46");
            System.Windows.Forms.TreeNode treeNode301 = new System.Windows.Forms.TreeNode("47");
            System.Windows.Forms.TreeNode treeNode302 = new System.Windows.Forms.TreeNode("40~47", new System.Windows.Forms.TreeNode[] {
                treeNode294,
                treeNode295,
                treeNode296,
                treeNode297,
                treeNode298,
                treeNode299,
                treeNode300,
                treeNode301});
            System.Windows.Forms.TreeNode treeNode303 = new System.Windows.Forms.TreeNode("48");
            System.Windows.Forms.TreeNode treeNode304 = new System.Windows.Forms.TreeNode("49");
            System.Windows.Forms.TreeNode treeNode305 = new System.Windows.Forms.TreeNode("50");
            System.Windows.Forms.TreeNode treeNode306 = new System.Windows.Forms.TreeNode("51");
            System.Windows.Forms.TreeNode treeNode307 = new System.Windows.Forms.TreeNode("52");
            System.Windows.Forms.TreeNode treeNode308 = new System.Windows.Forms.TreeNode("53");
            System.Windows.Forms.TreeNode treeNode309 = new System.Windows.Forms.TreeNode("54");
            System.Windows.Forms.TreeNode treeNode310 = new System.Windows.Forms.TreeNode("55");
            System.Windows.Forms.TreeNode treeNode311 = new System.Windows.Forms.TreeNode("48~55", new System.Windows.Forms.TreeNode[] {
                treeNode303,
                treeNode304,
                treeNode305,
                treeNode306,
                treeNode307,
                treeNode308,
                treeNode309,
                treeNode310});
            System.Windows.Forms.TreeNode treeNode312 = new System.Windows.Forms.TreeNode("56");
            System.Windows.Forms.TreeNode treeNode313 = new System.Windows.Forms.TreeNode("57");
            System.Windows.Forms.TreeNode treeNode314 = new System.Windows.Forms.TreeNode("58");
            System.Windows.Forms.TreeNode treeNode315 = new System.Windows.Forms.TreeNode("59");
            System.Windows.Forms.TreeNode treeNode316 = new System.Windows.Forms.TreeNode("60");
            System.Windows.Forms.TreeNode treeNode317 = new System.Windows.Forms.TreeNode("61");
            System.Windows.Forms.TreeNode treeNode318 = new System.Windows.Forms.TreeNode("62");
            System.Windows.Forms.TreeNode treeNode319 = new System.Windows.Forms.TreeNode("63");
            System.Windows.Forms.TreeNode treeNode320 = new System.Windows.Forms.TreeNode("56~63", new System.Windows.Forms.TreeNode[] {
                treeNode312,
                treeNode313,
                treeNode314,
                treeNode315,
                treeNode316,
                treeNode317,
                treeNode318,
                treeNode319});
            System.Windows.Forms.TreeNode treeNode321 = new System.Windows.Forms.TreeNode("0");
            System.Windows.Forms.TreeNode treeNode322 = new System.Windows.Forms.TreeNode("1");
            System.Windows.Forms.TreeNode treeNode323 = new System.Windows.Forms.TreeNode("2");
            System.Windows.Forms.TreeNode treeNode324 = new System.Windows.Forms.TreeNode("3");
            System.Windows.Forms.TreeNode treeNode325 = new System.Windows.Forms.TreeNode("4");
            System.Windows.Forms.TreeNode treeNode326 = new System.Windows.Forms.TreeNode("5");
            System.Windows.Forms.TreeNode treeNode327 = new System.Windows.Forms.TreeNode("6");
            System.Windows.Forms.TreeNode treeNode328 = new System.Windows.Forms.TreeNode("7");
            System.Windows.Forms.TreeNode treeNode329 = new System.Windows.Forms.TreeNode("As float", new System.Windows.Forms.TreeNode[] {
                treeNode321,
                treeNode322,
                treeNode323,
                treeNode324,
                treeNode325,
                treeNode326,
                treeNode327,
                treeNode328});
            System.Windows.Forms.TreeNode treeNode330 = new System.Windows.Forms.TreeNode("0");
            System.Windows.Forms.TreeNode treeNode331 = new System.Windows.Forms.TreeNode("1");
            System.Windows.Forms.TreeNode treeNode332 = new System.Windows.Forms.TreeNode("2");
            System.Windows.Forms.TreeNode treeNode333 = new System.Windows.Forms.TreeNode("3");
            System.Windows.Forms.TreeNode treeNode334 = new System.Windows.Forms.TreeNode("4");
            System.Windows.Forms.TreeNode treeNode335 = new System.Windows.Forms.TreeNode("5");
            System.Windows.Forms.TreeNode treeNode336 = new System.Windows.Forms.TreeNode("6");
            System.Windows.Forms.TreeNode treeNode337 = new System.Windows.Forms.TreeNode("7");
            System.Windows.Forms.TreeNode treeNode338 = new System.Windows.Forms.TreeNode("As Hex", new System.Windows.Forms.TreeNode[] {
                treeNode330,
                treeNode331,
                treeNode332,
                treeNode333,
                treeNode334,
                treeNode335,
                treeNode336,
                treeNode337});
            System.Windows.Forms.TreeNode treeNode339 = new System.Windows.Forms.TreeNode("0");
            System.Windows.Forms.TreeNode treeNode340 = new System.Windows.Forms.TreeNode("1");
            System.Windows.Forms.TreeNode treeNode341 = new System.Windows.Forms.TreeNode("2");
            System.Windows.Forms.TreeNode treeNode342 = new System.Windows.Forms.TreeNode("3");
            System.Windows.Forms.TreeNode treeNode343 = new System.Windows.Forms.TreeNode("4");
            System.Windows.Forms.TreeNode treeNode344 = new System.Windows.Forms.TreeNode("5");
            System.Windows.Forms.TreeNode treeNode345 = new System.Windows.Forms.TreeNode("6");
            System.Windows.Forms.TreeNode treeNode346 = new System.Windows.Forms.TreeNode("7");
            System.Windows.Forms.TreeNode treeNode347 = new System.Windows.Forms.TreeNode("As U32", new System.Windows.Forms.TreeNode[] {
                treeNode339,
                treeNode340,
                treeNode341,
                treeNode342,
                treeNode343,
                treeNode344,
                treeNode345,
                treeNode346});
            System.Windows.Forms.TreeNode treeNode348 = new System.Windows.Forms.TreeNode("0");
            System.Windows.Forms.TreeNode treeNode349 = new System.Windows.Forms.TreeNode("1");
            System.Windows.Forms.TreeNode treeNode350 = new System.Windows.Forms.TreeNode("2");
            System.Windows.Forms.TreeNode treeNode351 = new System.Windows.Forms.TreeNode("3");
            System.Windows.Forms.TreeNode treeNode352 = new System.Windows.Forms.TreeNode("4");
            System.Windows.Forms.TreeNode treeNode353 = new System.Windows.Forms.TreeNode("5");
            System.Windows.Forms.TreeNode treeNode354 = new System.Windows.Forms.TreeNode("6");
            System.Windows.Forms.TreeNode treeNode355 = new System.Windows.Forms.TreeNode("7");
            System.Windows.Forms.TreeNode treeNode356 = new System.Windows.Forms.TreeNode("As S32", new System.Windows.Forms.TreeNode[] {
                treeNode348,
                treeNode349,
                treeNode350,
                treeNode351,
                treeNode352,
                treeNode353,
                treeNode354,
                treeNode355});
            this.pnlParameter = new System.Windows.Forms.Panel();
            this.tabComm = new System.Windows.Forms.TabControl();
            this.tabDDC = new System.Windows.Forms.TabPage();
            this.cmsSystem = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiAboutSystemParameter = new System.Windows.Forms.ToolStripMenuItem();
            this.lblExpansion = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.lblLicnesekey = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.lblSecurity = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.lblDDCTempBf = new System.Windows.Forms.Label();
            this.lblDDCRunIndex = new System.Windows.Forms.Label();
            this.lblDDCModDateTime = new System.Windows.Forms.Label();
            this.lblDDCLen = new System.Windows.Forms.Label();
            this.lblDDCVer = new System.Windows.Forms.Label();
            this.lblPC = new System.Windows.Forms.Label();
            this.lblPS = new System.Windows.Forms.Label();
            this.lblFirmware = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblLocalTime = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblFM = new System.Windows.Forms.Label();
            this.tabIO = new System.Windows.Forms.TabPage();
            this.trvIO = new System.Windows.Forms.TreeView();
            this.cmsIO = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiAboutIO = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnSetIO = new System.Windows.Forms.Button();
            this.tabRegister = new System.Windows.Forms.TabPage();
            this.cmbRegStart = new System.Windows.Forms.ComboBox();
            this.pnlRegisterMode = new System.Windows.Forms.Panel();
            this.rdbD2 = new System.Windows.Forms.RadioButton();
            this.rdbD1 = new System.Windows.Forms.RadioButton();
            this.rdbHEX = new System.Windows.Forms.RadioButton();
            this.rdbS16 = new System.Windows.Forms.RadioButton();
            this.rdbU16 = new System.Windows.Forms.RadioButton();
            this.trvRegister = new System.Windows.Forms.TreeView();
            this.cmsRegister = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tmsiAboutRegister = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlRegister = new System.Windows.Forms.Panel();
            this.cmbRegister = new System.Windows.Forms.ComboBox();
            this.lblRegister = new System.Windows.Forms.Label();
            this.numRegister = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.tabCoil = new System.Windows.Forms.TabPage();
            this.cmbCoilStart = new System.Windows.Forms.ComboBox();
            this.trvCoil = new System.Windows.Forms.TreeView();
            this.cmsCoil = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiAboutCoil = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label10 = new System.Windows.Forms.Label();
            this.rdbCoilOct = new System.Windows.Forms.RadioButton();
            this.rdbCoilHex = new System.Windows.Forms.RadioButton();
            this.lblCoilU16 = new System.Windows.Forms.Label();
            this.numCoilU16 = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.tabBranch = new System.Windows.Forms.TabPage();
            this.trvBranch = new System.Windows.Forms.TreeView();
            this.cmsBranch = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiAboutBranch = new System.Windows.Forms.ToolStripMenuItem();
            this.tabConfig = new System.Windows.Forms.TabPage();
            this.btnRestart = new System.Windows.Forms.Button();
            this.lblMAC = new System.Windows.Forms.TextBox();
            this.lblUniqueID = new System.Windows.Forms.TextBox();
            this.pnlEditMode = new System.Windows.Forms.Panel();
            this.lblMask = new System.Windows.Forms.Label();
            this.txtMask = new System.Windows.Forms.TextBox();
            this.lblGateway = new System.Windows.Forms.Label();
            this.txtgateway = new System.Windows.Forms.TextBox();
            this.numTcpPort = new System.Windows.Forms.NumericUpDown();
            this.lblPort = new System.Windows.Forms.Label();
            this.btnWrite = new System.Windows.Forms.Button();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.txtIP = new System.Windows.Forms.TextBox();
            this.lblIP = new System.Windows.Forms.Label();
            this.chkDHCP = new System.Windows.Forms.CheckBox();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.tsbPlay = new System.Windows.Forms.ToolStripButton();
            this.tsbPause = new System.Windows.Forms.ToolStripButton();
            this.tsbNext = new System.Windows.Forms.ToolStripButton();
            this.tsbFresh = new System.Windows.Forms.ToolStripButton();
            this.tsbClock = new System.Windows.Forms.ToolStripButton();
            this.tsmiAboutCommCtl = new System.Windows.Forms.ToolStripButton();
            this.tscbDDC32e = new System.Windows.Forms.ToolStripComboBox();
            this.tsnAddr = new BralaNex.Gateway.ToolStripNumberControl();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
            this.pnlParameter.SuspendLayout();
            this.tabComm.SuspendLayout();
            this.tabDDC.SuspendLayout();
            this.cmsSystem.SuspendLayout();
            this.tabIO.SuspendLayout();
            this.cmsIO.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabRegister.SuspendLayout();
            this.pnlRegisterMode.SuspendLayout();
            this.cmsRegister.SuspendLayout();
            this.pnlRegister.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numRegister)).BeginInit();
            this.tabCoil.SuspendLayout();
            this.cmsCoil.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCoilU16)).BeginInit();
            this.tabBranch.SuspendLayout();
            this.cmsBranch.SuspendLayout();
            this.tabConfig.SuspendLayout();
            this.pnlEditMode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numTcpPort)).BeginInit();
            this.toolStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlParameter
            // 
            this.pnlParameter.Controls.Add(this.tabComm);
            this.pnlParameter.Controls.Add(this.toolStrip2);
            this.pnlParameter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlParameter.Location = new System.Drawing.Point(0, 0);
            this.pnlParameter.Name = "pnlParameter";
            this.pnlParameter.Size = new System.Drawing.Size(420, 350);
            this.pnlParameter.TabIndex = 2;
            // 
            // tabComm
            // 
            this.tabComm.Controls.Add(this.tabDDC);
            this.tabComm.Controls.Add(this.tabIO);
            this.tabComm.Controls.Add(this.tabRegister);
            this.tabComm.Controls.Add(this.tabCoil);
            this.tabComm.Controls.Add(this.tabBranch);
            this.tabComm.Controls.Add(this.tabConfig);
            this.tabComm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabComm.Location = new System.Drawing.Point(0, 26);
            this.tabComm.Name = "tabComm";
            this.tabComm.SelectedIndex = 0;
            this.tabComm.Size = new System.Drawing.Size(420, 324);
            this.tabComm.TabIndex = 3;
            this.tabComm.SizeChanged += new System.EventHandler(this.tabControl1_SizeChanged);
            // 
            // tabDDC
            // 
            this.tabDDC.ContextMenuStrip = this.cmsSystem;
            this.tabDDC.Controls.Add(this.lblExpansion);
            this.tabDDC.Controls.Add(this.label15);
            this.tabDDC.Controls.Add(this.lblLicnesekey);
            this.tabDDC.Controls.Add(this.label14);
            this.tabDDC.Controls.Add(this.lblSecurity);
            this.tabDDC.Controls.Add(this.label11);
            this.tabDDC.Controls.Add(this.lblDDCTempBf);
            this.tabDDC.Controls.Add(this.lblDDCRunIndex);
            this.tabDDC.Controls.Add(this.lblDDCModDateTime);
            this.tabDDC.Controls.Add(this.lblDDCLen);
            this.tabDDC.Controls.Add(this.lblDDCVer);
            this.tabDDC.Controls.Add(this.lblPC);
            this.tabDDC.Controls.Add(this.lblPS);
            this.tabDDC.Controls.Add(this.lblFirmware);
            this.tabDDC.Controls.Add(this.label8);
            this.tabDDC.Controls.Add(this.label7);
            this.tabDDC.Controls.Add(this.label6);
            this.tabDDC.Controls.Add(this.label5);
            this.tabDDC.Controls.Add(this.label4);
            this.tabDDC.Controls.Add(this.label3);
            this.tabDDC.Controls.Add(this.label2);
            this.tabDDC.Controls.Add(this.lblLocalTime);
            this.tabDDC.Controls.Add(this.label1);
            this.tabDDC.Controls.Add(this.lblFM);
            this.tabDDC.Location = new System.Drawing.Point(4, 22);
            this.tabDDC.Name = "tabDDC";
            this.tabDDC.Padding = new System.Windows.Forms.Padding(3);
            this.tabDDC.Size = new System.Drawing.Size(412, 298);
            this.tabDDC.TabIndex = 0;
            this.tabDDC.Text = "DDC";
            this.tabDDC.UseVisualStyleBackColor = true;
            // 
            // cmsSystem
            // 
            this.cmsSystem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAboutSystemParameter});
            this.cmsSystem.Name = "cmsSystem";
            this.cmsSystem.Size = new System.Drawing.Size(147, 26);
            // 
            // tsmiAboutSystemParameter
            // 
            this.tsmiAboutSystemParameter.Image = ((System.Drawing.Image)(resources.GetObject("tsmiAboutSystemParameter.Image")));
            this.tsmiAboutSystemParameter.Name = "tsmiAboutSystemParameter";
            this.tsmiAboutSystemParameter.Size = new System.Drawing.Size(146, 22);
            this.tsmiAboutSystemParameter.Text = "關於系統變數";
            this.tsmiAboutSystemParameter.Click += new System.EventHandler(this.tsmiAboutSystemParameter_Click);
            // 
            // lblExpansion
            // 
            this.lblExpansion.AutoSize = true;
            this.lblExpansion.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.lblExpansion.Location = new System.Drawing.Point(135, 240);
            this.lblExpansion.Name = "lblExpansion";
            this.lblExpansion.Size = new System.Drawing.Size(36, 12);
            this.lblExpansion.TabIndex = 23;
            this.lblExpansion.Text = "Wait...";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.label15.Location = new System.Drawing.Point(8, 240);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(98, 12);
            this.label15.TabIndex = 22;
            this.label15.Text = "Expansion Function";
            // 
            // lblLicnesekey
            // 
            this.lblLicnesekey.AutoSize = true;
            this.lblLicnesekey.ForeColor = System.Drawing.Color.Navy;
            this.lblLicnesekey.Location = new System.Drawing.Point(135, 214);
            this.lblLicnesekey.Name = "lblLicnesekey";
            this.lblLicnesekey.Size = new System.Drawing.Size(36, 12);
            this.lblLicnesekey.TabIndex = 21;
            this.lblLicnesekey.Text = "Wait...";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.ForeColor = System.Drawing.Color.Navy;
            this.label14.Location = new System.Drawing.Point(8, 214);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(66, 12);
            this.label14.TabIndex = 20;
            this.label14.Text = "Product code";
            // 
            // lblSecurity
            // 
            this.lblSecurity.AutoSize = true;
            this.lblSecurity.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.lblSecurity.Location = new System.Drawing.Point(133, 288);
            this.lblSecurity.Name = "lblSecurity";
            this.lblSecurity.Size = new System.Drawing.Size(36, 12);
            this.lblSecurity.TabIndex = 19;
            this.lblSecurity.Text = "Wait...";
            this.lblSecurity.Visible = false;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.label11.Location = new System.Drawing.Point(6, 288);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(70, 12);
            this.label11.TabIndex = 18;
            this.label11.Text = "DDC Security";
            this.label11.Visible = false;
            // 
            // lblDDCTempBf
            // 
            this.lblDDCTempBf.AutoSize = true;
            this.lblDDCTempBf.ForeColor = System.Drawing.Color.Navy;
            this.lblDDCTempBf.Location = new System.Drawing.Point(135, 162);
            this.lblDDCTempBf.Name = "lblDDCTempBf";
            this.lblDDCTempBf.Size = new System.Drawing.Size(36, 12);
            this.lblDDCTempBf.TabIndex = 17;
            this.lblDDCTempBf.Text = "Wait...";
            // 
            // lblDDCRunIndex
            // 
            this.lblDDCRunIndex.AutoSize = true;
            this.lblDDCRunIndex.ForeColor = System.Drawing.Color.Navy;
            this.lblDDCRunIndex.Location = new System.Drawing.Point(133, 276);
            this.lblDDCRunIndex.Name = "lblDDCRunIndex";
            this.lblDDCRunIndex.Size = new System.Drawing.Size(36, 12);
            this.lblDDCRunIndex.TabIndex = 16;
            this.lblDDCRunIndex.Text = "Wait...";
            this.lblDDCRunIndex.Visible = false;
            // 
            // lblDDCModDateTime
            // 
            this.lblDDCModDateTime.AutoSize = true;
            this.lblDDCModDateTime.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.lblDDCModDateTime.Location = new System.Drawing.Point(135, 136);
            this.lblDDCModDateTime.Name = "lblDDCModDateTime";
            this.lblDDCModDateTime.Size = new System.Drawing.Size(36, 12);
            this.lblDDCModDateTime.TabIndex = 15;
            this.lblDDCModDateTime.Text = "Wait...";
            // 
            // lblDDCLen
            // 
            this.lblDDCLen.AutoSize = true;
            this.lblDDCLen.ForeColor = System.Drawing.Color.Navy;
            this.lblDDCLen.Location = new System.Drawing.Point(135, 110);
            this.lblDDCLen.Name = "lblDDCLen";
            this.lblDDCLen.Size = new System.Drawing.Size(36, 12);
            this.lblDDCLen.TabIndex = 14;
            this.lblDDCLen.Text = "Wait...";
            // 
            // lblDDCVer
            // 
            this.lblDDCVer.AutoSize = true;
            this.lblDDCVer.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.lblDDCVer.Location = new System.Drawing.Point(135, 84);
            this.lblDDCVer.Name = "lblDDCVer";
            this.lblDDCVer.Size = new System.Drawing.Size(36, 12);
            this.lblDDCVer.TabIndex = 13;
            this.lblDDCVer.Text = "Wait...";
            // 
            // lblPC
            // 
            this.lblPC.AutoSize = true;
            this.lblPC.ForeColor = System.Drawing.Color.Navy;
            this.lblPC.Location = new System.Drawing.Point(135, 58);
            this.lblPC.Name = "lblPC";
            this.lblPC.Size = new System.Drawing.Size(36, 12);
            this.lblPC.TabIndex = 12;
            this.lblPC.Text = "Wait...";
            // 
            // lblPS
            // 
            this.lblPS.AutoSize = true;
            this.lblPS.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.lblPS.Location = new System.Drawing.Point(135, 32);
            this.lblPS.Name = "lblPS";
            this.lblPS.Size = new System.Drawing.Size(36, 12);
            this.lblPS.TabIndex = 11;
            this.lblPS.Text = "Wait...";
            // 
            // lblFirmware
            // 
            this.lblFirmware.AutoSize = true;
            this.lblFirmware.ForeColor = System.Drawing.Color.Navy;
            this.lblFirmware.Location = new System.Drawing.Point(135, 6);
            this.lblFirmware.Name = "lblFirmware";
            this.lblFirmware.Size = new System.Drawing.Size(36, 12);
            this.lblFirmware.TabIndex = 10;
            this.lblFirmware.Text = "Wait...";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.label8.Location = new System.Drawing.Point(8, 188);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(58, 12);
            this.label8.TabIndex = 9;
            this.label8.Text = "Local Time";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.Color.Navy;
            this.label7.Location = new System.Drawing.Point(8, 162);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(118, 12);
            this.label7.TabIndex = 8;
            this.label7.Text = "DDC Temporary Buffer";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ForeColor = System.Drawing.Color.Navy;
            this.label6.Location = new System.Drawing.Point(6, 276);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(82, 12);
            this.label6.TabIndex = 7;
            this.label6.Text = "DDC Run Index";
            this.label6.Visible = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.label5.Location = new System.Drawing.Point(8, 136);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(118, 12);
            this.label5.TabIndex = 6;
            this.label5.Text = "DDC Modify Date Time";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.Navy;
            this.label4.Location = new System.Drawing.Point(8, 110);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 5;
            this.label4.Text = "DDC Length";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.Navy;
            this.label3.Location = new System.Drawing.Point(8, 58);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(84, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "Program Change";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.label2.Location = new System.Drawing.Point(8, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(75, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "Program Status";
            // 
            // lblLocalTime
            // 
            this.lblLocalTime.AutoSize = true;
            this.lblLocalTime.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.lblLocalTime.Location = new System.Drawing.Point(135, 188);
            this.lblLocalTime.Name = "lblLocalTime";
            this.lblLocalTime.Size = new System.Drawing.Size(36, 12);
            this.lblLocalTime.TabIndex = 2;
            this.lblLocalTime.Text = "Wait...";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.label1.Location = new System.Drawing.Point(8, 84);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "DDC Version";
            // 
            // lblFM
            // 
            this.lblFM.AutoSize = true;
            this.lblFM.ForeColor = System.Drawing.Color.Navy;
            this.lblFM.Location = new System.Drawing.Point(8, 6);
            this.lblFM.Name = "lblFM";
            this.lblFM.Size = new System.Drawing.Size(88, 12);
            this.lblFM.TabIndex = 0;
            this.lblFM.Text = "Firmware Version";
            // 
            // tabIO
            // 
            this.tabIO.Controls.Add(this.trvIO);
            this.tabIO.Controls.Add(this.panel2);
            this.tabIO.Location = new System.Drawing.Point(4, 22);
            this.tabIO.Name = "tabIO";
            this.tabIO.Padding = new System.Windows.Forms.Padding(3);
            this.tabIO.Size = new System.Drawing.Size(412, 298);
            this.tabIO.TabIndex = 1;
            this.tabIO.Text = "IO";
            this.tabIO.UseVisualStyleBackColor = true;
            // 
            // trvIO
            // 
            this.trvIO.ContextMenuStrip = this.cmsIO;
            this.trvIO.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trvIO.ImageIndex = 7;
            this.trvIO.ImageList = this.imageList1;
            this.trvIO.Location = new System.Drawing.Point(3, 3);
            this.trvIO.Name = "trvIO";
            treeNode113.ForeColor = System.Drawing.Color.Navy;
            treeNode113.Name = "Node0";
            treeNode113.Text = "Waiting";
            treeNode114.ForeColor = System.Drawing.Color.Green;
            treeNode114.Name = "Node1";
            treeNode114.Text = "Waiting";
            treeNode115.ForeColor = System.Drawing.Color.Navy;
            treeNode115.Name = "Node2";
            treeNode115.Text = "Waiting";
            treeNode116.ForeColor = System.Drawing.Color.Green;
            treeNode116.Name = "Node3";
            treeNode116.Text = "Waiting";
            treeNode117.ForeColor = System.Drawing.Color.Navy;
            treeNode117.Name = "Node4";
            treeNode117.Text = "Waiting";
            treeNode118.ForeColor = System.Drawing.Color.Green;
            treeNode118.Name = "Node1";
            treeNode118.Text = "Waiting";
            treeNode119.Name = "Navy";
            treeNode119.Text = "Waiting";
            treeNode120.ForeColor = System.Drawing.Color.Green;
            treeNode120.Name = "Node3";
            treeNode120.Text = "Waiting";
            this.trvIO.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode113,
            treeNode114,
            treeNode115,
            treeNode116,
            treeNode117,
            treeNode118,
            treeNode119,
            treeNode120});
            this.trvIO.SelectedImageIndex = 7;
            this.trvIO.Size = new System.Drawing.Size(406, 262);
            this.trvIO.TabIndex = 2;
            this.trvIO.DoubleClick += new System.EventHandler(this.trvIO_DoubleClick);
            // 
            // cmsIO
            // 
            this.cmsIO.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAboutIO});
            this.cmsIO.Name = "cmsSystem";
            this.cmsIO.Size = new System.Drawing.Size(147, 26);
            // 
            // tsmiAboutIO
            // 
            this.tsmiAboutIO.Image = ((System.Drawing.Image)(resources.GetObject("tsmiAboutIO.Image")));
            this.tsmiAboutIO.Name = "tsmiAboutIO";
            this.tsmiAboutIO.Size = new System.Drawing.Size(146, 22);
            this.tsmiAboutIO.Text = "關於輸入輸出";
            this.tsmiAboutIO.Click += new System.EventHandler(this.tsmiAboutIO_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "R.bmp");
            this.imageList1.Images.SetKeyName(1, "C.bmp");
            this.imageList1.Images.SetKeyName(2, "B.bmp");
            this.imageList1.Images.SetKeyName(3, "I.bmp");
            this.imageList1.Images.SetKeyName(4, "O.bmp");
            this.imageList1.Images.SetKeyName(5, "A.bmp");
            this.imageList1.Images.SetKeyName(6, "D.bmp");
            this.imageList1.Images.SetKeyName(7, "N.bmp");
            this.imageList1.Images.SetKeyName(8, "R0.bmp");
            this.imageList1.Images.SetKeyName(9, "C0.bmp");
            this.imageList1.Images.SetKeyName(10, "HZ.bmp");
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnSetIO);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(3, 265);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(406, 30);
            this.panel2.TabIndex = 5;
            // 
            // btnSetIO
            // 
            this.btnSetIO.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnSetIO.Location = new System.Drawing.Point(0, 0);
            this.btnSetIO.Name = "btnSetIO";
            this.btnSetIO.Size = new System.Drawing.Size(406, 30);
            this.btnSetIO.TabIndex = 0;
            this.btnSetIO.Text = "Set IO";
            this.btnSetIO.UseVisualStyleBackColor = true;
            this.btnSetIO.Click += new System.EventHandler(this.SetIO_Click);
            // 
            // tabRegister
            // 
            this.tabRegister.Controls.Add(this.cmbRegStart);
            this.tabRegister.Controls.Add(this.pnlRegisterMode);
            this.tabRegister.Controls.Add(this.trvRegister);
            this.tabRegister.Controls.Add(this.pnlRegister);
            this.tabRegister.Location = new System.Drawing.Point(4, 22);
            this.tabRegister.Name = "tabRegister";
            this.tabRegister.Size = new System.Drawing.Size(412, 298);
            this.tabRegister.TabIndex = 2;
            this.tabRegister.Text = "Register";
            this.tabRegister.UseVisualStyleBackColor = true;
            // 
            // cmbRegStart
            // 
            this.cmbRegStart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRegStart.FormattingEnabled = true;
            this.cmbRegStart.Location = new System.Drawing.Point(210, 2);
            this.cmbRegStart.Name = "cmbRegStart";
            this.cmbRegStart.Size = new System.Drawing.Size(80, 20);
            this.cmbRegStart.TabIndex = 6;
            this.cmbRegStart.Visible = false;
            this.cmbRegStart.SelectedIndexChanged += new System.EventHandler(this.cmbRegStart_SelectedIndexChanged);
            // 
            // pnlRegisterMode
            // 
            this.pnlRegisterMode.Controls.Add(this.rdbD2);
            this.pnlRegisterMode.Controls.Add(this.rdbD1);
            this.pnlRegisterMode.Controls.Add(this.rdbHEX);
            this.pnlRegisterMode.Controls.Add(this.rdbS16);
            this.pnlRegisterMode.Controls.Add(this.rdbU16);
            this.pnlRegisterMode.Location = new System.Drawing.Point(231, 29);
            this.pnlRegisterMode.Name = "pnlRegisterMode";
            this.pnlRegisterMode.Size = new System.Drawing.Size(46, 113);
            this.pnlRegisterMode.TabIndex = 5;
            // 
            // rdbD2
            // 
            this.rdbD2.AutoSize = true;
            this.rdbD2.Location = new System.Drawing.Point(7, 69);
            this.rdbD2.Name = "rdbD2";
            this.rdbD2.Size = new System.Drawing.Size(35, 16);
            this.rdbD2.TabIndex = 4;
            this.rdbD2.Text = "d2";
            this.rdbD2.UseVisualStyleBackColor = true;
            // 
            // rdbD1
            // 
            this.rdbD1.AutoSize = true;
            this.rdbD1.Location = new System.Drawing.Point(7, 47);
            this.rdbD1.Name = "rdbD1";
            this.rdbD1.Size = new System.Drawing.Size(35, 16);
            this.rdbD1.TabIndex = 3;
            this.rdbD1.Text = "d1";
            this.rdbD1.UseVisualStyleBackColor = true;
            // 
            // rdbHEX
            // 
            this.rdbHEX.AutoSize = true;
            this.rdbHEX.Location = new System.Drawing.Point(7, 91);
            this.rdbHEX.Name = "rdbHEX";
            this.rdbHEX.Size = new System.Drawing.Size(42, 16);
            this.rdbHEX.TabIndex = 2;
            this.rdbHEX.Text = "Hex";
            this.rdbHEX.UseVisualStyleBackColor = true;
            // 
            // rdbS16
            // 
            this.rdbS16.AutoSize = true;
            this.rdbS16.Location = new System.Drawing.Point(7, 25);
            this.rdbS16.Name = "rdbS16";
            this.rdbS16.Size = new System.Drawing.Size(39, 16);
            this.rdbS16.TabIndex = 1;
            this.rdbS16.Text = "s16";
            this.rdbS16.UseVisualStyleBackColor = true;
            // 
            // rdbU16
            // 
            this.rdbU16.AutoSize = true;
            this.rdbU16.Checked = true;
            this.rdbU16.Location = new System.Drawing.Point(7, 3);
            this.rdbU16.Name = "rdbU16";
            this.rdbU16.Size = new System.Drawing.Size(41, 16);
            this.rdbU16.TabIndex = 0;
            this.rdbU16.TabStop = true;
            this.rdbU16.Text = "u16";
            this.rdbU16.UseVisualStyleBackColor = true;
            // 
            // trvRegister
            // 
            this.trvRegister.ContextMenuStrip = this.cmsRegister;
            this.trvRegister.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trvRegister.ImageIndex = 0;
            this.trvRegister.ImageList = this.imageList1;
            this.trvRegister.Location = new System.Drawing.Point(0, 0);
            this.trvRegister.Name = "trvRegister";
            treeNode177.Name = "Node5";
            treeNode177.Text = "0";
            treeNode178.Name = "Node6";
            treeNode178.Text = "1";
            treeNode179.Name = "Node7";
            treeNode179.Text = "2";
            treeNode180.Name = "Node8";
            treeNode180.Text = "3";
            treeNode181.Name = "Node4";
            treeNode181.Text = "4";
            treeNode182.Name = "Node9";
            treeNode182.Text = "5";
            treeNode183.Name = "Node10";
            treeNode183.Text = "6";
            treeNode184.Name = "Node11";
            treeNode184.Text = "7";
            treeNode185.ForeColor = System.Drawing.Color.DarkSlateGray;
            treeNode185.ImageIndex = 8;
            treeNode185.Name = "Node0";
            treeNode185.SelectedImageIndex = 8;
            treeNode185.Text = "0~7";
            treeNode186.Name = "Node12";
            treeNode186.Text = "8";
            treeNode187.Name = "Node13";
            treeNode187.Text = "9";
            treeNode188.Name = "Node14";
            treeNode188.Text = "10";
            treeNode189.Name = "Node15";
            treeNode189.Text = "11";
            treeNode190.Name = "Node16";
            treeNode190.Text = "12";
            treeNode191.Name = "Node17";
            treeNode191.Text = "13";
            treeNode192.Name = "Node18";
            treeNode192.Text = "14";
            treeNode193.Name = "Node19";
            treeNode193.Text = "15";
            treeNode194.ForeColor = System.Drawing.Color.Navy;
            treeNode194.ImageIndex = 8;
            treeNode194.Name = "Node1";
            treeNode194.SelectedImageIndex = 8;
            treeNode194.Text = "8~15";
            treeNode195.Name = "Node20";
            treeNode195.Text = "16";
            treeNode196.Name = "Node21";
            treeNode196.Text = "17";
            treeNode197.Name = "Node22";
            treeNode197.Text = "18";
            treeNode198.Name = "Node23";
            treeNode198.Text = "19";
            treeNode199.Name = "Node24";
            treeNode199.Text = "20";
            treeNode200.Name = "Node25";
            treeNode200.Text = "21";
            treeNode201.Name = "Node26";
            treeNode201.Text = "22";
            treeNode202.Name = "Node27";
            treeNode202.Text = "23";
            treeNode203.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            treeNode203.ImageIndex = 8;
            treeNode203.Name = "Node2";
            treeNode203.SelectedImageIndex = 8;
            treeNode203.Text = "16~23";
            treeNode204.Name = "Node28";
            treeNode204.Text = "24";
            treeNode205.Name = "Node29";
            treeNode205.Text = "25";
            treeNode206.Name = "Node30";
            treeNode206.Text = "26";
            treeNode207.Name = "Node31";
            treeNode207.Text = "27";
            treeNode208.Name = "Node32";
            treeNode208.Text = "28";
            treeNode209.Name = "Node33";
            treeNode209.Text = "29";
            treeNode210.Name = "Node34";
            treeNode210.Text = "30";
            treeNode211.Name = "Node35";
            treeNode211.Text = "31";
            treeNode212.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            treeNode212.ImageIndex = 8;
            treeNode212.Name = "Node3";
            treeNode212.SelectedImageIndex = 8;
            treeNode212.Text = "24~31";
            treeNode213.Name = "Node4";
            treeNode213.Text = "32";
            treeNode214.Name = "Node5";
            treeNode214.Text = "33";
            treeNode215.Name = "Node6";
            treeNode215.Text = "34";
            treeNode216.Name = "Node7";
            treeNode216.Text = "35";
            treeNode217.Name = "Node8";
            treeNode217.Text = "36";
            treeNode218.Name = "Node9";
            treeNode218.Text = "37";
            treeNode219.Name = "Node10";
            treeNode219.Text = "38";
            treeNode220.Name = "Node11";
            treeNode220.Text = "39";
            treeNode221.ForeColor = System.Drawing.Color.DarkSlateGray;
            treeNode221.Name = "Node0";
            treeNode221.Text = "32~39";
            treeNode222.Name = "Node12";
            treeNode222.Text = "40";
            treeNode223.Name = "Node13";
            treeNode223.Text = "41";
            treeNode224.Name = "Node14";
            treeNode224.Text = "42";
            treeNode225.Name = "Node15";
            treeNode225.Text = "43";
            treeNode226.Name = "Node16";
            treeNode226.Text = "44";
            treeNode227.Name = "Node17";
            treeNode227.Text = "45";
            treeNode228.Name = "Node18";
            treeNode228.Text = "46";
            treeNode229.Name = "Node19";
            treeNode229.Text = "47";
            treeNode230.ForeColor = System.Drawing.Color.Navy;
            treeNode230.Name = "Node1";
            treeNode230.Text = "40~47";
            treeNode231.Name = "Node20";
            treeNode231.Text = "48";
            treeNode232.Name = "Node21";
            treeNode232.Text = "49";
            treeNode233.Name = "Node22";
            treeNode233.Text = "50";
            treeNode234.Name = "Node23";
            treeNode234.Text = "51";
            treeNode235.Name = "Node24";
            treeNode235.Text = "52";
            treeNode236.Name = "Node25";
            treeNode236.Text = "53";
            treeNode237.Name = "Node26";
            treeNode237.Text = "54";
            treeNode238.Name = "Node27";
            treeNode238.Text = "55";
            treeNode239.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            treeNode239.Name = "Node2";
            treeNode239.Text = "48~55";
            treeNode240.Name = "Node28";
            treeNode240.Text = "56";
            treeNode241.Name = "Node29";
            treeNode241.Text = "57";
            treeNode242.Name = "Node30";
            treeNode242.Text = "58";
            treeNode243.Name = "Node31";
            treeNode243.Text = "59";
            treeNode244.Name = "Node32";
            treeNode244.Text = "60";
            treeNode245.Name = "Node33";
            treeNode245.Text = "61";
            treeNode246.Name = "Node34";
            treeNode246.Text = "62";
            treeNode247.Name = "Node35";
            treeNode247.Text = "63";
            treeNode248.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            treeNode248.Name = "Node3";
            treeNode248.Text = "56~63";
            this.trvRegister.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode185,
            treeNode194,
            treeNode203,
            treeNode212,
            treeNode221,
            treeNode230,
            treeNode239,
            treeNode248});
            this.trvRegister.SelectedImageIndex = 0;
            this.trvRegister.Size = new System.Drawing.Size(412, 268);
            this.trvRegister.TabIndex = 2;
            this.trvRegister.DoubleClick += new System.EventHandler(this.trvRegister_DoubleClick);
            // 
            // cmsRegister
            // 
            this.cmsRegister.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tmsiAboutRegister});
            this.cmsRegister.Name = "cmsSystem";
            this.cmsRegister.Size = new System.Drawing.Size(175, 26);
            // 
            // tmsiAboutRegister
            // 
            this.tmsiAboutRegister.Image = ((System.Drawing.Image)(resources.GetObject("tmsiAboutRegister.Image")));
            this.tmsiAboutRegister.Name = "tmsiAboutRegister";
            this.tmsiAboutRegister.Size = new System.Drawing.Size(174, 22);
            this.tmsiAboutRegister.Text = "關於 Register 變數";
            this.tmsiAboutRegister.Click += new System.EventHandler(this.tmsiAboutRegister_Click);
            // 
            // pnlRegister
            // 
            this.pnlRegister.Controls.Add(this.cmbRegister);
            this.pnlRegister.Controls.Add(this.lblRegister);
            this.pnlRegister.Controls.Add(this.numRegister);
            this.pnlRegister.Controls.Add(this.label12);
            this.pnlRegister.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlRegister.Location = new System.Drawing.Point(0, 268);
            this.pnlRegister.Name = "pnlRegister";
            this.pnlRegister.Size = new System.Drawing.Size(412, 30);
            this.pnlRegister.TabIndex = 3;
            // 
            // cmbRegister
            // 
            this.cmbRegister.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRegister.FormattingEnabled = true;
            this.cmbRegister.Items.AddRange(new object[] {
            "Float",
            "U32",
            "S32"});
            this.cmbRegister.Location = new System.Drawing.Point(65, 4);
            this.cmbRegister.Name = "cmbRegister";
            this.cmbRegister.Size = new System.Drawing.Size(65, 20);
            this.cmbRegister.TabIndex = 6;
            this.cmbRegister.SelectedIndexChanged += new System.EventHandler(this.cmbRegister_SelectedIndexChanged);
            // 
            // lblRegister
            // 
            this.lblRegister.BackColor = System.Drawing.Color.Gainsboro;
            this.lblRegister.Location = new System.Drawing.Point(192, 4);
            this.lblRegister.Name = "lblRegister";
            this.lblRegister.Size = new System.Drawing.Size(67, 22);
            this.lblRegister.TabIndex = 5;
            this.lblRegister.Text = "0";
            this.lblRegister.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblRegister.Click += new System.EventHandler(this.lblRegister_Click);
            // 
            // numRegister
            // 
            this.numRegister.Location = new System.Drawing.Point(136, 4);
            this.numRegister.Maximum = new decimal(new int[] {
            63,
            0,
            0,
            0});
            this.numRegister.Name = "numRegister";
            this.numRegister.Size = new System.Drawing.Size(50, 22);
            this.numRegister.TabIndex = 4;
            this.numRegister.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numRegister.ValueChanged += new System.EventHandler(this.cmbRegister_SelectedIndexChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(3, 6);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(65, 12);
            this.label12.TabIndex = 3;
            this.label12.Text = "Registers As ";
            // 
            // tabCoil
            // 
            this.tabCoil.Controls.Add(this.cmbCoilStart);
            this.tabCoil.Controls.Add(this.trvCoil);
            this.tabCoil.Controls.Add(this.panel1);
            this.tabCoil.Location = new System.Drawing.Point(4, 22);
            this.tabCoil.Name = "tabCoil";
            this.tabCoil.Size = new System.Drawing.Size(412, 298);
            this.tabCoil.TabIndex = 3;
            this.tabCoil.Text = "Coil";
            this.tabCoil.UseVisualStyleBackColor = true;
            // 
            // cmbCoilStart
            // 
            this.cmbCoilStart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCoilStart.FormattingEnabled = true;
            this.cmbCoilStart.Location = new System.Drawing.Point(210, 2);
            this.cmbCoilStart.Name = "cmbCoilStart";
            this.cmbCoilStart.Size = new System.Drawing.Size(80, 20);
            this.cmbCoilStart.TabIndex = 7;
            this.cmbCoilStart.Visible = false;
            this.cmbCoilStart.SelectedIndexChanged += new System.EventHandler(this.cmbCoilStart_SelectedIndexChanged);
            // 
            // trvCoil
            // 
            this.trvCoil.ContextMenuStrip = this.cmsCoil;
            this.trvCoil.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trvCoil.ImageIndex = 1;
            this.trvCoil.ImageList = this.imageList1;
            this.trvCoil.Location = new System.Drawing.Point(0, 0);
            this.trvCoil.Name = "trvCoil";
            treeNode249.Name = "Node5";
            treeNode249.Text = "0";
            treeNode250.Name = "Node6";
            treeNode250.Text = "1";
            treeNode251.Name = "Node7";
            treeNode251.Text = "2";
            treeNode252.Name = "Node8";
            treeNode252.Text = "3";
            treeNode253.Name = "Node4";
            treeNode253.Text = "4";
            treeNode254.Name = "Node9";
            treeNode254.Text = "5";
            treeNode255.Name = "Node10";
            treeNode255.Text = "6";
            treeNode256.Name = "Node11";
            treeNode256.Text = "7";
            treeNode257.ForeColor = System.Drawing.Color.DarkSlateGray;
            treeNode257.ImageIndex = 9;
            treeNode257.Name = "Node0";
            treeNode257.SelectedImageIndex = 9;
            treeNode257.Text = "0~7";
            treeNode258.Name = "Node12";
            treeNode258.Text = "8";
            treeNode259.Name = "Node13";
            treeNode259.Text = "9";
            treeNode260.Name = "Node14";
            treeNode260.Text = "10";
            treeNode261.Name = "Node15";
            treeNode261.Text = "11";
            treeNode262.Name = "Node16";
            treeNode262.Text = "12";
            treeNode263.Name = "Node17";
            treeNode263.Text = "13";
            treeNode264.Name = "Node18";
            treeNode264.Text = "14";
            treeNode265.Name = "Node19";
            treeNode265.Text = "15";
            treeNode266.ForeColor = System.Drawing.Color.Navy;
            treeNode266.ImageIndex = 9;
            treeNode266.Name = "Node1";
            treeNode266.SelectedImageIndex = 9;
            treeNode266.Text = "8~15";
            treeNode267.Name = "Node20";
            treeNode267.Text = "16";
            treeNode268.Name = "Node21";
            treeNode268.Text = "17";
            treeNode269.Name = "Node22";
            treeNode269.Text = "18";
            treeNode270.Name = "Node23";
            treeNode270.Text = "19";
            treeNode271.Name = "Node24";
            treeNode271.Text = "20";
            treeNode272.Name = "Node25";
            treeNode272.Text = "21";
            treeNode273.Name = "Node26";
            treeNode273.Text = "22";
            treeNode274.Name = "Node27";
            treeNode274.Text = "23";
            treeNode275.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            treeNode275.ImageIndex = 9;
            treeNode275.Name = "Node2";
            treeNode275.SelectedImageIndex = 9;
            treeNode275.Text = "16~23";
            treeNode276.Name = "Node28";
            treeNode276.Text = "24";
            treeNode277.Name = "Node29";
            treeNode277.Text = "25";
            treeNode278.Name = "Node30";
            treeNode278.Text = "26";
            treeNode279.Name = "Node31";
            treeNode279.Text = "27";
            treeNode280.Name = "Node32";
            treeNode280.Text = "28";
            treeNode281.Name = "Node33";
            treeNode281.Text = "29";
            treeNode282.Name = "Node34";
            treeNode282.Text = "30";
            treeNode283.Name = "Node35";
            treeNode283.Text = "31";
            treeNode284.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            treeNode284.ImageIndex = 9;
            treeNode284.Name = "Node3";
            treeNode284.SelectedImageIndex = 9;
            treeNode284.Text = "24~31";
            treeNode285.Name = "Node4";
            treeNode285.Text = "32";
            treeNode286.Name = "Node5";
            treeNode286.Text = "33";
            treeNode287.Name = "Node6";
            treeNode287.Text = "34";
            treeNode288.Name = "Node7";
            treeNode288.Text = "35";
            treeNode289.Name = "Node8";
            treeNode289.Text = "36";
            treeNode290.Name = "Node9";
            treeNode290.Text = "37";
            treeNode291.Name = "Node10";
            treeNode291.Text = "38";
            treeNode292.Name = "Node11";
            treeNode292.Text = "39";
            treeNode293.ForeColor = System.Drawing.Color.DarkSlateGray;
            treeNode293.Name = "Node0";
            treeNode293.Text = "32~39";
            treeNode294.Name = "Node12";
            treeNode294.Text = "40";
            treeNode295.Name = "Node13";
            treeNode295.Text = "41";
            treeNode296.Name = "Node14";
            treeNode296.Text = "42";
            treeNode297.Name = "Node15";
            treeNode297.Text = "43";
            treeNode298.Name = "Node16";
            treeNode298.Text = "44";
            treeNode299.Name = "Node17";
            treeNode299.Text = "45";
            treeNode300.Name = "Node18";
            treeNode300.Text = "46";
            treeNode301.Name = "Node19";
            treeNode301.Text = "47";
            treeNode302.ForeColor = System.Drawing.Color.Navy;
            treeNode302.Name = "Node1";
            treeNode302.Text = "40~47";
            treeNode303.Name = "Node20";
            treeNode303.Text = "48";
            treeNode304.Name = "Node21";
            treeNode304.Text = "49";
            treeNode305.Name = "Node22";
            treeNode305.Text = "50";
            treeNode306.Name = "Node23";
            treeNode306.Text = "51";
            treeNode307.Name = "Node24";
            treeNode307.Text = "52";
            treeNode308.Name = "Node25";
            treeNode308.Text = "53";
            treeNode309.Name = "Node26";
            treeNode309.Text = "54";
            treeNode310.Name = "Node27";
            treeNode310.Text = "55";
            treeNode311.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            treeNode311.Name = "Node2";
            treeNode311.Text = "48~55";
            treeNode312.Name = "Node28";
            treeNode312.Text = "56";
            treeNode313.Name = "Node29";
            treeNode313.Text = "57";
            treeNode314.Name = "Node30";
            treeNode314.Text = "58";
            treeNode315.Name = "Node31";
            treeNode315.Text = "59";
            treeNode316.Name = "Node32";
            treeNode316.Text = "60";
            treeNode317.Name = "Node33";
            treeNode317.Text = "61";
            treeNode318.Name = "Node34";
            treeNode318.Text = "62";
            treeNode319.Name = "Node35";
            treeNode319.Text = "63";
            treeNode320.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            treeNode320.Name = "Node3";
            treeNode320.Text = "56~63";
            this.trvCoil.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode257,
            treeNode266,
            treeNode275,
            treeNode284,
            treeNode293,
            treeNode302,
            treeNode311,
            treeNode320});
            this.trvCoil.SelectedImageIndex = 1;
            this.trvCoil.Size = new System.Drawing.Size(412, 268);
            this.trvCoil.TabIndex = 1;
            this.trvCoil.DoubleClick += new System.EventHandler(this.trvCoil_DoubleClick);
            // 
            // cmsCoil
            // 
            this.cmsCoil.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAboutCoil});
            this.cmsCoil.Name = "cmsSystem";
            this.cmsCoil.Size = new System.Drawing.Size(151, 26);
            // 
            // tsmiAboutCoil
            // 
            this.tsmiAboutCoil.Image = ((System.Drawing.Image)(resources.GetObject("tsmiAboutCoil.Image")));
            this.tsmiAboutCoil.Name = "tsmiAboutCoil";
            this.tsmiAboutCoil.Size = new System.Drawing.Size(150, 22);
            this.tsmiAboutCoil.Text = "關於 Coil 變數";
            this.tsmiAboutCoil.Click += new System.EventHandler(this.tsmiAboutCoil_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label10);
            this.panel1.Controls.Add(this.rdbCoilOct);
            this.panel1.Controls.Add(this.rdbCoilHex);
            this.panel1.Controls.Add(this.lblCoilU16);
            this.panel1.Controls.Add(this.numCoilU16);
            this.panel1.Controls.Add(this.label9);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 268);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(412, 30);
            this.panel1.TabIndex = 4;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(158, 10);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(17, 12);
            this.label10.TabIndex = 5;
            this.label10.Text = "As";
            // 
            // rdbCoilOct
            // 
            this.rdbCoilOct.AutoSize = true;
            this.rdbCoilOct.Location = new System.Drawing.Point(228, 8);
            this.rdbCoilOct.Name = "rdbCoilOct";
            this.rdbCoilOct.Size = new System.Drawing.Size(39, 16);
            this.rdbCoilOct.TabIndex = 4;
            this.rdbCoilOct.Text = "Oct";
            this.rdbCoilOct.UseVisualStyleBackColor = true;
            // 
            // rdbCoilHex
            // 
            this.rdbCoilHex.AutoSize = true;
            this.rdbCoilHex.Checked = true;
            this.rdbCoilHex.Location = new System.Drawing.Point(182, 8);
            this.rdbCoilHex.Name = "rdbCoilHex";
            this.rdbCoilHex.Size = new System.Drawing.Size(42, 16);
            this.rdbCoilHex.TabIndex = 3;
            this.rdbCoilHex.TabStop = true;
            this.rdbCoilHex.Text = "Hex";
            this.rdbCoilHex.UseVisualStyleBackColor = true;
            // 
            // lblCoilU16
            // 
            this.lblCoilU16.BackColor = System.Drawing.Color.Gainsboro;
            this.lblCoilU16.Location = new System.Drawing.Point(94, 6);
            this.lblCoilU16.Name = "lblCoilU16";
            this.lblCoilU16.Size = new System.Drawing.Size(56, 22);
            this.lblCoilU16.TabIndex = 2;
            this.lblCoilU16.Text = "0";
            this.lblCoilU16.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // numCoilU16
            // 
            this.numCoilU16.Location = new System.Drawing.Point(38, 6);
            this.numCoilU16.Maximum = new decimal(new int[] {
            48,
            0,
            0,
            0});
            this.numCoilU16.Name = "numCoilU16";
            this.numCoilU16.Size = new System.Drawing.Size(50, 22);
            this.numCoilU16.TabIndex = 1;
            this.numCoilU16.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numCoilU16.ValueChanged += new System.EventHandler(this.numCoilU16_ValueChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(3, 8);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(29, 12);
            this.label9.TabIndex = 0;
            this.label9.Text = "Coils";
            // 
            // tabBranch
            // 
            this.tabBranch.Controls.Add(this.trvBranch);
            this.tabBranch.Location = new System.Drawing.Point(4, 22);
            this.tabBranch.Name = "tabBranch";
            this.tabBranch.Size = new System.Drawing.Size(412, 298);
            this.tabBranch.TabIndex = 4;
            this.tabBranch.Text = "Branch";
            this.tabBranch.UseVisualStyleBackColor = true;
            // 
            // trvBranch
            // 
            this.trvBranch.ContextMenuStrip = this.cmsBranch;
            this.trvBranch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trvBranch.ImageIndex = 2;
            this.trvBranch.ImageList = this.imageList1;
            this.trvBranch.Location = new System.Drawing.Point(0, 0);
            this.trvBranch.Name = "trvBranch";
            treeNode321.Name = "Node5";
            treeNode321.Text = "0";
            treeNode322.Name = "Node6";
            treeNode322.Text = "1";
            treeNode323.Name = "Node7";
            treeNode323.Text = "2";
            treeNode324.Name = "Node8";
            treeNode324.Text = "3";
            treeNode325.Name = "Node4";
            treeNode325.Text = "4";
            treeNode326.Name = "Node9";
            treeNode326.Text = "5";
            treeNode327.Name = "Node10";
            treeNode327.Text = "6";
            treeNode328.Name = "Node11";
            treeNode328.Text = "7";
            treeNode329.ForeColor = System.Drawing.Color.DarkSlateGray;
            treeNode329.Name = "Node0";
            treeNode329.Text = "As float";
            treeNode330.Name = "Node12";
            treeNode330.Text = "0";
            treeNode331.Name = "Node13";
            treeNode331.Text = "1";
            treeNode332.Name = "Node14";
            treeNode332.Text = "2";
            treeNode333.Name = "Node15";
            treeNode333.Text = "3";
            treeNode334.Name = "Node16";
            treeNode334.Text = "4";
            treeNode335.Name = "Node17";
            treeNode335.Text = "5";
            treeNode336.Name = "Node18";
            treeNode336.Text = "6";
            treeNode337.Name = "Node19";
            treeNode337.Text = "7";
            treeNode338.ForeColor = System.Drawing.Color.Navy;
            treeNode338.Name = "Node1";
            treeNode338.Text = "As Hex";
            treeNode339.Name = "Node20";
            treeNode339.Text = "0";
            treeNode340.Name = "Node21";
            treeNode340.Text = "1";
            treeNode341.Name = "Node22";
            treeNode341.Text = "2";
            treeNode342.Name = "Node23";
            treeNode342.Text = "3";
            treeNode343.Name = "Node24";
            treeNode343.Text = "4";
            treeNode344.Name = "Node25";
            treeNode344.Text = "5";
            treeNode345.Name = "Node26";
            treeNode345.Text = "6";
            treeNode346.Name = "Node27";
            treeNode346.Text = "7";
            treeNode347.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            treeNode347.Name = "Node2";
            treeNode347.Text = "As U32";
            treeNode348.Name = "Node28";
            treeNode348.Text = "0";
            treeNode349.Name = "Node29";
            treeNode349.Text = "1";
            treeNode350.Name = "Node30";
            treeNode350.Text = "2";
            treeNode351.Name = "Node31";
            treeNode351.Text = "3";
            treeNode352.Name = "Node32";
            treeNode352.Text = "4";
            treeNode353.Name = "Node33";
            treeNode353.Text = "5";
            treeNode354.Name = "Node34";
            treeNode354.Text = "6";
            treeNode355.Name = "Node35";
            treeNode355.Text = "7";
            treeNode356.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            treeNode356.Name = "Node3";
            treeNode356.Text = "As S32";
            this.trvBranch.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode329,
            treeNode338,
            treeNode347,
            treeNode356});
            this.trvBranch.SelectedImageIndex = 2;
            this.trvBranch.Size = new System.Drawing.Size(412, 298);
            this.trvBranch.TabIndex = 0;
            // 
            // cmsBranch
            // 
            this.cmsBranch.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAboutBranch});
            this.cmsBranch.Name = "cmsSystem";
            this.cmsBranch.Size = new System.Drawing.Size(167, 26);
            // 
            // tsmiAboutBranch
            // 
            this.tsmiAboutBranch.Image = ((System.Drawing.Image)(resources.GetObject("tsmiAboutBranch.Image")));
            this.tsmiAboutBranch.Name = "tsmiAboutBranch";
            this.tsmiAboutBranch.Size = new System.Drawing.Size(166, 22);
            this.tsmiAboutBranch.Text = "關於 Branch 變數";
            this.tsmiAboutBranch.Click += new System.EventHandler(this.tsmiAboutBranch_Click);
            // 
            // tabConfig
            // 
            this.tabConfig.Controls.Add(this.btnRestart);
            this.tabConfig.Controls.Add(this.lblMAC);
            this.tabConfig.Controls.Add(this.lblUniqueID);
            this.tabConfig.Controls.Add(this.pnlEditMode);
            this.tabConfig.Controls.Add(this.btnWrite);
            this.tabConfig.Controls.Add(this.txtName);
            this.tabConfig.Controls.Add(this.lblName);
            this.tabConfig.Controls.Add(this.txtIP);
            this.tabConfig.Controls.Add(this.lblIP);
            this.tabConfig.Controls.Add(this.chkDHCP);
            this.tabConfig.Location = new System.Drawing.Point(4, 22);
            this.tabConfig.Name = "tabConfig";
            this.tabConfig.Size = new System.Drawing.Size(412, 298);
            this.tabConfig.TabIndex = 5;
            this.tabConfig.Text = "Config";
            this.tabConfig.UseVisualStyleBackColor = true;
            // 
            // btnRestart
            // 
            this.btnRestart.Location = new System.Drawing.Point(85, 259);
            this.btnRestart.Name = "btnRestart";
            this.btnRestart.Size = new System.Drawing.Size(75, 23);
            this.btnRestart.TabIndex = 18;
            this.btnRestart.Text = "重啟";
            this.btnRestart.UseVisualStyleBackColor = true;
            this.btnRestart.Click += new System.EventHandler(this.btnRestart_Click);
            // 
            // lblMAC
            // 
            this.lblMAC.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.lblMAC.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblMAC.ForeColor = System.Drawing.Color.SlateGray;
            this.lblMAC.Location = new System.Drawing.Point(111, 28);
            this.lblMAC.Name = "lblMAC";
            this.lblMAC.ReadOnly = true;
            this.lblMAC.Size = new System.Drawing.Size(179, 15);
            this.lblMAC.TabIndex = 17;
            this.lblMAC.Text = "--";
            // 
            // lblUniqueID
            // 
            this.lblUniqueID.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.lblUniqueID.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblUniqueID.ForeColor = System.Drawing.Color.LightSkyBlue;
            this.lblUniqueID.Location = new System.Drawing.Point(3, 3);
            this.lblUniqueID.Name = "lblUniqueID";
            this.lblUniqueID.ReadOnly = true;
            this.lblUniqueID.Size = new System.Drawing.Size(390, 15);
            this.lblUniqueID.TabIndex = 16;
            this.lblUniqueID.Text = "--";
            // 
            // pnlEditMode
            // 
            this.pnlEditMode.Controls.Add(this.lblMask);
            this.pnlEditMode.Controls.Add(this.txtMask);
            this.pnlEditMode.Controls.Add(this.lblGateway);
            this.pnlEditMode.Controls.Add(this.txtgateway);
            this.pnlEditMode.Controls.Add(this.numTcpPort);
            this.pnlEditMode.Controls.Add(this.lblPort);
            this.pnlEditMode.Location = new System.Drawing.Point(6, 130);
            this.pnlEditMode.Name = "pnlEditMode";
            this.pnlEditMode.Size = new System.Drawing.Size(281, 112);
            this.pnlEditMode.TabIndex = 15;
            // 
            // lblMask
            // 
            this.lblMask.AutoSize = true;
            this.lblMask.Location = new System.Drawing.Point(12, 10);
            this.lblMask.Name = "lblMask";
            this.lblMask.Size = new System.Drawing.Size(30, 12);
            this.lblMask.TabIndex = 3;
            this.lblMask.Text = "Mask";
            // 
            // txtMask
            // 
            this.txtMask.Location = new System.Drawing.Point(105, 7);
            this.txtMask.Name = "txtMask";
            this.txtMask.Size = new System.Drawing.Size(149, 22);
            this.txtMask.TabIndex = 4;
            this.txtMask.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtMask.TextChanged += new System.EventHandler(this.Config_ValueChanged);
            // 
            // lblGateway
            // 
            this.lblGateway.AutoSize = true;
            this.lblGateway.Location = new System.Drawing.Point(12, 48);
            this.lblGateway.Name = "lblGateway";
            this.lblGateway.Size = new System.Drawing.Size(45, 12);
            this.lblGateway.TabIndex = 5;
            this.lblGateway.Text = "Gateway";
            // 
            // txtgateway
            // 
            this.txtgateway.Location = new System.Drawing.Point(105, 45);
            this.txtgateway.Name = "txtgateway";
            this.txtgateway.Size = new System.Drawing.Size(149, 22);
            this.txtgateway.TabIndex = 6;
            this.txtgateway.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtgateway.TextChanged += new System.EventHandler(this.Config_ValueChanged);
            // 
            // numTcpPort
            // 
            this.numTcpPort.Location = new System.Drawing.Point(105, 83);
            this.numTcpPort.Maximum = new decimal(new int[] {
            65534,
            0,
            0,
            0});
            this.numTcpPort.Name = "numTcpPort";
            this.numTcpPort.Size = new System.Drawing.Size(149, 22);
            this.numTcpPort.TabIndex = 11;
            this.numTcpPort.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numTcpPort.Value = new decimal(new int[] {
            502,
            0,
            0,
            0});
            this.numTcpPort.ValueChanged += new System.EventHandler(this.Config_ValueChanged);
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.Location = new System.Drawing.Point(12, 86);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(48, 12);
            this.lblPort.TabIndex = 7;
            this.lblPort.Text = "TCP Port";
            // 
            // btnWrite
            // 
            this.btnWrite.Location = new System.Drawing.Point(180, 259);
            this.btnWrite.Name = "btnWrite";
            this.btnWrite.Size = new System.Drawing.Size(75, 23);
            this.btnWrite.TabIndex = 13;
            this.btnWrite.Text = "確認";
            this.btnWrite.UseVisualStyleBackColor = true;
            this.btnWrite.Click += new System.EventHandler(this.btnWrite_Click);
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(111, 59);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(149, 22);
            this.txtName.TabIndex = 10;
            this.txtName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtName.TextChanged += new System.EventHandler(this.Config_ValueChanged);
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(18, 62);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(32, 12);
            this.lblName.TabIndex = 9;
            this.lblName.Text = "Name";
            // 
            // txtIP
            // 
            this.txtIP.Location = new System.Drawing.Point(111, 97);
            this.txtIP.Name = "txtIP";
            this.txtIP.Size = new System.Drawing.Size(149, 22);
            this.txtIP.TabIndex = 2;
            this.txtIP.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtIP.TextChanged += new System.EventHandler(this.txtIP_TextChanged);
            // 
            // lblIP
            // 
            this.lblIP.AutoSize = true;
            this.lblIP.Location = new System.Drawing.Point(18, 100);
            this.lblIP.Name = "lblIP";
            this.lblIP.Size = new System.Drawing.Size(55, 12);
            this.lblIP.TabIndex = 1;
            this.lblIP.Text = "IP Address";
            // 
            // chkDHCP
            // 
            this.chkDHCP.AutoSize = true;
            this.chkDHCP.Location = new System.Drawing.Point(17, 27);
            this.chkDHCP.Name = "chkDHCP";
            this.chkDHCP.Size = new System.Drawing.Size(54, 16);
            this.chkDHCP.TabIndex = 0;
            this.chkDHCP.Text = "DHCP";
            this.chkDHCP.UseVisualStyleBackColor = true;
            this.chkDHCP.CheckedChanged += new System.EventHandler(this.Config_ValueChanged);
            // 
            // toolStrip2
            // 
            this.toolStrip2.BackColor = System.Drawing.Color.Tan;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbPlay,
            this.tsbPause,
            this.tsbNext,
            this.tsbFresh,
            this.tsbClock,
            this.tsmiAboutCommCtl,
            this.tscbDDC32e,
            this.tsnAddr});
            this.toolStrip2.Location = new System.Drawing.Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(420, 26);
            this.toolStrip2.TabIndex = 2;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // tsbPlay
            // 
            this.tsbPlay.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPlay.Image = ((System.Drawing.Image)(resources.GetObject("tsbPlay.Image")));
            this.tsbPlay.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPlay.Name = "tsbPlay";
            this.tsbPlay.Size = new System.Drawing.Size(23, 23);
            this.tsbPlay.Text = "執行 DDC";
            this.tsbPlay.Click += new System.EventHandler(this.tsbPlay_Click);
            this.tsbPlay.VisibleChanged += new System.EventHandler(this.tsbPlay_VisibleChanged);
            // 
            // tsbPause
            // 
            this.tsbPause.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPause.Image = ((System.Drawing.Image)(resources.GetObject("tsbPause.Image")));
            this.tsbPause.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPause.Name = "tsbPause";
            this.tsbPause.Size = new System.Drawing.Size(23, 23);
            this.tsbPause.Text = "pause";
            this.tsbPause.Visible = false;
            this.tsbPause.Click += new System.EventHandler(this.tsbPause_Click);
            this.tsbPause.VisibleChanged += new System.EventHandler(this.tsbPause_VisibleChanged);
            // 
            // tsbNext
            // 
            this.tsbNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbNext.Image = ((System.Drawing.Image)(resources.GetObject("tsbNext.Image")));
            this.tsbNext.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbNext.Name = "tsbNext";
            this.tsbNext.Size = new System.Drawing.Size(23, 23);
            this.tsbNext.Text = "Next";
            this.tsbNext.Visible = false;
            this.tsbNext.Click += new System.EventHandler(this.tsbNext_Click);
            // 
            // tsbFresh
            // 
            this.tsbFresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbFresh.Image = ((System.Drawing.Image)(resources.GetObject("tsbFresh.Image")));
            this.tsbFresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbFresh.Name = "tsbFresh";
            this.tsbFresh.Size = new System.Drawing.Size(23, 23);
            this.tsbFresh.Text = "Refresh";
            this.tsbFresh.Click += new System.EventHandler(this.tsbFresh_Click);
            // 
            // tsbClock
            // 
            this.tsbClock.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbClock.Image = ((System.Drawing.Image)(resources.GetObject("tsbClock.Image")));
            this.tsbClock.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbClock.Name = "tsbClock";
            this.tsbClock.Size = new System.Drawing.Size(23, 23);
            this.tsbClock.Text = "時間同步";
            this.tsbClock.Click += new System.EventHandler(this.tsbClock_Click);
            // 
            // tsmiAboutCommCtl
            // 
            this.tsmiAboutCommCtl.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsmiAboutCommCtl.Image = ((System.Drawing.Image)(resources.GetObject("tsmiAboutCommCtl.Image")));
            this.tsmiAboutCommCtl.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsmiAboutCommCtl.Name = "tsmiAboutCommCtl";
            this.tsmiAboutCommCtl.Size = new System.Drawing.Size(23, 23);
            this.tsmiAboutCommCtl.Text = "關於通訊操作視窗";
            this.tsmiAboutCommCtl.Click += new System.EventHandler(this.tsmiAboutCommCtl_Click);
            // 
            // tscbDDC32e
            // 
            this.tscbDDC32e.Name = "tscbDDC32e";
            this.tscbDDC32e.Size = new System.Drawing.Size(160, 26);
            this.tscbDDC32e.Sorted = true;
            this.tscbDDC32e.SelectedIndexChanged += new System.EventHandler(this.tscbDDC32e_SelectedIndexChanged);
            // 
            // tsnAddr
            // 
            this.tsnAddr.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.tsnAddr.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.tsnAddr.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.tsnAddr.Name = "tsnAddr";
            this.tsnAddr.Size = new System.Drawing.Size(44, 23);
            this.tsnAddr.Text = "1";
            this.tsnAddr.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tsnAddr.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.tsnAddr.ValueChanged += new System.EventHandler(this.tsnAddr_ValueChanged);
            // 
            // timer1
            // 
            this.timer1.Interval = 300;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // serialPort1
            // 
            this.serialPort1.DtrEnable = true;
            this.serialPort1.PortName = "COMinit";
            this.serialPort1.ReadTimeout = 500;
            this.serialPort1.RtsEnable = true;
            this.serialPort1.WriteTimeout = 500;
            this.serialPort1.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(this.serialPort1_DataReceived);
            // 
            // CommControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlParameter);
            this.Name = "CommControl";
            this.Size = new System.Drawing.Size(420, 350);
            this.VisibleChanged += new System.EventHandler(this.CommControl_VisibleChanged);
            this.pnlParameter.ResumeLayout(false);
            this.pnlParameter.PerformLayout();
            this.tabComm.ResumeLayout(false);
            this.tabDDC.ResumeLayout(false);
            this.tabDDC.PerformLayout();
            this.cmsSystem.ResumeLayout(false);
            this.tabIO.ResumeLayout(false);
            this.cmsIO.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.tabRegister.ResumeLayout(false);
            this.pnlRegisterMode.ResumeLayout(false);
            this.pnlRegisterMode.PerformLayout();
            this.cmsRegister.ResumeLayout(false);
            this.pnlRegister.ResumeLayout(false);
            this.pnlRegister.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numRegister)).EndInit();
            this.tabCoil.ResumeLayout(false);
            this.cmsCoil.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCoilU16)).EndInit();
            this.tabBranch.ResumeLayout(false);
            this.cmsBranch.ResumeLayout(false);
            this.tabConfig.ResumeLayout(false);
            this.tabConfig.PerformLayout();
            this.pnlEditMode.ResumeLayout(false);
            this.pnlEditMode.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numTcpPort)).EndInit();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
