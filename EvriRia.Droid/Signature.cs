/*
 * A custom view that records finger strokes into a single Path and draws it with a 5-pixel black
 * round-joined stroke. It can also export a layout's pixels as a Base64 JPEG string. OnTouchEvent
 * starts a subpath on touch down and appends line segments for every batched and current point on
 * move and up. It tracks the last point and a dirty rectangle so that only the changed area is
 * invalidated.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Java.IO;
using Java.Lang;
using Java.Util;
using Java.Text;
using Android.Util;
using System.IO;
using Android.Widget;

namespace EvriRia.Droid
{
    public class Signature : View
    {
        static readonly float STROKE_WIDTH = 5f;
        /// <summary>
        /// The dirty rectangle is padded by this amount because a stroke extends half its width
        /// past the points it joins.
        /// </summary>
        static readonly float HALF_STROKE_WIDTH = STROKE_WIDTH / 2;
        Paint paint = new Paint();
        Android.Graphics.Path path = new Android.Graphics.Path();
        readonly RectF dirtyRect = new RectF();
        private View mContent;
        float lastTouchX;
        float lastTouchY;
        Bitmap mBitmap;
        Button mClear, mGetSign, mCancel;
        Context _context;

        public Signature(Context context, IAttributeSet attrs, View view) : base(context, attrs)
        {
            _context = context;
            mContent = view;
            paint.AntiAlias = true;
            paint.Color = Color.Black;
            paint.SetStyle(Paint.Style.Stroke);
            paint.StrokeJoin = Paint.Join.Round;
            paint.StrokeWidth = STROKE_WIDTH;
        }


        /// <summary>
        /// Captures l, not this view, into mBitmap through the drawing cache when mContent is laid
        /// out with a positive height; otherwise any bitmap from an earlier call is reused. It
        /// returns an empty string when the cache can't be built or nothing was compressed.
        /// </summary>
        public string GetDrawingImageBase64(LinearLayout l)
        {
            string imgString = string.Empty;

            if (mContent != null)
            {
                if (mContent.Height > 0)
                {
                    l.DrawingCacheEnabled = true;
                    l.BuildDrawingCache(true);
                    if (l.DrawingCache == null)
                        return imgString;

                    // The copy is taken before the cache is disabled, because disabling the cache
                    // releases the cached bitmap.
                    mBitmap = Bitmap.CreateBitmap(l.DrawingCache);
                    l.DrawingCacheEnabled = false; // clear drawing cache
                }
            }

            byte[] byteArray;
            using (MemoryStream stream = new MemoryStream())
            {
                mBitmap?.Compress(Bitmap.CompressFormat.Jpeg, 100, stream);
                byteArray = stream?.ToArray();
            }

            if (byteArray.Length > 0)
                imgString = Convert.ToBase64String(byteArray);
            return imgString;
        }

        public void Clear()
        {
            path.Reset();
            Invalidate();
        }

        protected override void OnDraw(Canvas canvas)
        {
            // Asks the parent chain not to intercept touches, so drags draw strokes instead of
            // scrolling a parent view.
            Parent.RequestDisallowInterceptTouchEvent(true);
            canvas.DrawPath(path, paint);
        }


        public override bool OnTouchEvent(MotionEvent e)
        {
            float eventX = e.GetX();
            float eventY = e.GetY();

            MotionEventActions motionEvent = e.Action;
            switch (motionEvent)
            {
                case MotionEventActions.Down:
                    path.MoveTo(eventX, eventY);
                    lastTouchX = eventX;
                    lastTouchY = eventY;
                    // Returning true on Down claims the gesture, so the later Move and Up events
                    // reach this view.
                    return true;

                case MotionEventActions.Move:
                case MotionEventActions.Up:
                    // The rectangle starts as the span from the last point to this one; for
                    // example, (10,20) to (30,5) gives left 10, right 30, top 5 and bottom 20.
                    resetDirtyRect(eventX, eventY);
                    int historySize = e.HistorySize;
                    // Batched intermediate points are added as well, so fast strokes keep their
                    // shape.
                    for (int i = 0; i < historySize; i++)
                    {
                        float historicalX = e.GetHistoricalX(i);
                        float historicalY = e.GetHistoricalY(i);
                        ExpandDirtyRect(historicalX, historicalY);
                        path.LineTo(historicalX, historicalY);
                    }

                    path.LineTo(eventX, eventY);
                    break;
            }

            // Only the padded dirty area is redrawn; for example, left 10 minus 2.5 truncates to
            // 7.
            Invalidate((int)(dirtyRect.Left - HALF_STROKE_WIDTH),
                         (int)(dirtyRect.Top - HALF_STROKE_WIDTH),
                         (int)(dirtyRect.Right + HALF_STROKE_WIDTH),
                         (int)(dirtyRect.Bottom + HALF_STROKE_WIDTH));
            lastTouchX = eventX;
            lastTouchY = eventY;
            return true;
        }

        private void ExpandDirtyRect(float historicalX, float historicalY)
        {
            // Else-if is enough because the reset leaves Left no greater than Right, so no point
            // can lie on both sides.
            if (historicalX < dirtyRect.Left)
            {
                dirtyRect.Left = historicalX;
            }
            else if (historicalX > dirtyRect.Right)
            {
                dirtyRect.Right = historicalX;
            }

            if (historicalY < dirtyRect.Top)
            {
                dirtyRect.Top = historicalY;
            }
            else if (historicalY > dirtyRect.Bottom)
            {
                dirtyRect.Bottom = historicalY;
            }
        }

        private void resetDirtyRect(float eventX, float eventY)
        {
            dirtyRect.Left = System.Math.Min(lastTouchX, eventX);
            dirtyRect.Right = System.Math.Max(lastTouchX, eventX);
            dirtyRect.Top = System.Math.Min(lastTouchY, eventY);
            dirtyRect.Bottom = System.Math.Max(lastTouchY, eventY);
        }
    }
}
