/*
 * Renders a loaded volume in 3D by ray casting in two passes on a cube display list. Each Render
 * first draws the cube with the cube program and front faces culled into an offscreen texture on
 * unit 2, then draws it again to the screen with the ray program and back faces culled. The ray
 * program also reads the 3D volume texture on unit 0 and the 1D lookup texture on unit 1. Init
 * binds those units and, for a new file context, rebuilds the framebuffer, cube list and shader
 * state. Setters push uniforms only once SetupShaders has fetched their locations, and mouse input
 * drives the arcball applied on each frame.
 */
using System;
using System.Windows.Forms;
using Tao.OpenGl;

namespace Visualization.TaoOpenGL
{
	public class OGLRenderer3D : IRenderer
	{
		private const string VERTEX_SHADER_CUBE = "shader\\cube.vert";
		private const string FRAGMENT_SHADER_CUBE = "shader\\cube.frag";

		private const string VERTEX_SHADER_RAY = @"shader\ray.vert";
		private const string FRAGMENT_SHADER_RAY_ARB = @"shader\ray_arb.frag";

		/// <summary>
		/// Values for SetRenderMethod, passed unchanged to the ray program's renderMethod uniform;
		/// FHT is the method used until another is set.
		/// </summary>
		public const int MIP = 0;
		public const int FTB = 1;
		public const int AVG = 2;
		public const int FHT = 3;
		public bool _phongEnabled = true;
		
		/// <summary>
		/// Target of the offscreen color texture, set to the rectangle target in the constructor;
		/// rectangle textures are addressed in texels, not 0..1.
		/// </summary>
		private readonly int GL_FBOTEXTURE_TARGET;

		/// <summary>
		/// Both program handles stay NOT_INITIALIZED until SetupShaders loads them, which it does
		/// only while either one is still unset.
		/// </summary>
		private int programCube = NOT_INITIALIZED;
		private int programRay = NOT_INITIALIZED;
		private int _uniformInvRotation;

		
		/// <summary>
		/// The _last fields keep the values most recently sent, so SetupShaders can send them again
		/// after it fetches new uniform locations.
		/// </summary>
		private int _lastRenderMethod = FHT;
		
		private int uniformRenderMethod = NOT_INITIALIZED;
		private int uniformStepSize = NOT_INITIALIZED;
		private int _uniformUsePhong = NOT_INITIALIZED;
		private int _uniformFTBThresh = NOT_INITIALIZED;
		private int _uniformLight = NOT_INITIALIZED;
		
		private int texFrameBuffer = NOT_INITIALIZED;
		private int frameBuffer = NOT_INITIALIZED;
		private int _colorCubeList = NOT_INITIALIZED;
		private int _uniformSpec = NOT_INITIALIZED;

		/// <summary>
		/// Sent as the inLight uniform; it starts as (0.5, 0, 3) until SetLightDir changes it.
		/// </summary>
		private float[] _lightDir = new float[]{0.5f, 0, 3};
		private float _lastSpec = 128;
		private float _lastStepSize = 0.005f;
		private float _lastFTBThresh = 0.1f;
		
		
		private bool _showBoundingBox = false;
		private bool _drawAxis = false;

		protected readonly Arcball _arcball = new Arcball ();

		public OGLRenderer3D (OGLViewport oglViewport) : base (oglViewport)
		{
			OGLHelper.CheckSupport (new [] { "GL_EXT_framebuffer_object", "GL_ARB_texture_rectangle", "GL_NV_texture_rectangle" });
			GL_FBOTEXTURE_TARGET = Gl.GL_TEXTURE_RECTANGLE_NV;
		}
		
		public void SetStepSize(float stepSize){
			// Before SetupShaders has run, the call changes nothing and the value is not kept, so
			// SetupShaders later sends the old value.
			if (uniformStepSize != NOT_INITIALIZED) {
				// glUniform writes to the program currently in use, so the ray program is bound
				// first and stays bound afterwards.
				Gl.glUseProgram (programRay);
				Gl.glUniform1f (uniformStepSize, stepSize);
				_lastStepSize = stepSize;
			}
		}
		
