using Microsoft.DirectX.Direct3D;

namespace com.taldaza.Drawing
{
	/// <summary>
	/// Interface for all renderable objects, must be inherited along with 
	/// <seealso cref="IGraphicsResource"/> by all objects which can display themselves.
	/// </summary>
	public interface IRenderObject
	{
		/// <summary>
		/// Gets or sets the Device for this RenderObject.
		/// </summary>
		Device Device
		{
			get;
			set;
		}
		
		/// <summary>
		/// Called to render this object.
		/// </summary>
		void Render();
	}
}
