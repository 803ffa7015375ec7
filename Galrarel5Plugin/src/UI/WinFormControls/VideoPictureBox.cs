/*
 * A PictureBox that turns mouse and keyboard input on its first child control into pan, tilt and
 * zoom commands for a live camera. InitializeCommands stores the command object and caches the
 * arrow cursors. InitializeDisplayMode then sets the mode and capability flags and hooks handlers
 * onto the child, so input before both calls finds no cursors or handlers. While Ctrl or Alt is
 * held, hovering picks a region from the child's edge bands and a press sends a move toward it.
 * Releasing the button, losing focus or crossing into another region stops the move. Without those
 * keys the wheel zooms.
 */
using Galrarel5Plugin.Enums;
using Galrarel5Plugin.Interfaces;
using Galrarel5Plugin.Objects;
using Galrarel5Plugin.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Rect = System.Windows.Rect;
using Keyboard = System.Windows.Input.Keyboard;
using Key = System.Windows.Input.Key;


namespace Galrarel5Plugin.UI.WinFormControls
{
    public class VideoPictureBox : PictureBox
    {
        /// <summary>
        /// Cursor per hover region, built once by LoadCursors and indexed directly by the handlers.
        /// MouseDown also compares the current Cursor against these instances by reference to
        /// recover the region.
        /// </summary>
        private Dictionary<PtzHoverRegion, Cursor> _cursors;
        /// <summary>
        /// Receives move, stop and zoom requests; it is null until InitializeCommands runs.
        /// </summary>
        private ILiveVideoCameraCommands _commands;
        /// <summary>
        /// Width in pixels of the edge bands that Regions carves from the child's size; the
        /// remaining centre is the Zoom region.
        /// </summary>
        private readonly int HOVER_MARGIN = 50;
        /// <summary>
        /// Enabled while Ctrl or Alt is held (set by IsZoomKeyPressed); in that state clicks pan or
        /// tilt, I and O zoom, and the wheel does nothing.
        /// </summary>
        private ZoomMode _controlZoomMode = ZoomMode.Disabled;

        #region Constructors and Properties
        public VideoPictureBox()
            : base()
        { }

        /// <summary>
        /// Only LiveVideo gives hover cursors in UpdateCursor; the recorded modes clear every
        /// capability flag.
        /// </summary>
        public DisplayMode Mode { get; set; }
        public PtzHoverRegion hoverRegion { get; set; }
        public bool IsInMotion { get; set; }
        /// <summary>
        /// The three capability flags are null until InitializeDisplayMode sets them together.
        /// UpdateCursor shows a wait cursor while IsPtEnabled is null, and the bool casts elsewhere
        /// rely on that method having run.
        /// </summary>
        public bool? IsPtEnabled { get; set; }
        public bool? IsZEnabled { get; set; }
        public bool? IsSIMEnabled { get; set; }

        #endregion

        /// <summary>
        /// Edges count as inside, so a point on a shared border lies in two adjacent rectangles.
        /// For example, x = 50 with a margin of 50 is in both PanLeft and Zoom.
        /// </summary>
        static public bool PointIsInRegion(System.Windows.Point position, Rect regionBoundary)
        {
            if ((position.X < regionBoundary.Left) ||
                (position.X > regionBoundary.Right) ||
                (position.Y < regionBoundary.Top) ||
                (position.Y > regionBoundary.Bottom))
            {
                return false;
            }else
            return true;
        }
        public void InitializeCommands(ILiveVideoCameraCommands commands)
        {
            Galrarel5Video.Log.Info("VideoPictureBox InitializeCommands Start");

            // User painting with double buffering reduces flicker when the picture is redrawn.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);

            _commands = commands;
            LoadCursors();

            // Cursor.Position is in screen coordinates and is converted here to client space. If
            // this runs before InitializeDisplayMode, IsPtEnabled is still null and UpdateCursor
            // shows the wait cursor.
            Point screenCoord = PointToClient(Cursor.Position);
            System.Windows.Point windowsCoord = new System.Windows.Point(screenCoord.X, screenCoord.Y);
            UpdateCursor(windowsCoord);

            Galrarel5Video.Log.Info("VideoPictureBox InitializeCommands Complete");
        }

