namespace ZennoNix
{
    /// <summary>
    /// Owns one dialog and shows it in a dialog display.
    /// </summary>
    public interface IDialogController
    {
        object Dialog { get; }

        void Show();
    }

    public interface IDialogController<T>
    {
        T Dialog { get; }
    }
}
