/*
 * Declares a serializable struct holding an integer width and height.
 */
using System;

public class ResolutionManager
{
    [Serializable]
    public struct Res
    {
        public int width;
        public int height;
    }
}
