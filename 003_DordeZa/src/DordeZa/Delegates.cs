namespace DordeZa
{
    public delegate void ElevateandExit();

    public enum BDialogResult
    {
        Yes,
        No,
        Cancel,
        Retry,
        Ignore

    }

    public delegate bool ShowLTRegistrera();
}
