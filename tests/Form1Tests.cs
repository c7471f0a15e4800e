/*
 * Tests Form1 by clicking its buttons, typing into its answer box and reading its labels, timers
 * and progress bars. Reflection reads private fields and calls private handlers directly. The
 * array r serves as the answer key: its last entry is the correct answer and its earlier entries
 * are the step results. Helpers build a form in the right state first. Shown only opens the
 * window, and Started also presses Start, so that an expression is on display before any answer is
 * checked.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Золотая_арифметика_1;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Form1Tests {
    /// <summary>
    /// Selects private instance members, which is how every field and handler of Form1 is reached.
    /// </summary>
    const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

    /// <summary>
    /// Throws if the name matches no private instance field, because GetField then returns null.
    /// </summary>
    static T Field<T>(Form1 f, string name) => (T)typeof(Form1).GetField(name, Private).GetValue(f);

    /// <summary>
    /// The handlers called this way take a sender and event arguments, and the tests pass null for
    /// both.
    /// </summary>
    static void Call(Form1 f, string name, params object[] args) => typeof(Form1).GetMethod(name, Private).Invoke(f, args);

    static Form1 Shown() {
        var f = new Form1();
        f.Show();
        return f;
    }

    static Form1 Started() {
        var f = Shown();
        f.Button1.PerformClick();
        return f;
    }

    /// <summary>
    /// r[4] is the last step result, which the checks treat as the correct answer.
    /// </summary>
    static string Answer(Form1 f) => Field<int[]>(f, "r")[4].ToString();

    static void Check(Form1 f, string text) {
        f.TextBox1.Text = text;
        f.Button11.PerformClick();
    }

    /// <summary>
    /// Picks "2" when the answer is 1 and "1" otherwise, so the guess always differs from the
    /// answer.
    /// </summary>
    static void CheckWrong(Form1 f) => Check(f, Answer(f) == "1" ? "2" : "1");

    // Solves the shown expression right first time ('R'), after a wrong answer ('W') or with a hint ('H'), then presses "Дальше".
    static void Solve(Form1 f, char how) {
        if (how != 'R') {
            CheckWrong(f);
        }
        if (how == 'H') {
            f.Button2.PerformClick();
        }
        Check(f, Answer(f));
        f.Button1.PerformClick();
    }

    /// <summary>
    /// Compares whole ARGB values, so only exact DeepPink pixels count.
    /// </summary>
    static bool HasPink(Bitmap b) {
        for (int x = 0; x < b.Width; x++) {
            for (int y = 0; y < b.Height; y++) {
                if (b.GetPixel(x, y).ToArgb() == Color.DeepPink.ToArgb()) {
                    return true;
                }
            }
        }
        return false;
    }

    [Fact]
    public void Start() {
        using var f = Shown();
        Assert.Equal("school.example    Золотая арифметика 2    Петров П.П.", f.Text);
        Assert.Equal("Старт", f.Button1.Text);
        Assert.True(f.Button1.Enabled);
        Assert.False(f.Button2.Enabled || f.Button11.Enabled || f.TextBox1.Enabled);
        Assert.DoesNotContain(new[] { f.Button4, f.Button5, f.Button6, f.Button7 }, b => b.Visible);
        Assert.Equal(new[] { "0", "0", "0", "00:00" }, new[] { f.Label7.Text, f.Label8.Text, f.Label9.Text, f.Label11.Text });
    }

    [Fact]
    public void NextExpressionScrollsInAndShowsOnScreen() {
        using var f = Started();
        Assert.True(f.Timer2.Enabled);
        Assert.True(f.TextBox1.Enabled);
        Assert.False(f.Button1.Enabled || f.Button11.Enabled);
        Assert.Equal("Ответ: ", f.Label1.Text);
        f.TextBox1.Text = "1";
        Assert.True(f.Button11.Enabled);
        // Drives the scroll by hand until Timer1 stops itself, with 500 ticks as an upper bound.
        for (int i = 0; i < 500 && f.Timer1.Enabled; i++) {
            Call(f, "Timer1_Tick", null, null);
        }
        Assert.False(f.Timer1.Enabled);
        int w = Field<int>(f, "w");
        // The expression should stop within 8 pixels left of the centre; for example, w = 200
        // allows x from 292 to 300.
        Assert.InRange(Field<int>(f, "x"), (800 - w) / 2 - 8, (800 - w) / 2);
        // Lets the form paint before the screen is copied.
        Application.DoEvents();
        var screen = f.Button3.RectangleToScreen(f.Button3.ClientRectangle);
        using var shot = new Bitmap(screen.Width, screen.Height);
        using (var g = Graphics.FromImage(shot)) {
            g.CopyFromScreen(screen.Location, Point.Empty, screen.Size);
        }
        Assert.True(HasPink(shot));
    }

    [Fact]
    public void CheckAnswer() {
        using var f = Started();
        CheckWrong(f);
        Assert.Equal("Неверно  ", f.Label1.Text);
        Assert.True(f.Button2.Enabled);
        Assert.False(f.Button1.Enabled);
        Check(f, Answer(f));
        Assert.Equal("Правильно!", f.Label1.Text);
        Assert.Equal("Дальше", f.Button1.Text);
        Assert.True(f.Button1.Enabled);
        Assert.False(f.Button2.Enabled || f.Button11.Enabled);
    }

    [Theory]
    [InlineData("-13", true)]
    [InlineData("7", true)]
    [InlineData("120", true)]
    [InlineData("ab", false)]
    [InlineData("1a", false)]
    [InlineData("1234", false)]
    [InlineData("-", false)]
    [InlineData("-a", false)]
    [InlineData("-ab", false)]
    [InlineData("-5x", false)]
    [InlineData("5-", false)]
    public void AnswerInputRule(string input, bool taken) {
        using var f = Started();
        Check(f, input);
        // A rejected input leaves the prompt label unchanged.
        Assert.Equal(taken, f.Label1.Text != "Ответ: ");
        // A rejected input is cleared from the box.
        Assert.Equal(taken ? input : "", f.TextBox1.Text);
        // The hint button turns on only for an accepted wrong answer.
        Assert.Equal(taken && input != Answer(f), f.Button2.Enabled);
    }

    [Fact]
    public void Hints() {
        using var f = Started();
        CheckWrong(f);
        var steps = new[] { f.Button4, f.Button5, f.Button6, f.Button7 };
        for (int i = 0; i < 4; i++) {
            f.Button2.PerformClick();
            // Each press reveals exactly one more step button, in order.
            Assert.Equal(i + 1, steps.Count(b => b.Visible));
            Assert.True(steps[i].Visible);
            Assert.Equal(i < 3 ? "Следующая?" : "Подсказка", f.Button2.Text);
        }
        Assert.False(f.Button2.Enabled);
        CheckWrong(f);
        Assert.False(f.Button2.Enabled);
        // While Button5 is held down it shows r[2], and on release it shows "2" again.
        Call(f, "Button5_MouseDown", null, null);
        Assert.Equal(Field<int[]>(f, "r")[2].ToString(), f.Button5.Text);
        Call(f, "Button5_MouseUp", null, null);
        Assert.Equal("2", f.Button5.Text);
    }

    [Fact]
    public void Grading() {
        using var f = Started();
        Solve(f, 'R');
        // A right first answer counts in Label7 and ProgressBar1, a wrong one in Label9 and
        // ProgressBar3, and a hinted one in Label8 and ProgressBar2.
        Assert.Equal(("1", 1, "5"), (f.Label7.Text, f.ProgressBar1.Value, f.Label6.Text));
        Solve(f, 'W');
        Assert.Equal(("1", 1, "4"), (f.Label9.Text, f.ProgressBar3.Value, f.Label6.Text));
        Solve(f, 'H');
        Assert.Equal(("1", 1, "3"), (f.Label8.Text, f.ProgressBar2.Value, f.Label6.Text));
        Solve(f, 'H');
        Solve(f, 'H');
        // Label10 stays empty after three hinted solutions and shows "3" after the fourth.
        Assert.Equal("", f.Label10.Text);
        Solve(f, 'H');
        Assert.Equal("3", f.Label10.Text);
    }

    // The current mark is the mean of the last up to four marks (5, 3, 1), rounded to even, 1 shown as 2.
    [Theory]
    [InlineData("H", "2")]
    [InlineData("RH", "3")]
    [InlineData("RWHR", "4")]
    [InlineData("RWHHR", "2")]
    [InlineData("HRRRR", "5")]
    public void CurrentMark(string marks, string shown) {
        using var f = Started();
        foreach (char how in marks) {
            Solve(f, how);
        }
        // As a worked case, "RWHHR" keeps 3, 1, 1, 5, whose mean of 2.5 rounds to even as 2.
        // "RWHR" gives 3.5, which rounds to 4.
        Assert.Equal(shown, f.Label6.Text);
    }

    [Fact]
    public void Clock() {
        using var f = Started();
        void TickTo(int seconds) {
            // Ticks until the private seconds counter reaches the target, so 125 seconds reads
            // 02:05.
            while (Field<int>(f, "tiks") < seconds) {
                Call(f, "Timer2_Tick", null, null);
            }
        }
        TickTo(1);
        Assert.Equal("00:01", f.Label11.Text);
        TickTo(125);
        Assert.Equal("02:05", f.Label11.Text);
        TickTo(3600);
        // At 3600 seconds the clock shows a word instead of the time and Timer2 stops.
        Assert.Equal("много", f.Label11.Text);
        Assert.False(f.Timer2.Enabled);
    }

    [Fact]
    public void FinishAfterEightyExpressionsEachShownOnce() {
        using var f = Started();
        var shown = new HashSet<string>();
        // Solves 79 expressions and records each expression's text, then checks the 80th
        // expression without pressing on.
        for (int i = 1; i < 80; i++) {
            shown.Add(Field<string>(f, "st5"));
            Solve(f, 'R');
        }
        shown.Add(Field<string>(f, "st5"));
        // Eighty distinct texts mean no expression was repeated.
        Assert.Equal(80, shown.Count);
        Check(f, Answer(f));
        // After the last correct answer the main button reads "Финиш" instead of "Дальше".
        // Pressing it stops both timers and disposes the form.
        Assert.Equal("Финиш", f.Button1.Text);
        f.Button1.PerformClick();
        Assert.False(f.Timer1.Enabled || f.Timer2.Enabled);
        Assert.True(f.IsDisposed);
    }

    [Theory]
    [InlineData("+–", "+–")]
    [InlineData("–*+:", "*:–+")]
    [InlineData(":+*", ":*+")]
    [InlineData("+*:*", "*:+*")]
    public void OperatorOrder(string ops, string ordered) {
        using var f = new Form1();
        // Multiplication and division move ahead of addition and subtraction, and each group keeps
        // its original order, so "–*+:" becomes "*:–+".
        Assert.Equal(ordered, f.Poraydok(ops));
    }

    // One expression of each bracket case of str_prim: none, inner group, group first, group last, two groups.
    [Theory]
    [InlineData(1, -4, -72, -76, -13)]
    [InlineData(2, -28, -5, -4, -51)]
    [InlineData(3, -8, -21, -3, 30)]
    [InlineData(5, -60, -62, -10, 3)]
    [InlineData(35, 56, -40, -10, 4)]
    public void StepResults(int expression, int r1, int r2, int r3, int r4) {
        using var f = Shown();
        // The test expects that setting a[1] and z before Start fixes the expression to the given
        // number. It then compares r[1] through r[4] with the expected step results.
        Field<int[]>(f, "a")[1] = expression;
        typeof(Form1).GetField("z", Private).SetValue(f, 1);
        f.Button1.PerformClick();
        Assert.Equal(new[] { r1, r2, r3, r4 }, Field<int[]>(f, "r").Skip(1));
    }
}