        /// <summary>
        /// Must follow InitializeCommands: with live video and pan-tilt enabled, the UpdateCursor
        /// call below indexes the cursor table that method loads.
        /// </summary>
        public void InitializeDisplayMode(DisplayMode mode, bool isPtEnabled, bool isZEnabled, bool isSimEnabled)
        {
            Galrarel5Video.Log.Info("VideoPictureBox InitializeDisplayMode Mode=" + Mode.ToString() + " isPtEnabled=" + isPtEnabled.ToString() + " isZEnabled=" + isZEnabled.ToString() + " Start");

            Mode = mode;
            IsPtEnabled = isPtEnabled;
            IsZEnabled = isZEnabled;
            IsSIMEnabled = isSimEnabled;

            // For any recorded mode the caller's flags are overridden to false, so neither handler
            // block below runs and the cursor stays an arrow.
            if ((Mode == DisplayMode.RecordedVideo) || (Mode == DisplayMode.RecordedVideoClip) || (Mode == DisplayMode.ReplayRecordedVideo))
            {
                IsPtEnabled = false;
                IsZEnabled = false;
                IsSIMEnabled = false;
            }

            // Handlers go on the first child rather than on this control; with no child at this
            // point, nothing is hooked.
            if ((bool)IsPtEnabled && HasChildren)
            {
                Controls[0].KeyDown += new KeyEventHandler(VideoPictureBoxKeyDown);
                Controls[0].KeyUp += new KeyEventHandler(VideoPictureBoxKeyUp);
                Controls[0].MouseDown += new MouseEventHandler(VideoPictureBoxMouseDown);
                Controls[0].MouseUp += new MouseEventHandler(VideoPictureBoxMouseUp);
                Controls[0].MouseMove += new MouseEventHandler(VideoPictureBoxMouseMove);
                Controls[0].LostFocus += new EventHandler(VideoPictureBoxLostFocus);
            }

            // Zoom alone adds the wheel handler; click handlers are attached only for pan-tilt.
            if ((bool)IsZEnabled && HasChildren)
            {
                Controls[0].KeyDown += new KeyEventHandler(VideoPictureBoxKeyDown);
                Controls[0].KeyUp += new KeyEventHandler(VideoPictureBoxKeyUp);
                Controls[0].MouseWheel += new MouseEventHandler(VideoPictureBoxMouseWheel);
                Controls[0].MouseMove += new MouseEventHandler(VideoPictureBoxMouseMove);
                Controls[0].LostFocus += new EventHandler(VideoPictureBoxLostFocus);
            }

            Point screenCoord = PointToClient(Cursor.Position);
            System.Windows.Point windowsCoord = new System.Windows.Point(screenCoord.X, screenCoord.Y);
            UpdateCursor(windowsCoord);


            Galrarel5Video.Log.Info("VideoPictureBox InitializeDisplayMode Mode=" + Mode.ToString() + " isPtEnabled=" + isPtEnabled.ToString() + " isZEnabled=" + isZEnabled.ToString() + " Complete");
        }

        protected override void Dispose(bool disposing)
        {
            Galrarel5Video.Log.Info("VideoPictureBox Dispose Start");

            // The base control is disposed first, then each cached cursor except the null None
            // entry. A failure here is logged rather than thrown. Stock cursors such as
            // Cursors.Arrow are not in the table and are left alone.
            base.Dispose(disposing);

            try
            {
                if (_cursors != null)
                {
                    foreach (Cursor cursor in _cursors.Values)
                    {
                        if (cursor != null)
                            cursor.Dispose();
                    }
                }
                Galrarel5Video.Log.Info("VideoPictureBox Dispose Complete");
            }
            catch (Exception e)
            {
                Galrarel5Video.WriteToLog(e);
            }
        }

