using System;
using System.Drawing;
using com.taldaza.Wizard;
using com.taldaza.Common;
using System.Collections;
using Microsoft.DirectX;
using Matrix = Microsoft.DirectX.Matrix;
using Microsoft.DirectX.Direct3D;
using System.ComponentModel;
using System.Windows.Forms;

namespace com.taldaza.Drawing {
    /// <summary>
    /// Represents the DirectX graphics engine within DORTEBEX/Wizard.  Provides methods
    /// for initializing and drawing in a DirectX context.  This class should be
    /// disposed as soon as it is no longer needed.
    /// <remarks>
    /// If the rendering target for this type is a System.Windows.Forms.Panel, the best 
    /// refresh rate is obtained when FullScreenRefreshRateInHz is set to zero 
    /// (the suggested rate).  With these surfaces, you can still request slower
    /// refreshes.  On the other hand, with Windows.Form derived targets, you can
    /// only specify the slower refresh rate, as the monitor supports.  When you
    /// specify some rate that will not work (such as Four), an exception will
    /// be thrown.
    /// </remarks>
    /// </summary>
    public sealed class RenderEngine : IDisposable
    {
        private Alpha alphaRotation = new Alpha(30, 1);
        private bool showGrid = true;
        private Color backgroundColor = Color.Black;
        private string nl = Environment.NewLine;
        private const float pointSize = 0.02f;
        
        // Masters
        private ArcBall arcBall = null;
        private Device device = null;
        private bool initOkay = false;
        private bool disposed = false;
        private bool zBufferEnable = true;
    
        // Render state
        private ShadeMode shadeMode = ShadeMode.Gouraud;
        private FillMode fillMode = FillMode.Solid;

        // Render stuff
        private Grid grid;
        private ArrayList renderObjects = new ArrayList();
        private InfoRenderer info;
        private StickFigure stick;
        private bool lost = false;
        private float rotx = 0f, roty = 0f; // The rotation of the grid.
        private float viewDistance = 5.0f;
        private Matrix initialView;
        private Control target;
        private string devInfo;
        
        /// <summary>
        /// Constructs a new DirectX graphics engine given the specified
        /// rendering target.  Can be a Form or a Panel.
        /// </summary>
        /// <param name="target"></param>
        public RenderEngine(Control target)
        {
            this.arcBall = new ArcBall(target);
            this.target = target;
            this.backgroundColor = ColorManager.FromString(Global.GetAppSetting("RendererBackgroundColor"));
            // The registry value is cast to string, so a value stored as any other type throws
            // here. A missing value defaults to "true".
            this.IsRotating = Parser.ToBoolean((string)Global.Registry.GetValue("RendererRotateScene", "true"));
            this.ShowGrid = Parser.ToBoolean((string)Global.Registry.GetValue("RendererShowGrid", "true"));

            PresentParameters pp = new PresentParameters();
            pp.Windowed = true;
            pp.SwapEffect = SwapEffect.Discard;
            pp.BackBufferCount = 1;
            pp.BackBufferWidth = target.ClientRectangle.Right - target.ClientRectangle.Left;
            pp.BackBufferHeight = target.ClientRectangle.Bottom - target.ClientRectangle.Top;
            // The back buffer uses the current desktop format. The depth probes also use this
            // format as the adapter format.
            pp.BackBufferFormat = Manager.Adapters.Default.CurrentDisplayMode.Format;
            pp.EnableAutoDepthStencil = false;
            pp.AutoDepthStencilFormat = DepthFormat.Unknown;
            pp.MultiSample = MultiSampleType.None;
            pp.FullScreenRefreshRateInHz = 0;
            
            // A missing or unrecognised PresentationInterval setting falls back to
            // PresentInterval.Default.
            switch (Global.GetAppSetting("PresentationInterval")) {
            case "One":
                pp.PresentationInterval = PresentInterval.One;
                break;
            case "Two":
                pp.PresentationInterval = PresentInterval.Two;
                break;
            case "Three":
                pp.PresentationInterval = PresentInterval.Three;
                break;
            case "Four":
                pp.PresentationInterval = PresentInterval.Four;
                break;
            case "Immediate":
                pp.PresentationInterval = PresentInterval.Immediate;
                break;
            default:
                pp.PresentationInterval = PresentInterval.Default;
                break;
            }
        
            this.InitializeDevice(target, pp);
            // Grid and InfoRenderer take the device, so they can only be built after
            // InitializeDevice.
            this.grid = new Grid(device);
            this.info = new InfoRenderer(device);
        }

