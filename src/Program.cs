/*
 * Shows the splash modally until it closes itself and disposes it, then runs the main form's
 * message loop.
 */
using System;
using System.Windows.Forms;

static class Program
{
    [STAThread]
    static void Main()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        using (var splash = new ToxicSplashForm())
        {
            splash.ShowDialog();
        }
        Application.Run(new ToxicTweaksForm());
    }
}
