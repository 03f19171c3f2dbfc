/*
 * Renders the loaded volume by two-pass ray casting, rotated with an arcball driven by mouse
 * events. Each frame first draws the cube's back faces with the cube program into an offscreen
 * framebuffer whose colour target is a rectangle texture on unit 2. It then draws the front faces
 * to the window with the ray program, which samples the volume (unit 0), lookup (unit 1), that
 * offscreen texture (unit 2) and gradients (unit 3). Init must run before Render: it binds the
 * textures and, for a new file context, creates the framebuffer and shaders. SetupMatrices resizes
 * the offscreen texture along with the window.
 */
using System;
using System.Windows.Forms;
using Tao.OpenGl;

namespace Visualization.TaoOpenGL
{
	public class OGLRenderer3D2 : IRenderer
	{
		private const string VERTEX_SHADER_CUBE = "shader\\cube.vert";
		private const string FRAGMENT_SHADER_CUBE = "shader\\cube.frag";

		private const string VERTEX_SHADER_RAY = @"..\..\Visualization.TaoOpenGL\shader2\ray.vert";
		private const string FRAGMENT_SHADER_RAY_ARB = @"..\..\Visualization.TaoOpenGL\shader2\ray_arb.frag";

		/// <summary>
		/// Values written to the ray program's renderMethod uniform; SetupShaders starts with MIP,
		/// while SetRenderMethod passes any int on unchanged.
		/// </summary>
		public const int MIP = 0;
		public const int FTB = 1;
		public const int AVG = 2;

		/// <summary>
		/// Texture target of the offscreen colour buffer, fixed in the constructor to the NV
		/// rectangle target, whose size need not be a power of two.
		/// </summary>
		private readonly int GL_FBOTEXTURE_TARGET;

		/// <summary>
		/// Both stay NOT_INITIALIZED until SetupShaders links them, and SetupShaders always deletes
		/// and reloads the two together.
		/// </summary>
		private int programCube = NOT_INITIALIZED;
		private int programRay = NOT_INITIALIZED;
		private int _uniformInvRotation;

		private int uniformRenderMethod = NOT_INITIALIZED;
		/// <summary>
		/// Offscreen texture and framebuffer names; Init resets them to NOT_INITIALIZED on a new
		/// file context so InitRenderToTexture generates fresh ones.
		/// </summary>
		private int texFrameBuffer = NOT_INITIALIZED;
		private int frameBuffer = NOT_INITIALIZED;
		
		private bool _showBoundingBox = false;
		private bool _drawAxis = false;

		protected readonly Arcball _arcball = new Arcball ();

		public OGLRenderer3D2 (OGLViewport oglViewport) : base (oglViewport)
		{
			// Checks for the framebuffer-object and rectangle-texture extensions before the
			// rectangle target below is chosen.
			OGLHelper.CheckSupport (new [] { "GL_EXT_framebuffer_object", "GL_ARB_texture_rectangle", "GL_NV_texture_rectangle" });
			GL_FBOTEXTURE_TARGET = Gl.GL_TEXTURE_RECTANGLE_NV;
		}

