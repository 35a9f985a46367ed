using System;
using System.Collections.Generic;
using System.Drawing;

namespace SignTool
{
    /// <summary>
    /// Pencil ink drawn with the mouse: the strokes in the order they were drawn.
    /// </summary>
    public class Drawing
    {
        public List<Curve> Curves = new List<Curve>();
    }

    /// <summary>
    /// One pencil stroke: its sampled points, colour and width, how long it took (Duration) and
    /// the idle time before it started (Pause).
    /// </summary>
    public class Curve
    {
        public List<Point> Coordinates = new List<Point>();
        public Color Color;
        public float Width;
        public TimeSpan Duration;
        public TimeSpan Pause;
    }
}
