/*
 * Mutable pair of int coordinates; the parameterless constructor leaves both at zero.
 */
namespace Phoenix.Base.Frontend.Types
{
    public struct int2
    {
        public int X { get; set; } = 0;
        public int Y { get; set; } = 0;

        public int2()
        {

        }

        public int2(int x, int y)
        {
            X = x;
            Y = y;
        }
    }
}
