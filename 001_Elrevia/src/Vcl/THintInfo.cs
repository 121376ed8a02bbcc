namespace Elrevia.Vcl
{
    /// <summary>
    /// What a hint shows and for which control; CM_HINTSHOW handlers may change HintStr.
    /// </summary>
    public struct THintInfo
    {
        public string HintStr;
    }
}