        /// <summary>
        /// Ends any motion started by MouseDown when the child loses focus, the same stop that
        /// MouseUp sends.
        /// </summary>
        void VideoPictureBoxLostFocus(object sender, EventArgs e)
        {
            if (_commands != null)
            {
                if (_commands.StopMovingCommand.CanExecute(null))
                {
                    _commands.StopMovingCommand.Execute(null);
                    IsInMotion = false;
                }
            }
        }
        /// <summary>
        /// Every move refocuses the child first. With Ctrl or Alt recorded as held, the region
        /// under the pointer is recomputed. A camera already moving is stopped as soon as the
        /// pointer crosses into another region, so dragging from the left band into the centre
        /// halts the pan.
        /// </summary>
        void VideoPictureBoxMouseMove(object sender, MouseEventArgs e)
        {
            SetVideoControlFocus();

            if (_controlZoomMode == ZoomMode.Enabled)
            {
                PtzHoverRegion oldHoverRegion = hoverRegion;
                UpdateCursor(new System.Windows.Point(e.X, e.Y));

                if (IsInMotion && (oldHoverRegion != hoverRegion) && _commands.StopMovingCommand.CanExecute(null))
                {
                    _commands.StopMovingCommand.Execute(null);
                    IsInMotion = false;
                }
            }
            else
            {
                // IsZoomKeyPressed also updates _controlZoomMode, so pressing Ctrl or Alt switches
                // this handler to the enabled branch on the next move. With no key held, the
                // cursor is recomputed from the pointer, replacing the Zoom cursor
                // SetVideoControlFocus just set.
                if (IsZoomKeyPressed() == false)
                {
                    Cursor = Cursors.Arrow;
                    _controlZoomMode = ZoomMode.Disabled;
                    Point screenCoord = PointToClient(Cursor.Position);
                    System.Windows.Point windowsCoord = new System.Windows.Point(screenCoord.X, screenCoord.Y);
                    UpdateCursor(windowsCoord);
                }
            }
        }
        /// <summary>
        /// Its raw Delta, usually a multiple of 120 per wheel notch, is passed to DoZooming
        /// unscaled.
        /// </summary>
        void VideoPictureBoxMouseWheel(object sender, MouseEventArgs e)
        {
            if (_controlZoomMode == ZoomMode.Disabled)
                DoZooming(e.Delta);
        }
        /// <summary>
        /// Releasing any button sends a stop, whether or not a move was started.
        /// </summary>
        void VideoPictureBoxMouseUp(object sender, MouseEventArgs e)
        {
            if (_commands != null)
            {
                if (_commands.StopMovingCommand.CanExecute(null))
                {
                    _commands.StopMovingCommand.Execute(null);
                    IsInMotion = false;
                }
            }
        }

