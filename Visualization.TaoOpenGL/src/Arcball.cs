using System;
using System.Windows.Forms;
using Tao.OpenGl;

namespace Visualization.TaoOpenGL
{
    public class Arcball
    {
        #region Member variables

        /// <summary>
        /// Holds the last press' mouse location
        /// </summary>
        private float[] vecPress = new float[3];

        private bool mousePressedLeft; //Whether or not the left mouse button is clicked

        private bool mousePressedMiddle; //Wheter or not the middle mouse button is clicked

        //ARC BALL variables
        private float[] rotation = new float[4]; //current rotation

        /// <summary>
        /// Column-major rotation, accumulated from all finished left drags. The translation is
        /// never stored here.
        /// </summary>
        private float[] rotationBase = new float[16]; //base rotation

        /// <summary>
        /// Transpose of the base rotation, which equals its inverse because the matrix is a pure
        /// rotation.
        /// </summary>
        private float[] _rotationBaseInv = new float[16];

        private float zoom; //Current zoom

        //PAN BALL variables
        private float pressX;

        private float pressY;

        private float panBaseX; //base pan in the X

        private float panBaseY; //base pan in the Y

        private float panX; //current pan in the X

        private float panY; //current pan in the Y
        #endregion

        /// <summary>
        /// Initializes the ArcBall
        /// </summary>
        public void InitArcball()
        {
            Gl.glMatrixMode(Gl.GL_MODELVIEW);
            Gl.glLoadIdentity();
            Gl.glGetFloatv(Gl.GL_MODELVIEW_MATRIX, rotationBase);
            Gl.glGetFloatv(Gl.GL_TRANSPOSE_MODELVIEW_MATRIX, _rotationBaseInv);

            panBaseY = panBaseX = panY = panX = 0f;
            // The starting distance along -Z. MouseWheel keeps it at or below -1.5.
            zoom = -4f;
        }

        /// <summary>
        /// Handles mouse down events
        /// </summary>
        /// <param name="width">Viewport width</param>
        /// <param name="height">Viewport height</param>
        /// <param name="x">Mouse down X</param>
        /// <param name="y">Mouse down Y</param>
        /// <param name="button">Mouse button</param>
        public void MousePress(int width, int height, int x, int y, MouseButtons button)
        {
            // Only one gesture can run at a time. A second button is ignored until the first is
            // released.
            if (button == MouseButtons.Left && !mousePressedMiddle)
            {
                mousePressedLeft = true;
                MapToSphere(width, height, x, y, vecPress);
            }
            else if (button == MouseButtons.Middle && !mousePressedLeft)
            {
                mousePressedMiddle = true;
                pressX = x;
                pressY = y;
            }
        }

