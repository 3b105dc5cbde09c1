// Stand-in for Managed DirectX 9 Direct3D (Microsoft.DirectX.Direct3D), with the members the program's renderer
// (002_comtaldaza/src/Drawing) calls. Plain: the device keeps its states, transforms, lights and parameters, vertex
// buffers keep what is locked and written, the adapter checks pass, and nothing is drawn.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Microsoft.DirectX;

namespace Microsoft.DirectX.Direct3D
{
	public enum DeviceType { Hardware = 1, Reference = 2, Software = 3 }
	[Flags] public enum CreateFlags { SoftwareVertexProcessing = 0x20, HardwareVertexProcessing = 0x40, MixedVertexProcessing = 0x80 }
	public enum SwapEffect { Discard = 1 }
	public enum Format { Unknown = 0, X8R8G8B8 = 22 }
	public enum DepthFormat { Unknown = 0, D16 = 80, D32 = 71, D24S8 = 75 }
	public enum MultiSampleType { None = 0 }
	public enum PresentInterval { Default = 0, One = 1, Two = 2, Three = 4, Four = 8, Immediate = unchecked((int)0x80000000) }
	[Flags] public enum Usage { None = 0, DepthStencil = 2 }
	public enum ResourceType { Surface = 1 }
	public enum ShadeMode { Flat = 1, Gouraud = 2 }
	public enum FillMode { Point = 1, WireFrame = 2, Solid = 3 }
	public enum FogMode { None = 0, Exp = 1, Exp2 = 2, Linear = 3 }
	[Flags] public enum ClearFlags { Target = 1, ZBuffer = 2 }
	public enum PrimitiveType { PointList = 1, LineList = 2, LineStrip = 3, TriangleList = 4, TriangleStrip = 5 }
	public enum Pool { Default = 0, Managed = 1 }
	[Flags] public enum LockFlags { None = 0 }
	[Flags] public enum VertexFormats { None = 0, Position = 2, Normal = 0x10, Diffuse = 0x40 }
	public enum Blend { Zero = 1, One = 2 }
	public enum LightType { Point = 1, Spot = 2, Directional = 3 }
	[Flags] public enum DrawTextFormat { None = 0 }
	[Flags] public enum MeshFlags { Managed = 0x220 }

	public class DisplayMode
	{
		public Format Format = Format.X8R8G8B8;
	}

	public class AdapterDetails
	{
		public string Description = "Stand-in adapter (draws nothing)";
	}

	public class AdapterInformation
	{
		public int Adapter = 0;
		public DisplayMode CurrentDisplayMode = new DisplayMode();
		public AdapterDetails Information = new AdapterDetails();
	}

	public class AdapterListCollection
	{
		public AdapterInformation Default = new AdapterInformation();
	}

	/// <summary>
	/// One stand-in adapter; every format and depth check passes.
	/// </summary>
	public static class Manager
	{
		public static AdapterListCollection Adapters = new AdapterListCollection();

		public static bool CheckDeviceType(int adapter, DeviceType checkType, Format displayFormat, Format backBufferFormat, bool windowed, out int result)
		{
			result = 0;
			return true;
		}

		public static bool CheckDeviceFormat(int adapter, DeviceType deviceType, Format adapterFormat, Usage usage, ResourceType resourceType, DepthFormat checkFormat, out int result)
		{
			result = 0;
			return true;
		}

		public static bool CheckDepthStencilMatch(int adapter, DeviceType deviceType, Format adapterFormat, Format renderTargetFormat, DepthFormat depthStencilFormat, out int result)
		{
			result = 0;
			return true;
		}
	}

	public class PresentParameters
	{
		public bool Windowed;
		public SwapEffect SwapEffect;
		public int BackBufferCount, BackBufferWidth, BackBufferHeight;
		public Format BackBufferFormat;
		public bool EnableAutoDepthStencil;
		public DepthFormat AutoDepthStencilFormat;
		public MultiSampleType MultiSample;
		public int FullScreenRefreshRateInHz;
		public PresentInterval PresentationInterval;
	}

	public class Transforms
	{
		public Matrix World = Matrix.Identity, View = Matrix.Identity, Projection = Matrix.Identity;
	}

	public class RenderStateManager
	{
		public bool Lighting = true, ZBufferEnable, FogEnable, AlphaBlendEnable, PointScaleEnable, PointSpriteEnable;
		public float PointSize = 1, FogDensity = 1;
		public ShadeMode ShadeMode = ShadeMode.Gouraud;
		public FillMode FillMode = FillMode.Solid;
		public Color FogColor, Ambient;
		public FogMode FogVertexMode;
		public Blend SourceBlend = Blend.One, DestinationBlend = Blend.Zero;
	}

	public class Light
	{
		public LightType Type = LightType.Directional;
		public Color Diffuse;
		public Vector3 Direction;
		public bool Enabled;
	}

	/// <summary>
	/// The device's lights by index; a light is made the first time its index is used.
	/// </summary>
	public class Lights
	{
		private Dictionary<int, Light> _lights = new Dictionary<int, Light>();

		public Light this[int index]
		{
			get
			{
				Light light;
				if (!_lights.TryGetValue(index, out light))
					_lights[index] = light = new Light();
				return light;
			}
		}
	}

	public struct Material
	{
		public Color Ambient, Diffuse;
	}

	public class BaseTexture : IDisposable
	{
		public void Dispose()
		{
		}
	}

	public class Texture : BaseTexture
	{
	}

	public class Sprite
	{
	}

	/// <summary>
	/// A device on the target control that keeps what it is set to and draws nothing.
	/// </summary>
	public class Device : IDisposable
	{
		public Transforms Transform = new Transforms();
		public RenderStateManager RenderState = new RenderStateManager();
		public PresentParameters PresentationParameters;
		public Lights Lights = new Lights();
		public Material Material;
		public VertexFormats VertexFormat;

