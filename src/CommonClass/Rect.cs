/*
 * Integer 2D value types: Point for positions and Size for dimensions. Each has component-wise
 * addition and subtraction that return new values.
 */
namespace CommonClass
{
    public struct Point
    {
        public int x;
        public int y;

        public Point(int px, int py)
        {
            x = px;
            y = py;
        }

        /// <summary>
        /// Adds x and y separately, e.g. (3,4)+(1,-2) gives (4,2).
        /// </summary>
        public static Point operator +(Point z, Point w)
        {
            return new Point(z.x + w.x, z.y + w.y);
        }

        public static Point operator -(Point z, Point w)
        {
            return new Point(z.x - w.x, z.y - w.y);
        }
    };
    
    public struct Size
    {
        public int width;
        public int height;

        public Size(int px, int py)
        {
            width = px;
            height = py;
        }

        public static Size operator +(Size z, Size w)
        {
            return new Size(z.width + w.width, z.height + w.height);
        }

        /// <summary>
        /// Results can be negative, e.g. (2,5)-(3,1) gives (-1,4), and nothing clamps a width or
        /// height to zero.
        /// </summary>
        public static Size operator -(Size z, Size w)
        {
            return new Size(z.width - w.width, z.height - w.height);
        }
    };
}