		/// <summary>
		/// Generates names only when missing, then reallocates the texture at the control's current
		/// size, so a call after a resize keeps the names but gets new storage. The texture stays
		/// bound on unit 2, where the ray program reads it as tex2.
		/// </summary>
		private void InitRenderToTexture ()
		{
			if (texFrameBuffer == NOT_INITIALIZED) {
				Gl.glGenTextures (1, out texFrameBuffer);
			}
			if (frameBuffer == NOT_INITIALIZED) {
				Gl.glGenFramebuffersEXT (1, out frameBuffer);
			}

			Gl.glActiveTexture (Gl.GL_TEXTURE2);
			Gl.glBindTexture (GL_FBOTEXTURE_TARGET, texFrameBuffer);
			Gl.glTexParameteri (GL_FBOTEXTURE_TARGET, Gl.GL_TEXTURE_MIN_FILTER, Gl.GL_LINEAR);
			Gl.glTexParameteri (GL_FBOTEXTURE_TARGET, Gl.GL_TEXTURE_MAG_FILTER, Gl.GL_LINEAR);
			Gl.glTexParameteri (GL_FBOTEXTURE_TARGET, Gl.GL_TEXTURE_WRAP_S, Gl.GL_CLAMP);
			Gl.glTexParameteri (GL_FBOTEXTURE_TARGET, Gl.GL_TEXTURE_WRAP_T, Gl.GL_CLAMP);
			// Passing null allocates storage without uploading data; a height of 0 is raised to 1
			// so a collapsed control still gets a valid texture.
			Gl.glTexImage2D (GL_FBOTEXTURE_TARGET, 0, Gl.GL_RGBA8, Width, Math.Max (1, Height), 0, Gl.GL_RGBA, Gl.GL_UNSIGNED_BYTE, null);

			// The texture is attached, cleared and checked for completeness, then the window
			// framebuffer is rebound so later drawing is not redirected.
			Gl.glBindFramebufferEXT (Gl.GL_FRAMEBUFFER_EXT, frameBuffer);
			Gl.glFramebufferTexture2DEXT (Gl.GL_FRAMEBUFFER_EXT, Gl.GL_COLOR_ATTACHMENT0_EXT, GL_FBOTEXTURE_TARGET, texFrameBuffer, 0);
			Gl.glClear (Gl.GL_COLOR_BUFFER_BIT);
			OGLHelper.CheckFrameBufferStatus (Gl.GL_FRAMEBUFFER_EXT);
			Gl.glBindFramebufferEXT (Gl.GL_FRAMEBUFFER_EXT, 0);
			OGLHelper.CheckError ("InitRenderToTexture");
		}

		public override void Init ()
		{
			Gl.glEnable (Gl.GL_CULL_FACE);
			Gl.glEnable (Gl.GL_BLEND);
			Gl.glEnable (Gl.GL_LINE_SMOOTH);
			Gl.glHint (Gl.GL_PERSPECTIVE_CORRECTION_HINT, Gl.GL_NICEST);
			Gl.glHint (Gl.GL_LINE_SMOOTH_HINT, Gl.GL_NICEST);
			Gl.glBlendFunc (Gl.GL_SRC_ALPHA, Gl.GL_ONE_MINUS_SRC_ALPHA);
			Gl.glDisable (Gl.GL_DEPTH_TEST);
			Gl.glActiveTexture (Gl.GL_TEXTURE0);
			Gl.glBindTexture (Gl.GL_TEXTURE_3D, _viewPort.VolumeTexture);

			Gl.glActiveTexture (Gl.GL_TEXTURE1);
			Gl.glBindTexture (Gl.GL_TEXTURE_1D, _viewPort.LookupTexture);

			Gl.glActiveTexture (Gl.GL_TEXTURE3);
			Gl.glBindTexture (Gl.GL_TEXTURE_3D, _viewPort.GradientTexture);

			_arcball.InitArcball ();

			// Resetting the names first makes InitRenderToTexture create new objects instead of
			// reusing earlier ones.
			if (IsNewFileContext) {
				texFrameBuffer = NOT_INITIALIZED;
				frameBuffer = NOT_INITIALIZED;
				InitRenderToTexture ();
				uniformRenderMethod = NOT_INITIALIZED;
				SetupShaders ();
			}

			OGLHelper.CheckError ("Init Renderer3D");
		}
		
		public void ReloadShaders(){
			SetupShaders ();
		}

