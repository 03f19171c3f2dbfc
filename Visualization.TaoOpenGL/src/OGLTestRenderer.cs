/*
 * Draws a fixed scene in perspective: a triangle with interpolated colours and a flat quad, with
 * depth testing on and no shader program. It needs no volume data.
 */
using Tao.OpenGl;

namespace Visualization.TaoOpenGL
{
	public class OGLTestRenderer : IRenderer
	{
		public OGLTestRenderer (OGLViewport oglViewport) : base (oglViewport)
		{
		}
		
		public override void Init()
		{
			Gl.glShadeModel (Gl.GL_SMOOTH);
			
			Gl.glClearColor (0.5f, 0.6f, 0.7f, 1.0f);
			Gl.glClearDepth (1.0f);
			Gl.glEnable (Gl.GL_DEPTH_TEST);
			Gl.glDepthFunc (Gl.GL_LEQUAL);
			
			Gl.glHint (Gl.GL_PERSPECTIVE_CORRECTION_HINT, Gl.GL_NICEST);
			
			Gl.glActiveTexture (Gl.GL_TEXTURE0);
			Gl.glUseProgram (0);
			OGLHelper.CheckError ("Init TestRenderer");
		}
		
		public override void SetupMatrices()
		{
			// A zero height becomes 1 so the aspect ratio never divides by zero.
			int nHeight = (Height == 0 ? 1 : Height);
			Gl.glViewport (0, 0, Width, nHeight);
			
			Gl.glMatrixMode (Gl.GL_PROJECTION);
			Gl.glLoadIdentity ();
			Tao.OpenGl.Glu.gluPerspective (45.0f, (double) Width / nHeight, 0.1, 100.0);
			
			Gl.glMatrixMode (Gl.GL_MODELVIEW);
			Gl.glLoadIdentity ();
		}
		
		public override void CleanUp()
		{
			// Clears to black so the next renderer starts from an empty buffer, and turns off the
			// depth testing that Init enabled.
			Gl.glClearColor (0, 0, 0, 0);
			Gl.glClear (Gl.GL_COLOR_BUFFER_BIT | Gl.GL_DEPTH_BUFFER_BIT);
			Gl.glDisable (Gl.GL_DEPTH_TEST);
		}
		
		public override void Render()
		{
			          {
				Gl.glClear (Gl.GL_COLOR_BUFFER_BIT | Gl.GL_DEPTH_BUFFER_BIT);
				// The modelview matrix is reset every frame, so the translations below add up only
				// within a single frame.
				Gl.glLoadIdentity ();
				
				Gl.glTranslatef (-1.5f, 0.0f, -6.0f);
				Gl.glBegin(Gl.GL_TRIANGLES);
				Gl.glColor3f(1, 0, 0);
				Gl.glVertex3f( 0.0f, 1.0f, 0.0f);
				Gl.glColor3f(0, 1, 0);
				Gl.glVertex3f(-1.0f,-1.0f, 0.0f);
				Gl.glColor3f(0, 0, 1);
				Gl.glVertex3f( 1.0f,-1.0f, 0.0f);
				Gl.glEnd();
				
				// Moving 3 to the right from -1.5 centres the quad at x = 1.5, opposite the
				// triangle.
				Gl.glTranslatef (3.0f, 0.0f, 0.0f);
				Gl.glColor3f(0.5f, 0.5f, 1);
				Gl.glBegin(Gl.GL_QUADS);
				Gl.glVertex3f(-1.0f, 1.0f, 0.0f);
				Gl.glVertex3f( 1.0f, 1.0f, 0.0f);
				Gl.glVertex3f( 1.0f,-1.0f, 0.0f);
				Gl.glVertex3f(-1.0f,-1.0f, 0.0f);
				Gl.glEnd();
			}
			OGLHelper.CheckError ("Test Renderer");
		}
	}
}
