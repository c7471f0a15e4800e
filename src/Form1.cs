/*
 * Runs an 80-problem arithmetic drill in one form. Each press of Button1 grades the previous
 * problem and takes the next expression from a shuffled table. It then scrolls that expression
 * across a bitmap painted on Button3 and precomputes the four step results of its evaluation.
 * str_prim turns the operator tokens into evaluation order in st, and podskazki evaluates the
 * tokens in that order into r[1..4], with r[4] being the final answer. Button2 reveals buttons
 * over the operators, one per press, that show those step results while held down, and Button11
 * compares the typed answer with r[4]. All state lives in form fields, so hints and checks rely on
 * Button1_Click having already set k, mas, st, st13 and r for the current problem.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace Золотая_арифметика_1 {
    /// <summary>
    /// Holds one drill session in form fields: Form1_Load sets them up, and Button1_Click closes
    /// the form after problem n. No method here starts a second session.
    /// </summary>
    [DesignerGenerated]
    public class Form1 : Form {
        // Constructor
        public Form1() {
            // The arrays are one larger than their highest index because the code counts from 1:
            // prim and a use 1..80, r the four steps 1..4, motm the last four marks 1..4, and Iotm
            // one mark per problem number.
            Load += new EventHandler(Form1_Load);
            prim = new string[81];
            mas = new string[31];
            a = new int[81];
            r = new int[5];
            mas1 = new string[31];
            motm = new int[6];
            Iotm = new int[82];
            InitializeComponent();
        }

        // Fields
        private IContainer components;
        /// <summary>
        /// Expression table filled by Primery for indexes 1..n; index 0 is never assigned.
        /// </summary>
        private string[] prim;
        /// <summary>
        /// Current expression as taken from the table, with '-' replaced by Chr(150) and single
        /// spaces kept as token separators.
        /// </summary>
        private string st1;
        /// <summary>
        /// Operator characters of the current expression in evaluation order, built by str_prim;
        /// character d drives hint button d and step d of podskazki.
        /// </summary>
        private string st;
        /// <summary>
        /// Display text of the current expression without spaces, drawn by DrawFrame.
        /// </summary>
        private string st5;
        private string st6;
        private string stt;
        private string st11;
        private string st12;
        private string st13;
        private Bitmap m;
        private Graphics g;
        private Font f;
        private Font f1;
        private Font f2;
        /// <summary>
        /// Tokens of st1 split on spaces; after Button1_Click their square brackets are removed.
        /// </summary>
        private string[] mas;
        /// <summary>
        /// Number of the problem on screen: 0 before the first press of Button1, and reaching n + 1
        /// ends the session.
        /// </summary>
        private int t1;
        /// <summary>
        /// Token count of st1, computed as the number of spaces plus one.
        /// </summary>
        private int k;
        private int p;
        private int n;
        /// <summary>
        /// Set to 1 once Gener_Stroki has shuffled the problem order, so the shuffle happens only
        /// on the first press.
        /// </summary>
        private int z;
        /// <summary>
        /// Left edge of the scrolling text; DrawFrame moves it 4 px left per tick, and the hint
        /// buttons are placed relative to it.
        /// </summary>
        private int x;
        private int y;
        /// <summary>
        /// Number of the next hint to reveal, 1..4; reaching 5 disables Button2.
        /// </summary>
        private int help;
        /// <summary>
        /// Stays 1 until the tooltip on Button4 has been shown once; it is never set back.
        /// </summary>
        private int hh;
        /// <summary>
        /// Shuffled order of problem numbers: a[t1] is the table index shown as problem t1.
        /// </summary>
        private int[] a;
        /// <summary>
        /// Estimated pixel width of st5.
        /// </summary>
        private int w;
        /// <summary>
        /// k5 counts matching tokens and k6 keeps the index of the last match while Button1_Click
        /// looks for repeated operators.
        /// </summary>
        private int k5;
        private int k6;
        /// <summary>
        /// Results of the four evaluation steps; r[4] is the value Button11 compares the answer
        /// with.
        /// </summary>
        private int[] r;
        /// <summary>
        /// Tokens podskazki evaluates, with brackets removed and signs written as '-' and '+'; step
        /// results are written back into it.
        /// </summary>
        private string[] mas1;
        private string st9;
        private string st10;
        /// <summary>
        /// Counter behind ProgressBar1 and Label7, raised when a problem was solved on the first
        /// check without hints.
        /// </summary>
        private int ctrue;
        /// <summary>
        /// Counter behind ProgressBar2 and Label8, raised when a hint was taken.
        /// </summary>
        private int cfalse;
        /// <summary>
        /// Counter behind ProgressBar3 and Label9, raised when the answer was correct only after a
        /// wrong check.
        /// </summary>
        private int cnot;
        private int result;
        /// <summary>
        /// Set to 1 by Button2_Click once a hint is taken for the current problem; Button1_Click
        /// clears it.
        /// </summary>
        private int b2;
        /// <summary>
        /// Counts presses of Button11 for the current problem. A wrong answer resets it to 1, so a
        /// correct answer after a mistake leaves it at 2 or more, and a correct first check leaves
        /// it at 1.
        /// </summary>
        private int b11;
        /// <summary>
        /// Mark shown for the last graded problem: the rounded average of up to four recent marks.
        /// </summary>
        private int otm;
        /// <summary>
        /// Sliding window of the last four per-problem marks (5, 3 or 1); motm[1] is the newest.
        /// </summary>
        private int[] motm;
        /// <summary>
        /// Running mark of each graded problem, indexed by problem number and averaged into the
        /// overall mark.
        /// </summary>
        private int[] Iotm;
        private int ss;
        private int mm;
        /// <summary>
        /// Seconds since the first press of Button1, counted by Timer2.
        /// </summary>
        private int tiks;
        [AccessedThroughProperty("Button1")]
        private Button _Button1;
        [AccessedThroughProperty("Button2")]
        private Button _Button2;
        [AccessedThroughProperty("Timer1")]
        private Timer _Timer1;
        [AccessedThroughProperty("Button3")]
        private Button _Button3;
        [AccessedThroughProperty("Button4")]
        private Button _Button4;
        [AccessedThroughProperty("Button5")]
        private Button _Button5;
        [AccessedThroughProperty("Button6")]
        private Button _Button6;
        [AccessedThroughProperty("Button7")]
        private Button _Button7;
        [AccessedThroughProperty("ToolTip1")]
        private ToolTip _ToolTip1;
        [AccessedThroughProperty("ProgressBar1")]
        private ProgressBar _ProgressBar1;
        [AccessedThroughProperty("TextBox1")]
        private TextBox _TextBox1;
        [AccessedThroughProperty("Button11")]
        private Button _Button11;
        [AccessedThroughProperty("Label1")]
        private Label _Label1;
        [AccessedThroughProperty("Label2")]
        private Label _Label2;
        [AccessedThroughProperty("ProgressBar2")]
        private ProgressBar _ProgressBar2;
        [AccessedThroughProperty("Label3")]
        private Label _Label3;
        [AccessedThroughProperty("Label4")]
        private Label _Label4;
        [AccessedThroughProperty("Label5")]
        private Label _Label5;
        [AccessedThroughProperty("Label6")]
        private Label _Label6;
        [AccessedThroughProperty("Label7")]
        private Label _Label7;
        [AccessedThroughProperty("Label8")]
        private Label _Label8;
        [AccessedThroughProperty("Label9")]
        private Label _Label9;
        [AccessedThroughProperty("ProgressBar3")]
        private ProgressBar _ProgressBar3;
        [AccessedThroughProperty("GroupBox1")]
        private GroupBox _GroupBox1;
        [AccessedThroughProperty("GroupBox2")]
        private GroupBox _GroupBox2;
        [AccessedThroughProperty("Label10")]
        private Label _Label10;
        [AccessedThroughProperty("GroupBox3")]
        private GroupBox _GroupBox3;
        [AccessedThroughProperty("Label11")]
        private Label _Label11;
        [AccessedThroughProperty("Timer2")]
        private Timer _Timer2;

        // Properties
        internal virtual Button Button1 {
            [DebuggerNonUserCode]
            get {
                return _Button1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                // Each setter like this one detaches the handler from the old control before
                // attaching it to the new one. InitializeComponent assigns the controls through
                // these properties, and that is what wires the events.
                EventHandler value2 = new EventHandler(Button1_Click);
                if (_Button1 != null) {
                    _Button1.Click -= value2;
                }
                _Button1 = value;
                if (_Button1 != null) {
                    _Button1.Click += value2;
                }
            }
        }
        internal virtual Button Button2 {
            [DebuggerNonUserCode]
            get {
                return _Button2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                EventHandler value2 = new EventHandler(Button2_Click);
                if (_Button2 != null) {
                    _Button2.Click -= value2;
                }
                _Button2 = value;
                if (_Button2 != null) {
                    _Button2.Click += value2;
                }
            }
        }
        internal virtual Timer Timer1 {
            [DebuggerNonUserCode]
            get {
                return _Timer1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                // Timer1 drives the scrolling animation; its interval is 1 ms, so each tick moves
                // the text one step.
                EventHandler value2 = new EventHandler(Timer1_Tick);
                if (_Timer1 != null) {
                    _Timer1.Tick -= value2;
                }
                _Timer1 = value;
                if (_Timer1 != null) {
                    _Timer1.Tick += value2;
                }
            }
        }
        internal virtual Button Button3 {
            [DebuggerNonUserCode]
            get {
                return _Button3;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                // Button3 is used only as a drawing surface: its Paint handler copies the
                // off-screen bitmap.
                PaintEventHandler value2 = new PaintEventHandler(Button3_Paint);
                if (_Button3 != null) {
                    _Button3.Paint -= value2;
                }
                _Button3 = value;
                if (_Button3 != null) {
                    _Button3.Paint += value2;
                }
            }
        }
        internal virtual Button Button4 {
            [DebuggerNonUserCode]
            get {
                return _Button4;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                // Button4 alone also reacts to GotFocus, which shows the one-time tooltip for the
                // hint buttons.
                MouseEventHandler value2 = new MouseEventHandler(Button4_MouseUp);
                MouseEventHandler value3 = new MouseEventHandler(Button4_MouseDown);
                EventHandler value4 = new EventHandler(Button4_GotFocus);
                if (_Button4 != null) {
                    _Button4.MouseUp -= value2;
                    _Button4.MouseDown -= value3;
                    _Button4.GotFocus -= value4;
                }
                _Button4 = value;
                if (_Button4 != null) {
                    _Button4.MouseUp += value2;
                    _Button4.MouseDown += value3;
                    _Button4.GotFocus += value4;
                }
            }
        }
        internal virtual Button Button5 {
            [DebuggerNonUserCode]
            get {
                return _Button5;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                MouseEventHandler value2 = new MouseEventHandler(Button5_MouseUp);
                MouseEventHandler value3 = new MouseEventHandler(Button5_MouseDown);
                if (_Button5 != null) {
                    _Button5.MouseUp -= value2;
                    _Button5.MouseDown -= value3;
                }
                _Button5 = value;
                if (_Button5 != null) {
                    _Button5.MouseUp += value2;
                    _Button5.MouseDown += value3;
                }
            }
        }
        internal virtual Button Button6 {
            [DebuggerNonUserCode]
            get {
                return _Button6;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                MouseEventHandler value2 = new MouseEventHandler(Button6_MouseUp);
                MouseEventHandler value3 = new MouseEventHandler(Button6_MouseDown);
                if (_Button6 != null) {
                    _Button6.MouseUp -= value2;
                    _Button6.MouseDown -= value3;
                }
                _Button6 = value;
                if (_Button6 != null) {
                    _Button6.MouseUp += value2;
                    _Button6.MouseDown += value3;
                }
            }
        }
        internal virtual Button Button7 {
            [DebuggerNonUserCode]
            get {
                return _Button7;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                MouseEventHandler value2 = new MouseEventHandler(Button7_MouseUp);
                MouseEventHandler value3 = new MouseEventHandler(Button7_MouseDown);
                if (_Button7 != null) {
                    _Button7.MouseUp -= value2;
                    _Button7.MouseDown -= value3;
                }
                _Button7 = value;
                if (_Button7 != null) {
                    _Button7.MouseUp += value2;
                    _Button7.MouseDown += value3;
                }
            }
        }
        internal virtual ToolTip ToolTip1 {
            [DebuggerNonUserCode]
            get {
                return _ToolTip1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _ToolTip1 = value;
            }
        }
        internal virtual ProgressBar ProgressBar1 {
            [DebuggerNonUserCode]
            get {
                return _ProgressBar1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _ProgressBar1 = value;
            }
        }
        internal virtual TextBox TextBox1 {
            [DebuggerNonUserCode]
            get {
                return _TextBox1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                // Any change to the text enables Button11, including the clearing done in code.
                EventHandler value2 = new EventHandler(TextBox1_TextChanged);
                if (_TextBox1 != null) {
                    _TextBox1.TextChanged -= value2;
                }
                _TextBox1 = value;
                if (_TextBox1 != null) {
                    _TextBox1.TextChanged += value2;
                }
            }
        }
        internal virtual Button Button11 {
            [DebuggerNonUserCode]
            get {
                return _Button11;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                EventHandler value2 = new EventHandler(Button11_Click);
                if (_Button11 != null) {
                    _Button11.Click -= value2;
                }
                _Button11 = value;
                if (_Button11 != null) {
                    _Button11.Click += value2;
                }
            }
        }
        internal virtual Label Label1 {
            [DebuggerNonUserCode]
            get {
                return _Label1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _Label1 = value;
            }
        }
        internal virtual Label Label2 {
            [DebuggerNonUserCode]
            get {
                return _Label2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _Label2 = value;
            }
        }
        internal virtual ProgressBar ProgressBar2 {
            [DebuggerNonUserCode]
            get {
                return _ProgressBar2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _ProgressBar2 = value;
            }
        }
        internal virtual Label Label3 {
            [DebuggerNonUserCode]
            get {
                return _Label3;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _Label3 = value;
            }
        }
        internal virtual Label Label4 {
            [DebuggerNonUserCode]
            get {
                return _Label4;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _Label4 = value;
            }
        }
        internal virtual Label Label5 {
            [DebuggerNonUserCode]
            get {
                return _Label5;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _Label5 = value;
            }
        }
        internal virtual Label Label6 {
            [DebuggerNonUserCode]
            get {
                return _Label6;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _Label6 = value;
            }
        }
        internal virtual Label Label7 {
            [DebuggerNonUserCode]
            get {
                return _Label7;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _Label7 = value;
            }
        }
        internal virtual Label Label8 {
            [DebuggerNonUserCode]
            get {
                return _Label8;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _Label8 = value;
            }
        }
        internal virtual Label Label9 {
            [DebuggerNonUserCode]
            get {
                return _Label9;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _Label9 = value;
            }
        }
        internal virtual ProgressBar ProgressBar3 {
            [DebuggerNonUserCode]
            get {
                return _ProgressBar3;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _ProgressBar3 = value;
            }
        }
        internal virtual GroupBox GroupBox1 {
            [DebuggerNonUserCode]
            get {
                return _GroupBox1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _GroupBox1 = value;
            }
        }
        internal virtual GroupBox GroupBox2 {
            [DebuggerNonUserCode]
            get {
                return _GroupBox2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _GroupBox2 = value;
            }
        }
        internal virtual Label Label10 {
            [DebuggerNonUserCode]
            get {
                return _Label10;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _Label10 = value;
            }
        }
        internal virtual GroupBox GroupBox3 {
            [DebuggerNonUserCode]
            get {
                return _GroupBox3;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _GroupBox3 = value;
            }
        }
        internal virtual Label Label11 {
            [DebuggerNonUserCode]
            get {
                return _Label11;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _Label11 = value;
            }
        }
        internal virtual Timer Timer2 {
            [DebuggerNonUserCode]
            get {
                return _Timer2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                EventHandler value2 = new EventHandler(Timer2_Tick);
                if (_Timer2 != null) {
                    _Timer2.Tick -= value2;
                }
                _Timer2 = value;
                if (_Timer2 != null) {
                    _Timer2.Tick += value2;
                }
            }
        }

        // Methods
        [DebuggerNonUserCode]
        protected override void Dispose(bool disposing) {
            // components owns the two timers and the tooltip created with it in
            // InitializeComponent, so disposing it releases them.
            try {
                if (disposing && (this.components != null)) {
                    this.components.Dispose();
                }
            } finally {
                base.Dispose(disposing);
            }
        }
        /// <summary>
        /// Builds and positions every control. The three progress bars have Maximum 80 to match n,
        /// Timer1 ticks every 1 ms for the animation, and Timer2 ticks every 1000 ms for the clock.
        /// Controls are assigned through the properties so that their handlers are attached.
        /// </summary>
        [DebuggerStepThrough]
        private void InitializeComponent() {
            this.components = new Container();
            ComponentResourceManager manager = new ComponentResourceManager(typeof(Form1));
            this.Button1 = new Button();
            this.Button2 = new Button();
            this.Timer1 = new Timer(this.components);
            this.Button3 = new System.Windows.Forms.Button();
            this.Button4 = new Button();
            this.Button5 = new Button();
            this.Button6 = new Button();
            this.Button7 = new Button();
            this.ToolTip1 = new ToolTip(this.components);
            this.ProgressBar1 = new ProgressBar();
            this.TextBox1 = new TextBox();
            this.Button11 = new Button();
            this.Label1 = new Label();
            this.Label2 = new Label();
            this.ProgressBar2 = new ProgressBar();
            this.Label3 = new Label();
            this.Label4 = new Label();
            this.Label5 = new Label();
            this.Label6 = new Label();
            this.Label7 = new Label();
            this.Label8 = new Label();
            this.Label9 = new Label();
            this.ProgressBar3 = new ProgressBar();
            this.GroupBox1 = new GroupBox();
            this.GroupBox2 = new GroupBox();
            this.Label10 = new Label();
            this.GroupBox3 = new GroupBox();
            this.Label11 = new Label();
            this.Timer2 = new Timer(this.components);
            this.GroupBox1.SuspendLayout();
            this.GroupBox2.SuspendLayout();
            this.GroupBox3.SuspendLayout();
            base.SuspendLayout();
            this.Button1.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.Button1.Location = new Point(0x253, 0x1fa);
            this.Button1.Margin = new Padding(0x13, 0x11, 0x13, 0x11);
            this.Button1.Name = "Button1";
            this.Button1.Size = new Size(0xaf, 0x26);
            this.Button1.TabIndex = 0;
            this.Button1.Text = "Старт";
            this.Button1.UseVisualStyleBackColor = true;
            this.Button2.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.Button2.ForeColor = Color.DarkOrange;
            this.Button2.Location = new Point(0x253, 0x1a1);
            this.Button2.Name = "Button2";
            this.Button2.Size = new Size(0xaf, 0x26);
            this.Button2.TabIndex = 2;
            this.Button2.Text = "Подсказка";
            this.Button2.UseVisualStyleBackColor = true;
            this.Timer1.Interval = 1;
            this.Button3.Location = new Point(2, 0x47);
            this.Button3.Name = "Button3";
            this.Button3.Size = new Size(0x314, 120);
            this.Button3.TabIndex = 4;
            this.Button3.UseVisualStyleBackColor = true;
            this.Button4.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.Button4.ForeColor = Color.Firebrick;
            this.Button4.Location = new Point(740, 2);
            this.Button4.Name = "Button4";
            this.Button4.Size = new Size(50, 50);
            this.Button4.TabIndex = 5;
            this.Button4.Text = "1";
            this.Button4.UseVisualStyleBackColor = true;
            this.Button5.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.Button5.ForeColor = Color.Firebrick;
            this.Button5.Location = new Point(0x2ac, 2);
            this.Button5.Name = "Button5";
            this.Button5.Size = new Size(50, 50);
            this.Button5.TabIndex = 5;
            this.Button5.Text = "2";
            this.Button5.UseVisualStyleBackColor = true;
            this.Button6.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.Button6.ForeColor = Color.Firebrick;
            this.Button6.Location = new Point(628, 2);
            this.Button6.Name = "Button6";
            this.Button6.Size = new Size(50, 50);
            this.Button6.TabIndex = 5;
            this.Button6.Text = "3";
            this.Button6.UseVisualStyleBackColor = true;
            this.Button7.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.Button7.ForeColor = Color.Firebrick;
            this.Button7.Location = new Point(0x23c, 2);
            this.Button7.Name = "Button7";
            this.Button7.Size = new Size(50, 50);
            this.Button7.TabIndex = 5;
            this.Button7.Text = "4";
            this.Button7.UseVisualStyleBackColor = true;
            this.ToolTip1.AutoPopDelay = 0x1388;
            this.ToolTip1.InitialDelay = 100;
            this.ToolTip1.ReshowDelay = 100;
            this.ProgressBar1.ForeColor = Color.ForestGreen;
            this.ProgressBar1.Location = new Point(90, 0x166);
            this.ProgressBar1.Maximum = 80;
            this.ProgressBar1.Name = "ProgressBar1";
            this.ProgressBar1.RightToLeft = RightToLeft.No;
            this.ProgressBar1.Size = new Size(480, 0x22);
            this.ProgressBar1.Step = 6;
            this.ProgressBar1.Style = ProgressBarStyle.Continuous;
            this.ProgressBar1.TabIndex = 6;
            this.TextBox1.Font = new Font("Arial Black", 63.75f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.TextBox1.ForeColor = Color.DeepPink;
            this.TextBox1.Location = new Point(0x182, 0x1a1);
            this.TextBox1.Name = "TextBox1";
            this.TextBox1.Size = new Size(0xb8, 0x7f);
            this.TextBox1.TabIndex = 9;
            this.TextBox1.TextAlign = HorizontalAlignment.Center;
            this.Button11.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.Button11.ForeColor = Color.Blue;
            this.Button11.Location = new Point(0x253, 0x1ce);
            this.Button11.Name = "Button11";
            this.Button11.Size = new Size(0xaf, 0x26);
            this.Button11.TabIndex = 2;
            this.Button11.Text = "Проверить";
            this.Button11.UseVisualStyleBackColor = true;
            this.Label1.Font = new Font("Arial Black", 21.75f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.Label1.ForeColor = Color.Blue;
            this.Label1.Location = new Point(0xa1, 0x199);
            this.Label1.Name = "Label1";
            this.Label1.Size = new Size(0xde, 0x2d);
            this.Label1.TabIndex = 10;
            this.Label1.Text = "Ответ: ";
            this.Label1.TextAlign = ContentAlignment.MiddleRight;
            this.Label2.AutoSize = true;
            this.Label2.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.Label2.ForeColor = Color.RoyalBlue;
            this.Label2.Location = new Point(0x57, 0x220);
            this.Label2.Name = "Label2";
            this.Label2.Size = new Size(0x5b, 13);
            this.Label2.TabIndex = 11;
            this.Label2.Text = "Visual Basic 2008";
            this.ProgressBar2.ForeColor = Color.Red;
            this.ProgressBar2.Location = new Point(90, 0x12a);
            this.ProgressBar2.Maximum = 80;
            this.ProgressBar2.Name = "ProgressBar2";
            this.ProgressBar2.RightToLeft = RightToLeft.No;
            this.ProgressBar2.Size = new Size(480, 0x22);
            this.ProgressBar2.Step = 6;
            this.ProgressBar2.TabIndex = 6;
            this.Label3.AutoSize = true;
            this.Label3.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.Label3.ForeColor = SystemColors.ActiveCaption;
            this.Label3.Location = new Point(0x57, 0x14f);
            this.Label3.Name = "Label3";
            this.Label3.Size = new Size(380, 20);
            this.Label3.TabIndex = 12;
            this.Label3.Text = "Решено правильно без ошибок и подсказок";
            this.Label4.AutoSize = true;
            this.Label4.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.Label4.ForeColor = SystemColors.ActiveCaption;
            this.Label4.Location = new Point(0x57, 0xd3);
            this.Label4.Name = "Label4";
            this.Label4.Size = new Size(0xb2, 20);
            this.Label4.TabIndex = 12;
            this.Label4.Text = "Решено с ошибками";
            this.Label5.AutoSize = true;
            this.Label5.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.Label5.ForeColor = SystemColors.ActiveCaption;
            this.Label5.Location = new Point(0x57, 0x111);
            this.Label5.Name = "Label5";
            this.Label5.Size = new Size(0x147, 20);
            this.Label5.TabIndex = 12;
            this.Label5.Text = "Решено с использованием подсказок";
            this.Label6.AutoSize = true;
            this.Label6.Font = new Font("Arial Black", 30f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.Label6.ForeColor = Color.Crimson;
            this.Label6.Location = new Point(0x19, 0x20);
            this.Label6.Name = "Label6";
            this.Label6.Size = new Size(0, 0x38);
            this.Label6.TabIndex = 13;
            this.Label6.TextAlign = ContentAlignment.MiddleCenter;
            this.Label7.AutoSize = true;
            this.Label7.Font = new Font("Arial Black", 27.75f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.Label7.ForeColor = Color.ForestGreen;
            this.Label7.Location = new Point(9, 0x15c);
            this.Label7.Name = "Label7";
            this.Label7.Size = new Size(0x30, 0x34);
            this.Label7.TabIndex = 14;
            this.Label7.Text = "0";
            this.Label7.TextAlign = ContentAlignment.MiddleRight;
            this.Label8.AutoSize = true;
            this.Label8.Font = new Font("Arial Black", 27.75f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.Label8.ForeColor = Color.DarkOrange;
            this.Label8.Location = new Point(9, 0x11e);
            this.Label8.Name = "Label8";
            this.Label8.Size = new Size(0x30, 0x34);
            this.Label8.TabIndex = 14;
            this.Label8.Text = "0";
            this.Label8.TextAlign = ContentAlignment.MiddleRight;
            this.Label9.AutoSize = true;
            this.Label9.Font = new Font("Arial Black", 27.75f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.Label9.ForeColor = Color.Red;
            this.Label9.Location = new Point(9, 0xdf);
            this.Label9.Name = "Label9";
            this.Label9.Size = new Size(0x30, 0x34);
            this.Label9.TabIndex = 14;
            this.Label9.Text = "0";
            this.Label9.TextAlign = ContentAlignment.MiddleRight;
            this.ProgressBar3.Location = new Point(90, 0xec);
            this.ProgressBar3.Maximum = 80;
            this.ProgressBar3.Name = "ProgressBar3";
            this.ProgressBar3.Size = new Size(480, 0x22);
            this.ProgressBar3.Step = 6;
            this.ProgressBar3.TabIndex = 15;
            this.GroupBox1.Controls.Add(this.Label6);
            this.GroupBox1.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.GroupBox1.Location = new Point(0x10f, 0x1c5);
            this.GroupBox1.Name = "GroupBox1";
            this.GroupBox1.Size = new Size(0x5f, 0x5b);
            this.GroupBox1.TabIndex = 0x10;
            this.GroupBox1.TabStop = false;
            this.GroupBox1.Text = "Текущая     оценка";
            this.GroupBox2.Controls.Add(this.Label10);
            this.GroupBox2.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.GroupBox2.Location = new Point(0x24a, 0xdf);
            this.GroupBox2.Name = "GroupBox2";
            this.GroupBox2.Size = new Size(0xc2, 0xb1);
            this.GroupBox2.TabIndex = 0x11;
            this.GroupBox2.TabStop = false;
            this.GroupBox2.Text = "Итоговая оценка";
            this.Label10.AutoSize = true;
            this.Label10.Font = new Font("Arial Black", 80.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.Label10.ForeColor = Color.PaleVioletRed;
            this.Label10.Location = new Point(0x1f, 0x15);
            this.Label10.Name = "Label10";
            this.Label10.Size = new Size(0, 151);
            this.Label10.TabIndex = 0;
            this.GroupBox3.Controls.Add(this.Label11);
            this.GroupBox3.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.GroupBox3.Location = new Point(0x2f, 0x1d0);
            this.GroupBox3.Name = "GroupBox3";
            this.GroupBox3.Size = new Size(0xaf, 0x44);
            this.GroupBox3.TabIndex = 0x12;
            this.GroupBox3.TabStop = false;
            this.GroupBox3.Text = "Затрачено времени:";
            this.Label11.AutoSize = true;
            this.Label11.Font = new Font("Arial Black", 21.75f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.Label11.ForeColor = Color.DarkViolet;
            this.Label11.Location = new Point(40, 0x15);
            this.Label11.Name = "Label11";
            this.Label11.Size = new Size(0x68, 41);
            this.Label11.TabIndex = 0;
            this.Label11.Text = "00:00";
            this.Timer2.Interval = 0x3e8;
            base.AutoScaleDimensions = new SizeF(38f, 73f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(0x318, 566);
            base.Controls.Add(this.GroupBox3);
            base.Controls.Add(this.GroupBox2);
            base.Controls.Add(this.GroupBox1);
            base.Controls.Add(this.ProgressBar3);
            base.Controls.Add(this.Label9);
            base.Controls.Add(this.Label8);
            base.Controls.Add(this.Label7);
            base.Controls.Add(this.Label5);
            base.Controls.Add(this.Label4);
            base.Controls.Add(this.Label3);
            base.Controls.Add(this.Label2);
            base.Controls.Add(this.ProgressBar2);
            base.Controls.Add(this.ProgressBar1);
            base.Controls.Add(this.Label1);
            base.Controls.Add(this.TextBox1);
            base.Controls.Add(this.Button7);
            base.Controls.Add(this.Button6);
            base.Controls.Add(this.Button5);
            base.Controls.Add(this.Button4);
            base.Controls.Add(this.Button3);
            base.Controls.Add(this.Button11);
            base.Controls.Add(this.Button2);
            base.Controls.Add(this.Button1);
            this.Font = new Font("Microsoft Sans Serif", 48f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.Icon = (Icon)manager.GetObject("$this.Icon");
            base.Margin = new Padding(0x13, 0x11, 0x13, 0x11);
            base.MaximizeBox = false;
            base.Name = "Form1";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "school.example    Золотая арифметика 2    Петров П.П.";
            this.GroupBox1.ResumeLayout(false);
            this.GroupBox1.PerformLayout();
            this.GroupBox2.ResumeLayout(false);
            this.GroupBox2.PerformLayout();
            this.GroupBox3.ResumeLayout(false);
            this.GroupBox3.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
        /// <summary>
        /// Redraws the whole bitmap for one animation frame and then advances the text left;
        /// Timer1_Tick calls it and then refreshes Button3 so the frame appears.
        /// </summary>
        private void DrawFrame() {
            this.g.Clear(SystemColors.Control);
            // Five copies at small offsets give a layered shadow; the DeepPink copy at the exact
            // position is drawn last so it lies on top.
            this.g.DrawString(this.st5, this.f, Brushes.LemonChiffon, this.x - 2, this.y - 2);
            this.g.DrawString(this.st5, this.f, Brushes.Firebrick, this.x + 3, this.y + 3);
            this.g.DrawString(this.st5, this.f, Brushes.Sienna, this.x + 2, this.y + 2);
            this.g.DrawString(this.st5, this.f, Brushes.Chocolate, this.x + 1, this.y + 1);
            this.g.DrawString(this.st5, this.f, Brushes.DeepPink, this.x, this.y);
            // For the first table expression st5 has 15 characters, so w = 480 and the target is
            // (800 - 480) / 2 = 160. Frames are drawn at x = 600, 596, ... 160, 156; after drawing
            // at 156 the timer stops and x is left at 152.
            if (this.x < (((800 - this.w) / 2))) {
                this.Timer1.Stop();
            }
            this.x -= 4;
        }
        /// <summary>
        /// Start/next handler. It grades the problem just finished, updates the marks, and then
        /// loads the next problem: it picks the expression, builds the display text, starts the
        /// animation, tokenizes it, and precomputes order and step results. On the first press t1
        /// is 0, so the grading part is skipped.
        /// </summary>
        private void Button1_Click(object sender, EventArgs e) {
            this.TextBox1.Enabled = true;
            // The clock starts on the first press only and runs over the whole session.
            if (this.t1 == 0) {
                this.Timer2.Start();
            }
            // Shifting the mark window must happen before the new mark is written into motm[1]
            // below.
            if (this.t1 != 0) {
                this.Otmetka();
            }
            // The three branches are exclusive. The first two clear b11 (and the second also b2),
            // so the third cannot fire afterwards. A hint taken always wins over the error case
            // because it is tested second and resets b11.
            if ((this.b2 == 0) & (this.b11 > 1)) {
                this.cnot++;
                this.ProgressBar3.Value = this.cnot;
                this.motm[1] = 3;
                this.Label9.Text = Conversion.Str(this.cnot).TrimStart();
                this.b11 = 0;
            }
            // Taking a hint gives mark 1, which the averaging below raises to 2.
            if (this.b2 == 1) {
                this.cfalse++;
                this.ProgressBar2.Value = this.cfalse;
                this.motm[1] = 1;
                this.Label8.Text = Conversion.Str(this.cfalse).TrimStart();
                this.b2 = 0;
                this.b11 = 0;
            }
            // b11 == 1 with no hint means the first check was correct, which earns mark 5.
            if (((this.b2 == 0) & (this.b11 == 1))) {
                this.ctrue++;
                this.ProgressBar1.Value = this.ctrue;
                this.motm[1] = 5;
                this.Label7.Text = Conversion.Str(this.ctrue).TrimStart();
                this.b11 = 0;
            }
            // The average covers as many recent marks as exist, up to four, and uses Math.Round
            // with its default rounding to even. For example, marks 5, 5, 5, 3 give 18 / 4 = 4.5,
            // which becomes 4; marks 5, 3 give 4; marks 3, 1 give 2.
            if (this.t1 != 0) {
                if (this.t1 == 1) {
                    this.otm = this.motm[1];
                }
                if (this.t1 == 2) {
                    this.otm = (int)Math.Round((double)(this.motm[1] + this.motm[2]) / 2);
                }
                if (this.t1 == 3) {
                    this.otm = (int)Math.Round((double)(this.motm[1] + this.motm[2] + this.motm[3]) / 3);
                }
                if (this.t1 >= 4) {
                    this.otm = (int)Math.Round((double)(this.motm[1] + this.motm[2] + this.motm[3] + this.motm[4]) / 4);
                }
                // After averaging, a mark of 1 is shown and stored as 2, so the lowest mark on
                // screen is 2.
                if (this.otm == 1) {
                    this.otm = 2;
                }
                this.Iotm[this.t1] = this.otm;
                // Colours the current mark by value: 5, 4 and 3 in shades of blue, and 2 in grey.
                switch ((this.otm - 2)) {
                    case 3:
                        this.Label6.ForeColor = Color.Blue;
                        break;

                    case 2:
                        this.Label6.ForeColor = Color.DodgerBlue;
                        break;

                    case 1:
                        this.Label6.ForeColor = Color.DarkTurquoise;
                        break;

                    case 0:
                        this.Label6.ForeColor = Color.Gray;
                        break;
                }
                this.Label6.Text = Conversion.Str(this.otm).TrimStart();
                // The overall mark is the rounded average of every per-problem mark so far. With
                // the checked block, an overflow would throw instead of wrapping.
                int sum = 0;
                for (int i = 1; i <= this.t1; i++) {
                    checked {
                        sum += this.Iotm[i];
                    }
                }
                sum = (int)Math.Round((double)sum / this.t1);
                switch ((sum - 2)) {
                    case 3:
                        this.Label10.ForeColor = Color.Green;
                        break;

                    case 2:
                        this.Label10.ForeColor = Color.Lime;
                        break;

                    case 1:
                        this.Label10.ForeColor = Color.YellowGreen;
                        break;

                    case 0:
                        this.Label10.ForeColor = Color.Gray;
                        break;
                }
                // The overall mark gets its colour on every press, but its number appears only
                // once more than five problems have been graded.
                if (this.t1 > 5) {
                    this.Label10.Text = Conversion.Str(sum).TrimStart();
                }
            }
            // Resets per-problem state; hints start again from the first operator.
            this.help = 1;
            this.TextBox1.Text = "";
            this.Label1.Text = "Ответ: ";
            this.Button2.Text = "Подсказка";
            this.Button4.Visible = false;
            this.Button5.Visible = false;
            this.Button6.Visible = false;
            this.Button7.Visible = false;
            // Button11 is disabled after the text is cleared, because clearing raises TextChanged,
            // which enables it again.
            this.Button11.Enabled = false;
            // The shuffle is done lazily on the first press.
            if (this.z == 0) {
                this.Gener_Stroki();
                this.z = 1;
            }
            // t1 now becomes the number of the problem about to be shown.
            checked {
                this.t1++;
            }
            // After problem n has been graded the session ends: both timers stop, the drawing
            // surface is disposed and the form closes before any further indexing into a.
            if (this.t1 == this.n + 1) {
                this.Timer2.Stop();
            }
            if (this.t1 == this.n + 1) {
                this.Timer1.Stop();
                this.g.Dispose();
                this.Close();
                return;
            }
            // a[t1] holds a table index in 1..n, so each table expression is shown once per
            // session.
            this.st1 = this.prim[this.a[this.t1]];
            // Turning '-' into Chr(150) makes binary minus tokens compare equal to Chr(150) in the
            // loops below and in podskazki.
            this.st1 = Strings.Replace(this.st1, "-", Conversions.ToString(Strings.Chr(150)), 1, -1, CompareMethod.Binary);
            string str = "";
            // Concatenates the characters of st1 other than spaces.
            for (int i = 1; i <= Strings.Len(this.st1); i++) {
                if (Operators.CompareString(Conversions.ToString(Strings.GetChar(this.st1, i)), " ", false) != 0) {
                    str = str + Conversions.ToString(Strings.GetChar(this.st1, i));
                }
            }
            this.st5 = str;
            // Display substitutions: '*' is shown as Chr(0xB7), '/' before a number as Chr(150),
            // '.' before a number as '+', and square brackets as round ones. Each replacement
            // swaps one character for one, so positions in st5 match those in st13.
            this.st5 = Strings.Replace(this.st5, "*", Conversions.ToString(Strings.Chr(0xb7)), 1, -1, CompareMethod.Binary);
            this.st5 = Strings.Replace(this.st5, "-", Conversions.ToString(Strings.Chr(150)), 1, -1, CompareMethod.Binary);
            this.st5 = Strings.Replace(this.st5, "[", "(", 1, -1, CompareMethod.Binary);
            this.st5 = Strings.Replace(this.st5, "]", ")", 1, -1, CompareMethod.Binary);
            this.st5 = Strings.Replace(this.st5, "/", Conversions.ToString(Strings.Chr(150)), 1, -1, CompareMethod.Binary);
            this.st5 = Strings.Replace(this.st5, ".", "+", 1, -1, CompareMethod.Binary);
            // Estimates the text width at 32 px per character. DrawFrame uses it to decide when the
            // scrolling text is centred.
            this.w = Strings.Len(this.st5) * 0x20;
            // The animation starts at x = 600 and slides left until DrawFrame stops it.
            this.x = 600;
            this.y = 10;
            // Timer1 runs while the rest of this method tokenizes, so the hint positions below
            // depend on where x is when Button2 is pressed.
            this.Timer1.Start();
            // Counts tokens as spaces plus one, which relies on single spaces between tokens in
            // the table.
            this.k = 1;
            for (int i = 1; i <= Strings.Len(this.st1); i++) {
                if (Operators.CompareString(Conversions.ToString(Strings.GetChar(this.st1, i)), " ", false) == 0) {
                    this.k++;
                }
            }
            // Split keeps square brackets inside tokens such as "[/9]"; they are stripped only
            // after st13 is built.
            this.mas = Strings.Split(this.st1, " ", -1, CompareMethod.Binary);
            this.k5 = 0;
            // If exactly two minus tokens occur, the later one becomes "!"; the "+" loop below
            // does the same with "#". Each operator character then occurs once, so Xstroka's
            // first-match search finds the right one. podskazki treats "!" as minus and "#" as
            // plus.
            for (int l = 0; l <= this.k - 1; l++) {
                if (Operators.CompareString(this.mas[l], Conversions.ToString(Strings.Chr(150)), false) == 0) {
                    this.k5++;
                    this.k6 = l;
                }
            }
            if (this.k5 == 2) {
                this.mas[this.k6] = "!";
            }
            this.k5 = 0;
            for (int l = 0; l <= this.k - 1; l++) {
                if (Operators.CompareString(this.mas[l], "+", false) == 0) {
                    this.k5++;
                    this.k6 = l;
                }
            }
            if (this.k5 == 2) {
                this.mas[this.k6] = "#";
            }
            // st13 is the token text with no spaces and the square brackets kept, so character
            // positions match the display string st5 and Xstroka can turn a position into a pixel
            // offset.
            this.st13 = "";
            for (int l = 0; l <= this.k - 1; l++) {
                this.st13 += this.mas[l];
            }
            // Bracket stripping must come after st13 is built, because Xstroka needs the bracket
            // characters to count positions.
            for (int l = 0; l <= this.k - 1; l++) {
                this.mas[l] = Strings.Replace(this.mas[l], "[", "", 1, -1, CompareMethod.Binary);
                this.mas[l] = Strings.Replace(this.mas[l], "]", "", 1, -1, CompareMethod.Binary);
            }
            // help was set to 1 a few lines up, so str_prim runs on every new problem.
            if (this.help == 1) {
                this.str_prim();
            }
            // podskazki needs st from str_prim, so the order of these two calls matters.
            this.podskazki();
            this.TextBox1.Focus();
            // Button1 stays disabled until Button11 accepts a correct answer.
            this.Button1.Enabled = false;
        }
        /// <summary>
        /// Reveals the next of the four step buttons over its operator. Hints are available only
        /// after a wrong check, because Button11_Click is the only handler shown that enables
        /// Button2.
        /// </summary>
        private void Button2_Click(object sender, EventArgs e) {
            // Marks this problem as hinted; Button1_Click later counts it in cfalse with mark 1.
            this.b2 = 1;
            // The first hint clears the typed answer.
            if (this.help == 1) {
                this.TextBox1.Text = "";
            }
            this.st6 = "";
            // Rebuilds the current token text; Xstroka does not use it when computing the offset.
            for (int i = 0; i <= this.k - 1; i++) {
                this.st6 += this.mas[i];
            }
            // Hint d is placed over character d of st, at the scroll position plus Xstroka's
            // offset and 40 px from the top of the form. With the first table expression, x = 152
            // and st = ":*+#", hint 1 goes to 152 + 106 = 258.
            switch ((this.help - 1)) {
                case 0:
                    // checked makes an overflowing position throw instead of wrapping.
                    this.Button4.Left = checked(this.x + this.Xstroka(this.st6, 1));
                    this.Button4.Top = 40;
                    this.Button4.Visible = true;
                    this.Button4.Focus();
                    this.Button2.Text = "Следующая?";
                    break;

                case 1:
                    this.Button5.Left = checked(this.x + this.Xstroka(this.st6, 2));
                    this.Button5.Top = 40;
                    this.Button5.Visible = true;
                    this.Button5.Focus();
                    break;

                case 2:
                    this.Button6.Left = checked(this.x + this.Xstroka(this.st6, 3));
                    this.Button6.Top = 40;
                    this.Button6.Visible = true;
                    this.Button6.Focus();
                    break;

                case 3:
                    this.Button7.Left = checked(this.x + this.Xstroka(this.st6, 4));
                    this.Button7.Top = 40;
                    this.Button7.Visible = true;
                    this.Button7.Focus();
                    break;
            }
            // After the fourth hint help reaches 5, and the button is disabled because no steps
            // remain.
            checked {
                this.help++;
            }
            if (this.help == 5) {
                this.help = 5;
            }
            // Restores the caption, which the first hint changed.
            if (this.help == 5) {
                this.Button2.Text = "Подсказка";
                this.Button2.Enabled = false;
            }
            this.TextBox1.Focus();
            this.Label8.Text = Conversion.Str(this.cfalse).TrimStart();
        }
        /// <summary>
        /// Returns the pixel offset of the d-th operator in evaluation order inside the scrolling
        /// text. It finds that operator's 1-based position in st13 and multiplies by the 32 px per
        /// character that the width estimate also uses. The returned offset depends only on st13,
        /// st and d.
        /// </summary>
        public int Xstroka(string st2, int d) {
            this.st12 = this.st;
            this.st12 = Strings.Replace(this.st, "-", Conversions.ToString(Strings.Chr(150)), 1, -1, CompareMethod.Binary);
            this.st11 = "";
            for (int i = 1; i <= Strings.Len(this.st1); i++) {
                if (Operators.CompareString(Conversions.ToString(Strings.GetChar(this.st1, i)), " ", false) != 0) {
                    this.st11 += Conversions.ToString(Strings.GetChar(this.st1, i));
                }
            }
            // InStr returns the first match, which is correct only because repeated operators were
            // renamed to "!" and "#". Number signs are written as '/' and '.' in st13, so the
            // search never lands inside a number. For the first table expression, ':' is at
            // position 4, giving 4 * 32 - 22 = 106.
            int pos = Strings.InStr(this.st13, Conversions.ToString(Strings.GetChar(this.st, d)), CompareMethod.Binary);
            // If the character were not found, InStr would give 0 and the result would be -22.
            return checked(pos * 0x20 - 0x16);
        }
        /// <summary>
        /// Reorders a string of operator characters so that the first two '*' or ':' found, in
        /// their left-to-right order, come first. The remaining characters follow in their original
        /// order.
        /// </summary>
        public string Poraydok(string st2) {
            string left = st2;
            st2 = "";
            int pos = 0;
            int pass = 1;
            // Runs exactly two passes, so at most two multiplicative operators are moved. For
            // example, ":+*#" yields ':' on pass 1 and '*' on pass 2, so the result is ":*+#".
            do {
                int star = Strings.InStr(left, "*", CompareMethod.Binary);
                int colon = Strings.InStr(left, ":", CompareMethod.Binary);
                // Picks whichever of '*' and ':' comes first; -1 means neither is left.
                if (((star == 0) & (colon != 0))) {
                    pos = colon;
                }
                if (((star != 0) & (colon == 0))) {
                    pos = star;
                }
                if (((star != 0) & (colon != 0))) {
                    if ((star < colon)) {
                        pos = star;
                    } else {
                        pos = colon;
                    }
                }
                if (((star == 0) & (colon == 0))) {
                    pos = -1;
                }
                if ((pos != -1)) {
                    checked {
                        // Moves the chosen character to the front and then takes it off into st2,
                        // which in effect removes it from left.
                        left = Conversions.ToString(Strings.GetChar(left, pos)) + Strings.Mid(left, 1, pos - 1) + Strings.Mid(left, pos + 1, Strings.Len(left) - pos);
                    }
                    st2 += Conversions.ToString(Strings.GetChar(left, 1));
                    checked {
                        left = Strings.Mid(left, 2, Strings.Len(left) - 1);
                    }
                }
                checked {
                    pass++;
                }
            } while (!(pass > 2));
            // Whatever was not moved, including any bracket characters, is appended unchanged.
            st2 += left;
            return st2;
        }
        /// <summary>
        /// Builds st, the evaluation order of the current operators, from mas. Tokens that are not
        /// numbers are collected, the bracket layout is classified, and each part is ordered with
        /// Poraydok so that a bracket group is evaluated before the operators outside it.
        /// </summary>
        private void str_prim() {
            this.st = "";
            this.st10 = "";
            for (int i = 0; i <= this.k - 1; i++) {
                this.st10 = this.st10 + " " + this.mas[i];
            }
            // Keeps tokens whose first character is below '.' or above '9', which drops every
            // number (digits, or a leading '/' or '.') and keeps operators and round brackets.
            for (int i = 0; i <= this.k - 1; i++) {
                if ((((Strings.Asc(this.mas[i]) < 0x2e) | (Strings.Asc(this.mas[i]) > 0x39)) & (Strings.Asc(this.mas[i]) != 0x5b))) {
                    this.st += this.mas[i];
                }
            }
            // Matching first and last '(' means there is at most one bracket group.
            string left = this.st;
            int firstOpen = Strings.InStr(this.st, "(", CompareMethod.Binary);
            int firstClose = Strings.InStr(this.st, ")", CompareMethod.Binary);
            int lastOpen = Strings.InStrRev(this.st, "(", -1, CompareMethod.Binary);
            int lastClose = Strings.InStrRev(this.st, ")", -1, CompareMethod.Binary);
            // Cases: 1 means no brackets, 2 one group in the middle, 3 one group at the start, 4
            // one group at the end, and 5 two groups.
            int bracketCase = 0;
            if (((firstOpen == 0) & (firstOpen == lastOpen))) {
                bracketCase = 1;
            }
            // Case 4 below overrides this when the group closes at the last character.
            if ((((firstOpen != 0) && (firstOpen != 1)) & (firstOpen == lastOpen))) {
                bracketCase = 2;
            }
            if (((firstOpen == 1) & (firstOpen == lastOpen))) {
                bracketCase = 3;
            }
            // A group ending at the end of st is ordered before what precedes it.
            if ((((firstOpen != 0) && (firstOpen != 1)) & (firstClose == Strings.Len(left)) & (firstOpen == lastOpen))) {
                bracketCase = 4;
            }
            // Case 5 assumes the shape "(...)op(...)" used in the two-group table entries.
            if ((((firstOpen != 0) & (lastOpen != 0)) & (firstOpen != lastOpen))) {
                bracketCase = 5;
            }
            // Switching on bracketCase - 1 maps case 0 to bracketCase 1, and so on up to case 4
            // for bracketCase 5.
            switch ((bracketCase - 1)) {
                case 0:
                    left = this.Poraydok(left);
                    break;

                // For "20 : ( /33 - 4 * [/7] ) - 47", st is ":(M*)!", where M is Chr(150). The
                // group "M*" becomes "*M" and the outside ":!" stays ":!", giving "*M:!".
                case 1:
                    checked {
                        left = this.Poraydok(Strings.Mid(left, firstOpen + 1, firstClose - firstOpen - 1)) + this.Poraydok(Strings.Mid(left, 1, firstOpen - 1) + Strings.Mid(left, firstClose + 1, Strings.Len(left) - firstClose));
                    }
                    break;

                // Group at the start: the group's order comes first, then the order of what
                // follows it.
                case 2:
                    checked {
                        left = this.Poraydok(Strings.Mid(left, firstOpen + 1, firstClose - firstOpen - 1)) + this.Poraydok(Strings.Mid(left, firstClose + 1, Strings.Len(left) - firstClose));
                    }
                    break;

                // Group at the end: for ":(+*#)" the group becomes "*+#", then ":" is appended,
                // giving "*+#:".
                case 3:
                    checked {
                        left = this.Poraydok(Strings.Mid(left, firstOpen + 1, firstClose - firstOpen - 1)) + this.Poraydok(Strings.Mid(left, 1, firstOpen - 1));
                    }
                    break;

                // joiner is the operator joining the two groups. Both groups are ordered first and
                // the joining operator comes last. The brackets still inside the pieces are
                // stripped below.
                case 4: {
                        int joiner = firstClose + 1;
                        checked {
                            left = this.Poraydok(Strings.Mid(left, 1, joiner - 1)) + this.Poraydok(Strings.Mid(left, joiner + 1, Strings.Len(left) - joiner)) + Conversions.ToString(Strings.GetChar(left, joiner));
                        }
                        break;
                    }
            }
            // Drops any remaining '(' or ')'. In the single-group cases Mid already left them out,
            // so only case 5 and unbracketed input pass through unchanged here.
            this.st = "";
            for (int i = 1; i <= Strings.Len(left); i++) {
                if (((Operators.CompareString(Conversions.ToString(Strings.GetChar(left, i)), ")", false) != 0) & (Operators.CompareString(Conversions.ToString(Strings.GetChar(left, i)), "(", false) != 0))) {
                    this.st += Conversions.ToString(Strings.GetChar(left, i));
                }
            }
        }
        /// <summary>
        /// Fills the problem table. Tokens are separated by single spaces. A '/' before a number
        /// marks it negative and a '.' marks an explicit plus sign. Square brackets enclose a
        /// signed operand. Each entry must have five numbers and four binary operators, because
        /// podskazki reads exactly nine tokens once round brackets are removed.
        /// </summary>
        private void Primery() {
            this.prim[1] = "/28 : 7 + 8 * [/9] + 63";
            this.prim[2] = "20 : ( /33 - 4 * [/7] ) - 47";
            this.prim[3] = "( /66 + 58 - 13 ) : 7 * [/10]";
            this.prim[4] = "15 : [/3] + 8 * ( 26 - 31 )";
            this.prim[5] = "/30 : ( /2 + [/10] * 6 + 52 )";
            this.prim[6] = "/19 + 7 * ( /13 - 10 : [/2] )";
            this.prim[7] = "/14 + 30 : [/5] * 10 - [/47]";
            this.prim[8] = "8 * [/3] : ( .71 - 67 ) - 19";
            this.prim[9] = "3 * ( /12 + 12 : 2 ) - 35";
            this.prim[10] = "14 : ( 54 - 61 ) * 3 - 28";
            this.prim[11] = "/80 : [/8] + 2 * [/2] - [/55]";
            this.prim[12] = "/59 - 24 : ( 41 - [/5] * [/7] )";
            this.prim[13] = "54 : ( /17 + [/5] * [/2] - 2 )";
            this.prim[14] = "/16 : ( /17 - 19 + 28 ) * [/9]";
            this.prim[15] = "/9 * 4 + 16 : ( 9 - 11 )";
            this.prim[0x10] = "56 + 18 : [/3] * 5 - [/17]";
            this.prim[0x11] = "( /23 - 49 + 68 ) * 10 : [/5]";
            this.prim[0x12] = "4 * ( 6 - 12 ) : [/3] + 4";
            this.prim[0x13] = "9 * [/10] - 36 : 6 + 27";
            this.prim[20] = "/60 : ( 56 - 59 + 3 * [/1] )";
            this.prim[0x15] = "/49 : 7 * [/6] - ( 33 - 52 )";
            this.prim[0x16] = "2 * ( 42 - 46 - 2 ) : [/4]";
            this.prim[0x17] = "( /2 - 3 ) * 6 + [/20] : [/10]";
            this.prim[0x18] = "( /9 – 12 : [/3] - 3 ) * 4";
            this.prim[0x19] = "[/3] * 9 – 24 : ( /3 + [/5] )";
            this.prim[0x1a] = "27 : ( 36 – 9 * 5 ) - 68";
            this.prim[0x1b] = "/10 * 2 – 42 : [/7] - 58";
            this.prim[0x1c] = "/25 : 5 * 10 – ( /18 - 19 )";
            this.prim[0x1d] = "8 : ( /39 - 32 – [/7] * 10 )";
            this.prim[30] = "[/4] * [/5] : ( /35 - 24 + 57 )";
            this.prim[0x1f] = "/24 - 63 : ( /15 + 6 ) * [/8]";
            this.prim[0x20] = "( /5 + 9 : [/9] ) * 2 + 9";
            this.prim[0x21] = "/30 : [/3] – 5 - 2 * [/8]";
            this.prim[0x22] = "/59 + ( 3 – 50 : 5 ) * 3";
            this.prim[0x23] = "( 8 * 7 – 96 ) : ( /6 - 4 )";
            this.prim[0x24] = "( /97 – 7 * [/5] - 28 ) : 9";
            this.prim[0x25] = "/99 + ( /3 - 2 ) * 8 : [/4]";
            this.prim[0x26] = "/19 + ( [/10] * [/9] – 80 ) : [/5]";
            this.prim[0x27] = "36 : [/4] - 65 – [/5] * [/4]";
            this.prim[40] = "( /7 - 9 * 7 ) : ( 46 – 53 )";
            this.prim[0x29] = "/16 : 4 * ( /57 - 25 + 79 )";
            this.prim[0x2a] = "( 4 * [/8] + 27 - 43 ) : [/6]";
            this.prim[0x2b] = "/36 : ( 27 – 18 ) + 3 * [/3]";
            this.prim[0x2c] = "72 : ( [/5] * 5 - 19 + 36 )";
            this.prim[0x2d] = "8 - 18 : 2 * ( 37 – 45 )";
            this.prim[0x2e] = "/70 + ( /8 * 2 - 4 ) : 4";
            this.prim[0x2f] = "[/5] * [/3] - [/75] + 45 : [/5]";
            this.prim[0x30] = "/64 : ( [/2] * [/4] ) + 3 - 37";
            this.prim[0x31] = "( 6 * [/7] + 51 ) : [/3] - 78";
            this.prim[50] = "( 19 – 75 ) : ( /2 - 3 * 2 )";
            this.prim[0x33] = "/6 * 8 + 25 + 14 : [/2]";
            this.prim[0x34] = "/38 - 46 – 90 : ( [/2] * 5 )";
            this.prim[0x35] = "/97 – ( /19 - 9 ) : 4 * 2";
            this.prim[0x36] = "( /14 – 72 : [/9] ) * ( /2 - 2 )";
            this.prim[0x37] = "/83 + ( /6 - 15 : 5 ) * [/6]";
            this.prim[0x38] = "( /47 + 6 * [/6] + 27 ) : [.8]";
            this.prim[0x39] = "8 : [/2] * 9 + 17 - 48";
            this.prim[0x3a] = "32 – ( /9 * 3 - 8 ) : [/7]";
            this.prim[0x3b] = "/61 – 40 : ( [/4] * 2 ) - 17";
            this.prim[60] = "/19 + ( /10 * 5 – 42 : [/6] )";
            this.prim[0x3d] = "( 65 – 74 ) * ( 2 - 70 : [/10] )";
            this.prim[0x3e] = "/5 + 6 * [/3] – [/81] : 9";
            this.prim[0x3f] = "/76 – ( 8 * [/8] - 30 : 6 )";
            this.prim[0x40] = "7 * ( /3 - 6 ) – 50 : [/10]";
            this.prim[0x41] = "( /89 + 78 + 3 * [/7] ) : 4";
            this.prim[0x42] = "( /8 + 8 : [/4] ) * ( .91 – 88 )";
            this.prim[0x43] = "49 - 21 : [/3] + 5 * [/9]";
            this.prim[0x44] = "/37 + ( /80 – 8 * [/6] ) : [.8]";
            this.prim[0x45] = "10 * [/8] + ( 48 – 83 ) : [/5]";
            this.prim[70] = "( 9 * [/2] - 79 + 17 ) : [/10]";
            this.prim[0x47] = "/57 – 7 * [/7] + [/56] : 7";
            this.prim[0x48] = "98 + 8 * ( /1 + 63 : [/7] )";
            this.prim[0x49] = "102 + ( /79 + 6 : [/2] * 5 )";
            this.prim[0x4a] = "6 * [/9] + ( /36 - 48 : 8 )";
            this.prim[0x4b] = "[/2] * ( 38 – 45 ) - 45 : [/9]";
            this.prim[0x4c] = "/48 – 27 : [/3] + 4 * [/4]";
            this.prim[0x4d] = "( /54 - 24 + 3 * 8 ) : [/6]";
            this.prim[0x4e] = "[/10] * [/4] – ( /9 - 9 ) : 6";
            this.prim[0x4f] = "/41 – ( 3 * [/4] : 6 - 21 )";
            this.prim[80] = "/27 - 37 – 18 : [/9] * 10";
        }
        /// <summary>
        /// Prepares the session: hint, check and answer controls start disabled, and the off-screen
        /// bitmap and its Graphics are created. The table is filled and counters and flags are
        /// zeroed before the first press of Button1.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e) {
            this.Button2.Enabled = false;
            this.TextBox1.Enabled = false;
            this.Button11.Enabled = false;
            this.Button4.Visible = false;
            this.Button5.Visible = false;
            this.Button6.Visible = false;
            this.Button7.Visible = false;
            // The bitmap matches Button3's client area, so Button3_Paint can copy it 1:1.
            this.m = new Bitmap(this.Button3.ClientRectangle.Width, this.Button3.ClientRectangle.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            this.g = Graphics.FromImage(this.m);
            this.g.Clear(SystemColors.Control);
            // n must not exceed the 80 table entries or the sizes of a and prim.
            this.n = 80;
            // Seeds VBMath.Rnd from the system timer, so the shuffle differs between runs.
            VBMath.Randomize();
            this.Primery();
            this.t1 = 0;
            this.z = 0;
            this.help = 1;
            this.hh = 1;
            this.ctrue = 0;
            this.cfalse = 0;
            this.cnot = 0;
            this.b2 = 0;
            this.b11 = 0;
            this.f = new Font("tahoma", 42f, FontStyle.Bold);
            this.f1 = new Font("arial", 14f, FontStyle.Bold);
            this.f2 = new Font("arial", 12f, FontStyle.Bold);
        }
        /// <summary>
        /// Fills a[1..n] with a random permutation of 1..n by drawing values and redrawing any that
        /// already appear earlier.
        /// </summary>
        private void Gener_Stroki() {
            for (int i = 1; i <= this.n; i++) {
                int repeat;
                do {
                    repeat = 0;
                    // Rnd returns a value in [0, 1), so Fix(n * Rnd) + 1 always lies in 1..n.
                    this.a[i] = (int)Math.Round(Conversion.Fix(this.n * VBMath.Rnd()) + 1f);
                    // Any match with an earlier entry forces a redraw. Late positions may need
                    // many draws: the last one succeeds with probability 1 / n per draw.
                    for (int j = 1; j <= i - 1; j++) {
                        if (this.a[i] == this.a[j]) {
                            repeat = 1;
                        }
                    }
                }
                while (repeat != 0);
            }
        }
        /// <summary>
        /// Each tick draws a frame into the bitmap and refreshes Button3 so its Paint handler shows
        /// it.
        /// </summary>
        private void Timer1_Tick(object sender, EventArgs e) {
            this.DrawFrame();
            this.Button3.Refresh();
        }
        /// <summary>
        /// Copies the off-screen bitmap onto Button3; the drawing itself happens in DrawFrame.
        /// </summary>
        private void Button3_Paint(object sender, PaintEventArgs e) {
            e.Graphics.DrawImage(this.m, 0, 0, this.m.Width, this.m.Height);
        }
        /// <summary>
        /// Shows the tooltip the first time Button4 gets focus in a session.
        /// </summary>
        private void Button4_GotFocus(object sender, EventArgs e) {
            if (this.hh == 1) {
                // The tooltip sits 50 px left of and 22 px above Button4 and stays for 6000 ms.
                this.ToolTip1.Show("Нажми - увидишь результат!", this.Button4, -50, -22, 0x1770);
                this.hh = 0;
            }
        }
        /// <summary>
        /// While the button is held, it shows the result of step 1; Buttons 5 to 7 do the same for
        /// steps 2 to 4.
        /// </summary>
        private void Button4_MouseDown(object sender, MouseEventArgs e) {
            this.Button4.Font = this.f1;
            this.Button4.ForeColor = Color.Blue;
            this.Button4.Text = Conversion.Str(this.r[1]).TrimStart();
        }
        private void Button5_MouseDown(object sender, MouseEventArgs e) {
            this.Button5.Font = this.f1;
            this.Button5.ForeColor = Color.Blue;
            this.Button5.Text = Conversion.Str(this.r[2]).TrimStart();
        }
        private void Button6_MouseDown(object sender, MouseEventArgs e) {
            this.Button6.Font = this.f1;
            this.Button6.ForeColor = Color.Blue;
            this.Button6.Text = Conversion.Str(this.r[3]).TrimStart();
        }
        private void Button7_MouseDown(object sender, MouseEventArgs e) {
            this.Button7.Font = this.f1;
            this.Button7.ForeColor = Color.Blue;
            this.Button7.Text = Conversion.Str(this.r[4]).TrimStart();
        }
        /// <summary>
        /// On release the button returns to its number caption and hands focus back to the answer
        /// box; the other three release handlers mirror this.
        /// </summary>
        private void Button4_MouseUp(object sender, MouseEventArgs e) {
            this.Button4.Font = this.f2;
            this.Button4.ForeColor = Color.Firebrick;
            this.Button4.Text = "1";
            this.TextBox1.Focus();
        }
        private void Button5_MouseUp(object sender, MouseEventArgs e) {
            this.Button5.Font = this.f2;
            this.Button5.ForeColor = Color.Firebrick;
            this.Button5.Text = "2";
            this.TextBox1.Focus();
        }
        private void Button6_MouseUp(object sender, MouseEventArgs e) {
            this.Button6.Font = this.f2;
            this.Button6.ForeColor = Color.Firebrick;
            this.Button6.Text = "3";
            this.TextBox1.Focus();
        }
        private void Button7_MouseUp(object sender, MouseEventArgs e) {
            this.Button7.Font = this.f2;
            this.Button7.ForeColor = Color.Firebrick;
            this.Button7.Text = "4";
            this.TextBox1.Focus();
        }
        /// <summary>
        /// Computes r[1..4] by evaluating the current tokens step by step in the order given by st.
        /// Each result is written back into mas1, so later steps read merged values.
        /// </summary>
        private void podskazki() {
            int pos = 0;
            // help is 1 whenever Button1_Click calls this, so mas1 is rebuilt for each new
            // problem.
            if (this.help == 1) {
                this.st9 = "";
                for (int i = 0; i <= this.k - 1; i++) {
                    this.st9 = this.st9 + " " + this.mas[i];
                }
                this.st9 = this.st9.Trim();
                // Padding a leading "(" or trailing ")" with a space lets the " ( " and " ) "
                // replacements also catch brackets at the ends.
                if (Operators.CompareString(Conversions.ToString(Strings.GetChar(this.st9, 1)), "(", false) == 0) {
                    this.st9 = " " + this.st9;
                }
                if (Operators.CompareString(Conversions.ToString(Strings.GetChar(this.st9, Strings.Len(this.st9))), ")", false) == 0) {
                    this.st9 = this.st9 + " ";
                }
                // Round brackets are dropped, leaving nine tokens that alternate between numbers
                // and operators.
                this.st9 = Strings.Replace(this.st9, " ( ", " ", 1, -1, CompareMethod.Binary);
                this.st9 = Strings.Replace(this.st9, " ) ", " ", 1, -1, CompareMethod.Binary);
                this.st9 = this.st9.Trim();
                this.st9 = Strings.Replace(this.st9, "[", "", 1, -1, CompareMethod.Binary);
                this.st9 = Strings.Replace(this.st9, "]", "", 1, -1, CompareMethod.Binary);
                // Signs become '-' and '+' so that Conversions.ToInteger can parse them, for
                // example "/9" becomes "-9" and ".71" becomes "+71".
                this.st9 = Strings.Replace(this.st9, "/", "-", 1, -1, CompareMethod.Binary);
                this.st9 = Strings.Replace(this.st9, ".", "+", 1, -1, CompareMethod.Binary);
                // For "/28 : 7 + 8 * [/9] # 63" the tokens are "-28", ":", "7", "+", "8", "*",
                // "-9", "#", "63".
                this.mas1 = Strings.Split(this.st9, " ", -1, CompareMethod.Binary);
                this.st10 = "";
                // Reads tokens 0..8, so fewer than nine tokens would index past the array.
                int token = 0;
                do {
                    this.st10 = this.st10 + " " + this.mas1[token];
                }
                while (++token <= 8);
            }
            // Operators sit in odd slots 1, 3, 5 and 7, numbers in the even slots. Each step finds
            // the slot whose token equals character step of st, then combines its two neighbours.
            int step = 1;
            do {
                int slot = 1;
                do {
                    // If no slot matches, pos keeps its previous value.
                    if (Operators.CompareString(Conversions.ToString(Strings.GetChar(this.st, step)), this.mas1[slot], false) == 0) {
                        pos = slot;
                    }
                }
                while (++slot <= 7);
                // With the tokens above, step 1 is ':' in slot 1: -28 / 7 = -4. Step 2 is '*' in
                // slot 5: 8 * -9 = -72.
                if (Operators.CompareString(this.mas1[pos], "*", false) == 0) {
                    checked {
                        this.r[step] = Conversions.ToInteger(this.mas1[pos - 1]) * Conversions.ToInteger(this.mas1[pos + 1]);
                    }
                }
                if (Operators.CompareString(this.mas1[pos], ":", false) == 0) {
                    checked {
                        // Integer division truncates toward zero; the table's divisions come out
                        // exact.
                        this.r[step] = Conversions.ToInteger(this.mas1[pos - 1]) / Conversions.ToInteger(this.mas1[pos + 1]);
                    }
                }
                // "#" is the renamed second plus. Step 3 above adds slots 2 and 4, which by then
                // hold -4 and -72, giving -76. Step 4 adds -76 and 63, giving r[4] = -13.
                if ((((Operators.CompareString(this.mas1[pos], "+", false) == 0) | (Operators.CompareString(this.mas1[pos], "#", false) == 0)))) {
                    checked {
                        this.r[step] = Conversions.ToInteger(this.mas1[pos - 1]) + Conversions.ToInteger(this.mas1[pos + 1]);
                    }
                }
                // Accepts ASCII '-', Chr(150) and "!", the renamed second minus.
                if ((((Operators.CompareString(this.mas1[pos], "-", false) == 0) | (Operators.CompareString(this.mas1[pos], Conversions.ToString(Strings.Chr(150)), false) == 0)) || (Operators.CompareString(this.mas1[pos], "!", false) == 0))) {
                    checked {
                        this.r[step] = Conversions.ToInteger(this.mas1[pos - 1]) - Conversions.ToInteger(this.mas1[pos + 1]);
                    }
                }
                // Writing the result into the operator's own slot turns it into a number token, so
                // later propagation passes through it.
                this.mas1[pos] = Conversion.Str(this.r[step]).TrimStart();
                // After steps 1 to 3, the result is copied outward over every adjacent number
                // token on both sides, stopping at an operator. The next operator that touches
                // this run then reads the merged value. Step 4 needs no copy because it is the
                // last.
                if ((((step == 1) | (step == 2)) | (step == 3))) {
                    int before = 1;
                    // A token counts as a number if it starts with a digit, or starts with '+' or
                    // '-' and is longer than one character. This separates signed numbers from the
                    // bare "+" and "-" operators.
                    while (((((Strings.Asc(this.mas1[pos - before]) >= 0x30) & (Strings.Asc(this.mas1[pos - before]) <= 0x39)) || ((Operators.CompareString(Conversions.ToString(Strings.GetChar(this.mas1[pos - before], 1)), "+", false) == 0) & (Strings.Len(this.mas1[pos - before]) > 1))) || ((Strings.GetChar(this.mas1[pos - before], 1) == '-') & (Strings.Len(this.mas1[pos - before]) > 1)))) {
                        this.mas1[pos - before] = this.mas1[pos];
                        checked {
                            before++;
                        }
                        // Stops at slot 0 so the index never goes below the array start.
                        if ((pos - before) < 0) {
                            break;
                        }
                    }
                    int after = 1;
                    while (((((Strings.Asc(this.mas1[pos + after]) >= 0x30) & (Strings.Asc(this.mas1[pos + after]) <= 0x39)) || ((Operators.CompareString(Conversions.ToString(Strings.GetChar(this.mas1[pos + after], 1)), "+", false) == 0) & (Strings.Len(this.mas1[pos + after]) > 1))) || ((Strings.GetChar(this.mas1[pos + after], 1) == '-') & (Strings.Len(this.mas1[pos + after]) > 1)))) {
                        this.mas1[pos + after] = this.mas1[pos];
                        checked {
                            after++;
                        }
                        // Stops after slot 8, the last token.
                        if ((pos + after) > 8) {
                            break;
                        }
                    }
                }
            }
            while (++step <= 4);
        }
        /// <summary>
        /// Accepts only non-empty input of up to three characters made of digits, where a leading
        /// '-' before them is also allowed. Anything else clears the box.
        /// </summary>
        private void Button11_Click(object sender, EventArgs e) {
            // The count rises on every press, including rejected input, before the answer is
            // looked at.
            this.b11++;
            bool flag = true;
            // Scans from the last character to the first. Each must be a digit, except that the
            // first may be '-' when more characters follow: "-5" passes, while "5-" and "-" fail.
            for (int i = Strings.Len(this.TextBox1.Text); i >= 1; i--) {
                flag &= ((Strings.Asc(Strings.GetChar(this.TextBox1.Text, i)) >= 0x30) & (Strings.Asc(Strings.GetChar(this.TextBox1.Text, i)) <= 0x39)) | (((i == 1) & (Strings.Len(this.TextBox1.Text) > 1)) & (Strings.Asc(Strings.GetChar(this.TextBox1.Text, 1)) == 0x2d));
            }
            // Input longer than three characters is refused even when it is all digits, so answers
            // must fit in three characters such as "-99".
            if ((((Operators.CompareString(this.TextBox1.Text, "", false) != 0) & (Strings.Len(this.TextBox1.Text) <= 3)) & flag)) {
                // The next-button caption tells whether this is the last problem (t1 == n) or
                // another one follows.
                if (this.t1 == this.n) {
                    this.Button1.Text = "Финиш";
                } else {
                    this.Button1.Text = "Дальше";
                }
                // Comparison is on text. Str puts a leading space before non-negative numbers,
                // which TrimStart removes, so the answer must be written as Str prints it, for
                // example "-13" and no leading zeros.
                if (Operators.CompareString(Strings.Trim(this.TextBox1.Text), Conversion.Str(this.r[4]).TrimStart(), false) == 0) {
                    this.Label1.Text = "Правильно!";
                } else {
                    this.Label1.Text = "Неверно  ";
                    // A wrong answer resets b11 to 1, so the next correct check raises it to 2 and
                    // Button1_Click records the problem as solved after an error.
                    this.b11 = 1;
                }
                // A correct answer locks checking and hints and enables moving on.
                if (Operators.CompareString(this.Label1.Text, "Правильно!", false) == 0) {
                    this.Button11.Enabled = false;
                    this.Button2.Enabled = false;
                    this.Button1.Enabled = true;
                } else if (Operators.CompareString(this.Label1.Text, "Ответ: ", false) == 0) {
                    this.Button1.Enabled = false;
                } else {
                    // After a wrong answer hints are offered, unless all four hint buttons are
                    // already visible.
                    if (!this.Button7.Visible) {
                        this.Button2.Enabled = true;
                    }
                    this.Button1.Enabled = false;
                }
            } else {
                // Rejected input is cleared. The resulting TextChanged re-enables Button11.
                this.TextBox1.Text = "";
                this.TextBox1.Focus();
            }
        }
        /// <summary>
        /// Any edit allows another check.
        /// </summary>
        private void TextBox1_TextChanged(object sender, EventArgs e) {
            this.Button11.Enabled = true;
        }
        /// <summary>
        /// Shifts the last-four window one place toward older marks; slot 1 keeps its old value
        /// until Button1_Click overwrites it.
        /// </summary>
        private void Otmetka() {
            this.motm[4] = this.motm[3];
            this.motm[3] = this.motm[2];
            this.motm[2] = this.motm[1];
        }
        /// <summary>
        /// Advances the elapsed-time display once per second as "mm:ss".
        /// </summary>
        private void Timer2_Tick(object sender, EventArgs e) {
            string minutes;
            string seconds;
            checked {
                this.tiks++;
            }
            // Conversion.Int floors, so 125 ticks give mm = 2 and ss = 125 - 120 = 5, shown as
            // "02:05".
            this.mm = (int)Math.Round(Conversion.Int((double)this.tiks / 60));
            this.ss = this.tiks - (this.mm * 60);
            if (this.mm < 10) {
                minutes = "0" + Conversions.ToString(this.mm) + ":";
            } else {
                minutes = Conversions.ToString(this.mm) + ":";
            }
            if (this.ss < 10) {
                seconds = "0" + Conversions.ToString(this.ss);
            } else {
                seconds = Conversions.ToString(this.ss);
            }
            this.Label11.Text = minutes + seconds;
            // At 60 minutes the display switches to a fixed word and the clock stops.
            if (this.mm == 60) {
                this.Label11.Text = "много";
                this.Timer2.Stop();
            }
        }
    }
}