        /// <summary>
        /// The stick figure being rendered.  This is null if there is no figure.
        /// </summary>
        public StickFigure StickFigure {
            get {
                return stick;
            }
        }

        /// <summary>
        /// Indicates (and controls) showing the grid or not.
        /// </summary>
        public bool ShowGrid {
            get {
               return showGrid;
            }
            set {
                showGrid = value;
            }
        }

        /// <summary>
        /// Indicating how long a complete rotation of a 360 degree
        /// angle should take in seconds.
        /// </summary>
        public double RotationDurationInSeconds {
            get {
                return alphaRotation.DurationInSeconds;
            }
            set {
                alphaRotation.DurationInSeconds = value;
            }
        }

        /// <summary>
        /// Indicates (and controls) rotating the rendering grid or not.
        /// </summary>
        public bool IsRotating {
            get {
                return alphaRotation.IsPlaying;
            }
            set {
                alphaRotation.IsPaused = !value;
            }
        }

        /// <summary>
        /// Returns or sets the Direct3D shade mode.
        /// Defaults to Gouraud.
        /// </summary>
        public ShadeMode ShadeMode {
            get {
                return shadeMode;
            }
            set {
                shadeMode = value;
            }
        }

        /// <summary>
        /// Returns or sets the Direct3D fill mode.
        /// Defaults to solid.
        /// </summary>
        public FillMode FillMode {
            get {
                return fillMode;
            }
            set {
                fillMode = value;
            }
        }

        /// <summary>
        /// Returns the informational renderer.
        /// </summary>
        public InfoRenderer InfoRenderer {
            get {
                return info;
            }
        }

        /// <summary>
        /// Sets up a DirectX device given a target window (control) and particular
        /// initialization parameters.
        /// </summary>
        /// <param name="target"></param>
        /// <param name="param"></param>
        private void InitializeDevice(Control target, PresentParameters param)
        {
            Global.Trace(this, "Initializing device");
        
            zBufferEnable = Parser.ToBoolean(Global.GetAppSetting("ZBufferEnable"));
            if (zBufferEnable){
                int t;
                // Depth formats are probed in the order D24S8, D32, D16, and the first one that
                // passes every check in CheckDevice is used. If none pass, construction fails
                // rather than running without a depth buffer while ZBufferEnable asks for one.
                if (CheckDevice(DepthFormat.D24S8, param.BackBufferFormat, param.BackBufferFormat, DeviceType.Hardware, param.Windowed, out t)) {
                    param.AutoDepthStencilFormat = DepthFormat.D24S8;
                }else if (CheckDevice(DepthFormat.D32, param.BackBufferFormat, param.BackBufferFormat, DeviceType.Hardware, param.Windowed, out t)) {
                    param.AutoDepthStencilFormat = DepthFormat.D32;
                } else if (CheckDevice(DepthFormat.D16, param.BackBufferFormat, param.BackBufferFormat, DeviceType.Hardware, param.Windowed, out t)) {
                    param.AutoDepthStencilFormat = DepthFormat.D16;
                }else {
                    throw new ApplicationException("DORTEBEX/Wizard is set to use a depth buffer with at least 16 bits precision. " + Environment.NewLine + "Uncheck the \"Z-Buffer\" in Settings and try again.");
                }
                // Only set when the z-buffer is on; otherwise the constructor's false and
                // DepthFormat.Unknown stay in place.
                param.EnableAutoDepthStencil = true;
            }

            // Device creation falls back from hardware to mixed to software vertex processing.
            // Only a failure of the last attempt is reported, wrapped with the same message.
            try {
                device = new Device(0, DeviceType.Hardware, target, CreateFlags.HardwareVertexProcessing, param); 
                Global.Trace("Set CreateFlags=HardwareVertexProcessing", ToString());
            }
            catch (Exception) {
                try {
                    device = new Device(0, DeviceType.Hardware, target, CreateFlags.MixedVertexProcessing, param);
                    Global.Trace("Set CreateFlags=MixedVertexProcessing", ToString());
                }
                catch (Exception) {

                    try {
                        device = new Device(0, DeviceType.Hardware, target, CreateFlags.SoftwareVertexProcessing, param);
                        Global.Trace("Set CreateFlags=SoftwareVertexProcessing", ToString());
                    }
                    catch (Exception e) {
                        Global.Trace("====================================================");
                        Global.Trace("FAILED TO CREATE DEVICE", ToString());
                        Global.Trace(e);
                        throw new ApplicationException(e.Message,e);
                    }
                }
            }
        
            // Handlers are attached before the manual ResetDevice call. Every later Reset raises
            // DeviceReset and reapplies the render states and projection, which a reset discards.
            device.DeviceReset += new System.EventHandler(this.ResetDevice);
            device.DeviceLost += new System.EventHandler(this.DeviceLost);
            device.DeviceResizing += new CancelEventHandler(this.DeviceResizing);
            this.ResetDevice(this.device, null);
            devInfo = Manager.Adapters.Default.Information.Description;
            // ResetView writes device.Transform.View, so it needs the device created above.
            // initOkay is set last, so CheckState rejects an engine whose setup threw part way.
            this.ResetView();
            initOkay = true;
        }

