/*
 * Draws pen strokes onto a target Graphics from stylus packets, or hands them to a sub-tool while
 * a modifier key held at pen-down controls the stroke. StylusDown raises OnUndoBuffer before
 * drawing, then either starts a sub-tool through OnSubToolDown or stamps a dot at the contact
 * point. Packets then forwards moves to OnSubToolEvent while _subToolDown is set, or smooths each
 * point against the previous one and draws a dot plus a connecting line. StylusUp clears the
 * sub-tool flag. myPen and PenColor describe the same pen, and the property setters keep them in
 * step under LockObject.
 */
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Windows.Forms;

namespace TegakiDat
{
    /// <summary>
    /// Position in pixels plus which modifier mode produced the event.
    /// </summary>
    public class SubToolEventArgs : EventArgs
    {
        public Point Point;
        public SubEventType Type;
    }

    class PenRender : IStylusSyncPlugin
    {
        public delegate void Update(object sender);
        public event Update OnUpdate;
        /// <summary>
        /// Raised first in StylusDown, before anything is drawn, so a handler can capture the
        /// canvas as it was before the stroke.
        /// </summary>
        public delegate void UndoBuffer();
        public event UndoBuffer OnUndoBuffer;
        public delegate void SubToolDownEvent(object sender, SubToolEventArgs e);
        /// <summary>
        /// Carries moves during a sub-tool stroke, and contact points when _subToolDown is still
        /// set at pen-down.
        /// </summary>
        public delegate void SubToolEvent(object sender, SubToolEventArgs e);

        public object LockObject;
        public event SubToolDownEvent OnSubToolDown;

        Graphics myGraphics;
        public Pen myPen;
        /// <summary>
        /// Does nothing when no handler is attached; RiseOnSubEvent works the same way for
        /// OnSubToolEvent.
        /// </summary>
        private void RiseOnSubDownEvent(Point point, SubEventType type)
        {
            if (OnSubToolDown != null)
            {
                SubToolEventArgs ee = new SubToolEventArgs();
                ee.Point = point;
                ee.Type = type;
                OnSubToolDown.Invoke(this, ee);
            }
        }
        public event SubToolEvent OnSubToolEvent;
        private void RiseOnSubEvent(Point point, SubEventType type)
        {
            if (OnSubToolEvent != null)
            {
                SubToolEventArgs ee = new SubToolEventArgs();
                ee.Point = point;
                ee.Type = type;
                OnSubToolEvent.Invoke(this, ee);
            }
        }

        /// <summary>
        /// Its DpiX and DpiY are read in every callback, so it must be set before packets arrive.
        /// </summary>
        public Graphics TargetGraphics
        {
            set { myGraphics = value; }
            get
            {
                return myGraphics;
            }
        }

        /// <summary>
        /// Stores the size multiplied by DpiZoomSize: 4 at zoom 1.5 becomes a 6-pixel pen. Setting
        /// it needs LockObject assigned, since locking on null throws.
        /// </summary>
        public float PenSize
        {
            get
            {
                return _penSize / DpiZoomSize;
            }
            set
            {
                _penSize = value * DpiZoomSize;
                // Each size or colour change replaces myPen, so a caller holding the old instance
                // ends up with a disposed pen. The lock keeps a stroke on the stylus thread from
                // drawing with it meanwhile.
                lock (LockObject)
                {
                    myPen.Dispose();
                    myPen = new Pen(PenColor, _penSize);
                }
            }
        }

        /// <summary>
        /// The new Pen reads the getter, which already returns the just-stored colour.
        /// </summary>
        public Color PenColor
        {
            set
            {
                _penColor = value;
                lock (LockObject)
                {
                    myPen.Dispose();
                    myPen = new Pen(PenColor, _penSize);
                }
            }
            get
            {
                return _penColor;
            }
        }
        public int DrawLogicVersion = 2;//1で従来処理、2が高精度処理

        private float _penSize = 2;
        public float DpiZoomSize = 1;

        /// <summary>
        /// Writing this field directly skips the myPen rebuild, so set the colour through PenColor
        /// to keep dots and lines matching.
        /// </summary>
        public Color _penColor = Color.FromArgb(128, 0, 0);
        /// <summary>
        /// Last drawn (smoothed) position in pixels; (-1,-1) before any input.
        /// </summary>
        PointF prevPoint;
        /// <summary>
        /// True from a modifier pen-down until StylusUp; while set, Packets sends no drawing, only
        /// sub-tool events.
        /// </summary>
        public bool _subToolDown;

        public PenRender()
        {
            // PenSize here reads back 2 / 1 = 2. The pen is assigned directly, so no lock is taken
            // and LockObject may still be null.
            myPen = new System.Drawing.Pen(PenColor, PenSize);
            prevPoint = new PointF(-1, -1);
        }