        /// <summary>
        /// Acts only while Ctrl or Alt is recorded as held. IsInMotion is set first, the cursor is
        /// refreshed for the press point, and the region is then read back from whichever cached
        /// cursor UpdateCursor chose.
        /// </summary>
        void VideoPictureBoxMouseDown(object sender, MouseEventArgs e)
        {
            if (_controlZoomMode == ZoomMode.Enabled)
            {
                IsInMotion = true;
                UpdateCursor(new System.Windows.Point(e.X, e.Y));

                PtzHoverRegion controlMoveRegion = PtzHoverRegion.None;
                // Cursors are compared by reference against the cached table, so only the eight
                // arrow cursors map to a move. The Arrow shown for Zoom, for None, or for corners
                // without diagonal support falls through to the final branch.
                if (Cursor == _cursors[PtzHoverRegion.PanRight])
                    controlMoveRegion = PtzHoverRegion.PanRight;
                else
                    if (Cursor == _cursors[PtzHoverRegion.PanLeft])
                        controlMoveRegion = PtzHoverRegion.PanLeft;
                    else
                        if (Cursor == _cursors[PtzHoverRegion.TiltUp])
                            controlMoveRegion = PtzHoverRegion.TiltUp;
                        else
                            if (Cursor == _cursors[PtzHoverRegion.TiltDown])
                                controlMoveRegion = PtzHoverRegion.TiltDown;
                            else
                                if (Cursor == _cursors[PtzHoverRegion.PanLeftTiltUp])
                                    controlMoveRegion = PtzHoverRegion.PanLeftTiltUp;
                                else
                                    if (Cursor == _cursors[PtzHoverRegion.PanRightTiltUp])
                                        controlMoveRegion = PtzHoverRegion.PanRightTiltUp;
                                    else
                                        if (Cursor == _cursors[PtzHoverRegion.PanLeftTiltDown])
                                            controlMoveRegion = PtzHoverRegion.PanLeftTiltDown;
                                        else
                                            if (Cursor == _cursors[PtzHoverRegion.PanRightTiltDown])
                                                controlMoveRegion = PtzHoverRegion.PanRightTiltDown;
                                            else
                                            {
                                                // No arrow cursor was shown, so the press starts no
                                                // motion and controlMoveRegion stays None.
                                                IsInMotion = false;
                                            }


                // The region value itself is the command parameter, so the command derives the
                // direction from it.
                if (IsInMotion && (_commands != null))
                {
                    if (_commands.MoveCommand.CanExecute(controlMoveRegion))
                        _commands.MoveCommand.Execute(controlMoveRegion);
                }
            }
        }