        /// <summary>
        /// Given a format, this method determines if it is okay to proceed.
        /// </summary>
        /// <param name="depthFormat"></param>
        /// <param name="adapterFormat"></param>
        /// <param name="backBufferFormat"></param>
        /// <param name="deviceType"></param>
        /// <param name="windowed"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        private bool CheckDevice(DepthFormat depthFormat, Format adapterFormat, Format backBufferFormat, DeviceType deviceType, bool windowed, out int result) {
            Global.Trace("Probing DepthFormat=" + depthFormat, ToString());
            AdapterInformation adapterInformation = Manager.Adapters.Default;
            if (Manager.CheckDeviceType(adapterInformation.Adapter, DeviceType.Hardware, adapterFormat, backBufferFormat, true, out result))
                if (Manager.CheckDeviceFormat(adapterInformation.Adapter, deviceType, adapterFormat, Usage.DepthStencil, ResourceType.Surface, depthFormat, out result))
                    if (Manager.CheckDepthStencilMatch(adapterInformation.Adapter, deviceType, adapterFormat, backBufferFormat, depthFormat, out result)) {
                        return true;
                    }
            return false;
        }
        
        private void ResetDevice(object sender, EventArgs e) {
            Global.Trace(this, "Start ResetDevice");
            // With lighting off, vertices are drawn with their own colours and no lights are
            // needed.
            device.RenderState.Lighting = false;
            device.RenderState.PointSize = RenderEngine.pointSize;
            device.RenderState.ShadeMode = this.shadeMode;
            device.RenderState.FillMode = this.fillMode;

            int width = this.device.PresentationParameters.BackBufferWidth;
            int height = this.device.PresentationParameters.BackBufferHeight;

            this.arcBall.SetWindow(width, height, 1.2f);
            // For example, an 800x600 back buffer gives 1.333.
            float aspectRatio = (float)width / (float)height;
            Global.Trace(this, String.Format("Settings aspect ratio to {0}", aspectRatio));
            // 45 degree vertical field of view. Geometry nearer than 0.1 or farther than 25 units
            // is clipped, so ViewDistance must stay well inside that range.
            device.Transform.Projection = Matrix.PerspectiveFovLH((float)Math.PI/4f, aspectRatio, 0.1f, 25.0f);
            this.device.RenderState.ZBufferEnable = zBufferEnable; 
            // Fog takes the background colour so distant geometry fades into it. FogDensity is
            // parsed with the current culture.
            if (Parser.ToBoolean(Global.GetAppSetting("FogEnable"))) {
                device.RenderState.FogColor = backgroundColor;
                device.RenderState.FogDensity = float.Parse(Global.GetAppSetting("FogDensity"));
                device.RenderState.FogVertexMode = FogMode.Exp2;
                device.RenderState.FogEnable = true;
            }
        }

        private void CheckState()
        {
        
            // The initialisation check runs before the disposed check.
            if (!this.initOkay) {
                throw new ApplicationException("DORTEBEX/Wizard Graphics Engine not initialized.");
            }
            if (this.disposed) {
                throw new ObjectDisposedException("GraphicsEngine");
            }
        }

        /// <summary>
        /// Adds a renderable object to the managed resource, and immediately
        /// assigns its device memeber. 
        /// <remarks>
        /// Renderer only operates on objects added through this method.  Objects
        /// not in the master list won't be rendered.
        /// </remarks>
        /// </summary>
        /// <param name="renderObject"></param>
        public void AddRenderObject(IRenderObject renderObject) {
            // The object gets the current device before it is listed. The same object added twice
            // is rendered twice.
            renderObject.Device = device;
            renderObjects.Add(renderObject);
        }

