namespace ValteMex.Packaging.Core
{
    /// <summary>
    /// The tasks that an update planned and has not carried out yet. Each task leaves the file when
    /// it is done, so an update that stopped is resumed by the next one.
    /// </summary>
    public class PreparedTaskManager : TaskFile
    {
        private PreparedTaskManager(string path)
            : base(path)
        {
        }

        public static PreparedTaskManager Create(string path)
        {
            return new PreparedTaskManager(path);
        }
    }
}
