using System.Drawing;
using System.Windows.Forms;

namespace GalviDex.Base.UI.Controls
{
    public class WTButton : Button
    {
        /// <summary>
        /// The font the button starts from; it sets the button's Font.
        /// </summary>
        public Font BaseFont
        {
            get => Font;
            set => Font = value;
        }
    }

    public class WTTextBox : TextBox
    {
    }

    public class WTCheckBox : CheckBox
    {
    }
}
