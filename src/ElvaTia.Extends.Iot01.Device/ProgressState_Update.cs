/*
 * Holds a Current and Total count pair for IProgress reports.
 */
namespace ElvaTia.Extends.Iot01.Device
{
    public class ProgressState_Update
    {
        /// <summary>
        /// Nothing here keeps Current at or below Total.
        /// </summary>
        public int Current { get; set; }
        public int Total { get; set; }
    }
}
