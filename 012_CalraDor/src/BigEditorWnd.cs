namespace CalraDor
{
    /// <summary>
    /// The editor over the whole user area (the big editor window); works as EditorWnd.
    /// </summary>
    public class BigEditorWnd : EditorWnd
    {
        public override void ShowWindow()
        {
            Bounds = Display.UserScreen;
            base.ShowWindow();
        }
    }
}
