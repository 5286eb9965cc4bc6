using System;
using Ac.Mui;
using System.Threading;
using System.Windows.Forms;

namespace AlvoNo.Revit.RAS.Classes
{
    /// <summary>
    /// Turns an unhandled Windows Forms thread exception into a warning box, but only for
    /// access-denied errors; every other exception is dropped without any message.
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
            if (ex is UnauthorizedAccessException ex1)
            {
                string message = "";
                string caption = Localization.GetString("messageBoxCaptionError");
                if (ex != null)
                    message = ex.Message;
                else
                    message = o.ToString();

                // The caption comes from the localized "messageBoxCaptionError" resource, and the
                // text is the exception's own message.
                MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
	   }
   }
}
