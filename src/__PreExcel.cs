using UnityEngine;
using Object = UnityEngine.Object;

internal class EmptyMarker
{
    public EmptyMarker()
    {
    }
}



/// <summary>
/// Values run 0 to 3 in declaration order.
/// </summary>
public enum ScreenAspect
{
    /// <summary>
    /// Not set yet; GetScreenAspect gives 1 for it.
    /// </summary>
    E_none = -1,
    E_16_9,
    E_4_3,
    E_3_2,
    E_16_10,
    /// <summary>
    /// E_MAX counts the ratios above, so keep it last.
    /// </summary>
    E_MAX,
}
