namespace ValteMex.NTM.BootstrapperBA
{
    public enum ViewState
    {
        PreInstall,
        Progress,
        Finish
    }
}
