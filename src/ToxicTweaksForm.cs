/*
 * The main window that Main runs after the splash closes: a plain form titled with the program's
 * name, on the splash's dark background, centred on the screen.
 */
using System.Drawing;
using System.Windows.Forms;

internal sealed class ToxicTweaksForm : Form
{
    public ToxicTweaksForm()
    {
        Text = "Toxic Tweaks";
        BackColor = Color.FromArgb(14, 13, 19);
        StartPosition = FormStartPosition.CenterScreen;
    }
}