		public void SetFTBThresh(float threshold){
			if (_uniformFTBThresh != NOT_INITIALIZED) {
				Gl.glUseProgram (programRay);
				Gl.glUniform1f (_uniformFTBThresh, threshold);
				_lastFTBThresh = threshold;
			}
		}
		
		public void SetSpec(float specular){
			if (_uniformSpec != NOT_INITIALIZED) {
				Gl.glUseProgram (programRay);
				Gl.glUniform1f (_uniformSpec, specular);
				_lastSpec = specular;
			}
		}
		
		public void SetLightDir(float x, float y, float z){
			if (_uniformLight != NOT_INITIALIZED) {
				Gl.glUseProgram (programRay);
				Gl.glUniform3f (_uniformLight, x, y, z);
				_lightDir[0] = x;
				_lightDir[1] = y;
				_lightDir[2] = z;
			}
		}
		
		public bool ShowBoundingBox {
			get { return _showBoundingBox; }
			set { _showBoundingBox = value; }
		}
		
		public bool PhongEnabled{
			get{ return _phongEnabled;}
			set{ 
				// Unlike the numeric setters, this stores the flag even before the shaders exist,
				// so SetupShaders sends it later.
				_phongEnabled = value;
				if (_uniformUsePhong != NOT_INITIALIZED) {
					Gl.glUseProgram(programRay);
					Gl.glUniform1i (_uniformUsePhong, value?1:0);
					OGLHelper.CheckError ();
				}
				}
		}
		
		public bool DrawAxis{
			get { return _drawAxis; }
			set { _drawAxis = value; }
		}

		public void ResetView ()
		{
			_arcball.InitArcball ();
		}

		public void SetRenderMethod (int renderMethod)
		{
			if (uniformRenderMethod != NOT_INITIALIZED) {
				Gl.glUseProgram (programRay);
				Gl.glUniform1i (uniformRenderMethod, renderMethod);
				_lastRenderMethod = renderMethod;
				OGLHelper.CheckError ();
			}
		}

		
		/// <summary>
		/// The cube list, texture handle and framebuffer handle are each created only while unset.
		/// The texture storage, however, is reallocated on every call to the current Width by
		/// Height, so it follows viewport resizes.
		/// </summary>
		private void InitRenderToTexture(){
			if (_colorCubeList == NOT_INITIALIZED) {
				// Built from the per-axis texture and data sizes of the viewport's volume.
				_colorCubeList = OGLHelper.CreateCubeList (_viewPort.TexSize [X], _viewPort.TexSize [Y], _viewPort.TexSize [Z],
				                                          _viewPort.DataSize [X], _viewPort.DataSize [Y], _viewPort.DataSize [Z]);
			}
			
			
			//init texture
			if (texFrameBuffer == NOT_INITIALIZED) {
				Gl.glGenTextures (1, out texFrameBuffer);
			}
			
			//init framebuffer
			if (frameBuffer == NOT_INITIALIZED) {
				Gl.glGenFramebuffersEXT (1, out frameBuffer);
			}
			
			// Unit 2 is the unit that SetupShaders maps to the tex2 sampler.
			Gl.glActiveTexture (Gl.GL_TEXTURE2);
			Gl.glBindTexture (GL_FBOTEXTURE_TARGET, texFrameBuffer);
			Gl.glTexParameteri (GL_FBOTEXTURE_TARGET, Gl.GL_TEXTURE_MIN_FILTER, Gl.GL_LINEAR);
			Gl.glTexParameteri (GL_FBOTEXTURE_TARGET, Gl.GL_TEXTURE_MAG_FILTER, Gl.GL_LINEAR);
			Gl.glTexParameteri (GL_FBOTEXTURE_TARGET, Gl.GL_TEXTURE_WRAP_S, Gl.GL_CLAMP);
			Gl.glTexParameteri (GL_FBOTEXTURE_TARGET, Gl.GL_TEXTURE_WRAP_T, Gl.GL_CLAMP);
			// A null data pointer only allocates storage; the height is clamped, so a window 0
			// pixels high still gets 1 row.
			Gl.glTexImage2D (GL_FBOTEXTURE_TARGET, 0, Gl.GL_RGBA8, Width, Math.Max (1, Height), 0, Gl.GL_RGBA, Gl.GL_UNSIGNED_BYTE, null);
			
			Gl.glBindFramebufferEXT (Gl.GL_FRAMEBUFFER_EXT, frameBuffer);
			Gl.glFramebufferTexture2DEXT (Gl.GL_FRAMEBUFFER_EXT, Gl.GL_COLOR_ATTACHMENT0_EXT, GL_FBOTEXTURE_TARGET, texFrameBuffer, 0);
			// With the framebuffer bound, this clears the offscreen texture rather than the
			// screen.
			Gl.glClear(Gl.GL_COLOR_BUFFER_BIT);
			OGLHelper.CheckFrameBufferStatus(Gl.GL_FRAMEBUFFER_EXT);
			// Rebinding framebuffer 0 sends later drawing back to the window.
			Gl.glBindFramebufferEXT (Gl.GL_FRAMEBUFFER_EXT, 0);
			OGLHelper.CheckError ("InitRenderToTexture");
		}