		private void SetupShaders ()
		{
			if (programRay != NOT_INITIALIZED || programCube != NOT_INITIALIZED) {
				Gl.glDeleteProgram (programRay);
				Gl.glDeleteProgram (programCube);
			}
			programCube = OGLHelper.LoadShaders (VERTEX_SHADER_CUBE, FRAGMENT_SHADER_CUBE);
			programRay = OGLHelper.LoadShaders (VERTEX_SHADER_RAY, FRAGMENT_SHADER_RAY_ARB);

			// These sampler units must match the bindings made in Init and InitRenderToTexture: 0
			// volume, 1 lookup, 2 offscreen texture, 3 gradients.
			Gl.glUseProgram (programRay);
			int location = Gl.glGetUniformLocation (programRay, "tex0");
			Gl.glUniform1i (location, 0);
			location = Gl.glGetUniformLocation (programRay, "tex1");
			Gl.glUniform1i (location, 1);			
			location = Gl.glGetUniformLocation (programRay, "tex2");
			Gl.glUniform1i (location, 2);
			location = Gl.glGetUniformLocation (programRay, "tex3");
			Gl.glUniform1i (location, 3);

			// The render method goes back to MIP whenever shaders are loaded, including through
			// ReloadShaders.
			uniformRenderMethod = Gl.glGetUniformLocation (programRay, "renderMethod");
			Gl.glUniform1i (uniformRenderMethod, MIP);

			_uniformInvRotation = Gl.glGetUniformLocation (programRay, "invRotationMat");
			Gl.glUniformMatrix4fv (_uniformInvRotation, 1, false, _arcball.InvRotationMat);

			OGLHelper.CheckError ("Setup Shaders");
		}

		public override void SetupMatrices ()
		{
			// A zero height is raised to 1 so the aspect ratio never divides by zero.
			int nHeight = (Height == 0 ? 1 : Height);
			Gl.glMatrixMode (Gl.GL_PROJECTION);
			Gl.glLoadIdentity ();
			Gl.glViewport (0, 0, Width, nHeight);
			Glu.gluPerspective (45, (double) Width / nHeight, 0.1f, 100);
			
			Gl.glMatrixMode (Gl.GL_MODELVIEW);
			Gl.glLoadIdentity ();
			
			// The offscreen texture follows the new Width and Height; with no file loaded it is
			// left unchanged.
			if (_viewPort.FileLoaded) {
				InitRenderToTexture ();
			}
		}

		public override void CleanUp ()
		{
			Gl.glDisable (Gl.GL_CULL_FACE);
			Gl.glDisable (Gl.GL_LINE_SMOOTH);

			Gl.glUseProgram (0);
			Gl.glActiveTexture (Gl.GL_TEXTURE2);
			Gl.glBindTexture (GL_FBOTEXTURE_TARGET, 0);

			Gl.glActiveTexture (Gl.GL_TEXTURE1);
			Gl.glBindTexture (Gl.GL_TEXTURE_1D, 0);

			Gl.glActiveTexture (Gl.GL_TEXTURE0);
			Gl.glBindTexture (Gl.GL_TEXTURE_3D, 0);

			Gl.glBindFramebufferEXT (Gl.GL_FRAMEBUFFER_EXT, 0);

			Gl.glClearColor (0, 0, 0, 0);
			Gl.glClear (Gl.GL_COLOR_BUFFER_BIT);
			OGLHelper.CheckError ("Renderer3D CleanUp");
		}

		private void DrawCube ()
		{
			OGLHelper.DrawCube (_viewPort.TexSize [X], _viewPort.TexSize [Y], _viewPort.TexSize [Z],
			                    _viewPort.DataSize [X], _viewPort.DataSize [Y], _viewPort.DataSize [Z]);
		}

		private void DrawAxisCross ()
		{
			if (!_drawAxis)
				return;
			
			Gl.glMatrixMode (Gl.GL_MODELVIEW);
			Gl.glPushMatrix();
			
			Gl.glLoadIdentity ();
			Gl.glTranslatef (-0.05f, -0.05f, -0.2f);
			_arcball.ApplyRotationOnly ();
			Gl.glScalef (0.02f, 0.02f, 0.02f);
			
			Gl.glBegin (Gl.GL_LINES);
			{
				Gl.glColor4f (1, 0, 0, 1);
				Gl.glVertex3f (0, 0, 0);
				Gl.glVertex3f (1, 0, 0);
				
				Gl.glColor4f (0, 1, 0, 1);
				Gl.glVertex3f (0, 0, 0);
				Gl.glVertex3f (0, 1, 0);
				
				Gl.glColor4f (0, 0, 1, 1);
				Gl.glVertex3f (0, 0, 0);
				Gl.glVertex3f (0, 0, 1);
			}
			Gl.glEnd ();
			
			Gl.glPopMatrix ();
		}

