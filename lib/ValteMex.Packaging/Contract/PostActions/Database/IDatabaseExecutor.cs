namespace ValteMex.Packaging.Contract.PostActions.Database
{
    /// <summary>
    /// Runs the SQL scripts of packages against the product's database.
    /// </summary>
    public interface IDatabaseExecutor
    {
        void ExecuteSQL(string text);
    }
}
