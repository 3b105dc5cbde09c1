using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.DirectX;

namespace com.taldaza.Drawing
{
	/// <summary>
	/// The mouse camera of the 3-D view. Dragging with the left button turns the scene like a
	/// ball under the mouse, dragging with the right button slides it, and the wheel moves it
	/// nearer or farther. RenderEngine applies RotationMatrix, then TranslationMatrix, before its
	/// initial view.
	/// </summary>
	public class ArcBall
	{
		private int _width = 1;
		private int _height = 1;
		private float _radius = 1.0f;
		private Point _lastPoint;
		private Matrix _rotation = Matrix.Identity;
		private Vector3 _translation = new Vector3(0, 0, 0);

		/// <summary>
		/// Listens to the mouse of the control the scene is drawn on.
		/// </summary>
		public ArcBall(Control target)
		{
			target.MouseDown += new MouseEventHandler(OnMouseDown);
			target.MouseMove += new MouseEventHandler(OnMouseMove);
			target.MouseWheel += new MouseEventHandler(OnMouseWheel);
		}

		/// <summary>
		/// The rotation dragged so far.
		/// </summary>
		public Matrix RotationMatrix
		{
			get { return _rotation; }
		}

		/// <summary>
		/// The shift dragged and wheeled so far.
		/// </summary>
		public Matrix TranslationMatrix
		{
			get { return Matrix.Translation(_translation); }
		}

		/// <summary>
		/// Sets the window size in pixels and the ball radius as a fraction of half the window;
		/// a radius above 1 makes the ball larger than the window, so it turns more slowly.
		/// </summary>
		public void SetWindow(int width, int height, float radius)
		{
			_width = width;
			_height = height;
			_radius = radius;
		}

		private void OnMouseDown(object sender, MouseEventArgs e)
		{
			_lastPoint = new Point(e.X, e.Y);
		}

		/// <summary>
		/// The mouse step is taken in units of half the window. A left drag turns the scene about
		/// the screen's vertical and horizontal axes by step / radius radians, so the point under
		/// the mouse follows it: dragging across half an 800-pixel window with radius 1.2 turns
		/// it by 0.83 radians. A right drag slides it by step * radius.
		/// </summary>
		private void OnMouseMove(object sender, MouseEventArgs e)
		{
			float dx = (e.X - _lastPoint.X) / (_width / 2.0f);
			float dy = (e.Y - _lastPoint.Y) / (_height / 2.0f);
			_lastPoint = new Point(e.X, e.Y);

			if (e.Button == MouseButtons.Left)
			{
				_rotation.Multiply(Matrix.RotationY(-dx / _radius));
				_rotation.Multiply(Matrix.RotationX(-dy / _radius));
			}

			if (e.Button == MouseButtons.Right)
			{
				_translation.X += dx * _radius;
				_translation.Y -= dy * _radius;
			}
		}

		/// <summary>
		/// One wheel notch (Delta 120) forward brings the scene a quarter unit nearer.
		/// </summary>
		private void OnMouseWheel(object sender, MouseEventArgs e)
		{
			_translation.Z -= e.Delta / 120.0f * 0.25f;
		}
	}
}
