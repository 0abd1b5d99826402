namespace FarseerPhysics.Common.Decomposition.CDT
{
    /// <summary>
    /// Internal structure used to determine if 3 points are clockwise,
    /// counter-clockwise, or collinear.
    /// </summary>
    public enum Orientation
    {
        /// <summary>
        /// As integers CW is 0, CCW 1 and Collinear 2.
        /// </summary>
        CW,
        CCW,
        Collinear
    }
}
