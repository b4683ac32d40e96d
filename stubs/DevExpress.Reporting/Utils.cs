// Stand-in for DevExpress.Utils (DevExpress reporting package): only the members this project calls.
namespace DevExpress.Utils;

public struct PointFloat
{
    public PointFloat(float x, float y)
    {
        X = x;
        Y = y;
    }

    public float X { get; set; }
    public float Y { get; set; }
}