        /// <summary>
        /// Hover only records the latest position; nothing is drawn or raised.
        /// </summary>
        public void InAirPackets(RealTimeStylus sender, InAirPacketsData data)
        {
            for (int i = 0; i < data.Count; i += data.PacketPropertyCount)
            {
                PointF point = new PointF(data[i], data[i + 1]);
                point.X = (float)Math.Round(point.X * myGraphics.DpiX / 2540);
                point.Y = (float)Math.Round(point.Y * myGraphics.DpiY / 2540);
                prevPoint = point;
            }
        }

        public void Packets(RealTimeStylus sender, PacketsData data)
        {
            for (int i = 0; i < data.Count; i += data.PacketPropertyCount)
            {
                PointF point = new PointF(data[i], data[i + 1]);
                point.X = (float)Math.Round(point.X * myGraphics.DpiX / 2540);
                point.Y = (float)Math.Round(point.Y * myGraphics.DpiY / 2540);
                // Alt wins over Ctrl when both are held; with neither, a sub-tool stroke reports
                // Space.
                if (_subToolDown && (Control.ModifierKeys & Keys.Alt) == Keys.Alt)
                {
                    RiseOnSubEvent(new Point((int)point.X, (int)point.Y), SubEventType.Alt);
                }
                else if (_subToolDown && (Control.ModifierKeys & Keys.Control) == Keys.Control)
                {
                    RiseOnSubEvent(new Point((int)point.X, (int)point.Y), SubEventType.Ctrl);
                }
                else if (_subToolDown == true)
                {
                    RiseOnSubEvent(new Point((int)point.X, (int)point.Y), SubEventType.Space);
                }
                else
                {
                    if (DrawLogicVersion == 1)
                    {
                        // Each drawn point is the midpoint of the previous drawn point and the new
                        // raw one. With previous X 10 and raw X 21, version 1 casts the sum before
                        // halving and gets 15; version 2 keeps 15.5.
                        point.X = (int)(prevPoint.X + point.X) / 2;
                        point.Y = (int)(prevPoint.Y + point.Y) / 2;
                    }
                    else
                    {
                        point.X = (prevPoint.X + point.X) / 2;
                        point.Y = (prevPoint.Y + point.Y) / 2;
                    }
                    try
                    {
                        lock (LockObject)
                        {
                            using (SolidBrush sb = new SolidBrush(PenColor))
                            {
                                //角に点を描画する
                                myGraphics.FillEllipse(sb, point.X - _penSize / 2, point.Y - _penSize / 2, _penSize, _penSize);
                                // No line is drawn while prevPoint still holds the (-1,-1)
                                // sentinel.
                                if (prevPoint.X != -1 && prevPoint.Y != -1)
                                    myGraphics.DrawLine(myPen, prevPoint, point);
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                // Storing the smoothed point makes the next midpoint build on it, so smoothing
                // carries over from packet to packet.
                prevPoint = point;
            }
        }

        /// <summary>
        /// Pen contact: asks for an undo snapshot, then chooses per packet between starting a
        /// sub-tool and stamping the first dot of a stroke, and finally raises OnUpdate.
        /// </summary>
        public void StylusDown(RealTimeStylus sender, StylusDownData data)
        {
            if (OnUndoBuffer != null)
            {
                OnUndoBuffer.Invoke();
            }
            for (int i = 0; i < data.Count; i += data.PacketPropertyCount)
            {
                Point point = new Point(data[i], data[i + 1]);
                point.X = (int)Math.Round(point.X * myGraphics.DpiX / 2540);
                point.Y = (int)Math.Round(point.Y * myGraphics.DpiY / 2540);
                // Modifiers are read at contact time; Alt again takes priority over Ctrl.
                if ((Control.ModifierKeys & Keys.Alt) == Keys.Alt)
                {
                    RiseOnSubDownEvent(point, SubEventType.Alt);
                    _subToolDown = true;
                }
                else if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                {
                    RiseOnSubDownEvent(point, SubEventType.Ctrl);
                    _subToolDown = true;
                }
                else if (_subToolDown == true)
                {
                    // Reached when _subToolDown is already true without a modifier held at this
                    // contact; the point goes out as a Space move, not a down event.
                    RiseOnSubEvent(new Point(point.X, point.Y), SubEventType.Space);
                }
                else
                {
                    //開始位置を描画
                    try
                    {
                        lock (LockObject)
                        {
                            using (SolidBrush sb = new SolidBrush(PenColor))
                            {
                                //角に点を描画する
                                myGraphics.FillEllipse(sb, point.X - _penSize / 2, point.Y - _penSize / 2, _penSize, _penSize);
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                // Stored unsmoothed, so the first Packets midpoint starts from the exact contact
                // point.
                prevPoint = point;
            }

            if (OnUpdate != null)
            {
                OnUpdate.Invoke(this);
            }
        }

        /// <summary>
        /// Ends any sub-tool stroke, so the next contact without modifiers draws again.
        /// </summary>
        public void StylusUp(RealTimeStylus sender, StylusUpData data)
        {
            _subToolDown = false;
        }
        public void StylusOutOfRange(RealTimeStylus sender, StylusOutOfRangeData data)
        {
        }
    }
}
