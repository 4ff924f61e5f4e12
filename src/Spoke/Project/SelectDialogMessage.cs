namespace Spoke.Project
{
    /// <summary>
    /// Texts of a two-choice dialog.
    /// </summary>
    public class SelectDialogMessage
    {
        public string title;
        public string body;
        public string yes;
        public string no;
    }
}
