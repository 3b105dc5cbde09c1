/*
 * Draws one kinematics recording as a stick figure made of segments, points and a current-frame
 * object, all placed by the lcs matrix, which serves as the device's world transform. Render turns
 * the shared Alpha's value into a fractional frame index and uses it to decide how many segment
 * frames to draw and which frame the frame object shows. Display options set from outside are
 * stored here and forwarded to the frame object, and in the case of reflection to every point as
 * well, while pause and speed pass straight through to the Alpha.
 */
#region using
using System.Drawing;
using Microsoft.DirectX;
using Matrix = Microsoft.DirectX.Matrix;
using Microsoft.DirectX.Direct3D;
using com.taldaza.Common;
using com.taldaza.Wizard;
using com.taldaza.Wizard.Controls;
#endregion

namespace com.taldaza.Drawing
{
    #region StickFigure
    public partial class StickFigure : IRenderObject
    {
        #region Fields
        /// <summary>
        /// Source of FrameCount and point-name lookups; Render and ShowTrace(string) dereference
        /// it, so it must be non-null.
        /// </summary>
        com.taldaza.Wizard.Kinematics kin;
        private Device device;
        private StickFigureSegment[] segments;
        private StickFigurePoint[] points;
        private StickFigureFrame frame;

        #region lcs
        /// <summary>
        /// Local coordinate system that Render applies as the world transform before anything is
        /// drawn.
        /// </summary>
        private Matrix lcs;
        #endregion
        #region Translation
        private Vector3 translation;
        #endregion

        #region Alpha
        /// <summary>
        /// Shared timing object read on every Render; it stays unset until the Alpha setter runs,
        /// so Render must not be called before then.
        /// </summary>
        private Alpha alpha;                
        #endregion        
        #region Size
        private float size;
        #endregion        
        #region ShowPoints
        private ShowPoints showPoints = ShowPoints.Plain;
        public Alpha Alpha
        {
            get { return alpha; }
            set { alpha = value; }
        }
        #endregion        
        #region ShowSegments
        private ShowSegments showSegments = ShowSegments.Current;
        public Kinematics Kin
        {
            get { return kin; }
        }
        #endregion
        #endregion

        #region Constructor
        public StickFigure(Device device,com.taldaza.Wizard.Kinematics kin)
        {
            // Cache
            Device = device;
            this.kin = kin;

            // Generate points and segments
            InitializeStickFigure();
        }
        #endregion

        #region PointHistoryCount
        public int PointHistoryCount
        {
            get { return frame.PointHistoryCount; }
            set { frame.PointHistoryCount = value; }
        }
        #endregion

        #region DrawReflection
        public bool DrawReflection
        {
            get { return frame.DrawReflection; }
            set 
            {
                // The getter reports only the frame's flag, so the setter keeps the frame and each
                // point in agreement.
                frame.DrawReflection = value; 
                for (int i = 0; i < points.Length; i++)        
                    points[i].DrawReflection = value;
            }
        }
        #endregion
        #region PointHistoryDuration
        public float PointHistoryDuration
        {
            get { return frame.PointHistoryDuration; }
            set { frame.PointHistoryDuration = value; }
        }
        #endregion

        #region Size
        public float Size
        {
            get { return size;}
        }
        #endregion

        #region ShowPoints
        public com.taldaza.Common.ShowPoints ShowPoints 
        {
            get 
            { 
                return showPoints; 
            }
            set 
            {                 
                showPoints = value;                
                frame.ShowPoints = showPoints;
            }
        }
        #endregion

        #region ShowSegments
        public com.taldaza.Common.ShowSegments ShowSegments
        {
            get 
            { 
                return showSegments; 
            }
            set 
            { 
                showSegments = value;
                frame.ShowSegments = showSegments;
            }
        }
        #endregion       
        #region Render
        public void Render()
        {                        
            // Set before any draw call so the segments, points and frame all share the figure's
            // coordinate system.
            device.Transform.World = lcs;
            #region Segment   
            // The slider gives frame k of F as the value k/(F-1), so the figure's own frame count
            // turns the value back into frame k, whichever renderer last set the shared Alpha.
            float alphaFrame = (float)(alpha.Value * (kin.FrameCount - 1));            
            // Current draws no segment history here; History draws up to the frame under the
            // slider and All through the last frame. Example: value 0.5 with FrameCount 101 gives
            // alphaFrame 50, so History passes end 50 and All passes 101; the int cast truncates,
            // so 49.9 gives 49.
            if(ShowSegments == com.taldaza.Common.ShowSegments.History || ShowSegments == ShowSegments.All)
            {
                int end;
                if(ShowSegments == ShowSegments.History)
                    end = (int)alphaFrame;
                else
                    end = kin.FrameCount;

                for (int i = 0; i < segments.Length; i++)            
                    segments[i].Render(end);                                        
            }                    
            #endregion

            #region Point
            for (int i = 0; i < points.Length; i++) 
                points[i].Render();
            #endregion              
  
            #region Frame
            // The frame receives the fractional index, not the truncated end used for segments.
            frame.Render(alphaFrame);
            #endregion     
        }        
        #endregion
        #region ShowTraces 
        /// <summary>
        /// An index outside the point array throws IndexOutOfRangeException from this access.
        /// </summary>
        public void ShowTrace(int index,bool enabled) 
        {
            points[index].ShowTrace = enabled;
        }
        public void ShowTrace(string jointname,bool enabled) 
        {                                    
            // The kinematics resolves the name, and its result is used directly as the point
            // index.
            ShowTrace(kin.GetPointIndex(jointname),enabled);
        }        
        public void ShowTraces(bool enabled) 
        {
            for (int i = 0; i < points.Length; i++)             
                points[i].ShowTrace = enabled;
        }
        #endregion

        #region Alpha Delegation
        /// <summary>
        /// Pausing acts on the Alpha object itself, so anything else holding the same Alpha pauses
        /// too.
        /// </summary>
        public bool IsPaused
        {
            get 
            { 
                return alpha.IsPaused; 
            }
            set 
            { 
                alpha.IsPaused = value; 
            }
        }
        public float Speed
        {
            get 
            { 
                // RelativeSpeed is narrowed to float on read.
                return (float)alpha.RelativeSpeed; 
            }
            set 
            { 
                alpha.RelativeSpeed = value; 
            }
        }
        #endregion
        #region Device
        public Device Device 
        {
            get { return device;}
            set { device = value;}
        }        
        #endregion
    }
    #endregion
}
