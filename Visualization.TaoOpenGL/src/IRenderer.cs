using System.Windows.Forms;

namespace Visualization.TaoOpenGL
{
	public abstract class IRenderer
	{
		public const int X = 0;
		public const int Y = 1;
		public const int Z = 2;
		public const int NOT_INITIALIZED = -1;
		private int _oglContextID;
		
		protected OGLViewport _viewPort;

		public abstract void Init ();
		public abstract void Render ();
		public abstract void SetupMatrices ();

		public abstract void CleanUp ();
		
		protected IRenderer (OGLViewport oglViewport)
		{
			_viewPort = oglViewport;
		}
		internal virtual bool OnMouseDown (MouseEventArgs e){
			return false;
		}
		
		internal virtual bool OnMouseUp (MouseEventArgs e){
			return false;
		}
		
		internal virtual bool OnMouseMove (MouseEventArgs e){
			return false;
		}
		
		internal virtual bool OnMouseWheel (MouseEventArgs e){
			return false;
		}
		
		internal virtual bool OnKeyPress(KeyPressEventArgs e)
		{
			return false;
		}
		protected int Height
		{
			get{ return _viewPort.Height;}
		}
		
		protected int Width
		{
			get { return _viewPort.Width; }
		}
		
		/// <summary>
		/// Reports true once per change of the viewport's context ID and then records it, so a
		/// second read in the same context returns false. Renderers use it to rebuild handles that
		/// belong to an older context.
		/// </summary>
		protected bool IsNewFileContext{
			get
			{
				if (_oglContextID != OGLViewport._openglContextID){
					_oglContextID = OGLViewport._openglContextID;
					return true;
				}
				return false;
			}
		}
		
	}
}
