/*
 * Parses text typed by the user into either a length in Revit internal units or an integer. When
 * the text isn't a number, it shows a warning message box and returns null.
 */
namespace AlvoNo.Revit.SmartFloors.Functions
{
    using Autodesk.Revit.DB;
    using AlvoNo.Revit.UnitUtilities;
using Ac.Mui;
using static Ac.Products.Application.CurrentPackage;
using System.Windows.Forms;

    public class TextConvertionToNumber
    {
        public TextConvertionToNumber()
        {
            
        }
        /// <summary>
        /// Returns a boxed double in internal units, or null. A comma is always read as the decimal
        /// point before parsing with the invariant culture, so "1,5" becomes 1.5 in document units
        /// and "1,000" becomes 1.0. A lone "-" returns null without any message. number must not be
        /// null.
        /// </summary>
        public object ConvertToDouble(Document document, string number) 
        {
            string inputNumber = number;
            inputNumber = inputNumber.Replace(',', '.');
            double doubleNumber = 0;
            object convertedDistance = null;
            if (double.TryParse(inputNumber, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out doubleNumber))
            {
                convertedDistance = doubleNumber.Document_Length_DUT_ToApi(document);
                return convertedDistance;
            }
            else
            {
                if (!number.Equals("-"))
                {
                    MessageBox.Show(Localization.GetString("messageNumber"), Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return null;
                }
            }
            return convertedDistance;
        }
        /// <summary>
        /// Parses with the current culture's integer rules. Any text that isn't a whole number,
        /// such as "1.5", shows the warning and returns null.
        /// </summary>
        public object ConvertToInt(Document document, string number)
        {
            string inputNumber = number;
            inputNumber.Replace(',', '.');
            int intNumber = 0;
            if (int.TryParse(inputNumber, out intNumber))
            {
                return intNumber;
            }
            else
            {
                MessageBox.Show(Localization.GetString("messageNumber"), Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }

        }
    }
}
