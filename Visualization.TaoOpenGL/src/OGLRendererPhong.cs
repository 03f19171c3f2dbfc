using System;
using Tao.OpenGl;
using Tao.FreeGlut;

namespace Visualization.TaoOpenGL
{
	/// <summary>
	/// Test renderer: a GLUT teapot lit per pixel with Phong shading. It needs no loaded file and
	/// draws only while GLUT could be initialised; its projection is the test renderer's.
	/// </summary>
	public class OGLRendererPhong : OGLTestRenderer
	{
		private const string VERTEX_SHADER_PHONG = @"shader\phong.vert";
		private const string FRAGMENT_SHADER_PHONG = @"shader\phong.frag";

		private int _programPhong = NOT_INITIALIZED;

		public OGLRendererPhong (OGLViewport oglViewport) : base (oglViewport)
		{
		}

		public override void Init ()
		{
			Gl.glEnable (Gl.GL_DEPTH_TEST);
			Gl.glDepthFunc (Gl.GL_LEQUAL);
			Gl.glDisable (Gl.GL_BLEND);
			Gl.glDisable (Gl.GL_CULL_FACE);
			Gl.glClearColor (0.2f, 0.2f, 0.25f, 1);

			if (_programPhong == NOT_INITIALIZED) {
				_programPhong = OGLHelper.LoadShaders (VERTEX_SHADER_PHONG, FRAGMENT_SHADER_PHONG);
			}
			OGLHelper.CheckError ("Init RendererPhong");
		}

		public override void CleanUp ()
		{
			Gl.glUseProgram (0);
			Gl.glDisable (Gl.GL_DEPTH_TEST);
			Gl.glClearColor (0, 0, 0, 0);
			Gl.glClear (Gl.GL_COLOR_BUFFER_BIT | Gl.GL_DEPTH_BUFFER_BIT);
			OGLHelper.CheckError ("RendererPhong CleanUp");
		}

		public override void Render ()
		{
			Gl.glClear (Gl.GL_COLOR_BUFFER_BIT | Gl.GL_DEPTH_BUFFER_BIT);
			if (!OGLViewport.GLUT)
				return;

			Gl.glMatrixMode (Gl.GL_MODELVIEW);
			Gl.glLoadIdentity ();
			Gl.glTranslatef (0, 0, -4);
			Gl.glRotatef (20, 1, 0, 0);
			Gl.glUseProgram (_programPhong);
			Gl.glUniform3f (Gl.glGetUniformLocation (_programPhong, "lightPos"), 3, 3, 2);
			Glut.glutSolidTeapot (1);
			Gl.glUseProgram (0);
			OGLHelper.CheckError ("Render Phong");
		}
	}
}
