// Stand-in for Unity.Mathematics (not the real package): the int2 the scripts use as grid coordinates.
namespace Unity.Mathematics
{
    public struct int2
    {
        public int x;
        public int y;

        public int2(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public override string ToString() => $"int2({x}, {y})";
    }
}
