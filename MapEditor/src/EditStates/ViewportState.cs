/*
 * Holds the scroll position, scroll limits and cursor of a map view bound to a WinForms control,
 * and raises change events only when a value actually changes. The scroll setters clamp values
 * into the range 0..MaxScroll. The combined Scroll setter updates both axes before it raises any
 * event, so handlers never see a half-updated position. The coordinate helpers place the map
 * origin at the window centre shifted by the scroll and convert points between window space and
 * map space.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MapEditor.EditStates
{
    internal class ViewportState : IEditState
    {
        private int _scrollX = 0, _scrollY = 0;
        /// <summary>
        /// The limits start at 1 and only accept positive values, so the clamp range 0..Max is
        /// never empty.
        /// </summary>
        private int _maxScrollX = 1, _maxScrollY = 1;

        public int ScrollX
        {
            get
            {
                return _scrollX;
            }
            set
            {
                // Clamps to 0..MaxScrollX: with MaxScrollX at 100, -5 becomes 0 and 250 becomes
                // 100. Events fire only if the clamped value differs from the current one.
                int newScrollX = value < 0 ? 0 : value > MaxScrollX ? MaxScrollX : value;
                if (_scrollX != newScrollX)
                {
                    _scrollX = newScrollX;
                    // The per-axis event fires before the general Scrolled event.
                    if (ScrollXChanged != null)
                        ScrollXChanged(this, EventArgs.Empty);
                    if (Scrolled != null)
                        Scrolled(this, EventArgs.Empty);
                }
            }
        }
        public event EventHandler ScrollXChanged;
        public int ScrollY
        {
            get
            {
                return _scrollY;
            }
            set
            {
                int newScrollY = value < 0 ? 0 : value > MaxScrollY ? MaxScrollY : value;
                if (_scrollY != newScrollY)
                {
                    _scrollY = newScrollY;
                    if (ScrollYChanged != null)
                        ScrollYChanged(this, EventArgs.Empty);
                    if (Scrolled != null)
                        Scrolled(this, EventArgs.Empty);
                }
            }
        }
        public event EventHandler ScrollYChanged;
        public event EventHandler Scrolled;
        public Point Scroll
        {
            get
            {
                return new Point(ScrollX, ScrollY);
            }
            set
            {
                // Applies the same clamp as the single-axis setters, to both axes, before either
                // field changes.
                Point newScroll = new Point(
                    value.X < 0 ? 0 : (value.X > MaxScrollX ? MaxScrollX : value.X),
                    value.Y < 0 ? 0 : (value.Y > MaxScrollY ? MaxScrollY : value.Y));
                // A change on either axis raises both axis events, then Scrolled once.
                if (newScroll != Scroll)
                {
                    // The fields are written directly rather than through ScrollX and ScrollY, so
                    // that each event fires only once, from here.
                    _scrollX = newScroll.X;
                    _scrollY = newScroll.Y;
                    if (ScrollXChanged != null)
                        ScrollXChanged(this, EventArgs.Empty);
                    if (ScrollYChanged != null)
                        ScrollYChanged(this, EventArgs.Empty);
                    if (Scrolled != null)
                        Scrolled(this, EventArgs.Empty);
                }
            }
        }
        public int MaxScrollX
        {
            get
            {
                return _maxScrollX;
            }
            set
            {
                // Zero and negative values are ignored without an event, and the old limit stays.
                if (_maxScrollX != value)
                {
                    if (value > 0)
                    {
                        _maxScrollX = value;
                        if (MaxScrollXChanged != null)
                            MaxScrollXChanged(this, EventArgs.Empty);
                    }
                }
            }
        }
        public event EventHandler MaxScrollXChanged;
        public int MaxScrollY
        {
            get
            {
                return _maxScrollY;
            }
            set
            {
                if (_maxScrollY != value)
                {
                    if (value > 0)
                    {
                        _maxScrollY = value;
                        if (MaxScrollYChanged != null)
                            MaxScrollYChanged(this, EventArgs.Empty);
                    }
                }
            }
        }
        public event EventHandler MaxScrollYChanged;
        public Cursor Cursor
        {
            get
            {
                return _activeCursor;
            }
            set
            {
                if (_activeCursor != value)
                {
                    _activeCursor = value;
                    if (CursorChanged != null) CursorChanged(this, EventArgs.Empty);
                }
            }
        }
        public event EventHandler CursorChanged;
        /// <summary>
        /// Width and Height report the control's client area, which excludes borders.
        /// </summary>
        public int Width
        {
            get
            {
                return _window.ClientSize.Width;
            }
        }
        public int Height
        {
            get
            {
                return _window.ClientSize.Height;
            }
        }

        private Cursor _activeCursor = Cursors.Default;

        private Control _window;

        public ViewportState(Control window)
        {
            this._window = window;
        }

        /// <summary>
        /// Converts a point from map window space to map space
        /// </summary>
        /// <param name="x">X Coord of point in viewport space</param>
        /// <param name="y">Y coord of point in viewport space</param>
        public Point MapWindowCoordToMapCoord(int x, int y)
        {
            // The origin is half the control's size minus the scroll. A 400×300 window scrolled to
            // (50, 20) has its origin at (150, 130), so window point (200, 150) maps to map point
            // (50, 20).
            Point origin = new Point(_window.Width / 2, _window.Height / 2);
            origin.X -= ScrollX;
            origin.Y -= ScrollY;

            return new Point (x - origin.X, y - origin.Y);
        }

        /// <summary>
        /// Inverse of MapWindowCoordToMapCoord: adds the same origin, so map point (50, 20) in that
        /// example gives back (200, 150).
        /// </summary>
        public Point MapMapCoordToWindowCoord(int x, int y)
        {
            Point origin = new Point(_window.Width / 2, _window.Height / 2);
            origin.X -= ScrollX;
            origin.Y -= ScrollY;

            return new Point(origin.X + x, origin.Y + y);
        }
        /// <summary>
        /// Converts a screen point into the control's client coordinates.
        /// </summary>
        public Point MapScreenCoordToWindowCoord(Point p)
        {
            return _window.PointToClient(p);
        }
    }
}
