/*
 * Shows a WPF message box to callers that work with Windows Forms types. The requested Windows
 * Forms buttons are mapped to a WPF button set, the box is shown, and the WPF result is mapped
 * back to a DialogResult. The one-argument overload forwards to the full one with an empty caption
 * and an OK button.
 */
using System.Windows.Forms;


namespace Selriro.ZalsaVik
{
public static class CyladorMessageBox
{
    public static DialogResult Show(string vivstr, string vivstrCaption, MessageBoxButtons vieButtons)
    {
        System.Windows.MessageBoxButton ieBtns;

        // Conversion de botones
        switch (vieButtons)
        {
            case MessageBoxButtons.YesNo:
                ieBtns = System.Windows.MessageBoxButton.YesNo;
                break;
            case MessageBoxButtons.OK:
                ieBtns = System.Windows.MessageBoxButton.OK;
                break;
            case MessageBoxButtons.OKCancel:
                ieBtns = System.Windows.MessageBoxButton.OKCancel;
                break;
            case MessageBoxButtons.YesNoCancel:
                ieBtns = System.Windows.MessageBoxButton.YesNoCancel;
                break;
            // Button sets with no WPF counterpart, such as RetryCancel or AbortRetryIgnore, are
            // shown as a lone OK button, so the caller can only get OK or None back.
            default:
                ieBtns = System.Windows.MessageBoxButton.OK;
                break;
        }

        // Conversion de resultado
        System.Windows.MessageBoxResult ieRes = System.Windows.MessageBox.Show(vivstr, vivstrCaption, ieBtns);
        switch (ieRes)
        {
            case System.Windows.MessageBoxResult.Cancel:
                return DialogResult.Cancel;
            case System.Windows.MessageBoxResult.No:
                return DialogResult.No;
            case System.Windows.MessageBoxResult.None:
                return DialogResult.None;
            case System.Windows.MessageBoxResult.OK:
                return DialogResult.OK;
            case System.Windows.MessageBoxResult.Yes:
                return DialogResult.Yes;
            // Any result not listed above comes back as None, the same value as when the dialog is
            // closed without a choice.
            default:
                return DialogResult.None;
        }
    }

    /// <summary>
    /// Gives a caption-less box with only OK, so the result is OK or None.
    /// </summary>
    public static DialogResult Show(string vivstr)
    {
        return Show(vivstr, "", MessageBoxButtons.OK);
    }
}
}
