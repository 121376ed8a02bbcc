namespace Elrevia.Vcl
{
    public partial class TScreen
    {
        /// <summary>
        /// Places the aligned top-level forms in the work area. While DisableAlign holds, it only
        /// marks the alignment as needed, and the outermost EnableAlign runs it.
        /// </summary>
        internal void AlignForm(TCustomForm AForm)
        {
            if (FAlignLevel != 0)
                FControlState |= TControlState.csAlignmentNeeded;
            else
            {
                DisableAlign();
                try
                {
                    TRect Rect = WorkAreaRect;
                    AlignForms(AForm, ref Rect);
                }
                finally
                {
                    FControlState &= ~TControlState.csAlignmentNeeded;
                    EnableAlign();
                }
            }
        }
    }
}
