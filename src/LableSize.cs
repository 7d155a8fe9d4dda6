/*
 * The chart sizes offered by the size labels, each with fixed drawing dimensions.
 */
namespace Sunburst
{
    enum LableSize
    {
        Small,
        Medium,
        Large
    }
}
