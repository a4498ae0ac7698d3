/*
 * Mutable pair of double coordinates; the parameterless constructor leaves both at zero.
 */
namespace Phoenix.Base.Frontend.Types
{
    public struct double2
    {
        public double X { get; set; } = 0;
        public double Y { get; set; } = 0;

        public double2()
        {

        }

        public double2(double x, double y)
        {
            X = x;
            Y = y;
        }
    }
}