        /// <summary>
        /// Removes (doesn't call a dispose method on) a render object.
        /// </summary>
        /// <param name="renderObject"></param>
        public void RemoveRenderObject(IRenderObject renderObject) {
            // ArrayList.Remove drops only the first occurrence and does nothing if the object is
            // absent.
            renderObjects.Remove(renderObject);
        }

        /// <summary>
        /// Updates the figure being renderered by comparing the reference
        /// figures.
        /// If the new reference is not null, and not identical, then
        /// the old figure is removed and a new one is added.  If the figure
        /// is null or identical, no action is taken.
        /// </summary>
        /// <param name="kin"></param>
        public void UpdateStickFigure(Kinematics kin) {
            if (this.stick == null) {
                this.AddToScene(kin);
                return;
            }
            // The same kin keeps the existing figure; any other value builds a new one.
            if (kin != this.stick.Kin) {
                this.RemoveStickFigure();
                this.AddToScene(kin);
            }
        }

        /// <summary>
        /// Sets the specified kinematics file as the current stick figure
        /// to be rendered.
        /// </summary>
        /// <param name="kin"></param>
        public void AddToScene(Kinematics kin) {
            this.stick = new StickFigure(device, kin);
        }

        /// <summary>
        /// Removes any rendered stick figures.
        /// </summary>
        public void RemoveStickFigure() {
            // Only the reference is dropped; the StickFigure is not disposed here.
            this.stick = null;
        }

        /// <summary>
        /// Determines if show the information renderer or not.
        /// </summary>
        public bool ShowInfo {
            get {
                return info.Visible;
            }
            set {
                // Only the setter checks state; the getter reads info directly.
                CheckState();
                info.Visible = value;
            }
        }

        /// <summary>
        /// Call RenderFrame once per redraw to rotate the scene around.
        /// The rotation will happen each time this method is called.  
        /// <remarks>
        /// Call this method once per redraw to 
        /// update the rendering in DirectX.  How often it is
        /// called depends on how your invoking code calls it.   Between calls, you
        /// can changes to operating state of the renderer.
        /// </remarks>
        /// </summary>
        public void RenderFrame() {
            TestCooperativeLevel();
            // Still lost after the test, so nothing may be drawn this frame.
            if (lost) {
                Global.Trace("RenderFrame", "Device has been lost");
                return;
            }
            UpdateTransforms();
            UpdateScene();
        }
        /// <summary>
        /// Tests to see if it is possible to carry out a DirectX render.
        /// </summary>
        private void TestCooperativeLevel() {
            // While lost: DeviceLostException leaves the flag set and the frame is skipped.
            // DeviceNotResetException resets with the existing parameters, which raises
            // DeviceReset. No exception means the device is usable again.
            if (lost) {
                try {
                    Global.Trace(this, "Testing cooperative level");
                    device.TestCooperativeLevel();
                }
                catch (Microsoft.DirectX.Direct3D.DeviceLostException e) {
                    Global.Trace(e);
                    return;
                }
                catch (Microsoft.DirectX.Direct3D.DeviceNotResetException e) {
                    Global.Trace(e);
                    device.Reset(new PresentParameters[] { device.PresentationParameters});
                }
                lost = false;
            }
        }

        /// <summary>
        /// Updates the view matrix on the renderer so it can display
        /// different angles.
        /// </summary>
        public void IncreaseRotationX() {
            // Each call turns the view a further 45 degrees. The angle accumulates without
            // wrapping until ResetView sets it back to zero.
            rotx -= (float)Math.PI / 4.0f;
        }

        /// <summary>
        /// Updates the view matrix on the renderer so it can display
        /// different angles.
        /// </summary>
        public void IncreaseRotationY() {
            roty -= (float)Math.PI / 4.0f;
        }

        /// <summary>
        /// Updates the model view projection matrix so the grid can be
        /// rotated around.
        /// </summary>
        private void UpdateTransforms() {
            CheckState();
            
            Matrix view = Matrix.Identity;

            // If the object is in the auto rotate mode, the only rotation we want to apply
            // at this time should be the rotation around the Y axis.  
            if(IsRotating)
                view.Multiply(Matrix.RotationY((float)alphaRotation.CurrentRotationAngle));
            else {
                view.Multiply(Matrix.RotationY(roty));
                view.Multiply(Matrix.RotationX(rotx));
            }

            view.Multiply(arcBall.RotationMatrix);
            view.Multiply(arcBall.TranslationMatrix);
            view.Multiply(initialView);            
            device.Transform.View = view;
        }

