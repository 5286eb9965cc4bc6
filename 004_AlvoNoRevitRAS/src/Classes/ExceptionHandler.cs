/*
 * OnGuiUnhandedException has the ThreadExceptionEventHandler signature, so it can be attached to
 * Application.ThreadException. It shows the exception's message in a modal OK box with an
 * exclamation icon, titled with a localized caption.
 */
using System;
using Ac.Mui;
using System.Threading;
using System.Windows.Forms;

namespace AlvoNo.Revit.RAS.Classes
{
    /// <summary>
    /// Turns an unhandled Windows Forms thread exception into a warning box.
    /// </summary>
    internal class ExceptionHandler
    {
        public static void OnGuiUnhandedException(object sender, ThreadExceptionEventArgs e)
        {
            HandleUnhandledException(e.Exception);
        }

        private static void HandleUnhandledException(object o)
        {
            var ex = o as System.Exception;
            if (o != null)
            {
                string message = "";
                string caption = Localization.GetString("messageBoxCaptionError");
                // Objects that are not exceptions fall back to ToString, and a null argument shows
                // nothing.
                if (ex != null)
                    message = ex.Message;
                else
                    message = o.ToString();

                MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
	   }
   }
}