        /// <summary>
        /// Handles mouse drag events
        /// </summary>
        /// <param name="width">Viewport width</param>
        /// <param name="height">Viewport height</param>
        /// <param name="x">Mouse X coordinate</param>
        /// <param name="y">Mouse Y coordinate</param>
        /// <param name="button">Mouse buttons pressed</param>
        /// <returns>True if the view is changed as a result, false otherwise</returns>
        public bool MouseDrag(int width, int height, int x, int y, MouseButtons button)
        {
            if (mousePressedLeft)
            {
                float[] vecCurrent = new float[3];
                float[] vecCross = new float[3];

                MapToSphere(width, height, x, y, vecCurrent);
                vecCross[0] = (vecPress[1] * vecCurrent[2] - vecPress[2] * vecCurrent[1]);
                vecCross[1] = (vecPress[2] * vecCurrent[0] - vecPress[0] * vecCurrent[2]);
                vecCross[2] = (vecPress[0] * vecCurrent[1] - vecPress[1] * vecCurrent[0]);

                // Nearly parallel vectors give an axis too short to define a rotation, so the drag
                // is treated as no change.
                if (vecCross[0] * vecCross[0] + vecCross[1] * vecCross[1] + vecCross[2] * vecCross[2] < .00001f)
                    return false;

                // The angle between two unit vectors, doubled and converted to degrees (acos * 360
                // / pi), so the view turns twice the arc dragged. The axis is left unnormalised
                // because glRotatef normalises it.
                float rotationAngle = (float)Math.Acos(vecPress[0] * vecCurrent[0] + vecPress[1] * vecCurrent[1] + vecPress[2] * vecCurrent[2]) * 360 / (float)Math.PI;

                rotation[0] = vecCross[0];
                rotation[1] = vecCross[1];
                rotation[2] = vecCross[2];
                rotation[3] = rotationAngle;
                return true;
            }
            else if (mousePressedMiddle)
            {
                // The pan is scaled by zoom, so drags move farther when the view is zoomed out.
                // The Y sign flips because screen Y points down.
                panX = ((pressX - x) / width) * zoom;
                panY = ((pressY - y) / height) * -zoom;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Handles mouse release events
        /// </summary>
        public void MouseRelease()
        {
            if (mousePressedLeft)
            {
                mousePressedLeft = false;
                Gl.glMatrixMode(Gl.GL_MODELVIEW);
                Gl.glLoadIdentity();
                // Folds the drag rotation into the base, with the new rotation applied on the
                // left, then clears the live angle so it is not applied twice.
                Gl.glRotatef(rotation[3], rotation[0], rotation[1], rotation[2]);
                Gl.glMultMatrixf(rotationBase);
                Gl.glGetFloatv(Gl.GL_MODELVIEW_MATRIX, rotationBase);
                Gl.glGetFloatv(Gl.GL_TRANSPOSE_MODELVIEW_MATRIX, _rotationBaseInv);
                rotation[3] = 0f;
            }
            else if (mousePressedMiddle)
            {
                mousePressedMiddle = false;
                // The live pan offset is added into the base and then reset to zero.
                panBaseX += panX;
                panX = 0;
                panBaseY += panY;
                panY = 0;
            }
        }

        #region Helper functions

        /// <summary>
        /// Maps the mouse X & Y coordinates to an unit sphere
        /// </summary>
        /// <param name="width">Width of the viewport</param>
        /// <param name="height">Height of the viewport</param>
        /// <param name="x">Mouse X coordinate</param>
        /// <param name="y">Mouse Y coordinate</param>
        /// <param name="vec">Vector[3] for the mapping</param>
        private void MapToSphere(int width, int height, int x, int y, float[] vec)
        {
            // Maps pixels to [-1, 1], with Y pointing up. A width or height of 1 divides by zero.
            vec[0] = (float)(x * 2) / (width - 1) - 1;
            vec[1] = 1.0f - (float)(y * 2) / (height - 1);

            float lenSqr = vec[0] * vec[0] + vec[1] * vec[1];
            // Points outside the unit disc are pulled onto its rim at z = 0. Points inside are
            // lifted onto the hemisphere facing the viewer.
            if (lenSqr > 1)
            {
                float norm = (float)Math.Sqrt(lenSqr);
                vec[0] = vec[0] / norm;
                vec[1] = vec[1] / norm;
                vec[2] = 0;
            }
            else
            {
                vec[2] = (float)Math.Sqrt(1 - lenSqr);
            }
        }

        /// <summary>
        /// Handles mouse scroll up and down
        /// </summary>
        /// <param name="ticks">Whole mouse scroll ticks, including direction</param>
        public void MouseWheel(int ticks)
        {
            // 1000 wheel units move the view 1 unit. A standard 120-unit notch gives 0.12.
            zoom += ticks / 1000f;
            if (zoom > -1.5f) //Cap zoom
                zoom = -1.5f;
        }
        #endregion

        #region Forwarded OpenGL methods

        /// <summary>
        /// Applies the latest transform of the arc and pan balls, restoring the matrix afterwards
        /// </summary>
        public void ApplyTransform()
        {
            // Multiplies into the current matrix, so the caller sets the modelview first. The
            // push/pop recomputes the inverse rotation, including any drag still in progress,
            // without changing the caller's matrix.
            Gl.glTranslatef(panBaseX + panX, panBaseY + panY, zoom);
            Gl.glRotatef(rotation[3], rotation[0], rotation[1], rotation[2]);
            Gl.glMultMatrixf(rotationBase);
            Gl.glPushMatrix();
            Gl.glLoadIdentity();
            Gl.glRotatef(rotation[3], rotation[0], rotation[1], rotation[2]);
            Gl.glMultMatrixf(rotationBase);
            Gl.glGetFloatv(Gl.GL_TRANSPOSE_MODELVIEW_MATRIX, _rotationBaseInv);
            Gl.glPopMatrix();
        }

        public void ApplyRotationOnly()
        {
            Gl.glRotatef(rotation[3], rotation[0], rotation[1], rotation[2]);
            Gl.glMultMatrixf(rotationBase);
        }

        public void ApplyTransformInverted()
        {
            // Undoes ApplyTransform in reverse order: the base rotation through its transpose,
            // then the drag rotation by the negated angle, then the translation.
            Gl.glMultTransposeMatrixf(rotationBase);
            Gl.glRotatef(-rotation[3], rotation[0], rotation[1], rotation[2]);
            Gl.glTranslatef(-panBaseX - panX, -panBaseY - panY, -zoom);
        }

        public float[] InvRotationMat { get { return _rotationBaseInv; } }
        #endregion
    }
}
