namespace ValteMex.NTM.Security
{
    /// <summary>
    /// Checks for one of the product's certificates in the machine store and installs it there.
    /// </summary>
    public interface ICertHandler
    {
        bool CheckExistance();

        void Install();
    }
}
