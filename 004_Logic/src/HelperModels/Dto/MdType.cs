namespace Logic.HelperModels.Dto
{
    /// <summary>
    /// Type of MD relationship between items
    /// </summary>
    public enum MdType
    {
        /// <summary>
        /// Old MD
        /// </summary>
        Md = 0,
        /// <summary>
        /// New VMD
        /// </summary>
        Vmd = 1
    }

}
