// Stand-in for the video server SDK's streams and its renderer: a stream group keeps its mode,
// speed, bounds and position, and the image panel paints only the bound camera's name and the
// stream's mode and time. Members that nothing calls throw NotSupportedException.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorreVio
{
	public class SiteStreamGroup : IStreamGroup
	{
		private DateTime _position;
		private DateTime _positionSetAt = DateTime.Now;
		private DateTime _minTime = DateTime.MinValue;
		private DateTime _maxTime = DateTime.MaxValue;
		private double _speed = 1;

		public SiteStreamGroup(PlaybackMode mode)
		{
			Mode = mode;
			IsPaused = true;
			_position = DateTime.Now;
		}

		public PlaybackMode Mode { get; private set; }
		public bool IsPaused { get; private set; }

		public double Speed
		{
			get { return _speed; }
			set
			{
				Hold();
				_speed = value;
			}
		}

		/// <summary>
		/// Live streams are at the present; recorded ones move at their speed while playing and stay
		/// within their bounds.
		/// </summary>
		public DateTime CurrentPosition
		{
			get
			{
				if (Mode == PlaybackMode.Live)
				{
					return DateTime.Now;
				}
				var position = IsPaused ? _position : _position.AddSeconds((DateTime.Now - _positionSetAt).TotalSeconds * _speed);
				return position < _minTime ? _minTime : position > _maxTime ? _maxTime : position;
			}
		}

		public void Play()
		{
			Hold();
			IsPaused = false;
		}

		public void Pause()
		{
			Hold();
			IsPaused = true;
		}

		public AvgError SetCurrentPositionWithBounds(DateTime minTime, DateTime maxTime, DateTime currentTime)
		{
			if (minTime > maxTime || currentTime < minTime || currentTime > maxTime)
			{
				return AvgError._InvalidParameter;
			}
			_minTime = minTime;
			_maxTime = maxTime;
			_position = currentTime;
			_positionSetAt = DateTime.Now;
			return AvgError._NoError;
		}

		public void Dispose()
		{
		}

		private void Hold()
		{
			_position = CurrentPosition;
			_positionSetAt = DateTime.Now;
		}

		public event VoidHandler InfoChanged;
		public event VoidHandler TimeChanged;
		public bool Repeat { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
		public IStream FocusedStream { set => throw new NotSupportedException(); }
		public void Step(bool bFwd) => throw new NotSupportedException();
		public AvgError SetCurrentPosition(DateTime dateTime) => throw new NotSupportedException();
		public void GetCurrentTimeBounds(out DateTime minTime, out DateTime maxTime) => throw new NotSupportedException();
	}

	public class SiteStreamWindow : IStreamWindow
	{
		public SiteStreamWindow(IEntityCamera camera, IStreamGroup streamGroup)
		{
			Camera = camera;
			StreamGroup = streamGroup;
		}

		public IEntityCamera Camera { get; private set; }
		public IStreamGroup StreamGroup { get; private set; }
		public bool Enable { get; set; }
		public Overlay Overlays { get; set; }

		public void Dispose()
		{
			Enable = false;
		}

		public event VoidHandler ImageBoundChanged;
		public event VoidHandler AudioAvailable;
		public event VoidHandler AudioOutAvailable;
		public Control StreamControl { set => throw new NotSupportedException(); }
		public Rectangle SourceImageDimensions => throw new NotSupportedException();
		public Rectangle DisplayedSourceRect { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
		public RectangleF DisplayedSourceRectF { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
		public ImageRotation RotationOfImage => throw new NotSupportedException();
		public bool AudioPresent => throw new NotSupportedException();
		public bool EnableAudio { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
		public bool AudioOutPresent => throw new NotSupportedException();
		public bool EnableAudioOut { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
		public void Move(PointF relativePoint) => throw new NotSupportedException();
		public void ZoomIn(PointF relativePoint, float delta) => throw new NotSupportedException();
		public void ZoomOut(PointF relativePoint, float delta) => throw new NotSupportedException();
		public bool AdjustPlaybackStartTime(DateTime startTime, out DateTime adjustedStartTime) => throw new NotSupportedException();
		public bool AdjustPlaybackEndTime(DateTime endTime, out DateTime adjustedEndTime) => throw new NotSupportedException();
	}

	/// <summary>
	/// The renderer's panel. It draws no video: only the bound camera's name, the stream's mode and,
	/// with the ImageTime overlay, its time, once a second.
	/// </summary>
	public class ImagePanel : Control
	{
		private readonly Timer _timer = new Timer { Interval = 1000 };

		public ImagePanel()
		{
			BackColor = Color.Black;
			ForeColor = Color.White;
			_timer.Tick += (sender, e) => Invalidate();
		}

		/// <summary>
		/// A WinForms timer ticks only on the thread that starts it, so it starts once the panel's
		/// handle exists, on the thread that owns the panel, not on the video's background thread.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			_timer.Start();
		}

		public bool DefaultMouseBehavior { get; set; }
		public IStreamWindow StreamWindow { get; set; }

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			var window = StreamWindow as SiteStreamWindow;
			if (window == null || !window.Enable)
			{
				return;
			}
			var text = window.Camera.Name + Environment.NewLine + window.StreamGroup.Mode;
			if ((window.Overlays & Overlay.ImageTime) != 0)
			{
				text += Environment.NewLine + window.StreamGroup.CurrentPosition;
			}
			TextRenderer.DrawText(e.Graphics, text, Font, new Point(4, 4), ForeColor);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_timer.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
