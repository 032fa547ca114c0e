/*
 * Runs a finite-element solution of two-dimensional steady incompressible flow on six-node
 * triangles. It reads the model from an Excel workbook and writes the results back to it.
 * Button7_Click opens the workbook through COM, and Button1_Click reads nodes, material values,
 * elements, fixed values and inflow/outflow edges from sheets 2 to 6 into fields. Button6_Click
 * assembles the banded matrix once with FORMK (which calls STIFT per element), then repeats
 * NEWTON, which adds convection terms, removes fixed unknowns and calls SOLVE, until the relative
 * change falls below EPS. Button8_Click writes node values to sheet 7 and isobar segments to sheet
 * 8; the steps share state only through fields, so they must run in that order, and arrays are
 * indexed from 1 with slot 0 unused.
 */
using System;
using Microsoft.VisualBasic;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.CompilerServices;


namespace _2次元定常流れ解析
	{
		public partial class Form1 : System.Windows.Forms.Form
		{

		/// <summary>
		/// Allocates the fixed-size work arrays that STIFT refills for every element: A with rows
		/// 1-2 by corners 1-3, B for the 15 element unknowns, and C and D for 6 nodes on each axis.
		/// Arrays sized by the model are created in Button1_Click.
		/// </summary>
		public Form1() : base()
		{
			ORT = new double[3];
			A = new double[3, 4];
			B = new double[16, 16];
			C = new double[7, 7, 7];
			D = new double[7, 7, 7];

			//この呼び出しは、Windows フォーム デザイナで必要です。
			InitializeComponent();
		}

		//Form は dispose を上書きしてコンポーネントの一覧を消去します。
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if ((components != null)) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		public static void Main()
		{
			Application.Run(new Form1());
		}

		/// <summary>
		/// NP, NE and NEQ hold the node count, element count and total unknown count set in
		/// Button1_Click. IEQ counts the equations still present while NEWTON removes fixed
		/// unknowns, and NB counts the fixed entries from sheet 5.
		/// </summary>
		private short NP;
		private short NE;
		private short NEQ;
		private short IEQ;
		private short NB;

		/// <summary>
		/// Twice the widest span of unknowns touched by one element; EK and X keep NBAND+1 band
		/// columns with the diagonal at NWID+1, where NWID is NBAND/2.
		/// </summary>
		private short NBAND;

		/// <summary>
		/// Band width left after NEWTON drops all-zero outer columns; SOLVE reads only columns
		/// 1..IBAND.
		/// </summary>
		private short IBAND;

		/// <summary>
		/// 0 makes NEWTON solve EK and G directly with the fixed values; 1 makes it solve for an
		/// increment that is added to the previous Y. Button6_Click resets it to 0 and NEWTON sets
		/// it to 1 from the second iteration.
		/// </summary>
		private short NIN;

		private short ISTAGE;

		private short NSTAGE;

		/// <summary>
		/// When 1, NEWTON forces increment mode, takes its right side from GG and still subtracts
		/// the fixed values.
		/// </summary>
		private short INCRE;

		private short NWID;

		/// <summary>
		/// Unknowns per node from sheet 2 column E; FORMK's element mapping expects 3 at each
		/// corner node and 2 at each of the other three nodes.
		/// </summary>
		private short[] NVP;

		/// <summary>
		/// Number of unknowns before each node, so unknown k of node n is equation NPERM[n]+k; NVP
		/// 3,2,3 gives 0,3,5 and NEQ 8.
		/// </summary>
		private short[] NPERM;

		/// <summary>
		/// Six node numbers per element from sheet 4; columns 1-3 are the corners STIFT uses for
		/// geometry.
		/// </summary>
		private short[,] NOP;

		/// <summary>
		/// NBC, NFIX and VBC are parallel per fixed entry: the node, which of its unknowns (1-3,
		/// from sheet 5 columns C-E), and the value.
		/// </summary>
		private short[] NBC;

		private short[] NFIX;

		/// <summary>
		/// Per active row, how many band columns have been shifted out of its left side while fixed
		/// unknowns are removed in NEWTON.
		/// </summary>
		private short[] NX;

		/// <summary>
		/// Per row of sheet 6: columns 1-3 give the index of the first fixed entry of each of three
		/// nodes, and columns 4-6 the entry right after it.
		/// </summary>
		private short[,] NCB;

		private int NC;

		/// <summary>
		/// Button6_Click stops iterating once the largest change divided by the largest value is
		/// below EPS.
		/// </summary>
		private double EPS;

		private double[] VBC;

		/// <summary>
		/// ORT[1] scales the viscous part of B and ORT[2] the convection tables kept in F; they are
		/// shown in Label14 and Label16 beside the viscosity and density captions.
		/// </summary>
		private double[] ORT;

		/// <summary>
		/// Node x in column 1 and y in column 2, the sheet values divided by 1000.
		/// </summary>
		private double[,] CORD;

		/// <summary>
		/// Corner coordinate differences of the current element: row 1 holds y differences and row
		/// 2 x differences; every coefficient in STIFT is built from them.
		/// </summary>
		private double[,] A;

		/// <summary>
		/// The current element's 15 by 15 matrix, in the unknown order FORMK scatters from.
		/// </summary>
		private double[,] B;

		/// <summary>
		/// Convection tables of the current element: C uses row 1 of A and D uses row 2 with the
		/// same coefficients, and the next STIFT call overwrites both.
		/// </summary>
		private double[,,] C;

		private double[,,] D;

		/// <summary>
		/// Banded global matrix built once by FORMK: the row is the equation, and the column is the
		/// offset from the diagonal plus NWID+1.
		/// </summary>
		private double[,] EK;

		/// <summary>
		/// C and D of every element times ORT[2]. Element e uses slices (e-1)*12+1 to +6 for C and
		/// +7 to +12 for D, so NEWTON can reuse them after STIFT has moved on.
		/// </summary>
		private double[,,] F;

		/// <summary>
		/// Right side from FORMK, nonzero only at the third unknown of nodes on inflow/outflow
		/// edges.
		/// </summary>
		private double[] G;

		/// <summary>
		/// Previous iterate, saved by NEWTON before Y is overwritten; Button6_Click measures the
		/// change against it.
		/// </summary>
		private double[] YY;

		/// <summary>
		/// Product of the working matrix with the current Y, formed in NEWTON.
		/// </summary>
		private double[] Z;

		private double[] GG;

		/// <summary>
		/// Working copy of the band that NEWTON rebuilds each pass and SOLVE reduces in place.
		/// </summary>
		private double[,] X;

		/// <summary>
		/// Solution vector; it also carries the right side into SOLVE, which overwrites it with the
		/// result.
		/// </summary>
		private double[] Y;

        private string XLSdir;
        private string XLSfullpath;
        /// <summary>
        /// Set by Button7_Click; Button8_Click refuses to run while it is null, and Button1_Click
        /// catches the failure it causes.
        /// </summary>
        private Excel.Application xlApp;
        private Excel.Workbook xlBook;
        private Excel.Worksheet xlsheet;

		internal virtual GroupBox GroupBox1 {
			get { return _GroupBox1; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _GroupBox1 = value; }
		}
		internal virtual Label Label18 {
			get { return _Label18; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label18 = value; }
		}
		private System.Windows.Forms.GroupBox _GroupBox1;

		internal virtual GroupBox GroupBox5 {
			get { return _GroupBox5; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _GroupBox5 = value; }
		}
		internal virtual Label Label33 {
			get { return _Label33; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label33 = value; }
		}
		internal virtual Label Label17 {
			get { return _Label17; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label17 = value; }
		}
		internal virtual Label Label29 {
			get { return _Label29; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label29 = value; }
		}
		internal virtual Label Label19 {
			get { return _Label19; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label19 = value; }
		}
		private System.Windows.Forms.Label _Label18;

		private System.Windows.Forms.GroupBox _GroupBox5;

		private System.Windows.Forms.Label _Label33;

		private System.Windows.Forms.Label _Label17;

		private System.Windows.Forms.Label _Label29;

		private System.Windows.Forms.Label _Label19;
		internal virtual TextBox TextBox4 {
			get { return _TextBox4; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _TextBox4 = value; }
		}

		internal virtual TextBox TextBox5 {
			get { return _TextBox5; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _TextBox5 = value; }
		}
		internal virtual Label Label32 {
			get { return _Label32; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label32 = value; }
		}
		internal virtual Label Label31 {
			get { return _Label31; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label31 = value; }
		}
		internal virtual Label Label30 {
			get { return _Label30; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label30 = value; }
		}
		private System.Windows.Forms.TextBox _TextBox4;

		private System.Windows.Forms.TextBox _TextBox5;

		private System.Windows.Forms.Label _Label32;

		private System.Windows.Forms.Label _Label31;

		private System.Windows.Forms.Label _Label30;
		internal virtual TextBox TextBox1 {
			get { return _TextBox1; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _TextBox1 = value; }
		}
		internal virtual Label Label1 {
			get { return _Label1; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label1 = value; }
		}
		internal virtual GroupBox GroupBox2 {
			get { return _GroupBox2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _GroupBox2 = value; }
		}
		internal virtual Label Label2 {
			get { return _Label2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label2 = value; }
		}
		internal virtual GroupBox GroupBox3 {
			get { return _GroupBox3; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _GroupBox3 = value; }
		}
		internal virtual Label Label3 {
			get { return _Label3; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label3 = value; }
		}
		internal virtual Label Label6 {
			get { return _Label6; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label6 = value; }
		}
		internal virtual GroupBox GroupBox4 {
			get { return _GroupBox4; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _GroupBox4 = value; }
		}
		internal virtual Label Label4 {
			get { return _Label4; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label4 = value; }
		}
		private System.Windows.Forms.TextBox _TextBox1;

		private System.Windows.Forms.Label _Label1;

		private System.Windows.Forms.GroupBox _GroupBox2;

		private System.Windows.Forms.Label _Label2;

		private System.Windows.Forms.GroupBox _GroupBox3;

		private System.Windows.Forms.Label _Label3;

		private System.Windows.Forms.Label _Label6;

		private System.Windows.Forms.GroupBox _GroupBox4;

		private System.Windows.Forms.Label _Label4;
		internal virtual GroupBox GroupBox6 {
			get { return _GroupBox6; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _GroupBox6 = value; }
		}
		internal virtual Label Label28 {
			get { return _Label28; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label28 = value; }
		}
		/// <summary>
		/// The setter moves Click from the old button to the new one, so Button6_Click stays
		/// attached when InitializeComponent assigns the control; Button1, Button7 and Button8 are
		/// wired the same way.
		/// </summary>
		internal virtual Button Button6 {
			get { return _Button6; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				if (_Button6 != null) {
					_Button6.Click -= Button6_Click;
				}
				_Button6 = value;
				if (_Button6 != null) {
					_Button6.Click += Button6_Click;
				}
			}
		}
		internal virtual Button Button7 {
			get { return _Button7; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				if (_Button7 != null) {
					_Button7.Click -= Button7_Click;
				}
				_Button7 = value;
				if (_Button7 != null) {
					_Button7.Click += Button7_Click;
				}
			}
		}
		internal virtual OpenFileDialog OpenFileDialog1 {
			get { return _OpenFileDialog1; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _OpenFileDialog1 = value; }
		}
		internal virtual Label Label27 {
			get { return _Label27; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label27 = value; }
		}
		internal virtual GroupBox GroupBox7 {
			get { return _GroupBox7; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _GroupBox7 = value; }
		}
		internal virtual Button Button8 {
			get { return _Button8; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				if (_Button8 != null) {
					_Button8.Click -= Button8_Click;
				}
				_Button8 = value;
				if (_Button8 != null) {
					_Button8.Click += Button8_Click;
				}
			}
		}
		internal virtual Label Label8 {
			get { return _Label8; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label8 = value; }
		}
		internal virtual Label Label26 {
			get { return _Label26; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label26 = value; }
		}
		internal virtual Label Label9 {
			get { return _Label9; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label9 = value; }
		}
		internal virtual Label Label10 {
			get { return _Label10; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label10 = value; }
		}
		internal virtual Label Label11 {
			get { return _Label11; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label11 = value; }
		}
		internal virtual Label Label25 {
			get { return _Label25; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label25 = value; }
		}
		internal virtual Button Button1 {
			get { return _Button1; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				if (_Button1 != null) {
					_Button1.Click -= Button1_Click;
				}
				_Button1 = value;
				if (_Button1 != null) {
					_Button1.Click += Button1_Click;
				}
			}
		}
		internal virtual GroupBox GroupBox9 {
			get { return _GroupBox9; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _GroupBox9 = value; }
		}
		internal virtual Label Label5 {
			get { return _Label5; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label5 = value; }
		}
		internal virtual Label Label24 {
			get { return _Label24; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label24 = value; }
		}
		internal virtual TextBox TextBox2 {
			get { return _TextBox2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _TextBox2 = value; }
		}
		internal virtual Label Label7 {
			get { return _Label7; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label7 = value; }
		}
		internal virtual Label Label12 {
			get { return _Label12; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label12 = value; }
		}
		internal virtual Label Label23 {
			get { return _Label23; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label23 = value; }
		}
		internal virtual Label Label13 {
			get { return _Label13; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label13 = value; }
		}
		internal virtual Label Label20 {
			get { return _Label20; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label20 = value; }
		}
		internal virtual Label Label14 {
			get { return _Label14; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label14 = value; }
		}
		internal virtual Label Label15 {
			get { return _Label15; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label15 = value; }
		}
		internal virtual Label Label22 {
			get { return _Label22; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label22 = value; }
		}
		internal virtual Label Label21 {
			get { return _Label21; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label21 = value; }
		}
		internal virtual Label Label16 {
			get { return _Label16; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label16 = value; }
		}
		internal virtual GroupBox GroupBox8 {
			get { return _GroupBox8; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _GroupBox8 = value; }
		}
		private System.Windows.Forms.GroupBox _GroupBox6;

		private System.Windows.Forms.Label _Label28;

		private System.Windows.Forms.Button _Button6;

		private System.Windows.Forms.Button _Button7;

		private System.Windows.Forms.OpenFileDialog _OpenFileDialog1;

		private System.Windows.Forms.Label _Label27;

		private System.Windows.Forms.GroupBox _GroupBox7;

		private System.Windows.Forms.Button _Button8;

		private System.Windows.Forms.Label _Label8;

		private System.Windows.Forms.Label _Label26;

		private System.Windows.Forms.Label _Label9;

		private System.Windows.Forms.Label _Label10;

		private System.Windows.Forms.Label _Label11;

		private System.Windows.Forms.Label _Label25;

		private System.Windows.Forms.Button _Button1;

		private System.Windows.Forms.GroupBox _GroupBox9;

		private System.Windows.Forms.Label _Label5;

		private System.Windows.Forms.Label _Label24;

		private System.Windows.Forms.TextBox _TextBox2;

		private System.Windows.Forms.Label _Label7;

		private System.Windows.Forms.Label _Label12;

		private System.Windows.Forms.Label _Label23;

		private System.Windows.Forms.Label _Label13;

		private System.Windows.Forms.Label _Label20;

		private System.Windows.Forms.Label _Label14;

		private System.Windows.Forms.Label _Label15;

		private System.Windows.Forms.Label _Label22;

		private System.Windows.Forms.Label _Label21;

		private System.Windows.Forms.Label _Label16;

		private System.Windows.Forms.GroupBox _GroupBox8;
		private System.ComponentModel.IContainer components;
		//メモ : 以下のプロシージャは Windows フォーム デザイナで必要です。
		//        Windows フォーム デザイナを使用して変更できます。  
		//        コード エディタは使用しないでください。
		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.GroupBox1 = new System.Windows.Forms.GroupBox();
			this.Label27 = new System.Windows.Forms.Label();
			this.Label26 = new System.Windows.Forms.Label();
			this.Label8 = new System.Windows.Forms.Label();
			this.Label1 = new System.Windows.Forms.Label();
			this.GroupBox2 = new System.Windows.Forms.GroupBox();
			this.Label2 = new System.Windows.Forms.Label();
			this.Label9 = new System.Windows.Forms.Label();
			this.GroupBox3 = new System.Windows.Forms.GroupBox();
			this.Label3 = new System.Windows.Forms.Label();
			this.Label10 = new System.Windows.Forms.Label();
			this.GroupBox4 = new System.Windows.Forms.GroupBox();
			this.Label11 = new System.Windows.Forms.Label();
			this.Label4 = new System.Windows.Forms.Label();
			this.GroupBox6 = new System.Windows.Forms.GroupBox();
			this.Label33 = new System.Windows.Forms.Label();
			this.Label28 = new System.Windows.Forms.Label();
			this.Button6 = new System.Windows.Forms.Button();
			this.Label5 = new System.Windows.Forms.Label();
			this.TextBox2 = new System.Windows.Forms.TextBox();
			this.Label7 = new System.Windows.Forms.Label();
			this.Label12 = new System.Windows.Forms.Label();
			this.GroupBox8 = new System.Windows.Forms.GroupBox();
			this.Label6 = new System.Windows.Forms.Label();
			this.Label25 = new System.Windows.Forms.Label();
			this.Label24 = new System.Windows.Forms.Label();
			this.Label23 = new System.Windows.Forms.Label();
			this.Label22 = new System.Windows.Forms.Label();
			this.Label21 = new System.Windows.Forms.Label();
			this.Label20 = new System.Windows.Forms.Label();
			this.Label19 = new System.Windows.Forms.Label();
			this.Button7 = new System.Windows.Forms.Button();
			this.OpenFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.GroupBox7 = new System.Windows.Forms.GroupBox();
			this.Label32 = new System.Windows.Forms.Label();
			this.TextBox5 = new System.Windows.Forms.TextBox();
			this.Label31 = new System.Windows.Forms.Label();
			this.Label30 = new System.Windows.Forms.Label();
			this.TextBox1 = new System.Windows.Forms.TextBox();
			this.TextBox4 = new System.Windows.Forms.TextBox();
			this.Label29 = new System.Windows.Forms.Label();
			this.Button8 = new System.Windows.Forms.Button();
			this.Button1 = new System.Windows.Forms.Button();
			this.GroupBox9 = new System.Windows.Forms.GroupBox();
			this.GroupBox5 = new System.Windows.Forms.GroupBox();
			this.Label17 = new System.Windows.Forms.Label();
			this.Label18 = new System.Windows.Forms.Label();
			this.Label15 = new System.Windows.Forms.Label();
			this.Label16 = new System.Windows.Forms.Label();
			this.Label14 = new System.Windows.Forms.Label();
			this.Label13 = new System.Windows.Forms.Label();
			this.GroupBox1.SuspendLayout();
			this.GroupBox2.SuspendLayout();
			this.GroupBox3.SuspendLayout();
			this.GroupBox4.SuspendLayout();
			this.GroupBox6.SuspendLayout();
			this.GroupBox8.SuspendLayout();
			this.GroupBox7.SuspendLayout();
			this.GroupBox9.SuspendLayout();
			this.GroupBox5.SuspendLayout();
			this.SuspendLayout();
			//
			//GroupBox1
			//
			this.GroupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.Label27,
				this.Label26,
				this.Label8,
				this.Label1
			});
			this.GroupBox1.Location = new System.Drawing.Point(8, 16);
			this.GroupBox1.Name = "GroupBox1";
			this.GroupBox1.Size = new System.Drawing.Size(88, 112);
			this.GroupBox1.TabIndex = 0;
			this.GroupBox1.TabStop = false;
			this.GroupBox1.Text = "1,節点数、接点座標入力";
			//
			//Label27
			//
			this.Label27.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Label27.Location = new System.Drawing.Point(8, 88);
			this.Label27.Name = "Label27";
			this.Label27.Size = new System.Drawing.Size(64, 16);
			this.Label27.TabIndex = 4;
			//
			//Label26
			//
			this.Label26.Location = new System.Drawing.Point(8, 72);
			this.Label26.Name = "Label26";
			this.Label26.Size = new System.Drawing.Size(64, 16);
			this.Label26.TabIndex = 3;
			this.Label26.Text = "全自由度";
			//
			//Label8
			//
			this.Label8.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Label8.Location = new System.Drawing.Point(8, 48);
			this.Label8.Name = "Label8";
			this.Label8.Size = new System.Drawing.Size(48, 16);
			this.Label8.TabIndex = 2;
			//
			//Label1
			//
			this.Label1.Location = new System.Drawing.Point(8, 32);
			this.Label1.Name = "Label1";
			this.Label1.Size = new System.Drawing.Size(48, 16);
			this.Label1.TabIndex = 1;
			this.Label1.Text = "節点数";
			//
			//GroupBox2
			//
			this.GroupBox2.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.Label2,
				this.Label9
			});
			this.GroupBox2.Location = new System.Drawing.Point(8, 136);
			this.GroupBox2.Name = "GroupBox2";
			this.GroupBox2.Size = new System.Drawing.Size(88, 72);
			this.GroupBox2.TabIndex = 1;
			this.GroupBox2.TabStop = false;
			this.GroupBox2.Text = "3,要素数、頂点番号";
			//
			//Label2
			//
			this.Label2.Location = new System.Drawing.Point(8, 32);
			this.Label2.Name = "Label2";
			this.Label2.Size = new System.Drawing.Size(48, 16);
			this.Label2.TabIndex = 1;
			this.Label2.Text = "要素数";
			//
			//Label9
			//
			this.Label9.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Label9.Location = new System.Drawing.Point(8, 48);
			this.Label9.Name = "Label9";
			this.Label9.Size = new System.Drawing.Size(48, 16);
			this.Label9.TabIndex = 8;
			//
			//GroupBox3
			//
			this.GroupBox3.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.Label3,
				this.Label10
			});
			this.GroupBox3.Location = new System.Drawing.Point(8, 216);
			this.GroupBox3.Name = "GroupBox3";
			this.GroupBox3.Size = new System.Drawing.Size(88, 72);
			this.GroupBox3.TabIndex = 2;
			this.GroupBox3.TabStop = false;
			this.GroupBox3.Text = "4,固定境界条件";
			//
			//Label3
			//
			this.Label3.Location = new System.Drawing.Point(8, 32);
			this.Label3.Name = "Label3";
			this.Label3.Size = new System.Drawing.Size(48, 16);
			this.Label3.TabIndex = 1;
			this.Label3.Text = "要素数";
			//
			//Label10
			//
			this.Label10.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Label10.Location = new System.Drawing.Point(8, 48);
			this.Label10.Name = "Label10";
			this.Label10.Size = new System.Drawing.Size(48, 16);
			this.Label10.TabIndex = 8;
			//
			//GroupBox4
			//
			this.GroupBox4.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.Label11,
				this.Label4
			});
			this.GroupBox4.Location = new System.Drawing.Point(104, 176);
			this.GroupBox4.Name = "GroupBox4";
			this.GroupBox4.Size = new System.Drawing.Size(120, 56);
			this.GroupBox4.TabIndex = 3;
			this.GroupBox4.TabStop = false;
			this.GroupBox4.Text = "5,流出入境界条件";
			//
			//Label11
			//
			this.Label11.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Label11.Location = new System.Drawing.Point(16, 32);
			this.Label11.Name = "Label11";
			this.Label11.Size = new System.Drawing.Size(48, 16);
			this.Label11.TabIndex = 3;
			//
			//Label4
			//
			this.Label4.Location = new System.Drawing.Point(16, 16);
			this.Label4.Name = "Label4";
			this.Label4.Size = new System.Drawing.Size(48, 16);
			this.Label4.TabIndex = 1;
			this.Label4.Text = "境界数";
			//
			//GroupBox6
			//
			this.GroupBox6.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.Label33,
				this.Label28,
				this.Button6,
				this.Label5,
				this.TextBox2,
				this.Label7,
				this.Label12,
				this.GroupBox8
			});
			this.GroupBox6.Location = new System.Drawing.Point(248, 16);
			this.GroupBox6.Name = "GroupBox6";
			this.GroupBox6.Size = new System.Drawing.Size(128, 328);
			this.GroupBox6.TabIndex = 5;
			this.GroupBox6.TabStop = false;
			this.GroupBox6.Text = "2,計算";
			//
			//Label33
			//
			this.Label33.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Label33.Location = new System.Drawing.Point(16, 32);
			this.Label33.Name = "Label33";
			this.Label33.Size = new System.Drawing.Size(56, 16);
			this.Label33.TabIndex = 18;
			//
			//Label28
			//
			this.Label28.Location = new System.Drawing.Point(8, 16);
			this.Label28.Name = "Label28";
			this.Label28.Size = new System.Drawing.Size(72, 16);
			this.Label28.TabIndex = 17;
			this.Label28.Text = "最大バンド幅";
			//
			//Button6
			//
			this.Button6.Location = new System.Drawing.Point(16, 80);
			this.Button6.Name = "Button6";
			this.Button6.Size = new System.Drawing.Size(64, 32);
			this.Button6.TabIndex = 0;
			this.Button6.Text = "計算";
			//
			//Label5
			//
			this.Label5.Location = new System.Drawing.Point(8, 56);
			this.Label5.Name = "Label5";
			this.Label5.Size = new System.Drawing.Size(88, 16);
			this.Label5.TabIndex = 10;
			this.Label5.Text = "最大繰り返し数";
			//
			//TextBox2
			//
			this.TextBox2.Location = new System.Drawing.Point(96, 56);
			this.TextBox2.Name = "TextBox2";
			this.TextBox2.Size = new System.Drawing.Size(24, 19);
			this.TextBox2.TabIndex = 11;
			this.TextBox2.Text = "40";
			this.TextBox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			//
			//Label7
			//
			this.Label7.Location = new System.Drawing.Point(8, 120);
			this.Label7.Name = "Label7";
			this.Label7.Size = new System.Drawing.Size(96, 16);
			this.Label7.TabIndex = 12;
			this.Label7.Text = "現在の繰り返し数";
			//
			//Label12
			//
			this.Label12.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Label12.Location = new System.Drawing.Point(80, 136);
			this.Label12.Name = "Label12";
			this.Label12.Size = new System.Drawing.Size(32, 16);
			this.Label12.TabIndex = 13;
			this.Label12.Text = "1";
			this.Label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			//GroupBox8
			//
			this.GroupBox8.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.Label6,
				this.Label25,
				this.Label24,
				this.Label23,
				this.Label22,
				this.Label21,
				this.Label20,
				this.Label19
			});
			this.GroupBox8.Location = new System.Drawing.Point(8, 160);
			this.GroupBox8.Name = "GroupBox8";
			this.GroupBox8.Size = new System.Drawing.Size(112, 160);
			this.GroupBox8.TabIndex = 16;
			this.GroupBox8.TabStop = false;
			this.GroupBox8.Text = "収束状況";
			//
			//Label6
			//
			this.Label6.Location = new System.Drawing.Point(8, 16);
			this.Label6.Name = "Label6";
			this.Label6.Size = new System.Drawing.Size(96, 16);
			this.Label6.TabIndex = 21;
			this.Label6.Text = "（＋）になれば収束";
			//
			//Label25
			//
			this.Label25.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Label25.Location = new System.Drawing.Point(32, 136);
			this.Label25.Name = "Label25";
			this.Label25.Size = new System.Drawing.Size(72, 16);
			this.Label25.TabIndex = 20;
			//
			//Label24
			//
			this.Label24.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Label24.Location = new System.Drawing.Point(32, 112);
			this.Label24.Name = "Label24";
			this.Label24.Size = new System.Drawing.Size(72, 16);
			this.Label24.TabIndex = 19;
			//
			//Label23
			//
			this.Label23.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Label23.Location = new System.Drawing.Point(32, 88);
			this.Label23.Name = "Label23";
			this.Label23.Size = new System.Drawing.Size(72, 16);
			this.Label23.TabIndex = 18;
			//
			//Label22
			//
			this.Label22.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Label22.Location = new System.Drawing.Point(32, 64);
			this.Label22.Name = "Label22";
			this.Label22.Size = new System.Drawing.Size(72, 16);
			this.Label22.TabIndex = 17;
			//
			//Label21
			//
			this.Label21.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Label21.Location = new System.Drawing.Point(32, 40);
			this.Label21.Name = "Label21";
			this.Label21.Size = new System.Drawing.Size(72, 16);
			this.Label21.TabIndex = 16;
			//
			//Label20
			//
			this.Label20.Location = new System.Drawing.Point(0, 64);
			this.Label20.Name = "Label20";
			this.Label20.Size = new System.Drawing.Size(32, 16);
			this.Label20.TabIndex = 15;
			this.Label20.Text = "先回";
			//
			//Label19
			//
			this.Label19.Location = new System.Drawing.Point(0, 40);
			this.Label19.Name = "Label19";
			this.Label19.Size = new System.Drawing.Size(32, 16);
			this.Label19.TabIndex = 14;
			this.Label19.Text = "今回";
			//
			//Button7
			//
			this.Button7.Location = new System.Drawing.Point(16, 8);
			this.Button7.Name = "Button7";
			this.Button7.Size = new System.Drawing.Size(96, 32);
			this.Button7.TabIndex = 6;
			this.Button7.Text = "Excelを開く";
			//
			//GroupBox7
			//
			this.GroupBox7.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.Label32,
				this.TextBox5,
				this.Label31,
				this.Label30,
				this.TextBox1,
				this.TextBox4,
				this.Label29,
				this.Button8
			});
			this.GroupBox7.Location = new System.Drawing.Point(8, 344);
			this.GroupBox7.Name = "GroupBox7";
			this.GroupBox7.Size = new System.Drawing.Size(368, 72);
			this.GroupBox7.TabIndex = 7;
			this.GroupBox7.TabStop = false;
			this.GroupBox7.Text = "3､結果をExcel 転送";
			//
			//Label32
			//
			this.Label32.Location = new System.Drawing.Point(112, 48);
			this.Label32.Name = "Label32";
			this.Label32.Size = new System.Drawing.Size(48, 16);
			this.Label32.TabIndex = 11;
			this.Label32.Text = "最大値";
			//
			//TextBox5
			//
			this.TextBox5.Location = new System.Drawing.Point(160, 48);
			this.TextBox5.Name = "TextBox5";
			this.TextBox5.Size = new System.Drawing.Size(40, 19);
			this.TextBox5.TabIndex = 10;
			this.TextBox5.Text = "";
			//
			//Label31
			//
			this.Label31.Location = new System.Drawing.Point(8, 48);
			this.Label31.Name = "Label31";
			this.Label31.Size = new System.Drawing.Size(48, 16);
			this.Label31.TabIndex = 9;
			this.Label31.Text = "最小値";
			//
			//Label30
			//
			this.Label30.Location = new System.Drawing.Point(8, 16);
			this.Label30.Name = "Label30";
			this.Label30.Size = new System.Drawing.Size(200, 24);
			this.Label30.TabIndex = 6;
			this.Label30.Text = "1､等圧線の圧力範囲(指定しない場合は空白とする）";
			//
			//TextBox1
			//
			this.TextBox1.Location = new System.Drawing.Point(56, 48);
			this.TextBox1.Name = "TextBox1";
			this.TextBox1.Size = new System.Drawing.Size(40, 19);
			this.TextBox1.TabIndex = 5;
			this.TextBox1.Text = "";
			//
			//TextBox4
			//
			this.TextBox4.Location = new System.Drawing.Point(240, 40);
			this.TextBox4.Name = "TextBox4";
			this.TextBox4.Size = new System.Drawing.Size(40, 19);
			this.TextBox4.TabIndex = 4;
			this.TextBox4.Text = "20";
			this.TextBox4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			//
			//Label29
			//
			this.Label29.Location = new System.Drawing.Point(232, 8);
			this.Label29.Name = "Label29";
			this.Label29.Size = new System.Drawing.Size(64, 32);
			this.Label29.TabIndex = 3;
			this.Label29.Text = "2,等圧線の分割数";
			//
			//Button8
			//
			this.Button8.Location = new System.Drawing.Point(296, 16);
			this.Button8.Name = "Button8";
			this.Button8.Size = new System.Drawing.Size(64, 32);
			this.Button8.TabIndex = 0;
			this.Button8.Text = "転送";
			//
			//Button1
			//
			this.Button1.Location = new System.Drawing.Point(128, 240);
			this.Button1.Name = "Button1";
			this.Button1.Size = new System.Drawing.Size(80, 32);
			this.Button1.TabIndex = 8;
			this.Button1.Text = "データ入力";
			//
			//GroupBox9
			//
			this.GroupBox9.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.GroupBox5,
				this.Button1,
				this.GroupBox1,
				this.GroupBox2,
				this.GroupBox3,
				this.GroupBox4
			});
			this.GroupBox9.Location = new System.Drawing.Point(8, 48);
			this.GroupBox9.Name = "GroupBox9";
			this.GroupBox9.Size = new System.Drawing.Size(232, 296);
			this.GroupBox9.TabIndex = 9;
			this.GroupBox9.TabStop = false;
			this.GroupBox9.Text = "1,データ入力";
			//
			//GroupBox5
			//
			this.GroupBox5.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.Label17,
				this.Label18,
				this.Label15,
				this.Label16,
				this.Label14,
				this.Label13
			});
			this.GroupBox5.Location = new System.Drawing.Point(104, 16);
			this.GroupBox5.Name = "GroupBox5";
			this.GroupBox5.Size = new System.Drawing.Size(120, 152);
			this.GroupBox5.TabIndex = 15;
			this.GroupBox5.TabStop = false;
			this.GroupBox5.Text = "2,粘性係数他";
			//
			//Label17
			//
			this.Label17.Location = new System.Drawing.Point(8, 112);
			this.Label17.Name = "Label17";
			this.Label17.Size = new System.Drawing.Size(48, 24);
			this.Label17.TabIndex = 13;
			this.Label17.Text = "収束パラメーター";
			//
			//Label18
			//
			this.Label18.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Label18.Location = new System.Drawing.Point(64, 112);
			this.Label18.Name = "Label18";
			this.Label18.Size = new System.Drawing.Size(48, 16);
			this.Label18.TabIndex = 14;
			//
			//Label15
			//
			this.Label15.Location = new System.Drawing.Point(8, 64);
			this.Label15.Name = "Label15";
			this.Label15.Size = new System.Drawing.Size(72, 16);
			this.Label15.TabIndex = 11;
			this.Label15.Text = "密度（kg/m3)";
			//
			//Label16
			//
			this.Label16.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Label16.Location = new System.Drawing.Point(32, 80);
			this.Label16.Name = "Label16";
			this.Label16.Size = new System.Drawing.Size(80, 16);
			this.Label16.TabIndex = 12;
			//
			//Label14
			//
			this.Label14.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Label14.Location = new System.Drawing.Point(32, 40);
			this.Label14.Name = "Label14";
			this.Label14.Size = new System.Drawing.Size(80, 16);
			this.Label14.TabIndex = 10;
			//
			//Label13
			//
			this.Label13.Location = new System.Drawing.Point(8, 16);
			this.Label13.Name = "Label13";
			this.Label13.Size = new System.Drawing.Size(96, 24);
			this.Label13.TabIndex = 9;
			this.Label13.Text = "粘性係数μ（Pa*sec）";
			//
			//Form1
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(384, 422);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.GroupBox9,
				this.GroupBox7,
				this.Button7,
				this.GroupBox6
			});
			this.Name = "Form1";
			this.Text = "2次元非圧縮性定常流れ解析";
			this.GroupBox1.ResumeLayout(false);
			this.GroupBox2.ResumeLayout(false);
			this.GroupBox3.ResumeLayout(false);
			this.GroupBox4.ResumeLayout(false);
			this.GroupBox6.ResumeLayout(false);
			this.GroupBox8.ResumeLayout(false);
			this.GroupBox7.ResumeLayout(false);
			this.GroupBox9.ResumeLayout(false);
			this.GroupBox5.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Each accepted file starts a new Excel instance through COM and opens the workbook in it;
		/// worksheet indexes count from 1.
		/// </summary>
		private void Button7_Click(object sender, System.EventArgs e)
		{
			//Excelファイルを開く
			OpenFileDialog1.Filter = "Excel　file(*.xls)|*.xls";

			if (OpenFileDialog1.ShowDialog() == DialogResult.OK) {
				xlApp = (Excel.Application)Interaction.CreateObject("Excel.Application", "");
				xlApp.Workbooks.Open(OpenFileDialog1.FileName);

				xlsheet = (Excel.Worksheet)xlApp.Worksheets[1];
				xlsheet.Application.Visible = true;
			}
		}

		/// <summary>
		/// Needs a finished Button6_Click run, since it reads Y, CORD and NOP. Writes one row per
		/// node to sheet 7 and one row per isobar segment to sheet 8.
		/// </summary>
		private void Button8_Click(object sender, System.EventArgs e)
		{
			if (xlApp == null) {
				Interaction.MsgBox("Excelが開かれていません.Excelを開いて再度実行してください。");
				return;
			}
			Cursor = Cursors.WaitCursor;
			System.Windows.Forms.MessageBox.Show("計算が終了するまで、Excel、AutoCadをアクティブにさせないでください。", "注意");

			short i1 = 0;
			short i2 = 0;
			short i3 = 0;
			short i4 = 0;
			short i5 = 0;
			short i6 = 0;
			short i7 = 0;
			short i8 = 0;
			short i9 = 0;
			short i10 = 0;
			double pitch = 0, level = 0, ratio = 0, rest = 0;
			double max = 0, min = 0, x1 = 0, x2 = 0, y1 = 0, y2 = 0;

			//前回までのデータクリアー
			xlsheet = (Excel.Worksheet)xlApp.Worksheets[7];
			// Empties rows 3-3003 of columns A-F, so rows from a larger previous model do not
			// remain within that range.
			xlsheet.get_Range("A3:F3003").set_Value(Missing.Value, "");

			//節点データをExcelに書き出す
			double[] pressure = new double[NP + 1];
			// i1 counts the unknowns before node i4, so Y[i1+i5] is unknown i5 of that node.
			i1 = 0;
			for (i4 = 1; i4 <= NP; i4++) {
				// Column A gets the node number, B and C its coordinates, and D onward its
				// unknowns in order.
				xlsheet.Cells[i4 + 2, 1] = i4;
				xlsheet.Cells[i4 + 2, 2] = CORD[i4, 1];
				xlsheet.Cells[i4 + 2, 3] = CORD[i4, 2];
				for (i5 = 1; i5 <= NVP[i4]; i5++) {
					xlsheet.Cells[i4 + 2, i5 + 3] = Y[i1 + i5];
					// The third DOF of a node is its pressure, kept for the isobars.
					// Nodes with fewer than 3 DOFs keep 0.
					if (i5 == 3) {
						pressure[i4] = Y[i1 + i5];
					}
				}
				i1 = (short)(i1 + NVP[i4]);
			}

			//等圧線データをExcelに書き出す
			xlsheet = (Excel.Worksheet)xlApp.Worksheets[8];
			xlsheet.get_Range("A3:D3003").set_Value(Missing.Value, "");

			// max and min start at 0, so the automatic range always includes zero.
			if (TextBox1.Text == "" | TextBox5.Text == "") {
				for (i4 = 1; i4 <= NP; i4++) {
					if (pressure[i4] > max) {
						max = pressure[i4];
					}
					if (pressure[i4] < min) {
						min = pressure[i4];
					}
				}
			}
			// A filled box overrides the bound found from the data.
			if (TextBox1.Text != "")
				min = Convert.ToDouble(TextBox1.Text);
			if (TextBox5.Text != "")
				max = Convert.ToDouble(TextBox5.Text);
			// Example: min 0, max 100 and 20 divisions give a pitch of 5 and levels 5, 10, ...,
			// 95.
			i1 = Convert.ToInt16(TextBox4.Text);
			pitch = (max - min) / i1;
			// Equal bounds give no levels, so it returns without writing segments or showing a
			// message.
			if (pitch == 0) {
				Cursor = Cursors.Default;
				return;
			}
			// i7 is the next output row, starting at sheet row 3.
			i7 = 1;
			for (i4 = 1; i4 <= NE; i4++) {
				i5 = NOP[i4, 1];
				i6 = NOP[i4, 2];
				i2 = NOP[i4, 3];
				// Three compare-swaps sort the corner nodes by pressure, giving
				// pressure[i5]<=pressure[i6]<=pressure[i2].
				if (pressure[i5] > pressure[i6]) {
					i3 = i5;
					i5 = i6;
					i6 = i3;
				}
				if (pressure[i6] > pressure[i2]) {
					i3 = i6;
					i6 = i2;
					i2 = i3;
				}
				if (pressure[i5] > pressure[i6]) {
					i3 = i5;
					i5 = i6;
					i6 = i3;
				}
				// Only elements lying wholly inside the range [min,max] are drawn.
				if (pressure[i5] >= min & pressure[i2] <= max) {
					// i8 and i9 are the level indexes at the lowest and highest corner. Example:
					// pitch 5, min 0 and corner pressures 12, 20, 31 give i8=2 and i9=6, so levels
					// 15, 20, 25 and 30 each yield a segment.
					i8 = Convert.ToInt16(Conversion.Fix((pressure[i5] - min) / pitch));
					i9 = Convert.ToInt16(Conversion.Fix((pressure[i2] - min) / pitch));
					// Equal indexes mean no level lies inside the element.
					if (i8 != i9) {
						for (i10 = (short)(i8 + 1); i10 <= i9; i10++) {
							// Each crossing level gives one segment. One end lies on the min-max
							// edge. The other lies on the min-mid edge if level<=pressure[i6], and on
							// the mid-max edge otherwise.
							level = i10 * pitch + min;
							if (pressure[i2] != pressure[i5]) {
								ratio = (level - pressure[i5]) / (pressure[i2] - pressure[i5]);
								rest = 1 - ratio;
								x1 = ratio * CORD[i2, 1] + rest * CORD[i5, 1];
								y1 = ratio * CORD[i2, 2] + rest * CORD[i5, 2];
								// Continuing the example, level 15 is at most 20, so the second
								// end lies on the min-mid edge at ratio (15-12)/(20-12)=0.375;
								// level 25 uses the mid-max edge at ratio (25-20)/(31-20).
								if (pressure[i6] >= level & pressure[i6] != pressure[i5]) {
									ratio = (level - pressure[i5]) / (pressure[i6] - pressure[i5]);
									rest = 1 - ratio;
									x2 = ratio * CORD[i6, 1] + rest * CORD[i5, 1];
									y2 = ratio * CORD[i6, 2] + rest * CORD[i5, 2];
								} else if (pressure[i2] != pressure[i6]) {
									ratio = (level - pressure[i6]) / (pressure[i2] - pressure[i6]);
									rest = 1 - ratio;
									x2 = ratio * CORD[i2, 1] + rest * CORD[i6, 1];
									y2 = ratio * CORD[i2, 2] + rest * CORD[i6, 2];
								}
							}
							// Multiplying by 1000 returns the coordinates to the units read from
							// sheet 2.
							xlsheet.Cells[i7 + 2, 1] = 1000 * x1;
							xlsheet.Cells[i7 + 2, 2] = 1000 * y1;
							xlsheet.Cells[i7 + 2, 3] = 1000 * x2;
							xlsheet.Cells[i7 + 2, 4] = 1000 * y2;
							i7 += 1;
						}
					}
				}
			}
			Cursor = Cursors.Default;
			System.Windows.Forms.MessageBox.Show("転送が終了しました。", "メッセージ");
		}

		/// <summary>
		/// Loads the model from sheets 2-6 and sizes every model array from the counts found;
		/// Button6_Click needs these arrays. Counts come from the last filled row below a header
		/// cell, so a gap in column A ends a table there.
		/// </summary>
		private void Button1_Click(object sender, System.EventArgs e)
		{
			short i1 = 0;
			short i2 = 0;
			short i3 = 0;
			short i4 = 0;
			short i5 = 0;
			short i6 = 0;
			short i8 = 0;
			short j = 0;
			int i9 = 0;
			int lastRow = 0;
			string chkstr;

			//----------------------節点接点位置情報入力--------------------------
			try {
				// With no workbook, xlApp is null and this access throws, which is caught here.
				xlsheet = (Excel.Worksheet)xlApp.Worksheets[2];
			} catch (Exception) {
				Interaction.MsgBox("Excelが開かれていません.Excelを開いて再度実行してください。");
				return;
			}
			// NP is the last filled row of column A below A11 minus 11, so the node table must be
			// contiguous. The row is capped at short.MaxValue before the conversion, and a result
			// above 3000 (as from an empty column, where End jumps to the sheet bottom) is forced to 0.
			NP = Convert.ToInt16(Math.Min(xlsheet.get_Range("A11").get_End(Excel.XlDirection.xlDown).Row, short.MaxValue));
			// Node rows start at row 12.
			NP = (short)(NP - 11);
			if (NP > 3000) {
				NP = 0;
			}
			Label8.Text = NP.ToString();

			// Sized NP+1 so nodes index from 1.
			NVP = new short[NP + 1];
			CORD = new double[NP + 1, 3];
			NPERM = new short[NP + 1];

			NEQ = 0;
			for (i1 = 1; i1 <= NP; i1++) {
				// Columns B and C hold x and y, and column E the node's unknown count.
				NVP[i1] = Convert.ToInt16(((Excel.Range)xlsheet.Cells[i1 + 11, 5]).get_Value(Missing.Value));
				CORD[i1, 1] = Convert.ToDouble(((Excel.Range)xlsheet.Cells[i1 + 11, 2]).get_Value(Missing.Value)) / 1000;
				CORD[i1, 2] = Convert.ToDouble(((Excel.Range)xlsheet.Cells[i1 + 11, 3]).get_Value(Missing.Value)) / 1000;
				NEQ = (short)(NEQ + NVP[i1]);
			}
			// NPERM is a running sum of NVP; see the example at its field.
			if (NP > 0)
				NPERM[1] = 0;
			for (i1 = 2; i1 <= NP; i1++) {
				NPERM[i1] = (short)(NPERM[i1 - 1] + NVP[i1 - 1]);
			}
			Label27.Text = NEQ.ToString();

			// Right-side, solution and work vectors hold one slot per unknown.
			G = new double[NEQ + 1];
			GG = new double[NEQ + 1];
			YY = new double[NEQ + 1];
			Z = new double[NEQ + 1];
			Y = new double[NEQ + 1];
			NX = new short[NEQ + 1];

			// Row 4 holds ORT[1], ORT[2] and EPS in columns B, C and D.
			xlsheet = (Excel.Worksheet)xlApp.Worksheets[3];
			//物性,繰り返し数、収束規準他を代入
			ORT[1] = Convert.ToDouble(((Excel.Range)xlsheet.Cells[4, 2]).get_Value(Missing.Value));
			ORT[2] = Convert.ToDouble(((Excel.Range)xlsheet.Cells[4, 3]).get_Value(Missing.Value));
			EPS = Convert.ToDouble(((Excel.Range)xlsheet.Cells[4, 4]).get_Value(Missing.Value));
			Label14.Text = ORT[1].ToString();
			Label16.Text = ORT[2].ToString();
			Label18.Text = EPS.ToString();

			//-------------------要素接点の情報を配置-------------------------------
			xlsheet = (Excel.Worksheet)xlApp.Worksheets[4];
			// Element rows start at row 10 below the header in A9, capped as for nodes; more than
			// 1000 elements counts as none.
			NE = Convert.ToInt16(Math.Min(xlsheet.get_Range("A9").get_End(Excel.XlDirection.xlDown).Row, short.MaxValue));
			NE = (short)(NE - 9);
			if (NE > 1000)
				NE = 0;
			Label9.Text = NE.ToString();

			NOP = new short[NE + 1, 7];
			// Twelve 6 by 6 slices per element, six for C and six for D.
			F = new double[12 * NE + 1, 7, 7];
			for (i1 = 1; i1 <= NE; i1++)
			{
				for (j = 1; j <= 6; j++)
				{
					// Columns B-G give the element's six node numbers.
					NOP[i1, j] = Convert.ToInt16(((Excel.Range)xlsheet.Cells[i1 + 9, j + 1]).get_Value(Missing.Value));
				}
			}

			// For each element, the unknowns of all nodes numbered from its lowest to its highest
			// corner are summed. Example: corners 5, 7, 9 with nodes 6 and 8 carrying 2 unknowns
			// give 3+2+3+2+3=13; the largest sum is then doubled.
			NBAND = 0;
			for (i4 = 1; i4 <= NE; i4++)
			{
				i1 = NOP[i4, 1];
				j = NOP[i4, 2];
				i8 = NOP[i4, 3];
				// Three compare-swaps sort the corner numbers, giving i1<=j<=i8.
				if (i1 > j)
				{
					i5 = i1;
					i1 = j;
					j = i5;
				}
				if (j > i8)
				{
					i5 = j;
					j = i8;
					i8 = i5;
				}
				if (i1 > j)
				{
					i5 = i1;
					i1 = j;
					j = i5;
				}
				i3 = 0;
				for (i6 = i1; i6 <= i8; i6++)
				{
					i3 = (short)(i3 + NVP[i6]);
				}
				if (i3 > NBAND)
				{
					NBAND = i3;
				}
			}
			NBAND = (short)(2 * NBAND);
			Label33.Text = NBAND.ToString();

			// NBAND+2 columns, so band column NBAND+1 is valid.
			EK = new double[NEQ + 1, NBAND + 1 + 1];
			X = new double[NEQ + 1, NBAND + 1 + 1];

			//-------------------境界（固定、流入出）の情報を抽出-------------------------------
			xlsheet = (Excel.Worksheet)xlApp.Worksheets[5];
			// An empty column ends at the sheet bottom: the row is capped at short.MaxValue so that
			// the short row counter below cannot wrap.
			lastRow = Math.Min(xlsheet.get_Range("A9").get_End(Excel.XlDirection.xlDown).Row, short.MaxValue);
			lastRow = lastRow - 9;
			NB = 0;
			// The first pass only counts filled cells in columns C-E so the arrays can be sized;
			// Convert.ToString turns an empty cell's null into "", so it is skipped.
			for (i1 = 1; i1 <= lastRow; i1++)
			{
				for (j = 3; j <= 5; j++)
				{
					chkstr = Convert.ToString(((Excel.Range)xlsheet.Cells[i1 + 9, j]).get_Value(Missing.Value));
					if (chkstr != "")
					{
						NB = (short)(NB + 1);
					}
				}
			}
			if (NB > 3000)
			{
				NB = 0;
			}
			Label10.Text = NB.ToString();

			NBC = new short[NB + 1];
			NFIX = new short[NB + 1];
			VBC = new double[NB + 1];

			// The second pass repeats the same scan, so entries are ordered by sheet row and then
			// by column.
			NB = 0;
			for (i1 = 1; i1 <= lastRow; i1++)
			{
				for (j = 3; j <= 5; j++)
				{
					chkstr = Convert.ToString(((Excel.Range)xlsheet.Cells[i1 + 9, j]).get_Value(Missing.Value));
					if (chkstr != "")
					{
						NB = (short)(NB + 1);
						NBC[NB] = Convert.ToInt16(((Excel.Range)xlsheet.Cells[i1 + 9, 1]).get_Value(Missing.Value));
						VBC[NB] = Convert.ToDouble(((Excel.Range)xlsheet.Cells[i1 + 9, j]).get_Value(Missing.Value));
						// Column C fixes unknown 1, D unknown 2 and E unknown 3.
						NFIX[NB] = (short)(j - 2);
					}
				}
			}

			//--------------------流出流入境界の節点を抽出------------------------------------
			xlsheet = (Excel.Worksheet)xlApp.Worksheets[6];
			// Inflow/outflow rows start at row 10.
			NC = xlsheet.get_Range("A9").get_End(Excel.XlDirection.xlDown).Row;
			NC = NC - 9;
			// An empty A10 means End jumped past the data, so there are no rows.
			string firstCell = Convert.ToString(((Excel.Range)xlsheet.Cells[10, 1]).get_Value(Missing.Value));
			if (firstCell == "")
				NC = 0;
			if (NC > 1000)
				NC = 0;
			Label11.Text = NC.ToString();
			NCB = new short[NC + 1, 7];
			for (i1 = 1; i1 <= NC; i1++)
			{
				for (j = 1; j <= 3; j++)
				{
					// Columns A-C give three node numbers per row.
					i9 = Convert.ToInt32(((Excel.Range)xlsheet.Cells[i1 + 9, j]).get_Value(Missing.Value));

					// Takes the node's first fixed entry; a node with none leaves 0 in NCB.
					for (i2 = 1; i2 <= NB; i2++)
					{
						if ((NBC[i2] == i9))
						{
							NCB[i1, j] = i2;
							NCB[i1, j + 3] = (short)(i2 + 1);
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Runs one assembly and then up to TextBox2 passes of NEWTON on the model loaded by
		/// Button1_Click. It shows the convergence value in Label21-Label25 and stops as soon as
		/// that value turns positive.
		/// </summary>
		private void Button6_Click(object sender, System.EventArgs e)
		{
			short ICIR = 0;
			int s = 0;
			double maxChange = 0;
			double maxValue = 0;
			double conv = 0;

			// Before データ入力 there are no equations, and NEWTON's band scan would never end.
			if (NEQ == 0) {
				Interaction.MsgBox("データが入力されていません.データ入力をして再度実行してください。");
				return;
			}
			Cursor = Cursors.WaitCursor;
			// A new calculation starts with the linear solve that applies the fixed values.
			NIN = 0;
			try {
				// EK and G do not depend on Y, so they are built once; NEWTON adds the Y-dependent
				// terms to its own copy.
				FORMK();
				for (ICIR = 1; ICIR <= Convert.ToInt16(TextBox2.Text); ICIR++) {
					Label12.Text = ICIR.ToString();
					NEWTON(ICIR);
					//収束状況：収束パラメーター－（最大変化量／最大値）
					maxChange = 0;
					maxValue = 0;
					for (s = 1; s <= NEQ; s++) {
						if (Math.Abs(Y[s] - YY[s]) > maxChange)
							maxChange = Math.Abs(Y[s] - YY[s]);
						if (Math.Abs(Y[s]) > maxValue)
							maxValue = Math.Abs(Y[s]);
					}
					// Example: EPS 0.001, largest change 0.0005 and largest magnitude 2 give
					// 0.001-0.00025=0.00075, which is positive, so iteration stops.
					conv = EPS - maxChange / maxValue;
					// Shifts the history down one label, so Label21 shows the newest of five
					// values and Label25 the oldest.
					Label25.Text = Label24.Text;
					Label24.Text = Label23.Text;
					Label23.Text = Label22.Text;
					Label22.Text = Label21.Text;
					Label21.Text = conv.ToString("E3");
					// Repaints during the loop, since the handler holds the UI thread until it
					// ends.
					Refresh();
					if (conv > 0)
						break;
				}
			} catch (Exception) when (Information.Err().Number == 10000) {
				// STIFT has shown a negative element area and aborted the calculation.
				Information.Err().Clear();
			}
			Cursor = Cursors.Default;
		}

		//流速分布計算
		private void FORMK()
		{
			// Clears EK, then for each element calls STIFT, keeps its C and D times ORT[2] in F,
			// and adds its matrix B into EK's band. Finally builds G from the inflow/outflow rows;
			// Button1_Click must first size EK, F and G.
			short i1 = 0;
			short j = 0;
			short i2 = 0;
			short i3 = 0;
			short i4 = 0;
			short i5 = 0;
			short i6 = 0;
			short i7 = 0;
			short i8 = 0;
			short i9 = 0;
			short i11 = 0;
			short i12 = 0;
			short i14 = 0;
			short i15 = 0;
			short j15 = 0;
			short ii = 0;
			short jj = 0;
			int i13 = 0;
			int i10 = 0;
			double d1 = 0;
			double d2 = 0;

			//（マトリクス行列の０クリアー）
			for (i1 = 1; i1 <= NEQ; i1++)
			{
				for (ii = 1; ii <= NBAND + 1; ii++)
					EK[i1, ii] = 0;
			}

			//（マトリックスを作成）
			jj = Convert.ToInt16(Conversion.Fix(NBAND / 2.0));
			// jj is NWID, so a term whose row and column are the same unknown lands in column
			// jj+1.
			for (i1 = 1; i1 <= NE; i1++)
			{
				STIFT(i1);
				for (i8 = 1; i8 <= 6; i8++)
				{
					for (i11 = 1; i11 <= 6; i11++)
					{
						for (i12 = 1; i12 <= 6; i12++)
						{
							// Element i1 owns F slices (i1-1)*12+1 to +12.
							i14 = (short)((i1 - 1) * 12);
							i9 = (short)(i14 + 6);
							F[i14 + i8, i11, i12] = ORT[2] * C[i8, i11, i12];
							F[i9 + i8, i11, i12] = ORT[2] * D[i8, i11, i12];
						}
					}
				}
				j15 = 0;
				// j15 holds the node whose unknowns i5 is walking, so i5 is reset only when the
				// node changes.
				for (i8 = 1; i8 <= 15; i8++)
				{
					// Maps element unknown i8 to a local node: 1-9 give nodes 1,1,1,2,2,2,3,3,3
					// and 10-15 give 4,4,5,5,6,6. This matches 3 unknowns per corner and 2 per
					// other node.
					i2 = Convert.ToInt16(Conversion.Fix((i8 - 1) / 3.0 + 1));
					if (i2 > 3)
						i2 = Convert.ToInt16(Conversion.Fix((i8 - 8) / 2.0 + 3));
					if (i2 != j15)
					{
						j15 = i2;
						i7 = NOP[i1, i2];
						i5 = NPERM[i7];
					}
					i5 = (short)(i5 + 1);
					i15 = 0;
					for (i11 = 1; i11 <= 15; i11++)
					{
						i4 = Convert.ToInt16(Conversion.Fix((i11 - 1) / 3.0 + 1));
						if (i4 > 3)
							i4 = Convert.ToInt16(Conversion.Fix((i11 - 8) / 2.0 + 3));
						if (i4 != i15)
						{
							i15 = i4;
							i12 = NOP[i1, i4];
							// With the later +1 steps, i6 ends as the column equation minus the
							// row equation plus jj+1. Example: row and column both equation 7 give
							// jj+1.
							i6 = (short)(NPERM[i12] - i5 + jj + 1);
						}
						i6 = (short)(i6 + 1);
						EK[i5, i6] = EK[i5, i6] + B[i8, i11];
					}
				}
			}

			for (i1 = 1; i1 <= NEQ; i1++)
				G[i1] = 0;

			//（節点境界条件）
			if (NC > 0)
			{
				// Each row is an edge with two end nodes and a third node.
				for (i1 = 1; i1 <= NC; i1++)
				{
					i2 = NCB[i1, 1];
					i3 = NCB[i1, 2];
					i4 = NCB[i1, 3];
					i5 = NCB[i1, 4];
					i6 = NCB[i1, 5];
					i7 = NCB[i1, 6];
					j = NBC[i2];
					i8 = NBC[i3];
					// d2 is the x extent and d1 the y extent of the edge between its end nodes.
					d2 = CORD[i8, 1] - CORD[j, 1];
					d1 = CORD[i8, 2] - CORD[j, 2];
					// Both ends receive their term at their third unknown.
					i13 = NPERM[j] + 3;
					i10 = NPERM[i8] + 3;
					// Each end node's own value weighs 1/6 and the third node's value 1/3. Entries
					// from NCB columns 1-3 multiply d1, and entries from columns 4-6 multiply d2.
					G[i13] = G[i13] + (VBC[i2] / 6 + VBC[i4] / 3) * d1 - (VBC[i5] / 6 + VBC[i7] / 3) * d2;
					G[i10] = G[i10] + (VBC[i3] / 6 + VBC[i4] / 3) * d1 - (VBC[i6] / 6 + VBC[i7] / 3) * d2;
				}
			}
		}

		/// <summary>
		/// Performs one iteration. In increment mode (NIN 1) it copies EK to X, adds convection
		/// terms built from Y, forms G minus that matrix times Y, adds terms built from the saved
		/// YY, and solves for a change added back to YY. Otherwise it solves EK and G directly.
		/// Fixed unknowns are removed before SOLVE and reinserted after it.
		/// </summary>
		private void NEWTON(int ICIR)
		{
			int s = 0;
			int L = 0;
			int dir = 0;
			int i = 0;
			int i1 = 0;
			int i2 = 0;
			int i3 = 0;
			int i4 = 0;
			int i5 = 0;
			int i6 = 0;
			int i7 = 0;
			int i8 = 0;
			int i9 = 0;
			int i10 = 0;
			int ii = 0;
			int jj = 0;
			int k = 0;
			int m = 0;
			int p = 0;
			int u = 0;
			int x = 0;
			int y = 0;
			bool found = false;
			double[,,] convection = new double[3, 7, 7];
			// NWID is the diagonal column minus 1 in the band.
			NWID = Convert.ToInt16(Conversion.Fix(NBAND / 2.0));
			// With INCRE not 1, only the first call after Button6_Click resets NIN runs in direct
			// mode.
			if (INCRE == 1)
				NIN = 1;
			if (ICIR != 1)
				NIN = 1;
			if (NIN == 1)
			{
				// Z is cleared here because the product below accumulates into it.
				for (s = 1; s <= NEQ; s++)
				{
					Z[s] = 0;
					for (i10 = 1; i10 <= NBAND + 1; i10++)
						X[s, i10] = EK[s, i10];
				}
				for (L = 1; L <= NE; L++)
				{
					// The do-while runs dir 1 and then 2, once for each of the first two unknowns
					// of a node.
					dir = 0;
					do
					{
						dir = dir + 1;
						for (i7 = 1; i7 <= 2; i7++)
						{
							for (i8 = 1; i8 <= 6; i8++)
							{
								for (i9 = 1; i9 <= 6; i9++)
								{
									convection[i7, i8, i9] = 0;
								}
							}
						}
						for (i7 = 1; i7 <= 6; i7++)
						{
							i8 = NOP[L, i7];
							// m is unknown dir of node i7, the value the coefficients are
							// multiplied by.
							m = NPERM[i8] + dir;
							for (i9 = 1; i9 <= 2; i9++)
							{
								// i1 points at the element's C slices when i9 is 1 and at its D
								// slices when i9 is 2.
								i1 = (L - 1) * 12 + (i9 - 1) * 6;
								for (x = 1; x <= 6; x++)
								{
									for (ii = 1; ii <= 6; ii++)
									{
										convection[i9, ii, x] = convection[i9, ii, x] + F[i1 + ii, x, i7] * Y[m];
									}
								}
							}
						}
						for (i8 = 1; i8 <= 6; i8++)
						{
							i = NOP[L, i8];
							u = NPERM[i] + dir;
							for (i9 = 1; i9 <= 6; i9++)
							{
								jj = NOP[L, i9];
								for (i7 = 1; i7 <= 2; i7++)
								{
									y = NPERM[jj] + i7;
									// Band column: the column equation minus the row equation plus
									// NWID+1.
									p = y + NWID + 1 - u;
									X[u, p] = X[u, p] + convection[i7, i8, i9];
								}
							}
						}
					} while (dir <= 1);
				}
				// Z must be formed before the second element loop adds to X, so the right side
				// uses only EK and the first set of terms.
				if (INCRE != 1)
				{
					for (s = 1; s <= NEQ; s++)
					{
						i8 = s - NWID;
						i9 = s + NWID;
						if (i8 <= 0)
							i8 = 1;
						if (i9 > NEQ)
							i9 = NEQ;
						for (i7 = i8; i7 <= i9; i7++)
						{
							k = i7 - s + NWID + 1;
							Z[s] = Z[s] + X[s, k] * Y[i7];
						}
					}
					for (s = 1; s <= NEQ; s++)
					{
						YY[s] = Y[s];
						// The right side becomes G minus Z, and the solve then gives the change to
						// add to YY.
						Y[s] = -Z[s] + G[s];
					}
				}
				else
				{
					for (s = 1; s <= NEQ; s++)
					{
						YY[s] = Y[s];
						Y[s] = GG[s];
					}
				}
				// Adds terms weighted by the saved YY, coupling unknown i7 of each node with the
				// same unknown of every node in the element.
				for (L = 1; L <= NE; L++)
				{
					for (i7 = 1; i7 <= 2; i7++)
					{
						for (i8 = 1; i8 <= 6; i8++)
						{
							for (i9 = 1; i9 <= 6; i9++)
							{
								convection[i7, i8, i9] = 0;
							}
						}
					}
					for (i7 = 1; i7 <= 6; i7++)
					{
						i8 = NOP[L, i7];
						m = NPERM[i8];
						// i1 starts one slice group early, so the first +6 lands on the C slices
						// and the second on D.
						i1 = (L - 1) * 12 - 6;
						for (i9 = 1; i9 <= 2; i9++)
						{
							m = m + 1;
							i1 = i1 + 6;
							for (ii = 1; ii <= 6; ii++)
							{
								for (x = 1; x <= 6; x++)
								{
									convection[1, ii, x] = convection[1, ii, x] + F[i1 + ii, i7, x] * YY[m];
								}
							}
						}
					}
					for (i7 = 1; i7 <= 2; i7++)
					{
						for (i8 = 1; i8 <= 6; i8++)
						{
							i = NOP[L, i8];
							u = NPERM[i] + i7;
							for (i9 = 1; i9 <= 6; i9++)
							{
								jj = NOP[L, i9];
								y = NPERM[jj] + i7;
								p = y + NWID + 1 - u;
								X[u, p] = X[u, p] + convection[1, i8, i9];
							}
						}
					}
				}
			}
			// IEQ shrinks by one for each removed fixed unknown and grows back during reinsertion.
			IEQ = NEQ;
			for (s = 1; s <= NEQ; s++)
				NX[s] = 0;
			// Direct mode starts from EK and G with no convection terms.
			if (NIN != 1)
			{
				for (s = 1; s <= NEQ; s++)
				{
					Y[s] = G[s];
					for (p = 1; p <= NBAND + 1; p++)
						X[s, p] = EK[s, p];
				}
			}
			// Removes each fixed unknown. Its known value times its column moves to the right side
			// of every row in the band, then the column is deleted, then the row itself.
			for (s = 1; s <= NB; s++)
			{
				L = NBC[s];
				i3 = NPERM[L] + NFIX[s];
				i5 = i3 - NWID;
				i6 = i3 + NWID;
				// i10 is the row's current index after s-1 earlier removals. This holds only if
				// every earlier entry has a lower equation number, so sheet 5 must list nodes in
				// ascending order.
				i10 = i3 - s + 1;
				if (i5 <= 0)
					i5 = 1;
				if (i6 > NEQ)
					i6 = NEQ;
				i7 = i10;
				// i8 walks outward from the diagonal column to the column of the removed unknown
				// in each row.
				i8 = NWID + 1;
				while (true)
				{
					i7 = i7 - 1;
					if (i7 < 1)
						break;
					// k checks the row against the band's top limit i5, allowing for the NX
					// columns already shifted out of that row.
					k = i7 + s - 1 - NX[i7];
					if (k < i5)
						break;
					i8 = i8 + 1;
					// In increment mode the fixed change is zero, so values move to the right side
					// only in direct mode or when INCRE is 1.
					if (INCRE == 1 || NIN != 1)
						Y[i7] = Y[i7] - VBC[s] * X[i7, i8];
					m = i8 + 1;
					for (x = m; x <= NBAND + 1; x++)
					{
						X[i7, x - 1] = X[i7, x];
					}
					X[i7, NBAND] = 0;
					NX[i7] = (short)(NX[i7] + 1);
				}
				IEQ = (short)(IEQ - 1);
				// Rows below shift their entries right by one to delete the column, leaving column
				// 1 zero.
				i7 = i10;
				i8 = NWID + 1;
				while (true)
				{
					i7 = i7 + 1;
					k = i7 + s - 1;
					if (k > i6)
						break;
					i8 = i8 - 1;
					if (INCRE == 1 || NIN != 1)
						Y[i7] = Y[i7] - VBC[s] * X[i7, i8];
					if (i8 > 1)
					{
						for (x = 2; x <= i8; x++)
						{
							p = i8 - x + 1;
							X[i7, p + 1] = X[i7, p];
						}
					}
					X[i7, 1] = 0;
				}
				// Removes the fixed row by moving the later rows, their right-side values and NX
				// up one place.
				if (i10 <= IEQ)
				{
					for (x = i10; x <= IEQ; x++)
					{
						Y[x] = Y[x + 1];
						NX[x] = NX[x + 1];
						for (p = 1; p <= NBAND + 1; p++)
							X[x, p] = X[x + 1, p];
					}
				}
			}
			// Steps inward from both band edges together until some active row has a nonzero in
			// either edge column; the number of all-zero steps is trimmed from both sides.
			i2 = 0;
			while (!found)
			{
				i8 = NBAND - i2;
				i2 = i2 + 1;
				for (s = 1; s <= IEQ; s++)
				{
					if (X[s, i2] != 0)
					{
						found = true;
						break;
					}
					if (X[s, i8] != 0)
					{
						found = true;
						break;
					}
				}
			}
			// Example: NWID 10, with the first nonzero in the third column from an edge, gives
			// i4=2 and IBAND=2*8+1=17, and each row shifts left by 2.
			i4 = i2 - 1;
			i2 = NWID - i4;
			IBAND = Convert.ToInt16((2 * i2 + 1));
			for (s = 1; s <= IEQ; s++)
			{
				for (i10 = 1; i10 <= IBAND; i10++)
				{
					X[s, i10] = X[s, i10 + i4];
				}
			}
			// Solves the compacted system; Y then holds the result for the IEQ active unknowns.
			SOLVE();
			// Reinserts in ascending s, opening a slot at equation i3 by shifting later entries
			// down one, so each value returns to its original position.
			for (s = 1; s <= NB; s++)
			{
				L = NBC[s];
				i3 = NPERM[L] + NFIX[s];
				if (i3 <= IEQ)
				{
					for (ii = i3; ii <= IEQ; ii++)
					{
						k = IEQ + i3 - ii;
						Y[k + 1] = Y[k];
					}
				}
				// Direct mode stores the fixed value; increment mode stores a zero change.
				if (INCRE == 1 || NIN != 1)
					Y[i3] = VBC[s];
				else
					Y[i3] = 0;
				IEQ = (short)(IEQ + 1);
			}
			// In increment mode the solution is a change, so adding YY gives the new iterate.
			if (NIN == 1)
				for (s = 1; s <= NEQ; s++)
					Y[s] = Y[s] + YY[s];
		}

		/// <summary>
		/// Gaussian elimination with row pivoting on the IEQ by IBAND band in X, with the right
		/// side in Y. Rows are stored left-aligned, so X[r,1] always holds the entry in the current
		/// pivot column. Elimination shifts each updated row left by one, and back substitution
		/// overwrites Y with the solution.
		/// </summary>
		private void SOLVE()
		{
			short i1 = 0;
			short j = 0;
			short i5 = 0;
			short i6 = 0;
			short i7 = 0;
			short i8 = 0;
			short i = 0;
			short k = 0;
			short i11 = 0;
			short i12 = 0;
			double dbl1 = 0;
			short n = 0;
			short m = 0;
			short i4 = 0;
			short i2 = 0;
			short i9 = 0;
			short i10 = 0;
			short i14 = 0;
			short i15 = 0;

			// i9 is the band's center column and also the last row that can hold a nonzero in the
			// first pivot column.
			i9 = Convert.ToInt16((IBAND + 1) / 2);
			i1 = Convert.ToInt16(i9 - 1);

			//-通常処理-
			for (i7 = 1; i7 <= i1; i7++)
			{
				// Top rows lose the columns that fall before the matrix, and bottom rows have the
				// columns past its end zeroed. Example: IBAND 5 gives i9 3, so row 1 shifts left 2
				// and row 2 left 1, and the last row has columns 5 and 4 zeroed.
				j = Convert.ToInt16(i9 - i7);
				i5 = Convert.ToInt16(IEQ + 1 - i7);
				for (i = 1; i <= j; i++)
				{
					i6 = Convert.ToInt16(IBAND + 1 - i);
					for (k = 2; k <= IBAND; k++)
					{
						i11 = Convert.ToInt16(k - 1);
						X[i7, i11] = X[i7, k];
					}
					X[i7, IBAND] = 0;
					X[i5, i6] = 0;
				}
			}

			i10 = Convert.ToInt16(IEQ - 1);
			// The pivot search covers rows i8 to i9, the only rows that can hold a nonzero in
			// column 1.
			for (i8 = 1; i8 <= i10; i8++)
			{
				m = i8;
				i14 = Convert.ToInt16(i8 + 1);
				for (i2 = i14; i2 <= i9; i2++)
				{
					if (Math.Abs(X[i2, 1]) - Math.Abs(X[m, 1]) > 0)
					{
						m = i2;
					}
				}


				// A zero pivot returns at once, with Y only partly reduced and no back
				// substitution.
				if (Math.Abs(X[m, 1]) <= 0)
				{
					return;
				}

				//行を入れ替える
				n = Convert.ToInt16(m - i8);
				// n is how far the chosen pivot row lies below i8.
				if ((n != 0))
				{
					dbl1 = Y[i8];
					Y[i8] = Y[m];
					Y[m] = dbl1;
					for (k = 1; k <= IBAND; k++)
					{
						dbl1 = X[i8, k];
						X[i8, k] = X[m, k];
						X[m, k] = dbl1;
					}
				}

				//正規化
				Y[i8] = Y[i8] / X[i8, 1];

				// After normalizing, X[i8,k] is row i8's coefficient for unknown i8+k-1.
				for (k = 2; k <= IBAND; k++)
				{
					X[i8, k] = X[i8, k] / X[i8, 1];
				}
				//消去
				for (i2 = i14; i2 <= i9; i2++)
				{
					// Each row below is reduced and shifted left by one, so its column 1 becomes
					// the next pivot column.
					dbl1 = X[i2, 1];
					Y[i2] = Y[i2] - dbl1 * Y[i8];
					for (k = 2; k <= IBAND; k++)
					{
						i11 = Convert.ToInt16(k - 1);
						X[i2, i11] = X[i2, k] - dbl1 * X[i8, k];
					}
					X[i2, IBAND] = 0;
				}

				// i9 moves down one row per step until it reaches IEQ.
				i5 = Convert.ToInt16(i9 - IEQ);
				if ((i5 < 0))
				{
					i9 = Convert.ToInt16(i9 + 1);
				}

			}

			//IEQ行の処理
			Y[IEQ] = Y[IEQ] / X[IEQ, 1];
			// Row IEQ-1 uses one solved term, and each row above uses one more, up to IBAND-1
			// terms.
			i11 = 2;
			for (i4 = 1; i4 <= i10; i4++)
			{
				i2 = Convert.ToInt16(IEQ - i4);
				dbl1 = 0;
				for (k = 2; k <= i11; k++)
				{
					i12 = Convert.ToInt16(i2 - 1 + k);
					dbl1 = dbl1 + X[i2, k] * Y[i12];
				}
				Y[i2] = Y[i2] - dbl1;
				i15 = Convert.ToInt16(i11 - IBAND);
				if ((i15 < 0))
				{
					i11 = Convert.ToInt16(i11 + 1);
				}
			}
		}

		//ｘｙ方向の流速分布計算
		private void STIFT(int N)
		{
			// Builds element N's corner geometry, its 15 by 15 matrix B (viscous entries scaled by
			// ORT[1], third-unknown columns unscaled) and its convection tables C and D. FORMK
			// calls it once per element and copies the results before the next call overwrites
			// them. A non-positive area can abort through error 10000, which Button6_Click's
			// filter catches.
			int i, L, j, k, L1, j1, l1, k1, m1, i1, i2, i3, p;
			double d1, E;

			// L, j and k are reused as loop counters once A is filled.
			L = NOP[N, 1];
			j = NOP[N, 2];
			k = NOP[N, 3];

			// Example: corners (0,0), (1,0), (0,1) give A row 1 = -1, 1, 0 and row 2 = -1, 0, 1.
			A[1, 1] = CORD[j, 2] - CORD[k, 2];
			A[1, 2] = CORD[k, 2] - CORD[L, 2];
			A[1, 3] = CORD[L, 2] - CORD[j, 2];

			A[2, 1] = CORD[k, 1] - CORD[j, 1];
			A[2, 2] = CORD[L, 1] - CORD[k, 1];
			A[2, 3] = CORD[j, 1] - CORD[L, 1];

			// For that example d1 = (1*1-0*0)/2 = 0.5, the area, positive when the corners run
			// counterclockwise.
			d1 = (A[2, 3] * A[1, 2] - A[2, 2] * A[1, 3]) / 2;

			if (d1 <= 0) {
				// Only OK from the message box aborts the run. Any other answer continues with a
				// non-positive area.
				if (Interaction.MsgBox("要素" + N + "の面積が負になりました。", MsgBoxStyle.Question, "エラーメッセージ") == MsgBoxResult.Ok)
				{
					throw Microsoft.VisualBasic.CompilerServices.ProjectData.CreateProjectError(10000);
				}
			}

			// B is cleared because only some entries are assigned below, and the rest must stay 0.
			for (L = 1; L <= 15; L++)
			{
				for (j = 1; j <= 15; j++)
				{
					B[L, j] = 0;
				}
			}

			for (L = 1; L <= 15; L++)
			{
				for (j = 1; j <= 15; j++)
				{
					// Entries on or above the diagonal are computed, and those below are copied
					// from their mirror, which an earlier row has already set.
					if (j >= L)
					{
						// L1 and j1 are the nodes of unknowns L and j for the first 12 unknowns
						// (two per node); unknowns 13-15 give 7 or 8. k1 is -1 for odd L and 0 for
						// even L.
						L1 = Convert.ToInt32(Conversion.Fix((L + 1) / 2.0));
						j1 = Convert.ToInt32(Conversion.Fix((j + 1) / 2.0));
						if (L1 <= 6)
						{
							k1 = L - 2 * L1;

							if (j1 <= 6)
							{
								// l1 is 0 when L and j have the same parity, that is, the same
								// unknown of their nodes; other pairs stay 0.
								l1 = Convert.ToInt32(L - j - Conversion.Fix((L - j) / 2.0) * 2);

								if (l1 == 0)
								{
									if (k1 != 0)
									{
										// Both nodes are corners, since j1 is at least L1.
										if (j1 <= 3)
										{
											if (L1 != j1)
											{
												B[L, j] = -(A[1, L1] * A[1, j1] + A[2, L1] * A[2, j1]) / (12 * d1) * ORT[1];
											}
											else
											{
												B[L, j] = (Math.Pow(A[1, L1], 2) + Math.Pow(A[2, j1], 2)) / (4 * d1) * ORT[1];
											}
										}
										else if (L1 <= 3)
										{
											// Reduces the node offset into 1-3. Example: L1 1 and
											// j1 5 give i1 1 and i2 3; L1 1 and j1 4 give i1 3,
											// leaving the entry 0.
											i1 = j1 - L1;
											if (i1 > 3)
											{
												i1 = i1 - 3;
											}

											if (i1 == 3)
											{
												continue;
											}

											i2 = L1 - i1;
											if (i2 <= 0)
											{
												i2 = i2 + 3;
											}

											B[L, j] = (A[1, L1] * A[1, i2] + A[2, L1] * A[2, i2]) / (3 * d1) * ORT[1];
										}
										else if (L1 != j1)
										{
											// Both nodes are among 4-6, and subtracting 3 selects
											// corner geometry.
											L1 = L1 - 3;
											j1 = j1 - 3;
											B[L, j] = 2 * (A[1, L1] * A[1, j1] + A[2, L1] * A[2, j1]) / (3 * d1) * ORT[1];
										}
										else
										{
											// Example: L1 4 becomes 1, with i1 2 and i2 3, the
											// other two corners.
											L1 = L1 - 3;
											i1 = L1 + 1;
											i2 = L1 + 2;
											if (i1 > 3)
											{
												i1 = i1 - 3;
											}
											if (i2 > 3)
											{
												i2 = i2 - 3;
											}
											B[L, j] = Math.Pow(A[1, L1], 2) + Math.Pow(A[2, L1], 2) - A[1, i1] * A[1, i2] - A[2, i1] * A[2, i2];
											B[L, j] = 2 * B[L, j] / (3 * d1) * ORT[1];
										}
									}

									else
									{
										// Even rows copy the entry one up and one left, so the
										// block for unknown 2 equals the block for unknown 1.
										B[L, j] = B[L - 1, j - 1];
									}

								}

							}

							else if (L1 > 3)
							{
								// Columns 13-15 couple only nodes 4-6 to the corners' third
								// unknowns; m1 picks the corner.
								m1 = j - 12;
								if (k1 != 0)
								{
									B[L, j] = A[1, m1] / 6;

								}

								else
								{
									B[L, j] = A[2, m1] / 6;

								}

							}


						}

					}

					else
					{
						B[L, j] = B[j, L];
					}

				}
			}

			// Moves rows and then columns 13, 14, 15 to positions 3, 6, 9, sliding the ones
			// between down; i=1 moves 13 to 3 and shifts 3-12 to 4-13. The result is unknowns 1,
			// 2, 3 of each corner followed by 1, 2 of nodes 4-6, the order FORMK assumes.
			for (i = 1; i <= 3; i++)
			{
				i3 = 12 + i;
				i1 = 3 * i;
				i2 = i3 - i1;
				for (j = 1; j <= 15; j++)
				{
					E = B[i3, j];
					for (k = 1; k <= i2; k++)
					{
						p = i3 - k;
						B[p + 1, j] = B[p, j];

					}

					B[i1, j] = E;

				}

				for (j = 1; j <= 15; j++)
				{
					E = B[j, i3];
					for (k = 1; k <= i2; k++)
					{
						p = i3 - k;
						B[j, p + 1] = B[j, p];

					}

					B[j, i1] = E;

				}

			}



			// Fills C and D for j at most i and mirrors the rest, so both tables are symmetric in
			// their first two indexes.
			for (j = 1; j <= 6; j++)
			{
				for (i = 1; i <= 6; i++)
				{
					for (k = 1; k <= 6; k++)
					{



						if (j <= i)
						{
							if (j <= 3)
							{
								if (i == j)
								{
									if (k <= 3)
									{
										if (k == i)
										{
											C[j, i, k] = 13 * A[1, k] / 420;
											D[j, i, k] = 13 * A[2, k] / 420;
										}
										else
										{
											C[j, i, k] = -A[1, k] / 140;
											D[j, i, k] = -A[2, k] / 140;
										}
									}
									else
									{
										i1 = k - 3;
										if (i1 == j)
										{
											C[j, i, k] = -A[1, i1] / 105;
											D[j, i, k] = -A[2, i1] / 105;
										}
										else
										{
											// The loop picks the corner 1-3 that is neither j nor
											// i1; example: j 1 and i1 2 give p 3.
											p = 0;
											do
											{
												p = p + 1;
												if (p == j)
													p = p + 1;
											} while (p == i1);

											C[j, i, k] = (-A[1, i1] + 4 * A[1, p]) / 105;
											D[j, i, k] = (-A[2, i1] + 4 * A[2, p]) / 105;

										}

									}

								}

								else
								{
									if (i <= 3)
									{
										if (k == j)
										{
											C[j, i, k] = -A[1, k] / 280;
											D[j, i, k] = -A[2, k] / 280;

										}
										else if (k <= 3)
										{
											if (k != i)
											{
												C[j, i, k] = 11 * A[1, k] / 2520;
												D[j, i, k] = 11 * A[2, k] / 2520;
											}
											else
											{
												C[j, i, k] = -A[1, k] / 280;
												D[j, i, k] = -A[2, k] / 280;
											}
										}
										else
										{
											i1 = k - 3;
											if (i1 != j & i1 != i)
											{
												C[j, i, k] = 2 * A[1, i1] / 315;
												D[j, i, k] = 2 * A[2, i1] / 315;
											}
											else
											{
												p = 0;
												do
												{
													p = p + 1;
													if (p == j)
														p = p + 1;
												} while (p == i);

												C[j, i, k] = -A[1, i1] / 630 - A[1, p] / 126;
												D[j, i, k] = -A[2, i1] / 630 - A[2, p] / 126;

											}

										}

									}

									else
									{
										i2 = i - 3;
										if (i2 == j)
										{
											if (k == j)
											{
												C[j, i, k] = A[1, k] / 210;
												D[j, i, k] = A[2, k] / 210;
											}
											else if (k <= 3)
											{
												C[j, i, k] = -A[1, k] / 126;
												D[j, i, k] = -A[2, k] / 126;

											}
											else
											{
												i1 = k - 3;
												if (i1 != j)
												{
													C[j, i, k] = (2 * A[1, i1] - 4 * A[1, j]) / 315;
													D[j, i, k] = (2 * A[2, i1] - 4 * A[2, j]) / 315;

												}
												else
												{
													C[j, i, k] = 6 * A[1, j] / 315;
													D[j, i, k] = 6 * A[2, j] / 315;

												}

											}

										}
										else if (k == j)
										{
											C[j, i, k] = 2 * A[1, k] / 105;
											D[j, i, k] = 2 * A[2, k] / 105;
										}
										else if (k <= 3)
										{
											if (k == i2)
											{
												C[j, i, k] = -2 * A[1, k] / 315;
												D[j, i, k] = -2 * A[2, k] / 315;
											}
											else
											{
												C[j, i, k] = -4 * A[1, k] / 315;
												D[j, i, k] = -4 * A[2, k] / 315;
											}

										}
										else
										{
											i1 = k - 3;
											if (i1 == j)
											{
												p = 0;
												do
												{
													p = p + 1;
													if (p == j)
														p = p + 1;
												} while (p == i2);

												C[j, i, k] = (4 * A[1, i1] + 2 * A[1, p]) / 315;
												D[j, i, k] = (4 * A[2, i1] + 2 * A[2, p]) / 315;

											}
											else if (i1 == i2)
											{
												p = 0;
												do
												{
													p = p + 1;
													if (p == j)
														p = p + 1;
												} while (p == i2);

												C[j, i, k] = 4 * A[1, i1] / 315 + 2 * A[1, p] / 63;
												D[j, i, k] = 4 * A[2, i1] / 315 + 2 * A[2, p] / 63;

											}
											else
											{
												C[j, i, k] = (A[1, i1] + 4 * A[1, i2]) * 2 / 315;
												D[j, i, k] = (A[2, i1] + 4 * A[2, i2]) * 2 / 315;
											}

										}

									}

								}

							}

							else
							{
								// Both j and i are nodes 4-6, and i1 and i2 are their corner-based
								// indexes.
								i1 = j - 3;
								i2 = i - 3;
								if (i1 == i2)
								{
									if (k == i1)
									{
										C[j, i, k] = -4 * A[1, k] / 105;
										D[j, i, k] = -4 * A[2, k] / 105;
									}
									else if (k <= 3)
									{
										C[j, i, k] = 4 * A[1, k] / 63;
										D[j, i, k] = 4 * A[2, k] / 63;
									}
									else
									{
										i3 = k - 3;
										if (i3 == i1)
										{
											C[j, i, k] = -48 * A[1, i3] / 315;
											D[j, i, k] = -48 * A[2, i3] / 315;
										}
										else
										{
											p = 0;
											do
											{
												p = p + 1;
												if (p == i1)
													p = p + 1;
											} while (p == i3);

											C[j, i, k] = -(48 * A[1, i3] + 32 * A[1, p]) / 315;
											D[j, i, k] = -(48 * A[2, i3] + 32 * A[2, p]) / 315;

										}

									}

								}

								else if (k <= 3)
								{
									if (k != i1 && k != i2)
									{
										C[j, i, k] = 2 * A[1, k] / 63;
										D[j, i, k] = 2 * A[2, k] / 63;
									}
									else
									{
										C[j, i, k] = 2 * A[1, k] / 315;
										D[j, i, k] = 2 * A[2, k] / 315;
									}

								}
								else
								{
									i3 = k - 3;
									if (i3 != i1 & i3 != i2)
									{
										C[j, i, k] = -16 * A[1, i3] / 315;
										D[j, i, k] = -16 * A[2, i3] / 315;
									}
									else
									{
										p = 0;
										do
										{
											p = p + 1;
											if (p == i1)
												p = p + 1;
										} while (p == i2);

										C[j, i, k] = -(24 * A[1, i3] + 8 * A[1, p]) / 315;
										D[j, i, k] = -(24 * A[2, i3] + 8 * A[2, p]) / 315;

									}

								}

							}


						}
            else
            {
              // C[i,j,k] with i below j was set in an earlier pass of the outer loop.
              C[j, i, k] = C[i, j, k];
              D[j, i, k] = D[i, j, k];


						}

					}

				}

			}



		}



	}
}