		public override void Init ()
		{
			Gl.glEnable (Gl.GL_CULL_FACE);
			Gl.glEnable (Gl.GL_BLEND);
			Gl.glBlendFunc (Gl.GL_SRC_ALPHA, Gl.GL_ONE_MINUS_SRC_ALPHA);
			// Without depth testing, blended results depend only on drawing order.
			Gl.glDisable (Gl.GL_DEPTH_TEST);
			
			// Units 0 and 1 match the tex0 and tex1 samplers set in SetupShaders.
			Gl.glActiveTexture (Gl.GL_TEXTURE0);
			Gl.glBindTexture (Gl.GL_TEXTURE_3D, _viewPort.VolumeTexture);

			Gl.glActiveTexture (Gl.GL_TEXTURE1);
			Gl.glBindTexture (Gl.GL_TEXTURE_1D, _viewPort.LookupTexture);
		
			_arcball.InitArcball ();
			
			//try to only rebuild/build resources only when necessary
			if (IsNewFileContext) {
				// Clearing the handles makes InitRenderToTexture generate fresh ones for the new
				// context. Program handles are not cleared, so SetupShaders loads them only the
				// first time.
				texFrameBuffer=NOT_INITIALIZED;
				frameBuffer = NOT_INITIALIZED;
				_colorCubeList = NOT_INITIALIZED;
				InitRenderToTexture ();
				uniformRenderMethod = NOT_INITIALIZED;
				SetupShaders ();
			}
			
			OGLHelper.CheckError ("Init Renderer3D");
		}
		