		public override void Render ()
		{
			Gl.glClear (Gl.GL_COLOR_BUFFER_BIT);
			Gl.glMatrixMode (Gl.GL_MODELVIEW);
			Gl.glLoadIdentity ();
			_arcball.ApplyTransform ();
			// Culling front faces leaves only back faces, which the cube program draws into the
			// offscreen texture below.
			Gl.glCullFace (Gl.GL_FRONT);

			Gl.glUseProgram (programCube);

			if (_showBoundingBox) {
				Gl.glPolygonMode (Gl.GL_FRONT_AND_BACK, Gl.GL_LINE);
				// This first wireframe pass goes to the window, before the offscreen framebuffer
				// is bound.
				Gl.glBindFramebufferEXT (Gl.GL_FRAMEBUFFER_EXT, 0);
				DrawCube ();
				Gl.glPolygonMode (Gl.GL_FRONT_AND_BACK, Gl.GL_FILL);
			}

			Gl.glBindFramebufferEXT (Gl.GL_FRAMEBUFFER_EXT, frameBuffer);
			DrawCube ();

			// Switching to back-face culling and the window framebuffer makes the ray program
			// shade the front faces on screen.
			Gl.glCullFace (Gl.GL_BACK);
			Gl.glBindFramebufferEXT (Gl.GL_FRAMEBUFFER_EXT, 0);

			Gl.glUseProgram (programRay);
			// The inverse rotation is uploaded again every frame, because mouse drags change the
			// arcball between frames.
			Gl.glUniformMatrix4fv (_uniformInvRotation, 1, false, _arcball.InvRotationMat);
			DrawCube ();

			if (_showBoundingBox) {
				Gl.glPolygonMode (Gl.GL_FRONT_AND_BACK, Gl.GL_LINE);
				Gl.glUseProgram (programCube);
				DrawCube ();

				Gl.glPolygonMode (Gl.GL_FRONT_AND_BACK, Gl.GL_FILL);
				// The axis cross appears only while the bounding box is shown and its own flag is
				// set.
				DrawAxisCross ();
			}
			OGLHelper.CheckError ("Render 3D");
		}

		internal override bool OnMouseDown (MouseEventArgs e)
		{
			// Each handler passes the control's size and the cursor to the arcball. All of them
			// report true except OnMouseMove, which returns MouseDrag's result.
			_arcball.MousePress (Width, Height, e.X, e.Y, e.Button);
			return true;
		}

		internal override bool OnMouseUp (MouseEventArgs e)
		{
			_arcball.MouseRelease ();
			return true;
		}

		internal override bool OnMouseMove (MouseEventArgs e)
		{
			return _arcball.MouseDrag (Width, Height, e.X, e.Y, e.Button);
		}

		internal override bool OnMouseWheel (MouseEventArgs e)
		{
			_arcball.MouseWheel (e.Delta);
			return true;
		}
		
		internal override bool OnKeyPress(KeyPressEventArgs e)
		{
			Console.WriteLine("Key Pressed: {0}", e.KeyChar);
			return false;
		}
		
		public bool ShowBoundingBox{
			get{ return _showBoundingBox;}
			set{ _showBoundingBox = value; }
		}
		
		
		public void ResetView ()
		{
			_arcball.InitArcball ();
		}

		/// <summary>
		/// Has no effect until SetupShaders has found the uniform, and it leaves the ray program
		/// active afterwards.
		/// </summary>
		public void SetRenderMethod (int renderMethod)
		{
			if (uniformRenderMethod != NOT_INITIALIZED) {
				Gl.glUseProgram (programRay);
				Gl.glUniform1i (uniformRenderMethod, renderMethod);
			}
		}
	}
}