		/// <summary>
		/// Raised by Reset, after the new parameters are in place.
		/// </summary>
		public event EventHandler DeviceReset;
		/// <summary>
		/// Never raised: the stand-in device is never lost.
		/// </summary>
		public event EventHandler DeviceLost;
		/// <summary>
		/// Never raised.
		/// </summary>
		public event CancelEventHandler DeviceResizing;

		/// <summary>
		/// A windowed back buffer of width or height 0 takes the target's client size, as Direct3D does.
		/// </summary>
		public Device(int adapter, DeviceType deviceType, System.Windows.Forms.Control renderWindow, CreateFlags behaviorFlags, params PresentParameters[] presentationParameters)
		{
			PresentationParameters = presentationParameters[0];
			if (PresentationParameters.BackBufferWidth == 0)
				PresentationParameters.BackBufferWidth = renderWindow.ClientSize.Width;
			if (PresentationParameters.BackBufferHeight == 0)
				PresentationParameters.BackBufferHeight = renderWindow.ClientSize.Height;
		}

		public void SetStreamSource(int streamNumber, VertexBuffer streamData, int offsetInBytes)
		{
		}

		public void DrawPrimitives(PrimitiveType primitiveType, int startVertex, int primitiveCount)
		{
		}

		public void Clear(ClearFlags flags, Color color, float zdepth, int stencil)
		{
		}

		public void BeginScene()
		{
		}

		public void EndScene()
		{
		}

		/// <summary>
		/// Waits for the next refresh of a 60 Hz display, as Direct3D does unless the interval is Immediate.
		/// </summary>
		public void Present()
		{
			if (PresentationParameters.PresentationInterval != PresentInterval.Immediate)
				System.Threading.Thread.Sleep(16);
		}

		/// <summary>
		/// The stand-in device is always usable, so this never throws.
		/// </summary>
		public void TestCooperativeLevel()
		{
		}

		public void Reset(params PresentParameters[] presentationParameters)
		{
			PresentationParameters = presentationParameters[0];
			if (DeviceReset != null)
				DeviceReset(this, EventArgs.Empty);
		}

		public void SetTexture(int stage, BaseTexture texture)
		{
		}

		public void Dispose()
		{
		}
	}

	public class DeviceLostException : Exception
	{
	}

	public class DeviceNotResetException : Exception
	{
	}

	/// <summary>
	/// A buffer of count vertices of the given type. Lock hands out the buffer's own array, so what is written
	/// stays for the next Lock.
	/// </summary>
	public class VertexBuffer : IDisposable
	{
		private Array _vertices;

		public VertexBuffer(Type typeVertexType, int numVerts, Device device, Usage usage, VertexFormats vertexFormat, Pool pool)
		{
			_vertices = Array.CreateInstance(typeVertexType, numVerts);
		}

		public Array Lock(int offsetToLock, int sizeToLock)
		{
			return _vertices;
		}

		public Array Lock(int offsetToLock, LockFlags flags)
		{
			return _vertices;
		}

		public void Unlock()
		{
		}

		public void Dispose()
		{
		}
	}

	public class CustomVertex
	{
		public struct PositionColored
		{
			public float X, Y, Z;
			public int Color;

			public static VertexFormats Format
			{
				get
				{
					return VertexFormats.Position | VertexFormats.Diffuse;
				}
			}
		}
	}

	/// <summary>
	/// A Direct3D text font; it draws nothing.
	/// </summary>
	public class Font : IDisposable
	{
		public Font(Device device, System.Drawing.Font font)
		{
		}

		public int DrawText(Sprite sprite, string text, Rectangle rect, DrawTextFormat format, Color color)
		{
			return 0;
		}

		public void Dispose()
		{
		}
	}

	/// <summary>
	/// Loads textures; the image itself is not kept (nothing is drawn).
	/// </summary>
	public static class TextureLoader
	{
		public static Texture FromStream(Device device, System.IO.Stream stream)
		{
			return new Texture();
		}

		public static Texture FromFile(Device device, string srcFile)
		{
			return new Texture();
		}
	}

	public struct ExtendedMaterial
	{
		public Material Material3D;
		public string TextureFilename;
	}

	/// <summary>
	/// A mesh; a loaded .x file gives a mesh of position-only vertices with no subsets (nothing is drawn).
	/// </summary>
	public class Mesh : IDisposable
	{
		public VertexFormats VertexFormat = VertexFormats.Position;

		/// <summary>
		/// Throws FileNotFoundException for a missing file.
		/// </summary>
		public static Mesh FromFile(string filename, MeshFlags options, Device device, out ExtendedMaterial[] materials)
		{
			if (!System.IO.File.Exists(filename))
				throw new System.IO.FileNotFoundException("Mesh file not found.", filename);
			materials = new ExtendedMaterial[0];
			return new Mesh();
		}

		public Mesh Clone(MeshFlags options, VertexFormats vertexFormat, Device device)
		{
			Mesh mesh = new Mesh();
			mesh.VertexFormat = vertexFormat;
			return mesh;
		}

		public void ComputeNormals()
		{
		}

		public void DrawSubset(int attributeID)
		{
		}

		public void Dispose()
		{
		}
	}

	public static class ColorOperator
	{
		/// <summary>
		/// The colour a fraction s of the way from a to b, channel by channel (alpha too).
		/// </summary>
		public static Color Lerp(Color a, Color b, float s)
		{
			return Color.FromArgb(
				(int)(a.A + (b.A - a.A) * s),
				(int)(a.R + (b.R - a.R) * s),
				(int)(a.G + (b.G - a.G) * s),
				(int)(a.B + (b.B - a.B) * s));
		}
	}
}
