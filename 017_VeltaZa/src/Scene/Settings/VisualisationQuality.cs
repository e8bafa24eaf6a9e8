/*
 * Declares two quality levels with explicit values: Fast is 0 and Detailed is 1.
 */
namespace VeltaZa.Scene.Settings
{
    public enum VisualisationQuality { Fast = 0, Detailed = 1 }
}
