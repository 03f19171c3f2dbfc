// Ray pass over the cube's front faces: the colour is the ray's entry point.
void main()
{
	gl_FrontColor = gl_Color;
	gl_Position = ftransform();
}
