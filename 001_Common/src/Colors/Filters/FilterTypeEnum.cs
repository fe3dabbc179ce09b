namespace Common.Colors.Filters
{
    /// <summary>
    /// The type of text filter to apply to the color list.
    /// </summary>
    public enum FilterTypeEnum
    {
        /// <summary>
        /// Contains matches the text anywhere in the value, while Exact needs the whole value to
        /// match.
        /// </summary>
        Contains,
        Exact
    }
}