        /// <summary>
        /// Once neither Ctrl nor Alt is held, the cursor is recomputed from the pointer's current
        /// position and the mode is cleared.
        /// </summary>
        void VideoPictureBoxKeyUp(object sender, KeyEventArgs e)
        {
            if (IsZoomKeyPressed() == false)
            {
                Point screenCoord = PointToClient(Cursor.Position);
                System.Windows.Point windowsCoord = new System.Windows.Point(screenCoord.X, screenCoord.Y);
                UpdateCursor(windowsCoord);
                _controlZoomMode = ZoomMode.Disabled;
            }
        }
        void VideoPictureBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (IsZEnabled.HasValue)
            {
                if ((bool)IsZEnabled && (_controlZoomMode == ZoomMode.Enabled))
                {
                    if (IsZoomKeyPressed())
                    {
                        Cursor = _cursors[PtzHoverRegion.Zoom];
                        _controlZoomMode = ZoomMode.Enabled;
                    }
                    else
                    {
                        Cursor = _cursors[PtzHoverRegion.None];
                    }
                }
            }
            if (IsZEnabled.HasValue)
            {
                if ((bool)IsZEnabled)
                {
                    if (IsZoomKeyPressed())
                    {
                        if (e.KeyCode == Keys.I)
                        {
                            DoZooming(1);
                        }
                        else if (e.KeyCode == Keys.O)
                        {
                            DoZooming(-1);
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Polls the global state of the WPF Keyboard class rather than the event's modifiers, so
        /// Ctrl or Alt on either side counts. Calling it also stores the result in
        /// _controlZoomMode, which the calling handlers rely on as a side effect.
        /// </summary>
        private bool IsZoomKeyPressed()
        {
            bool AltOrCtrlPressed = Keyboard.IsKeyDown(Key.RightAlt);
            AltOrCtrlPressed |= Keyboard.IsKeyDown(Key.RightCtrl);
            AltOrCtrlPressed |= Keyboard.IsKeyDown(Key.LeftAlt);
            AltOrCtrlPressed |= Keyboard.IsKeyDown(Key.LeftCtrl);

            if (!AltOrCtrlPressed)
            {
                _controlZoomMode = ZoomMode.Disabled;
            }
            else
            {
                _controlZoomMode = ZoomMode.Enabled;
            }
            return AltOrCtrlPressed;
        }


        private void UpdateCursor(System.Windows.Point position)
        {
            // Resetting first means hoverRegion reads None whenever live pan-tilt mode is not
            // active.
            hoverRegion = PtzHoverRegion.None;
            if (!IsPtEnabled.HasValue)
            {
                Cursor = Cursors.WaitCursor;
                return;
            }

            if (Mode == DisplayMode.LiveVideo && ((bool)IsPtEnabled) && HasChildren)
            {
                // Regions are measured against the first child's size, matching the child-relative
                // positions its event handlers pass in.
                hoverRegion = HoverRegion(position, Controls[0]);
                switch (hoverRegion)
                {
                    case PtzHoverRegion.TiltUp:
                    case PtzHoverRegion.TiltDown:
                    case PtzHoverRegion.PanRight:
                    case PtzHoverRegion.PanLeft:
                        {
                            Cursor = _cursors[hoverRegion];
                            break;
                        }
                    case PtzHoverRegion.PanRightTiltUp:
                    case PtzHoverRegion.PanLeftTiltUp:
                    case PtzHoverRegion.PanRightTiltDown:
                    case PtzHoverRegion.PanLeftTiltDown:
                        {
                            // Corner regions exist only when IsSIMEnabled is true, because Regions
                            // adds them only then; otherwise this keeps an arrow cursor.
                            Cursor = ((bool)IsSIMEnabled) ? _cursors[hoverRegion] : Cursors.Arrow;
                            break;
                        }
                    // Zoom falls here too, so the centre shows an arrow in this method. The Zoom
                    // cursor comes only from SetVideoControlFocus and KeyDown.
                    case PtzHoverRegion.None:
                    default:
                        {
                            Cursor = Cursors.Arrow;
                            break;
                        }
                }
            }
            else
            {
                Cursor = Cursors.Arrow;
            }

        }

        /// <summary>
        /// Returns the first rectangle in the dictionary's enumeration that contains the point. It
        /// returns None when the point lies in no region, such as a corner with diagonals off or a
        /// point outside the child.
        /// </summary>
        private PtzHoverRegion HoverRegion(System.Windows.Point position, Control control)
        {
            PtzHoverRegion regionFound = PtzHoverRegion.None;

            foreach (var item in Regions(control))
            {
                if (PointIsInRegion(position, item.Value))
                {
                    regionFound = item.Key;
                    break;
                }
            }
            return regionFound;
        }

        /// <summary>
        /// Rebuilds the regions from the child's current size on every call, so resizing needs no
        /// cached state. With a 400 by 300 child and margin 50, TiltUp spans x 50-350, y 0-50 and
        /// TiltDown spans y 250-300. PanLeft covers x 0-50 and PanRight x 350-400, both over y
        /// 50-250. The corners are 50 by 50 squares, and Zoom is x 50-350, y 50-250.
        /// </summary>
        private Dictionary<PtzHoverRegion, System.Windows.Rect> Regions(Control control)
        {
            var list = new Dictionary<PtzHoverRegion, System.Windows.Rect>();

            double stX = 0;
            double endX = HOVER_MARGIN;
            double midRightX = control.Width - HOVER_MARGIN;
            double fullX = control.Width;

            double stY = 0;
            double endY = HOVER_MARGIN;
            double midBottomY = control.Height - HOVER_MARGIN;
            double fullY = control.Height;

            // Rect(Point, Point) takes the minimum and maximum of each coordinate. On a child
            // narrower or shorter than twice the margin, the bands swap ends and overlap rather
            // than throwing.
            list.Add(PtzHoverRegion.TiltUp, new System.Windows.Rect(new System.Windows.Point(endX, stY), new System.Windows.Point(midRightX, endY)));
            list.Add(PtzHoverRegion.TiltDown, new System.Windows.Rect(new System.Windows.Point(endX, midBottomY), new System.Windows.Point(midRightX, fullY)));
            list.Add(PtzHoverRegion.PanRight, new System.Windows.Rect(new System.Windows.Point(midRightX, endY), new System.Windows.Point(fullX, midBottomY)));
            list.Add(PtzHoverRegion.PanLeft, new System.Windows.Rect(new System.Windows.Point(stX, endY), new System.Windows.Point(endX, midBottomY)));
            // Without diagonal support the corner squares belong to no region, so hovering there
            // yields None.
            if ((bool)IsSIMEnabled)
            {
                list.Add(PtzHoverRegion.PanLeftTiltUp, new System.Windows.Rect(new System.Windows.Point(stX, stY), new System.Windows.Point(endX, endY)));
                list.Add(PtzHoverRegion.PanRightTiltUp, new System.Windows.Rect(new System.Windows.Point(midRightX, stY), new System.Windows.Point(fullX, endY)));
                list.Add(PtzHoverRegion.PanLeftTiltDown, new System.Windows.Rect(new System.Windows.Point(stX, midBottomY), new System.Windows.Point(endX, fullY)));
                list.Add(PtzHoverRegion.PanRightTiltDown, new System.Windows.Rect(new System.Windows.Point(midRightX, midBottomY), new System.Windows.Point(fullX, fullY)));
            }
            list.Add(PtzHoverRegion.Zoom, new System.Windows.Rect(new System.Windows.Point(endX, endY), new System.Windows.Point(midRightX, midBottomY)));

            return list;
        }

        /// <summary>
        /// Required by Galrarel to receive mouse scroll events without the user having to click
        /// </summary>
        private void SetVideoControlFocus()
        {
            // Assumes a first child exists; this is only called from the MouseMove handler
            // attached to that child.
            Controls[0].Focus();

            if ((_controlZoomMode == ZoomMode.Disabled))
            {
                Cursor = _cursors[PtzHoverRegion.Zoom];
            }
        }

        private void LoadCursors()
        {
            // Builds the table once; later calls keep the existing cursors instead of loading new
            // ones.
            if (_cursors == null)
            {
                _cursors = new Dictionary<PtzHoverRegion, Cursor>();
                // None maps to null, which KeyDown can assign as the cursor and Dispose skips.
                _cursors.Add(PtzHoverRegion.None, null);
                _cursors.Add(PtzHoverRegion.PanLeft, CursorHelper.Load(Resources.arrowLeft));
                _cursors.Add(PtzHoverRegion.PanRight, CursorHelper.Load(Resources.arrowRight));
                _cursors.Add(PtzHoverRegion.TiltDown, CursorHelper.Load(Resources.arrowDown));
                _cursors.Add(PtzHoverRegion.TiltUp, CursorHelper.Load(Resources.arrowUp));
                _cursors.Add(PtzHoverRegion.PanLeftTiltUp, CursorHelper.Load(Resources.arrowLeftUp));
                _cursors.Add(PtzHoverRegion.PanRightTiltUp, CursorHelper.Load(Resources.arrowRightUp));
                _cursors.Add(PtzHoverRegion.PanLeftTiltDown, CursorHelper.Load(Resources.arrowLeftDown));
                _cursors.Add(PtzHoverRegion.PanRightTiltDown, CursorHelper.Load(Resources.arrowRightDown));
                _cursors.Add(PtzHoverRegion.Zoom, CursorHelper.Load(Resources.zoom));
            }
        }
        /// <summary>
        /// Zoom is sent only when zoom is enabled; the sign of delta gives the direction.
        /// </summary>
        private void DoZooming(int delta)
        {
            if (IsZEnabled.HasValue)
            {
                if ((bool)IsZEnabled)
                {
                    if (_commands != null)
                    {
                        if (_commands.ZoomCommand.CanExecute(delta))
                            _commands.ZoomCommand.Execute(delta);
                    }
                }
            }
        }
    }
}