		private void SetupShaders ()
		{
			// Later calls skip loading and only fetch the uniform locations again and resend the
			// stored values.
			if (programRay == NOT_INITIALIZED || programCube == NOT_INITIALIZED) {
				programCube = OGLHelper.LoadShaders (VERTEX_SHADER_CUBE, FRAGMENT_SHADER_CUBE);
				programRay = OGLHelper.LoadShaders (VERTEX_SHADER_RAY, FRAGMENT_SHADER_RAY_ARB);
			}
			Gl.glUseProgram (programRay);
			
			// Maps samplers tex0..tex3 to texture units 0..3.
			int location = Gl.glGetUniformLocation (programRay, "tex0");
			Gl.glUniform1i (location, 0);
			location = Gl.glGetUniformLocation (programRay, "tex1");
			Gl.glUniform1i (location, 1);
			location = Gl.glGetUniformLocation (programRay, "tex2");
			Gl.glUniform1i (location, 2);
			location = Gl.glGetUniformLocation (programRay, "tex3");
			Gl.glUniform1i (location, 3);

			
			uniformRenderMethod = Gl.glGetUniformLocation (programRay, "renderMethod");
			Gl.glUniform1i (uniformRenderMethod, _lastRenderMethod);
		
			
			_uniformUsePhong = Gl.glGetUniformLocation (programRay, "usePhong");
			Gl.glUniform1i (_uniformUsePhong, _phongEnabled?1:0);
			
			uniformStepSize = Gl.glGetUniformLocation (programRay, "dStepUser");
			// Step size and threshold are re-sent from the values their setters stored; they
			// start at 0.005 and 0.1.
			Gl.glUniform1f (uniformStepSize, _lastStepSize);
			
			_uniformFTBThresh = Gl.glGetUniformLocation (programRay, "ftbThresh");
			Gl.glUniform1f (_uniformFTBThresh, _lastFTBThresh);

			_uniformLight = Gl.glGetUniformLocation (programRay, "inLight");
			Gl.glUniform3f (_uniformLight, _lightDir[0], _lightDir[1], _lightDir[2]);
			
			_uniformSpec = Gl.glGetUniformLocation (programRay, "mySpecular");
			Gl.glUniform1f (_uniformSpec, _lastSpec);
			   
			
			_uniformInvRotation = Gl.glGetUniformLocation (programRay, "invRotationMat");
			// Starts the ray program with the arcball's current inverse rotation; Render updates
			// it each frame.
			Gl.glUniformMatrix4fv (_uniformInvRotation, 1, false, _arcball.InvRotationMat);
			
			OGLHelper.CheckError ("Setup Shaders");
		}
		
		public override void SetupMatrices(){
			// Guards the aspect division: with Width 800 and Height 0, the aspect is 800/1 = 800.
			int nHeight = (Height == 0 ? 1 : Height);
			Gl.glMatrixMode (Gl.GL_PROJECTION);
			Gl.glLoadIdentity ();
			Gl.glViewport (0, 0, Width, nHeight);
			Glu.gluPerspective (45, (double)Width / nHeight, 0.1f, 100);
			
			// The offscreen texture is resized only after a file has been loaded, since
			// InitRenderToTexture reads the volume sizes.
			if (_viewPort.FileLoaded) {
				InitRenderToTexture ();
			}
		}
		
		/// <summary>
		/// Undoes the state from Init: unbinds units 2, 1 and 0, restores the window framebuffer
		/// and clears to transparent black.
		/// </summary>
		public override void CleanUp()
		{
			Gl.glDisable(Gl.GL_CULL_FACE);
			Gl.glUseProgram(0);
			Gl.glActiveTexture (Gl.GL_TEXTURE2);
			Gl.glBindTexture (GL_FBOTEXTURE_TARGET, 0);

			Gl.glActiveTexture (Gl.GL_TEXTURE1);
			Gl.glBindTexture (Gl.GL_TEXTURE_1D, 0);

			Gl.glActiveTexture (Gl.GL_TEXTURE0);
			Gl.glBindTexture (Gl.GL_TEXTURE_3D, 0);
			Gl.glBindFramebufferEXT(Gl.GL_FRAMEBUFFER_EXT,0);
			
			Gl.glClearColor (0, 0, 0, 0);
			Gl.glClear(Gl.GL_COLOR_BUFFER_BIT);
			OGLHelper.CheckError ("Renderer3D CleanUp");
		}
		
