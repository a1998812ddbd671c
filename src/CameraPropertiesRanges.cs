using Lumenera.USB;

namespace GetRanges
{
    /// <summary>
    /// One row of a property tab page: a camera property, its display name, and the current,
    /// min, max and default values that fillRanges reads from the camera into it. The values are
    /// fields, so that they can be passed as out and ref arguments.
    /// </summary>
    public class CameraPropertiesRanges
    {
        public dll.LucamProperty Property;
        public string Name;
        public float Value;
        public float min;
        public float max;
        public float DefaultValue;

        /// <summary>
        /// Creates the row of a property, shown under the given name.
        /// </summary>
        public CameraPropertiesRanges(dll.LucamProperty property, string name)
        {
            Property = property;
            Name = name;
        }   // CameraPropertiesRanges()

    }   // class( CameraPropertiesRanges )

}   // namespace GetRanges
