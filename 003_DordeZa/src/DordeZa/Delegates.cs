namespace DordeZa
{
    public delegate void ElevateandExit();

    public enum BDialogResult
    {
        Yes,
        No,
        Cancel,
        Retry

    }

    public delegate bool ShowLTRegistrera();
}
