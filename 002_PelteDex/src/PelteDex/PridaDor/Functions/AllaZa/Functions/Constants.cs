using PelteDex.PridaDor.Functions.AllaZa.Functions;

namespace PelteDex.PridaDor.Functions.AllaZa.Functions
{
    public static class Constants
    {
        /// <summary>
        /// Width-to-height ratio of the camera view, about 1.778; for example, a height of 9 gives
        /// a width of 16.
        /// </summary>
        public const double ASPECT_RATIO = 16.0 / 9.0;

    }
}
