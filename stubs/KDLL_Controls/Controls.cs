/*
 * Stand-in for the KDLL_Controls library (its real build is not available here). It holds only
 * the two controls, enums and properties that the forms set: a fixed-border text box and a combo
 * box, with select-all on focus where the form asks for it.
 */
using System;
using System.Windows.Forms;

namespace KDLL_Controls
{
    public class us_textboxFixBorder : TextBox
    {
        public enum TypeText { Normal, Text }
        public enum TypeKeypress { None, All }
        public enum TypeSellectAllFocus { No, Yes, True }

        public TypeText DataType { get; set; }
        public TypeKeypress KeypressType { get; set; }
        public TypeSellectAllFocus SellectAllFocus { get; set; }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            if (SellectAllFocus != TypeSellectAllFocus.No)
                SelectAll();
        }
    }

    public class us_comboboxNoKeyDown : ComboBox
    {
        public enum TypeText { Normal }

        public TypeText DataType { get; set; }
    }
}
