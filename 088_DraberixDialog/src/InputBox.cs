/*
 * Wraps frmInputBox in one call: it returns true only when the dialog's Confirmed() is true, then
 * copies InputText into the ref argument, which otherwise stays unchanged.
 */
namespace Draberix.Dialog
{
    public static class InputBox
    {
        public static bool Confirmed(string aPrompt, string aText, ref string aDefaultValue)
        {
            using(frmInputBox vInput=new frmInputBox(aPrompt,aText,aDefaultValue))
            if (vInput.Confirmed())
            {
                aDefaultValue = vInput.InputText;
                return true;
            }
            return false;
        }
    }
}
