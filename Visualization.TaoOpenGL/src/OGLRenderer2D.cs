using System;
using Tao.OpenGl;

namespace Visualization.TaoOpenGL
{
	/// <summary>
	/// Shows three axis-aligned slices through the volume side by side (X, Y, Z), each sample
	/// coloured through the transfer-function lookup.
	/// </summary>
	public class OGLRenderer2D : IRenderer
	{
		private const string VERTEX_SHADER_SLICE = @"shader\slice.vert";
		private const string FRAGMENT_SHADER_SLICE = @"shader\slice.frag";
		private const int GRID_LINES = 10;
		// The slice quad's corners, across and up, counter-clockwise.
		private static readonly float[] corners = { 0, 0, 1, 0, 1, 1, 0, 1 };

		private int _programSlice = NOT_INITIALIZED;
		private float[] _slices = DEFAULT_SLICES;
		private bool _showGrid = false;

		public OGLRenderer2D (OGLViewport oglViewport) : base (oglViewport)
		{
		}

		/// <summary>
		/// The X, Y and Z slice positions the sliders start at, each 0 to 1; a new array each read.
		/// </summary>
		public static float[] DEFAULT_SLICES {
			get { return new float[] { 0.5f, 0.5f, 0.5f }; }
		}

		public bool ShowGrid {
			get { return _showGrid; }
			set { _showGrid = value; }
		}

		public void SetSlice (float[] slices)
		{
			_slices = (float[]) slices.Clone ();
		}

		public override void Init ()
		{
			Gl.glDisable (Gl.GL_DEPTH_TEST);
			Gl.glDisable (Gl.GL_CULL_FACE);
			Gl.glDisable (Gl.GL_BLEND);
			Gl.glClearColor (0, 0, 0, 0);

			Gl.glActiveTexture (Gl.GL_TEXTURE0);
			Gl.glBindTexture (Gl.GL_TEXTURE_3D, _viewPort.VolumeTexture);
			Gl.glActiveTexture (Gl.GL_TEXTURE1);
			Gl.glBindTexture (Gl.GL_TEXTURE_1D, _viewPort.LookupTexture);

			if (IsNewFileContext || _programSlice == NOT_INITIALIZED) {
				SetupShaders ();
			}
			OGLHelper.CheckError ("Init Renderer2D");
		}

		private void SetupShaders ()
		{
			if (_programSlice == NOT_INITIALIZED) {
				_programSlice = OGLHelper.LoadShaders (VERTEX_SHADER_SLICE, FRAGMENT_SHADER_SLICE);
			}
			Gl.glUseProgram (_programSlice);
			Gl.glUniform1i (Gl.glGetUniformLocation (_programSlice, "tex0"), 0);
			Gl.glUniform1i (Gl.glGetUniformLocation (_programSlice, "tex1"), 1);
			Gl.glUseProgram (0);
			OGLHelper.CheckError ("Setup Shaders 2D");
		}

		/// <summary>
		/// The slices are drawn straight in device coordinates, each in a viewport of its own.
		/// </summary>
		public override void SetupMatrices ()
		{
			Gl.glViewport (0, 0, Width, Height);
			Gl.glMatrixMode (Gl.GL_PROJECTION);
			Gl.glLoadIdentity ();
			Gl.glMatrixMode (Gl.GL_MODELVIEW);
			Gl.glLoadIdentity ();
		}

		public override void CleanUp ()
		{
			Gl.glUseProgram (0);
			Gl.glClear (Gl.GL_COLOR_BUFFER_BIT);
			OGLHelper.CheckError ("Renderer2D CleanUp");
		}

		public override void Render ()
		{
			Gl.glClear (Gl.GL_COLOR_BUFFER_BIT);
			if (!_viewPort.FileLoaded || _programSlice == NOT_INITIALIZED)
				return;

			int[] data = { _viewPort.DataSize [X], _viewPort.DataSize [Y], _viewPort.DataSize [Z] };
			float[] tex = new float[3];
			for (int axis = X; axis <= Z; axis++)
				tex [axis] = data [axis] / (float) _viewPort.TexSize [axis];

			int cell = Width / 3;
			int side = Math.Min (cell, Height);
			for (int axis = X; axis <= Z; axis++) {
				// The two axes the slice spans, shown across and up.
				int across = (axis == X) ? Y : X;
				int up = (axis == Z) ? Y : Z;
				float max = Math.Max (data [across], data [up]);
				float w = data [across] / max, h = data [up] / max;
				Gl.glViewport (axis * cell + (cell - side) / 2, (Height - side) / 2, side, side);

				Gl.glUseProgram (_programSlice);
				Gl.glBegin (Gl.GL_QUADS);
				for (int c = 0; c < 8; c += 2) {
					float[] coord = new float[3];
					coord [axis] = _slices [axis] * tex [axis];
					coord [across] = corners [c] * tex [across];
					coord [up] = corners [c + 1] * tex [up];
					Gl.glTexCoord3f (coord [X], coord [Y], coord [Z]);
					Gl.glVertex2f ((2 * corners [c] - 1) * w, (2 * corners [c + 1] - 1) * h);
				}
				Gl.glEnd ();
				Gl.glUseProgram (0);

				if (_showGrid)
					DrawGrid (w, h);
			}
			// Back to the whole control, as SetupMatrices left it.
			Gl.glViewport (0, 0, Width, Height);
			OGLHelper.CheckError ("Render 2D");
		}

		private void DrawGrid (float w, float h)
		{
			Gl.glColor3f (0.5f, 0.5f, 0.5f);
			Gl.glBegin (Gl.GL_LINES);
			for (int i = 0; i <= GRID_LINES; i++) {
				float t = 2f * i / GRID_LINES - 1;
				Gl.glVertex2f (t * w, -h);
				Gl.glVertex2f (t * w, h);
				Gl.glVertex2f (-w, t * h);
				Gl.glVertex2f (w, t * h);
			}
			Gl.glEnd ();
		}
	}
}
