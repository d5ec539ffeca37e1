/*
 * Drives the forms on a dedicated STA thread through UiThread.Run, which joins that thread within
 * 30 seconds and rethrows anything it threw. StartTests invokes the program's entry point while a
 * timer records, in order, each form type it finds open, closing the main form once it appears.
 * SplashTests shows the splash modally and samples its opacity and pixels just before it closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class UiThread
{
    // Runs the action on an STA thread, as Main's [STAThread] does, and fails when it outlasts the bound.
    public static void Run(Action action)
    {
        Exception error = null;
        // As a background thread, a hung UI thread that fails the join does not keep the test
        // process alive.
        var thread = new Thread(() => { try { action(); } catch (Exception e) { error = e; } }) { IsBackground = true };
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        Assert.True(thread.Join(TimeSpan.FromSeconds(30)), "the UI thread did not end in time");
        // The original exception is kept as the inner exception, so its stack trace survives.
        if (error != null) throw new Exception("the UI thread failed", error);
    }

    public static Bitmap Render(Form form)
    {
        var image = new Bitmap(form.Width, form.Height);
        form.DrawToBitmap(image, new Rectangle(Point.Empty, image.Size));
        return image;
    }
}

public class StartTests
{
    [Fact]
    public void MainShowsTheSplashUntilItClosesThenRunsTheMainFormUntilThatCloses()
    {
        var seen = new List<Type>();
        UiThread.Run(() =>
        {
            using (var watch = new System.Windows.Forms.Timer { Interval = 10 })
            {
                watch.Tick += delegate
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        // A type is added only when it differs from the last entry, so a splash
                        // seen on fifty ticks and then the main form gives two entries.
                        if (seen.LastOrDefault() != form.GetType()) seen.Add(form.GetType());
                        if (form is ToxicTweaksForm) form.Close();
                    }
                };
                watch.Start();
                // WinForms timers tick only while this thread pumps messages, so the checks run
                // inside the loops the entry point starts.
                typeof(ToxicSplashForm).Assembly.EntryPoint.Invoke(null, null);
            }
        });
        Assert.Equal(new[] { typeof(ToxicSplashForm), typeof(ToxicTweaksForm) }, seen);
    }
}

public class SplashTests
{
    [Fact]
    public void SplashFadesInFillsItsBarOverTheLogoThenClosesItself()
    {
        Color barBefore = Color.Empty, barAfter = Color.Empty, logo = Color.Empty;
        double opacity = 0;
        UiThread.Run(() =>
        {
            using (var splash = new ToxicSplashForm())
            {
                // Drawn before it is shown, so this is the bar's unfilled colour.
                using (var image = UiThread.Render(splash)) barBefore = image.GetPixel(560, 277);
                // Closing is the last moment the form can still be drawn after its fade and fill.
                splash.FormClosing += delegate
                {
                    opacity = splash.Opacity;
                    using (var image = UiThread.Render(splash))
                    {
                        barAfter = image.GetPixel(560, 277);
                        logo = image.GetPixel(310, 98);
                    }
                };
                splash.ShowDialog();
            }
        });
        Assert.Equal(1, opacity);
        Assert.Equal(Color.FromArgb(51, 45, 62).ToArgb(), barBefore.ToArgb());
        Assert.Equal(Color.FromArgb(255, 28, 144).ToArgb(), barAfter.ToArgb());
        Assert.Equal(Color.FromArgb(200, 200, 200).ToArgb(), logo.ToArgb());
    }
}