        /// <summary>
        /// Updates the Direct3D scene.  Should only be called when:
        /// (a) the device is not lost (testCooperativeLevel == true) (b) 
        /// the transforms have already been updated.
        /// </summary>
        private void UpdateScene() {
            CheckState();
            // Depth is cleared to 1.0, the far plane, only when a depth buffer was requested.
            // Without one there is no depth surface to clear.
            if (zBufferEnable) {
                device.Clear(ClearFlags.Target|ClearFlags.ZBuffer, this.backgroundColor, 1.0f, 0);
            } else {
                device.Clear(ClearFlags.Target, this.backgroundColor, 1.0f, 0);                
            }
            // RenderScene swallows its own exceptions, so EndScene and Present always follow
            // BeginScene.
            device.BeginScene();
            RenderScene();
            device.EndScene();
            try {
                device.Present();
            }
            catch (Microsoft.DirectX.Direct3D.DeviceLostException e) {
                Global.Trace(e);
                lost = true;
            }
        }

        /// <summary>
        /// Renders all renderable items in the master list.  Presumes
        /// the scene has been updated properly.
        /// </summary>
        private void RenderScene() {
            // Protect the entire render pipeline from exceptions;
            // a problem with one item stops the rest of the frame.
            try {
                // Draw order is grid, added objects, stick figure, then the info overlay last so
                // it lies over the scene. An exception skips every item after the failing one.
                if (showGrid && grid != null) {
                    grid.Render();
                }
                if (renderObjects != null) {
                    for (int i = 0; i < renderObjects.Count; i++) {
                        ((IRenderObject)renderObjects[i]).Render();
                    }
                }
                if (stick != null) {
                    stick.Render();
                }
                if (info != null) {
                    info.Render();
                }
            }
            catch (Exception e) {
                Global.Trace(e);
                // Consume the exception at this point.  Have to do this or
                // we get default exception catching behavior (abort).  A safe
                // guard is in place in the private members that only allows
                // rendering to happen if the device is in the proper cooperative state.
            }
        }

        public float ViewDistance {
            get {
                return viewDistance;
            }
            set {
                this.viewDistance = value;
                ResetView();
            }
        }

        public void ResetView() {
            rotx = 0f;
            roty = 0f;
            // The Y offset is one fifth of the distance. With the default 5 the vector is (0, -1,
            // 5), so the scene sits 1 unit down and 5 units into the screen.
            Vector3 viewVector = new Vector3(0, -viewDistance/5.0f, viewDistance);
            initialView = Matrix.Identity;
            initialView.Multiply(Matrix.Translation(viewVector));
            this.device.Transform.View = initialView;
            int width = this.device.PresentationParameters.BackBufferWidth;
            int height = this.device.PresentationParameters.BackBufferHeight;
            // A new ArcBall drops any rotation and translation accumulated by dragging.
            this.arcBall = new ArcBall(this.target);
            this.arcBall.SetWindow(width,height,1.2f);
        }

        /// <summary>
        /// Event handler called when the device has been lost.  Sets
        /// the lost flag on this object.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeviceLost(object sender, System.EventArgs e) {
            Global.Trace(this, "Device lost");
            lost = true;
        }

        /// <summary>
        /// Event handler called when some external agent is attempting
        /// to resize the device.  Only traces the event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeviceResizing(object sender, CancelEventArgs e) {
            Global.Trace(this, "Device resizing");
        }

        /// <summary>
        /// Replaces normal chrome dispose, implmenting
        /// dispose method.
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing) {
            // The disposed flag makes repeat calls a no-op, and CheckState then throws
            // ObjectDisposedException. The device is disposed only on an explicit Dispose, never
            // from the finalizer, where other managed objects may already be finalized.
            if (!this.disposed) {
                if (disposing) {
                    this.device.Dispose();
                }
                disposed = true;
            }
        }

        /// <summary>
        /// Dispose this object.
        /// </summary>
        public void Dispose() {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Destroy this instance (finalizer property).
        /// </summary>
        ~RenderEngine() {
            this.Dispose(false);
        }
    }    
}
