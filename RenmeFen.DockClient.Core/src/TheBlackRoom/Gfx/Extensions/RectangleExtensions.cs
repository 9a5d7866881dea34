namespace TheBlackRoom.Gfx.Extensions
{
    using System;
    using System.Drawing;

    public static class RectangleExtensions
    {
        /// <summary>
        /// The rectangle scaled, up or down, to the largest size with its aspect ratio that fits
        /// the bounds, placed at the bounds' top left corner.
        /// </summary>
        public static Rectangle ScaleAspect(this Rectangle rectangle, Rectangle bounds)
        {
            if (rectangle.Width <= 0 || rectangle.Height <= 0)
                return new Rectangle(bounds.Location, Size.Empty);

            float scale = Math.Min((float)bounds.Width / rectangle.Width, (float)bounds.Height / rectangle.Height);
            return new Rectangle(bounds.X, bounds.Y, (int)(rectangle.Width * scale), (int)(rectangle.Height * scale));
        }

        /// <summary>
        /// The rectangle moved inside the bounds as the alignment says; its size is kept.
        /// </summary>
        public static Rectangle Align(this Rectangle rectangle, Rectangle bounds, ContentAlignment alignment)
        {
            int x = bounds.X, y = bounds.Y;

            if ((alignment & (ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter)) != 0)
                x += (bounds.Width - rectangle.Width) / 2;
            else if ((alignment & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0)
                x += bounds.Width - rectangle.Width;

            if ((alignment & (ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight)) != 0)
                y += (bounds.Height - rectangle.Height) / 2;
            else if ((alignment & (ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight)) != 0)
                y += bounds.Height - rectangle.Height;

            return new Rectangle(x, y, rectangle.Width, rectangle.Height);
        }

        /// <summary>
        /// Moves each edge of the rectangle inwards by the given amount.
        /// </summary>
        public static void Shrink(this ref Rectangle rectangle, int left = 0, int top = 0, int right = 0, int bottom = 0)
        {
            rectangle = Rectangle.FromLTRB(rectangle.Left + left, rectangle.Top + top, rectangle.Right - right, rectangle.Bottom - bottom);
        }

        /// <summary>
        /// Cuts a strip of the given width off the left side; rest is what remains on the right.
        /// </summary>
        public static Rectangle SliceLeft(this Rectangle rectangle, int width, out Rectangle rest)
        {
            rest = Rectangle.FromLTRB(rectangle.Left + width, rectangle.Top, rectangle.Right, rectangle.Bottom);
            return new Rectangle(rectangle.X, rectangle.Y, width, rectangle.Height);
        }

        /// <summary>
        /// Cuts a strip of the given width off the right side; rest is what remains on the left.
        /// </summary>
        public static Rectangle SliceRight(this Rectangle rectangle, int width, out Rectangle rest)
        {
            rest = new Rectangle(rectangle.X, rectangle.Y, rectangle.Width - width, rectangle.Height);
            return Rectangle.FromLTRB(rectangle.Right - width, rectangle.Top, rectangle.Right, rectangle.Bottom);
        }

        /// <summary>
        /// Cuts the given fraction (0.25f for a quarter) of the height off the top; rest is the
        /// part below.
        /// </summary>
        public static Rectangle SliceTopPercent(this Rectangle rectangle, float fraction, out Rectangle rest)
        {
            int height = (int)(rectangle.Height * fraction);
            rest = Rectangle.FromLTRB(rectangle.Left, rectangle.Top + height, rectangle.Right, rectangle.Bottom);
            return new Rectangle(rectangle.X, rectangle.Y, rectangle.Width, height);
        }
    }
}
