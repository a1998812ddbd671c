namespace GetRanges
{
    /// <summary>
    /// One property tab page: its title and the rows it shows. Arrays is the very array it was
    /// given, so the values fillRanges writes into it are the ones Update reads.
    /// </summary>
    public class CameraPropertyPages
    {
        public string Name;
        public CameraPropertiesRanges[] Arrays;

        /// <summary>
        /// Creates a tab page with the given title and rows.
        /// </summary>
        public CameraPropertyPages(string name, CameraPropertiesRanges[] arrays)
        {
            Name = name;
            Arrays = arrays;
        }   // CameraPropertyPages()

    }   // class( CameraPropertyPages )

}   // namespace GetRanges
