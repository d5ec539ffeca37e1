/*
 * Draws a borderless splash that fades in, fills a progress bar, then closes itself. A 25 ms timer
 * starts on Shown. Each tick adds 2 to progress and 0.12 to opacity, then repaints, and OnPaint
 * reads progress to size the bar. When progress reaches 100 the timer stops and the form closes,
 * and FormClosed then disposes the timer and the logo.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;

internal sealed class ToxicSplashForm : Form
{
    private readonly Timer animation = new Timer();
    private int progress = 0;
    private Image logo;

    public ToxicSplashForm()
    {
        FormBorderStyle = FormBorderStyle.None;
        StartPosition = FormStartPosition.CenterScreen;
        ClientSize = new Size(620, 335);
        BackColor = Color.FromArgb(14, 13, 19);
        ShowInTaskbar = false;
        DoubleBuffered = true;
        // Starts fully transparent; the ticks raise opacity to 1 on the ninth tick, where Math.Min
        // caps 1.08 at 1.
        Opacity = 0;
        // A missing resource or unreadable image leaves logo null, and painting then skips it.
        try
        {
            using (var s = Assembly.GetExecutingAssembly().GetManifestResourceStream("ToxicTweaks-avatar.jpg"))
            {
                if (s != null)
                {
                    using (var src = Image.FromStream(s))
                    {
                        // Copying into a new Bitmap lets the stream and source image be disposed,
                        // since a stream-backed image needs its stream to stay open.
                        logo = new Bitmap(src);
                    }
                }
            }
        }
        catch { }
        animation.Interval = 25;
        animation.Tick += delegate
        {
            progress += 2;
            if (Opacity < 1) Opacity = Math.Min(1, Opacity + 0.12);
            // Progress reaches 100 on the 50th tick, nominally 1.25 s, and Close ends ShowDialog
            // in Main.
            if (progress >= 100) { animation.Stop(); Close(); }
            Invalidate();
        };
        Shown += delegate { animation.Start(); };
        FormClosed += delegate { animation.Dispose(); if (logo != null) logo.Dispose(); };
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        Graphics g = e.Graphics;
        g.SmoothingMode = SmoothingMode.AntiAlias;
        using (var bg = new LinearGradientBrush(ClientRectangle, Color.FromArgb(37,15,43), Color.FromArgb(13,25,34), 15f))
            g.FillRectangle(bg, ClientRectangle);
        using (var p = new Pen(Color.FromArgb(180,189,122,255),1.3f)) g.DrawRectangle(p,1,1,Width-3,Height-3);
        if (logo != null) g.DrawImage(logo, new Rectangle(255,43,110,110));
        using (var titleFont = new Font("Segoe UI",27,FontStyle.Bold))
        using (var titleBrush = new SolidBrush(Color.FromArgb(248,244,255)))
        using (var format = new StringFormat { Alignment = StringAlignment.Center })
            g.DrawString("TOXIC TWEAKS", titleFont, titleBrush, new RectangleF(40,168,540,48), format);
        using (var subFont = new Font("Segoe UI",9,FontStyle.Bold))
        using (var subBrush = new SolidBrush(Color.FromArgb(73,219,255)))
        using (var format = new StringFormat { Alignment = StringAlignment.Center })
            g.DrawString("FORTNITE + WINDOWS GAMING  ·  @demoCreator", subFont, subBrush, new RectangleF(40,218,540,22), format);
        using (var track = new SolidBrush(Color.FromArgb(51,45,62)))
            g.FillRectangle(track,55,275,510,5);
        using (var bar = new SolidBrush(Color.FromArgb(255,28,144)))
            g.FillRectangle(bar,55,275,(int)(510*Math.Min(1,progress/100.0)),5);
        using (var smallFont = new Font("Segoe UI",8))
        using (var grayBrush = new SolidBrush(Color.FromArgb(177,168,190)))
        using (var format = new StringFormat { Alignment = StringAlignment.Center })
            g.DrawString("LOADING YOUR CONTROL PANEL", smallFont, grayBrush, new RectangleF(55,288,510,22), format);
    }
}