		public override void Render()
		{
			// Nothing is drawn until InitRenderToTexture has built the cube list.
			if (_colorCubeList == NOT_INITIALIZED)
				return;
			
			Gl.glClear (Gl.GL_COLOR_BUFFER_BIT);
			Gl.glMatrixMode (Gl.GL_MODELVIEW);
			Gl.glLoadIdentity ();
			
			_arcball.ApplyTransform();
				
			// Culling front faces leaves the cube's back faces, which the cube program writes into
			// the offscreen texture in the first pass.
			Gl.glCullFace (Gl.GL_FRONT);
			Gl.glUseProgram (programCube);
				
			// The wireframe is drawn to the window before the offscreen pass. Fill mode is
			// restored so the pass that follows draws solid faces.
			if(_showBoundingBox){
				Gl.glPolygonMode(Gl.GL_FRONT_AND_BACK, Gl.GL_LINE);
				Gl.glBindFramebufferEXT (Gl.GL_FRAMEBUFFER_EXT, 0);
				Gl.glCallList (_colorCubeList);
				Gl.glPolygonMode(Gl.GL_FRONT_AND_BACK, Gl.GL_FILL);
			}
			
			Gl.glBindFramebufferEXT (Gl.GL_FRAMEBUFFER_EXT, frameBuffer);
			Gl.glCallList (_colorCubeList);
			// The second pass culls back faces, so the ray program runs over the front faces and
			// reads the first pass's result from unit 2.
			Gl.glCullFace (Gl.GL_BACK);
			
			Gl.glBindFramebufferEXT (Gl.GL_FRAMEBUFFER_EXT, 0);
			
			Gl.glUseProgram (programRay);
			// Sent every frame because the arcball rotation can change between frames.
			Gl.glUniformMatrix4fv(_uniformInvRotation, 1, false, _arcball.InvRotationMat);
			Gl.glCallList (_colorCubeList);
			
			
			// A second wireframe is drawn over the ray-cast image so the box stays visible on top.
			if(_showBoundingBox){
				Gl.glPolygonMode(Gl.GL_FRONT_AND_BACK, Gl.GL_LINE);
				Gl.glUseProgram (programCube);
				Gl.glCallList (_colorCubeList);
				Gl.glPolygonMode(Gl.GL_FRONT_AND_BACK, Gl.GL_FILL);
			}
			
			DrawAxisCross();
			OGLHelper.CheckError("Render 3D");
		}
		
		private void DrawAxisCross(){
			if (!_drawAxis)
				return;
			
			Gl.glUseProgram (programCube);
			Gl.glMatrixMode (Gl.GL_MODELVIEW);
			// The push and pop keep the cross's transforms from affecting the modelview used in
			// the next Render.
			Gl.glPushMatrix();
			
			Gl.glLoadIdentity ();
			// The fixed offset near the camera plus rotation alone makes the cross turn with the
			// volume but not pan or zoom with it. Scaling by 0.02 makes each unit arm 0.02 long.
			Gl.glTranslatef(-0.05f, -0.05f, -0.2f);
			_arcball.ApplyRotationOnly ();
			Gl.glScalef(0.02f, 0.02f, 0.02f);
			
			Gl.glBegin (Gl.GL_LINES);
			{
				// X, Y and Z are drawn red, green and blue.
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
		
		
		internal override bool OnMouseDown (MouseEventArgs e)
		{
			_arcball.MousePress (Width, Height,e.X, e.Y, e.Button);
			return true;
		}
		
		internal override bool OnMouseUp (MouseEventArgs e)
		{
			_arcball.MouseRelease ();
			return true;
		}
		internal override bool OnMouseMove (MouseEventArgs e)
		{
		  // Unlike the other handlers, this returns whatever the arcball's drag reports.
		  return _arcball.MouseDrag (Width, Height, e.X, e.Y, e.Button);
		}
		
		internal override bool OnMouseWheel(MouseEventArgs e)
		{
			_arcball.MouseWheel (e.Delta);
			return true;
		}
		internal override bool OnKeyPress(KeyPressEventArgs e)
		{
			// Key presses are only logged, and false is returned.
			Console.WriteLine("Key Pressed: {0}", e.KeyChar);
			return false;
		}
		
	}
}
